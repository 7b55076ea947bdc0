/*
 * Flags attachments whose Name has leading or trailing whitespace, and queues a rename rather than
 * changing anything during the check. When the attachment's __x_xx___xx____xx_x_x___ flag is set
 * and trimming changes the name, the check logs the attachment Id. It then gets the attachment's
 * current file path from a resolver built for the context and derives a target path from that
 * path's directory and the trimmed name. Finally it appends an issue to the context's list holding
 * the attachment and a nested RenameFileFix, which acts on files only when its own override is
 * later invoked.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx;

namespace WelreLio.____xxxxx_x_x__x_x___.___x___xxxxxx__x__xx_xx_._x_xx___xx_x___x____x_;

internal sealed class AttachmentNameTrimCheck : _x__x_x___xxxxxx_xxx__<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x>
{
    private readonly IDependencyResolver _dependencyResolver;
    private readonly _x_xx_xxxx____xx___xx__x _operationService;
    private readonly __x_x__x_xx_______xxx_ _checkService;
    private readonly WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.IBrainFilePathResolverFactory _filePathResolverFactory;

    /// <summary>
    /// The constructor only stores the services; the resolver and operation service are handed on
    /// to each RenameFileFix, so the check itself never touches files.
    /// </summary>
    public AttachmentNameTrimCheck(IDependencyResolver dependencyResolver, _x_xx_xxxx____xx___xx__x operationService, __x_x__x_xx_______xxx_ checkService, WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.IBrainFilePathResolverFactory filePathResolverFactory)
    {
        _dependencyResolver = dependencyResolver;
        _operationService = operationService;
        _checkService = checkService;
        _filePathResolverFactory = filePathResolverFactory;
    }

    /// <summary>
    /// DecodeString runs once when the type initializes, so any exception it throws here surfaces
    /// as a TypeInitializationException on first use of the class.
    /// </summary>
    private readonly static WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("x[_\u0003:.?3J(\u001D\u000Bå©ÊôèÂãßÌÚ¡¿½¯\u009BÇ¤\u0096\u008Dm~:RL_Q[W!\u001B;3\u0015\r\u001C\u0006\u001CçîÑñÁÕÏÖÈ¦¸¢\u009C¾\u0092\u008C½\u0095wovjvRT`Z1\"", "q>u\u0007\u001F*ºÍZ\u000C0Ï\u0084"));
    public override void _xx_x_xxx__xxxx_xx_xx___(_xx_xx_x_xx__x_xxxx__x_ context, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x attachment)
    {
        if (attachment.__x_xx___xx____xx_x_x___)
        {
            // Name?.Trim() yields null for a null Name, so the comparison below finds them equal
            // and a null name never produces an issue; an already trimmed name also compares
            // equal.
            string trimmedName = attachment.Name?.Trim();
            if (attachment.Name != trimmedName)
            {
                Logger._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(DecodeString("", "HÍýá\u0090/}I"), $"{((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)attachment).Id}", DecodeString("", "ò>Ðbæ"), attachment.Name), System.Array.Empty<object>()), 39);
                // Example: with Name " report.pdf", newPath is built from the directory of the
                // resolved current path and "report.pdf"; nothing is moved here, the path is only
                // recorded for the fix and the resolution text.
                string newPath = WelreLio.__xxx__x_x_xxx__xx_xx_xx._x_xxx__xx_xx____x____x_
                        ._____xx_xxxx_x___x_x_(System.IO.Path.GetDirectoryName(
                            _filePathResolverFactory._x_xx_x___x_xx_xx_____xx(context.___xxxxxxx__x___xxx_xxx).____x__x_xxxxx__x__xx(
                                attachment))!, trimmedName);
                System.Collections.Generic.List<__xxxx__x__x_xx_xx__x_> issues = context._xxx_x___xx___x_x__x__x_;
                __xxxx__x__x_xx_xx__x_ issue = new __xxxx__x__x_xx_xx__x_();
                // Both texts receive the untrimmed name, and the resolution text also receives
                // newPath, so the target is visible before the fix is applied.
                issue._xxx_xxx_xx___xx_x__x_ = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "RL\u0082\nRý"), new string[] { attachment.Name });
                issue.____xx_xxxx_xxx_xxxx___ = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("¼aso\\rWOVJV24z\u0012\u000E\u0005\u0015\u0010\u001FéÏûûÓÉÌÂØ¶¸\u009B·¡\u0093\u009A\u0094\u009FlfwwTkA[[", "þd\u008A\u000B\u0018SKÕUr"), new string[] { attachment.Name, newPath });
                issue._x____x___x__xxxxxxxx__ = attachment;
                // The fix stores the Id and newPath as they are now, so it targets the path
                // computed at check time even if the attachment's name changes before the fix
                // runs.
                issue._xx__xxxx__x_x_x__x____x = new AttachmentNameTrimCheck.RenameFileFix(_operationService, _dependencyResolver, context.__xxxxxxxxx__xx_x__x_xxx, ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)attachment).Id, newPath);
                issues.Add(issue);
            }
        }
    }
    /// <summary>
    /// Applies a character-wise XOR, which is its own inverse. The seed is the sum of the first
    /// four key characters wrapped to 16 bits, and character i is XORed with (seed + 7i) % 255,
    /// since % binds tighter than ^. For example, seed 100 at i = 3 gives mask 121. Key characters
    /// after the fourth are ignored, a key shorter than four characters throws
    /// IndexOutOfRangeException, and empty text returns an empty string.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Deferred action attached to the issue; it keeps the brain, Id and target path, so it can run
    /// later without the check or its context.
    /// </summary>
    private sealed class RenameFileFix : _x__x_x_xxx____xxxx___x_
    {
        private readonly _x_xx_xxxx____xx___xx__x _operationService;
        private readonly IDependencyResolver _dependencyResolver;
        private readonly _xxxx____x_xx__xx____x _brain;
        private readonly System.Guid _attachmentId;

        public override string ____xx__xx__x__xxxx__xx_ => WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "´\u008E\u00AD¶\u0096ýÍÕÅ"), 0, false);
        /// <summary>
        /// The constructor always overwrites this empty initializer, so the stored value is the
        /// path passed in.
        /// </summary>
        private readonly string _newPath = "";
        public RenameFileFix(_x_xx_xxxx____xx___xx__x operationService, IDependencyResolver dependencyResolver, _xxxx____x_xx__xx____x brain, System.Guid attachmentId, string newPath) : base(operationService)
        {
            _operationService = operationService;
            _dependencyResolver = dependencyResolver;
            _brain = brain;
            _attachmentId = attachmentId;
            _newPath = newPath;
        }

        /// <summary>
        /// Each run resolves a fresh file operation and calls its three methods in this order:
        /// first with the brain, then with the target path and attachment Id, then with true. Only
        /// after that does it pass two texts to the operation service.
        /// </summary>
        protected override void _xx_x__x__x___x___x_xx_()
        {
            _x_x_x__xx_xxxx_xx__x_xx fileOperation = _dependencyResolver._x_xx___x_xxx___x_x_xx<_x_x_x__xx_xxxx_xx__x_xx>();
            fileOperation._____x_xx_xxx__x____x___(_brain, null, false);
            fileOperation._______x____xxxx_____x_x(_newPath, _attachmentId);
            fileOperation._x_xxx__xxx_x__xx___x_x(true);
            _operationService._xxx__xxxxxx_x___xxxx_(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", " \u0013ç%\u0086R"), 0, false), WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ÂìàúëÇÄÒÙ·¥§£Ï©\u009B\u0082\u009Cfd~\u007FO\\}SS%&7=$\u0002\u001D\u0016\u000EêúåñðÈ", "m\u0014\\¨¼"), 0, false));
        }
        /// <summary>
        /// This copy shadows the outer DecodeString for calls inside RenameFileFix; it uses the
        /// same XOR rule, so the same text and key decode the same way in either class.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
