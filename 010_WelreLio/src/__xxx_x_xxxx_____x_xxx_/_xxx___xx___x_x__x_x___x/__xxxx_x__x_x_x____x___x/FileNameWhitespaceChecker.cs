/*
 * Renames file entities whose name has leading or trailing whitespace, but only when the file's
 * `_xxx_xxxx___xx_xxx__xxx` flag is set. When the name differs from its trimmed form, the check
 * logs the file, builds a replacement name in the directory of the file's resolved path and adds a
 * change specification to the context's change list. The rename does not happen here. The nested
 * `RenameFileChangeProcessor` performs it later, when its override runs, by driving an operation
 * taken from the dependency resolver and then notifying through `GuiEvents`.
 */
using System;
using System.IO;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxx___xx___x_x__x_x___x.__xxxx_x__x_x_x____x___x;

internal sealed class FileNameWhitespaceChecker : _xx_xxx___x__xxxx_xxxx_x<_____xx_xx_xxx___xx_x>
{
    private readonly IDependencyResolver dependencyResolver;
    private readonly GuiEvents messageService;
    private readonly _x_x_x_x___xx_____xxxxx brainAccessor;
    private readonly IBrainFilePathResolverFactory filePathResolverFactory;

    public FileNameWhitespaceChecker(
        IDependencyResolver dependencyResolver,
        GuiEvents messageService,
        _x_x_x_x___xx_____xxxxx brainAccessor,
        IBrainFilePathResolverFactory filePathResolverFactory)
    {
        this.dependencyResolver = dependencyResolver;
        this.messageService = messageService;
        this.brainAccessor = brainAccessor;
        this.filePathResolverFactory = filePathResolverFactory;
    }

    /// <summary>
    /// Each character is XORed with `(seed + i*7) % 255`, because `%` binds tighter than `^`. For
    /// example, a seed of 400 gives masks of 145 at index 0 and 152 at index 1. Only the first four
    /// key characters matter, and their sum wraps when it is cast to `char`. Applying the same key
    /// twice restores the input.
    /// </summary>
    private static string Decrypt(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    public override void ___xx_x___xx_x__x__x___x(_xx_xxx_x___xxx___x_x_xx context, _____xx_xx_xxx___xx_x file)
    {
        if (file._xxx_xxxx___xx_xxx__xxx)
        {
            var trimmedName = file.Name?.Trim();
            // A null name trims to null and compares equal, so it is skipped. A name like `"
            // a.txt"` trims to `"a.txt"`, differs, and is handled.
            if (file.Name != trimmedName)
            {
                Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(string.Concat(Decrypt("õÓ\u00AD\u00ADï°²\u0096Ë³\u008Duil~pAEF\u0019", "Ðò\u0005êèµmÓ"), $"{((_xx_xxx__xxx_xx___xxxx_)file).Id}", Decrypt(".}}P\nXVI'!=?B\u001E\u0018\u001E\nàÿãûÂÍÜ\u0096Ôªë»\u00AD\u0093Ç\u0080\u0094\u0091a12", "®)·~³ÀùqKFL"), file.Name), Array.Empty<object>()));

                // The directory comes from the path that the context's resolver computes for the
                // file, so the new name stays beside the existing file.
                var secureFilename = LocalOperatingSystem.GetSecureFilename(Path.GetDirectoryName(filePathResolverFactory._x_xx___x__xx_x___xx_x__(context._____xx__x_xxxxx___xxxx_).__xx_xx_xx___x_x__x_xx_(file)), trimmedName);
                var changes = context._xxx_____x_xx___xx_xxx;
                // The entry records both the old and new names and keeps a reference to the file.
                // Its processor captures the file Id and the computed name now, so a later rename
                // uses these values even if the entity changes.
                changes.Add(new ChangeFileSpecification
                {
                    ChangeType = GeneralLocalizer.Instance("", new[]
                    {
                        file.Name
                    }),
                    Description = GeneralLocalizer.Instance(Decrypt("DfztUM^T_M/9-u+\u0005\u001C\u0012\u0019äàÐòÀÚÎÕÉ¡¹¡\u0090\u008E¦\u009A\u0081\u009Dgc\u007F|NSbZR$", "Ô\n¯qXq31"), new[]
                    {
                        file.Name,
                        secureFilename
                    }),
                    ChangeRequest = file,
                    ChangeProcessor = new RenameFileChangeProcessor(messageService, dependencyResolver, context._x__x_xxxxx_xx____x_xxx_, ((_xx_xxx__xxx_xx___xxxx_)file).Id, secureFilename)
                });
            }
        }
    }

    private static readonly ILogger Log = ____x_xxx__xx_x___xxx_x.GetLogger(Decrypt("±\u0084\u0096¸phyy0fCA_o\u000C.\"<-\u0005\u0006\u001Cçõçáå\u008DþÐËÔµã\u009Dµ\u0094\u0088\u009C\u009E\u009AQe}oGZ@V] \u000F;;\u0013\t\u000C\u0002\u0018öøÖøÔÆçÛÈ¦\u00AD£±«\u009F¹\u0095\u0088h", "v<Ó_\u007FÐvD2þCp1"));

    sealed class RenameFileChangeProcessor : _x___xx________x___x_x_
    {
        private readonly GuiEvents messageService;
        private readonly IDependencyResolver dependencyResolver;
        private readonly __xx___x_x____x_xx_xxx__ brain;
        private readonly Guid fileId;
        private readonly string newName = "";
        public override string ____x_xxxxxx_xx____xx___ => GeneralLocalizer.Instance(Decrypt("iUO#\0>#;\u0002\u001E\u001A\u000Eø¦ÝóóÅÆ×", "[_Õ\u009C´¨\u0010õh"), 0, false);

        public RenameFileChangeProcessor(GuiEvents messageService, IDependencyResolver dependencyResolver, __xx___x_x____x_xx_xxx__ brain, Guid fileId, string newName) : base(messageService)
        {
            this.messageService = messageService;
            this.dependencyResolver = dependencyResolver;
            this.brain = brain;
            this.fileId = fileId;
            this.newName = newName;
        }

        /// <summary>
        /// The operation is set up with the brain before it receives the new name and Id, and the
        /// final call is made after both. The message is sent only once that call returns.
        /// </summary>
        protected override void _x_x_xxxx_x___x___x_x_xx()
        {
            var operation = dependencyResolver.______xxx_xxxx__xx_x_xx_<_x_xx___xxxx__xx__xxxx_>();
            operation.__xx__x__xxx_x_x_x_xx(brain, null, false);
            operation._x__xx_x__xx_x__xx_x_xx(newName, fileId);
            operation._x__xxx_xxx_xxxxxxxxx_x(true);

            messageService._x_xx_xxx__x__x_xxxxxxxx(GeneralLocalizer.Instance(Decrypt("XB^PqQ2(3)\u000B\u001D\tY?ñøòùÉÅÊØÉ\u0096®¼¸\u008D\u0082\u008A", "³ÉÙÄC£þá"), 0, false), GeneralLocalizer.Instance(Decrypt("PzVHyYJ +!3\u0015\u0011A7\tðêññÍÂÀÁî¦¤°µº\u0082©\u0091\u0088`xxhkOBZ", ""), 0, false));

        }

        private static string Decrypt(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
