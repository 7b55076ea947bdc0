// Gap: the GPU stage view's constructor (StageGLView.cs holds none, so its input handler is never made and its paint
// handler HandlePaintSurface never attached); its creator, the macOS desktop utilities (005 NativeDesktopUtilities.cs
// CreateStageView, not built yet), makes it with the stage controller, as MacAlternateStageView. Written as its sibling
// StageView.cs's constructor does: frames are painted by the input handler, which is made for this view and controller.
namespace LorroTo
{
    public partial class StageGLView
    {
        public StageGLView(IStageController stageController)
            : base()
        {
            PaintSurface += HandlePaintSurface;

            inputHandler = new StageInputHandler(this, stageController);
        }
    }
}
