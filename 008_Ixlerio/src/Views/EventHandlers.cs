/*
 * Callback signatures for item clicks, drag feedback that outputs a DropPosition, and link
 * previews returning text plus an optional color.
 */
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using SkiaSharp;

namespace Ixlerio.Views;

public delegate void ClickHandler(float x, float y, Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ item);

public delegate bool DragFeedbackHandler(object sender, Ixlerio._xxx__x_x__x_xxxx_xxxx.__xx_x____xxxxxx_xx___x_ item, float x, float y, out DropPosition position);

public delegate string GetLinkPreviewHandler(out SKColor? color);
