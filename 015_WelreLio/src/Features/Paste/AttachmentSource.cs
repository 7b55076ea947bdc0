/*
 * Builds the paste option for the current clipboard contents and an attachment target by checking
 * sources in a fixed order: pending smart-copy items, formatted data, an image, file URIs, and
 * then a URI or text that passes a URL check. Each matching branch returns a PasteSource holding
 * localized menu text and a callback. When the callback receives Plex it pastes as new content,
 * and for any other action it pastes into the target. The result is null when the compatibility
 * check fails, nothing matches or any step throws, and the menu features in this namespace read
 * null as no paste being available.
 */
namespace WelreLio.Features.Paste
{
    using System;
    using System.Linq;
    using WelreLio.Common;
    using WelreLio.Common.Logging;
    using WelreLio.Core;
    using WelreLio.Core.Attachments;
    using WelreLio.Core.Attachments.Results;
    using WelreLio.Transfer;
    using Xwt;

    public abstract class AttachmentSource : MenuFeature
    {
        #region Public Methods
        public static PasteSource GetPasteSource(IAttachmentSource target)
        {
            // The manager is read once here so that the image, file and link callbacks can use it
            // later, when the user picks the menu item.
            SmartCopyManager manager = Instance;
            // Returns before any clipboard access, so every menu query sees no paste option in
            // this state.
            if (!IsCompatible)
            {
                return null;
            }
            // Set only by the URI and text branches and tested after the if chain, so it stays
            // null whenever an earlier branch already built an option.
            string link = null;
            PasteSource output = null;
            try
            {
                // Pending smart-copy items take priority over anything on the system clipboard.
                if (SmartCopy.Source.HasItems)
                {
                    SmartCopyResult sc = SmartCopy.Source.GetResult();
                    // The paste callback closes over this collection, so Execute works on the
                    // instances read here.
                    var instances = sc.Instances;

                    string text;

                    // A single instance gets text chosen by its type, while two or more get one
                    // message that includes the count.
                    if (instances.Count == 1)
                    {
                        SmartCopyInstance instance = instances.Single();

                        switch (instance.InstanceType)
                        {
                            case SmartCopyInstanceType.NODE_SINGLE:
                                text = Strings.Get(Decode("SsIZCV|", "²6ïÕ®\u0008\u008B¹"), 0, false);
                                break;
                            case SmartCopyInstanceType.NODE_MULTIPLE:
                                text = Strings.Get(Decode("5\u0016:9-\u009Bá§¾ÙÓÏØÆæèðà", "Ä\u00048¸£\u009FQ¯\u0092kbÝ:u¶"), 0, false);
                                break;
                            case SmartCopyInstanceType.PLEX_SINGLE:
                                text = Strings.Get(Decode("}Ùd¼»\u0084ÿgîòä¯", "cg\u000E\u0086Ür²ä"), 0, false);
                                break;
                            case SmartCopyInstanceType.PLEX_MULTIPLE:
                                text = Strings.Get(Decode("úY3§_ËÐÞØÙê\u0017\":", "[øL·c¥("), 0, false);
                                break;
                            case SmartCopyInstanceType.ITEM_NULL:
                                text = Strings.Get(Decode("·gge9ND_G_\u0007'#28\u0016", "2ùÊóà=ó"), 0, false);
                                break;
                            // An unrecognised instance type still gets a generic text and is still
                            // offered for pasting, with a warning that logs the type.
                            default:
                                text = Strings.Get(Decode(")\u000E\u001C\u000C®×ïæèÆëÅÌÞ¥¥¹¾\u008C\u009D", "h\u0013²6\u0090T"), 0, false);

                                Log.Warn(LogMessage.Format(Decode("ðÂÖÂ±\u00AD¬¢¸\u0080Ë³\u008Duil~pAEFm97+o|\u0018Z\u000CXR¦êñõÇÛÙÔ\u009E¨©½¯Á\u009C\u008A\u008E\u0089%{zvM\u0008MS\u001D187=", "×ä³øîø÷\u009e§¨¨¬¨´\u0008\u0017j\u0012\u0000l\u000fqa\u001b\u001b7\u0012 $8.6\"2..&68*\u0010ü÷\u00054!ú÷÷õôùïîöû"), new object[] { instance.InstanceType }));
                                break;
                        }
                    }
                    else
                    {
                        // The count is formatted and passed to Strings.Get as a substitution
                        // argument.
                        text = Strings.Get(Decode("\u000459+K<\u0012\tõíÂãñÐÂÂÕ¥\u0086º¡½\u0080\u0082\u009C\u009Dns}", "zù2¢êÔ:>#\u0016"), new string[] { instances.Count.ToString(Decode("\\)", "\u001Eý'ÎZ\n¿")) });
                    }

                    // Plex pastes every instance through Paste, and any other action passes each
                    // instance to PasteInto with the target; Finish runs once after the loop in
                    // both cases.
                    output = new PasteSource(text, x =>
                    {
                        if (x == PasteSource.PasteSourceAction.Plex)
                        {
                            foreach (SmartCopyInstance item in instances)
                            {
                                SmartCopy.Paster.Paste(item);
                            }
                        }
                        else
                        {
                            foreach (SmartCopyInstance item in instances)
                            {
                                SmartCopy.Paster.PasteInto(target, item);
                            }
                        }

                        SmartCopy.Paster.Finish();
                    });
                }
                else if (Clipboard.ContainsData(SmartCopy.FormattedDataType))
                {
                    // This is the only branch that sets plexOnly to true, which lets the
                    // item-paste feature hide it; the callback ignores the action and always
                    // pastes into the target.
                    output = new PasteSource(FormattedPaste.GetMenuText(), x =>
                    {
                        FormattedPaste.Paste(target);
                    }, true);
                }
                else if (Clipboard.ContainsData(TransferDataType.Image))
                {
                    output = new PasteSource(Strings.Get(Decode("FwwU\t~TO7/\u00185>\u0001\u0008", " \u007Fév{¨ÐÜàêÙûàÔãøþ"), 0, false), x =>
                    {
                        // The image is written to a file only when the callback runs, so building
                        // the menu writes nothing to disk.
                        var imageFilePath = ImageFiles.SaveImage(Clipboard.GetImage(), Strings.Get(Decode("~\u0003³Ôç\u0016igú«\u0018¦±¡", "\u0098çK\u001Acö|½¯V\"µ\u0086Ì"), 0, false), -1);

                        switch (x)
                        {
                            case PasteSource.PasteSourceAction.Plex:
                                manager.Paste(SmartCopyManager.CreateData(FileCategoryState.FiledImage, new string[] { imageFilePath }), PasteMode.NewThought, false, false, new string[] { imageFilePath });
                                break;
                            default:
                                // Pasting into the target also uses NewThought mode here, whereas
                                // the file and link branches use Attach.
                                manager.PasteInto(target, SmartCopyManager.CreateData(FileCategoryState.FiledImage, new string[] { imageFilePath }), PasteMode.NewThought, false, new string[] { imageFilePath });
                                break;
                        }
                    });
                }
                else if (Clipboard.ContainsData(TransferDataType.Uri))
                {
                    // When file paths come back, a file paste is offered; otherwise the code falls
                    // through to the single-link handling below.
                    string[] files = SmartCopy.Source.GetFilePaths();

                    if (files != null && files.Length != 0)
                    {
                        // The text key depends on whether there is exactly one file or several.
                        output = new PasteSource(Strings.Get(files.Length == 1 ? Decode("¹\u009Em\u007F?H~UYQ}+%5", ")+%9#?7\"8:6\".") : Decode(",+6*$/7\"4/:b ¼±É·«÷¬", "çUªÉð!ÒÂ°`"), 0, false), x =>
                        {
                            switch (x)
                            {
                                case PasteSource.PasteSourceAction.Plex:
                                    manager.Paste(SmartCopyManager.CreateData(FileCategoryState.DownloadedFile, files), PasteMode.NewThought, false, false, files);
                                    break;
                                default:
                                    manager.PasteInto(target, SmartCopyManager.CreateData(FileCategoryState.DownloadedFile, files), PasteMode.Attach, false, files);
                                    break;
                            }
                        });
                    }
                    else
                    {
                        // If the stored data is not a Uri, the cast throws and the catch below
                        // returns null.
                        Uri uri = (Uri)ClipboardHelper.GetData(TransferDataType.Uri);

                        // Only an absolute URI is used as the link; otherwise plain text, when
                        // present, becomes the candidate.
                        if (uri != null && uri.IsAbsoluteUri)
                        {
                            link = uri.AbsoluteUri;
                        }
                        else if (Clipboard.ContainsData(TransferDataType.Text))
                        {
                            link = Clipboard.GetText();
                        }
                    }
                }
                else if (Clipboard.ContainsData(TransferDataType.Text))
                {
                    link = Clipboard.GetText();
                }

                // For example, clipboard text that passes UrlHelper.IsUrl becomes a link paste,
                // while empty text or text failing the check leaves the result null.
                if (output == null && !string.IsNullOrEmpty(link) && UrlHelper.IsUrl(link, false))
                {
                    output = new PasteSource(Strings.Get(Decode("ßüÎÒ\u0080åÝ°¾´\u008D\u00AD\u008A", "u`zB\u009EtÈ\u0011"), 0, false), x =>
                    {
                        switch (x)
                        {
                            case PasteSource.PasteSourceAction.Plex:
                                manager.Paste(SmartCopyManager.CreateData(FileCategoryState.LinkedUrl, new string[] { link }), PasteMode.NewThought, false, false, new string[] { link });
                                break;
                            default:
                                manager.PasteInto(target, SmartCopyManager.CreateData(FileCategoryState.LinkedUrl, new string[] { link }), PasteMode.Attach, false, new string[] { link });
                                break;
                        }
                    });
                }

                return output;
            }
            catch (Exception e)
            {
                // Any exception is logged with its message, and the method returns null, so menu
                // queries treat a failure like an empty clipboard.
                Log.Warn(LogMessage.Format(Decode("½ØïùÜ", "\u009DE¬¥\u0086\u001Bð\"ZðK") + e.Message));

                return null;
            }
        }
        /// <summary>
        /// Forms a key from the sum of the first four seed characters (the seed needs at least four
        /// characters) and XORs character j with (key + 7j) % 255; for a key of 300 and j = 2 the
        /// mask is 314 % 255 = 59. Running the same seed over the output restores the input.
        /// </summary>
        private static string Decode(string x, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = x.ToCharArray();

            for (int j = 0; j < chars.Length; j++)
            {
                chars[j] = (char)(chars[j] ^ (key + j * 7) % 255);
            }

            return new string(chars);
        }
        #endregion Public Methods

        #region Protected Constructors
        protected AttachmentSource()
        {
        }
        #endregion Protected Constructors

        #region Private Fields
        /// <summary>
        /// Created once during static initialization and shared by every call of GetPasteSource.
        /// </summary>
        private static readonly ILogger Log = LoggerFactory.CreateLogger(Decode("¶\u00072ý\u00011#\u00159Ä´±Ê¡\u0094«¬ÊéÅÖ¿ÓÌ§Ê¯¹", "ßº¢\u0006O)O\no\u008F0¾¹2\u008E"));
        #endregion Private Fields
    }
}
