// Gap: the member of the built offscreen-renderer contract (014 Rendering/IOffscreenStageRenderer.2.cs, Render(Stream)) that
// the WPF offscreen renderer (OffscreenStageRenderer.cs beside this file, which 006's WpfGraphicsManager creates) holds under
// another form: RenderToStream(stream, alternateFormat). Render writes the PNG, as the macOS twin (007
// SkiaOffscreenStageRenderer.Render) hands on to its RenderToStream without the alternate format.
using System.IO;

namespace WelreLio.Imaging
{
	internal sealed partial class OffscreenStageRenderer
	{
		public void Render(Stream output)
		{
			RenderToStream(output, false);
		}
	}
}
