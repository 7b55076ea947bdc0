// Stand-in for the graph renderer's offscreen image maker, WelreLio.OffscreenStage.StageImageMaker (part of the renderer
// the stage stand-in, Stage.cs, stands for; declared nowhere). Only what its one subclass, 010 Client/EmojiPngMaker.cs,
// uses: the stage it draws on and the two steps it overrides (lay out, then add its shapes to the stage).
using WelreLio.Graphics;

namespace WelreLio.OffscreenStage
{
    public abstract class StageImageMaker
    {
        protected readonly Stage stage;

        protected StageImageMaker(Stage stage)
        {
            this.stage = stage;
        }

        public abstract void DoRelayout();

        public abstract void DoAddToStage();
    }
}
