/*
 * Shows one attachment source as a framed image inside a rounded outline, and raises an event when
 * a mouse button is released over it. The constructor builds the ImageFrame with theme colours and
 * stores those colours as defaults. Only then does it assign AttachmentSource, whose setter
 * restyles the frame for a null source, an attachment or a field. Releases on the canvas or on the
 * child frame are mapped to one coordinate space and passed to TryToActivateAttachment, which
 * picks Activated or EmptyActivated by whether a source is set.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.WelreLioClient;
using WelreLio.WelreLioClient.Attachments;
using WelreLio.Operations;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Widgets
{
    public class AttachmentButton : Xwt.Canvas
    {
        private ImageFrame _imageFrame;
        /// <summary>
        /// Theme defaults captured once in the constructor; the setter reapplies them for every
        /// non-null source.
        /// </summary>
        private Color _borderColorEntryDefault;
        private Color _backColorDefault;
        private IAttachmentSource _attachmentSource;
        private IOperations _operations;
        private string _noAttachmentImageFileName;
        /// <summary>
        /// Activated fires on a release inside the bounds while a source is set, EmptyActivated on
        /// one while AttachmentSource is null; either may have no subscriber.
        /// </summary>
        public EventHandler Activated, EmptyActivated;
        public IAttachmentSource AttachmentSource
        {
            get { return _attachmentSource; }
            set
            {
                _attachmentSource = value;

                // A null source gets the no-attachment image, the no-attachment border and a
                // transparent background, and returns before the default colours are applied.
                if (_attachmentSource == null)
                {
                    _imageFrame.ImageFileName = _noAttachmentImageFileName;
                    _imageFrame.BorderColor = ThemeColors.NoAttachmentBorder;
                    _imageFrame.BackgroundColor = Colors.Transparent;
                    _imageFrame.ImageDescriptor = null;
                    return;
                }

                _imageFrame.ImageFileName = _operations
                    .GetAttachmentSourceDefaultImageFileName(_attachmentSource)
                    .Item;

                // Resetting to the defaults first means colours overridden by an earlier source do
                // not carry over, since the branches below only override what the new source's
                // options set.
                _imageFrame.BorderColor = _borderColorEntryDefault;
                _imageFrame.BackgroundColor = _backColorDefault;
                // Cleared so an icon from the previous source is dropped when the new one has none
                // or its icon fails to load.
                _imageFrame.ImageDescriptor = null;

                // The options loader fills in the attachment's colours and icon before they are
                // read below.
                if (_attachmentSource is AttachmentSourceAttachment attachmentSourceAttachment)
                {
                    ((Loading.IOptionsLoader<AttachmentSourceAttachment>)_operations.GetAttachmentOptionsLoader()).Load(attachmentSourceAttachment);

                    if (attachmentSourceAttachment.BorderColor.HasValue)
                    {
                        _imageFrame.BorderColor = DesktopUtils.ToXwtColor(attachmentSourceAttachment.BorderColor.Value);
                    }

                    if (attachmentSourceAttachment.BackgroundColor.HasValue)
                    {
                        _imageFrame.BackgroundColor = DesktopUtils.ToXwtColor(attachmentSourceAttachment.BackgroundColor.Value);
                    }

                    if (!string.IsNullOrEmpty(attachmentSourceAttachment.Icon.Path))
                    {
                        // A path naming an existing file is loaded from disk and boxed to size 12;
                        // any other non-empty path is treated as a resource name.
                        if (DesktopUtils.FileExists(attachmentSourceAttachment.Icon.Path))
                        {
                            try
                            {
                                _imageFrame.ImageDescriptor = Imaging.ImageLoader.FromFile(attachmentSourceAttachment.Icon.Path, 200000L)
                                    .WithBoxSize(12);
                            }
                            catch (Exception ex)
                            {
                                // A load failure is logged with the path and exception text and
                                // leaves ImageDescriptor null, so only the default image shows.
                                _log.LogMessage(LogText.Format(Unscramble("áÓÑÜ°³§º²Ã\u009D\u0099\u0091lb.anZC__\u001F2\"t7\r\u0008\u0014W\ràíáùÉ\u0088ÝÓÎ±§¦ù\u0094\u008F\u0081\u0080\u009Bl\u007F2pCH@\u001B\u001C\n)>6\u007F6\u000C\0\u0013¢´°µ", "+¯·\u0012X\"^") + attachmentSourceAttachment.Icon.Path + Unscramble("crE", "f\u0010A\u0089!ÌgbSø¾\u008BúÈ") + string.Format("{0}", ex), Array.Empty<object>()), 55);
                            }
                        }
                        else
                        {
                            _imageFrame.ImageDescriptor = Imaging.ImageLoader.FromResource(attachmentSourceAttachment.Icon.Path, 12);
                        }
                    }
                }
                else if (_attachmentSource is AttachmentSourceField attachmentSourceField)
                {
                    ((Loading.IOptionsLoader<AttachmentSourceField>)_operations.GetFieldOptionsLoader()).Load(attachmentSourceField);

                    // Fields only take a background override; their border keeps the theme
                    // default.
                    if (attachmentSourceField.BackgroundColor.HasValue)
                    {
                        _imageFrame.BackgroundColor = DesktopUtils.ToXwtColor(attachmentSourceField.BackgroundColor.Value);
                    }
                }
            }
        }

        public AttachmentButton(IOperations operations, IAttachmentSource attachmentSource, string noAttachmentImageFileName)
        {
            _operations = operations;

            // A null name falls back to an image file taken from the client resources.
            if (noAttachmentImageFileName != null)
            {
                _noAttachmentImageFileName = noAttachmentImageFileName;
            }
            else
            {
                _noAttachmentImageFileName = ClientResources.ResourceImageFile(Unscramble("ÁÿåìðÈ\u0083úÔ\u0096¡¿¢¹\u008D\u0098¼\u0088N`~|", ",øër\u0080«a"), 0, false);
            }

            _imageFrame = new ImageFrame(NavigatorContext.Current, true, ThemeResources.ImagesPath, attachmentSource as ISearchableEntity, false, 0, null, null);
            // The defaults must be stored here, before AttachmentSource is assigned below, because
            // the setter reads them and writes to _imageFrame.
            _imageFrame.BorderColor = _borderColorEntryDefault = DesktopUtils.ToXwtColor(operations.CurrentTheme.AttachmentButton.BorderColor);
            _imageFrame.HoverEnabled = true;
            _imageFrame.BackgroundColor = _backColorDefault = DesktopUtils.ToXwtColor(operations.CurrentTheme.AttachmentButton.BackgroundColor);
            _imageFrame.HoverColor = DesktopUtils.ToXwtColor(operations.Settings.Theme.AttachmentButton.HoverColor);
            _imageFrame.PressedColor = DesktopUtils.ToXwtColor(operations.Settings.Theme.AttachmentButton.PressedColor);

            AttachmentSource = attachmentSource;

            WidthRequest = 100;
            HeightRequest = 20;

            AddChild(_imageFrame);

            ButtonReleased += delegate (object sender, ButtonEventArgs e)
            {
                this.TryToActivateAttachment(e.X, e.Y);
            };

            // Frame events report frame-relative coordinates, so the frame's offset is added to
            // put them in the same space as the canvas's own releases.
            _imageFrame.ButtonReleased += delegate (object sender, ButtonEventArgs e)
            {
                this.TryToActivateAttachment(_imageFrame.Bounds.X + e.X, _imageFrame.Bounds.Y + e.Y);
            };
        }

        private void TryToActivateAttachment(double _x, double _y)
        {
            // A release whose point falls outside the bounds raises neither event.
            if (Bounds.Contains(_x, _y))
            {
                if (AttachmentSource != null)
                {
                    if (Activated != null)
                    {
                        Activated(this, EventArgs.Empty);
                    }
                }
                else if (EmptyActivated != null)
                {
                    EmptyActivated(this, EventArgs.Empty);
                }
            }
        }

        private readonly static ILogger _log = LogManager.GetLogger(Unscramble("ªnhViC@^\u0019z ?8.\u000E\u0018A7\tðêññÍÂÀÁï¬¿£»º¤\u0098\u0080\u008Fld", "ít¯ì"));

        /// <summary>
        /// XORs each character with (seed + 7 * i) % 255, where seed is the sum of the key's first
        /// four characters cast to char. A key shorter than four characters throws. At i = 2 the
        /// mask is (seed + 14) % 255. Applying it twice with the same key gives back the input.
        /// </summary>
        static string Unscramble(string s, string k)
        {
            char seed = (char)(k[0] + k[1] + k[2] + k[3]);
            var chars = s.ToCharArray();

            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            // Keeps the frame inset inside the outline: a 100 x 20 canvas gives a 96 x 16 frame
            // offset by 2, or 90 x 10 offset by 5 on touch platforms.
            int _num = ClientPlatform.IsTouch ? 5 : 2;
            Rectangle _bounds = base.Bounds.Inflate(-_num, -_num);

            SetChildBounds(_imageFrame, _bounds);
        }

        protected override void OnDraw(Context _context, Rectangle _dirtyRect)
        {
            // The half-unit inset keeps a stroke centred on the path inside the bounds instead of
            // clipped at the edge.
            _context.RoundRectangle(base.Bounds.Inflate(-0.5, -0.5), 5);
            _context.SetColor(ThemeColors.AttachmentButtonBorder);
            _context.Stroke();
        }
    }
}
