/*
 * Keeps in-memory lists of records read from the client data connection and turns each record into
 * a brain value through _x___x_x___x__x__xx_xxxx, checking each one's status with the brain data
 * connection manager. _x___x_xxxxxx_x_xx_x_xx_ is the load step: it refreshes the entry lists from
 * storage, opens brains whose status allows it and collects brains built from stored items.
 * _x_x_x__xxx_x__x__xx_x_ and __xxx__x_____xxx__xxx_x_ only read the list that load filled, so
 * before it runs they return false or an empty list. ______xxx_______xxx___x_ acts only when both
 * storage tables are empty, and it reports folder conflicts to the user. Every method that touches
 * storage opens and disposes its own connection, and a failure on one entry is logged without
 * stopping the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.___xxxx____x___x___xx_x_._x__x____x__xxx_xx__;
using WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____;
using WelreLio.___xxxx____x___x___xx_x_.__xxx___xxxx___xxxxxxx;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public partial class __xx_______x_xx__x_x____ : IClientLogic
    {
        /// <summary>
        /// Each access wraps the current list in a new read-only view, so callers see brains added
        /// later by the load step without being able to change the list.
        /// </summary>
        public IReadOnlyCollection<_x_xxx_xxx_x_xx__xx____> _x_xx_xx____x_x_x_xx_x_ => 
            _x______xx_x_________xxx.AsReadOnly();
        
        /// <summary>
        /// The view wraps whichever list the field holds at the moment of access. The load step
        /// replaces the field with a new list, so a view taken earlier keeps showing the old list.
        /// </summary>
        public IReadOnlyCollection<__xxxxx___x___xx___xxx_> ____x_xx_x___xxx____xx__ => 
            __xxx_x_xx______xxx_xxx.AsReadOnly();

        /// <summary>
        /// Returns null until __xx____xx____xxx__x__x_ has run, because the backing field has no
        /// initial value.
        /// </summary>
        public IReadOnlyCollection<_x_x__x_xxx___xxxxxx_xx_> ___x_x_xx__x__x_xxx___ =>
            _x__xx_xxxx____x_xx__xx_?.AsReadOnly();

        private List<__xxxxx___x___xx___xxx_> __xxx_x_xx______xxx_xxx = new List<__xxxxx___x___xx___xxx_>();
        private List<_x_x__x_xxx___xxxxxx_xx_> _x__xx_xxxx____x_xx__xx_;

        private readonly object __x_xxxxx____xxxx_x_ = new();
        private readonly Dictionary<Guid, _____x__xxx_x_xxx___x__> ___x_x__x__x__x____x___ = new();
        private readonly Dictionary<Guid, __x__xx___x____x______x> __xxx_______x_xxx_x___ = new();
        private readonly Dictionary<Guid, _xx___x_x_x_x__x_xxx__xx> __xxxxxxxx___x_xxxx_xx__ = new();

        private readonly string ____xx____x_xx_x_x_____x;
        /// <summary>
        /// Resolution through the dependency resolver is deferred until Value is first read, and
        /// the result is then reused for this instance.
        /// </summary>
        private readonly Lazy<_xxxxxx__x_xxxxx__xxx__._x____xxx_x_xx__xxxxx_x.__x_x__x_xx_x_xx___x__x> _x__xxxxxxxx_x___xx_xxx_;
        private readonly IClientDependencies __xxxx_x_xxx____xx__xxx;
        private readonly _xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.IBrainDataConnectionManager _xxx_xx_x_x__x___x_x_x_;
        private readonly ___xx___xxxxx_xxx_x_x ___x____x_x_xxx_x__xxx_;
        private readonly _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.IBrainFilePathResolverFactory __x____xx__x_x__x_xx;
        private readonly IUserInteraction _xx___x__xx__xxx____x___;
        private readonly _xxxxxx__x_xxxxx__xxx__.IDependencyResolver __xxxxx_xxx_xx_x__xx__;
        private readonly __xxx___xxxx___xxxxxxx.IClientDataConnectionManager __xx____x_x__x_xxx__xx__;
        private readonly _xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.ICoreBlobStore __xxxx_x___x_x____;
        private readonly _xxxxxx__x_xxxxx__xxx__.IAllowProProvider __xx__x__xxxx_x__xxxx__;
        private readonly DataConnectionMonitor ___xxx_x__x__xxxx__x___;
        
        private readonly List<_x_xxx_xxx_x_xx__xx____> _x______xx_x_________xxx;

        /// <summary>
        /// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's
        /// first four characters cast to char. Because % binds tighter than ^, the modulo applies
        /// to the mask, which is always below 255, so only the low byte of each character changes.
        /// With a seed of 300 the masks run 45, 52, 59 and so on. Applying the same key twice
        /// restores the text, and output length always equals input length. The key needs at least
        /// four characters.
        /// </summary>
        private static string ___xx_xx__x____x_xxxxx_(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
        
        /// <summary>
        /// Only stores the injected services and sets up the lazy value and the empty brain list.
        /// No storage is touched until a load method is called.
        /// </summary>
        public __xx_______x_xx__x_x____(
            IClientDependencies settings,
            _xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.IBrainDataConnectionManager brainDataConnectionManager,
            ___xx___xxxxx_xxx_x_x folderProvider,
            _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.IBrainFilePathResolverFactory filePathResolverFactory,
            IUserInteraction messageService,
            _xxxxxx__x_xxxxx__xxx__.IDependencyResolver dependencyResolver,
            __xxx___xxxx___xxxxxxx.IClientDataConnectionManager clientDataConnectionManager,
            _xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.ICoreBlobStore blobStore,
            _xxxxxx__x_xxxxx__xxx__.IAllowProProvider allowProProvider,
            DataConnectionMonitor clientService
            )
        {
            __xxxx_x_xxx____xx__xxx = settings;
            _xxx_xx_x_x__x___x_x_x_ = brainDataConnectionManager;
            ___x____x_x_xxx_x__xxx_ = folderProvider;
            __x____xx__x_x__x_xx = filePathResolverFactory;
            _xx___x__xx__xxx____x___ = messageService;
            __xxxxx_xxx_xx_x__xx__ = dependencyResolver;
            __xx____x_x__x_xxx__xx__ = clientDataConnectionManager;
            __xxxx_x___x_x____ = blobStore;
            __xx__x__xxxx_x__xxxx__ = allowProProvider;
            ___xxx_x__x__xxxx__x___ = clientService;
            
            _x__xxxxxxxx_x___xx_xxx_ = new Lazy<_xxxxxx__x_xxxxx__xxx__._x____xxx_x_xx__xxxxx_x.__x_x__x_xx_x_xx___x__x>(
                () => dependencyResolver.Resolve<_xxxxxx__x_xxxxx__xxx__._x____xxx_x_xx__xxxxx_x.__x_x__x_xx_x_xx___x__x>());
            _x______xx_x_________xxx = new List<_x_xxx_xxx_x_xx__xx____>();

            // The loop appends 69302, 61978, 54654 and 47330, stopping once the number drops to
            // 40006. Each number is followed by the next character of the decoded string, which
            // keeps the twelve-character length of its input, so the four positions read are in
            // range.
            var builder = new StringBuilder(____xx__xx_x_xxxxxx_x_);
            int position = 0;
            string characters = 
                ___xx_xx__x____x_xxxxx_("eQsq=#/\u001C\0@@³", "ÏËY>\tøÊð\u0005(q");
            for (int number = 69302; number > 42329; number -= 7324)
            {
                builder.Append(number.ToString());
                builder.Append(characters[position]);
                position++;
            }
            ____xx____x_xx_x_x_____x = builder.ToString();
        }
        
        /// <summary>
        /// Scans the loaded entries linearly, comparing firstId with _xx___xx_xx_xxxx__x__xx_ and
        /// secondId with __xx_x__x__xxx__xxxxx__x. The argument order matters, and the result is
        /// false on an empty list.
        /// </summary>
        public bool _x_x_x__xxx_x__x__xx_x_(Guid firstId, Guid secondId)
        {
            return ____x_xx_x___xxx____xx__.Any(entry => entry._xx___xx_xx_xxxx__x__xx_ == firstId && entry.__xx_x__x__xxx__xxxxx__x == secondId);
        }

        /// <summary>
        /// Builds a record from the three ids and inserts it only if a lookup by the record's key
        /// finds nothing, so a repeated call with the same ids changes nothing. The in-memory entry
        /// list is not updated here; only the next load shows the new record.
        /// </summary>
        public void _x__xxxxx_xxxxx___xxx__x(Guid firstId, Guid secondId, Guid thirdId)
        {
            using (_xx_x_x___x_x_x_xx_x__x connection = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__())
            {
                __x_x_xxxxx_x_x__x_xx_xx record = __x_x_xxxxx_x_x__x_xx_xx._xxxx__xxxxx_xx_xxxxxxx_(firstId, secondId, thirdId);
                if (connection._xx_x_xx__xxxx__xx_____<__x_x_xxxxx_x_x__x_xx_xx>(record.___xx__x_xxx_xx____xxx_x) == null)
                { 
                    connection.____xx___xxxxxxxxxxxx_x_<__x_x_xxxxx_x_x__x_xx_xx>(record);
                    connection._x_x_xxxx___x__xx__x_x();
                }
            }
        }

        /// <summary>
        /// Returns true as soon as a direct subfolder whose name matches the first pattern holds a
        /// folder matching the second pattern. A missing folder, or one with no such pair, gives
        /// false.
        /// </summary>
        public static bool _x_x_x_x_xxxxxx____x_x_x(string folderPath)
        {
            if (Directory.Exists(folderPath))
            {
                try
                {
                    foreach (string subFolder in Directory.EnumerateDirectories(folderPath))
                    { 
                        if (___x_xx___xxxxxxxx___xx.IsMatch(Path.GetFileName(subFolder)))
                        { 
                            foreach (string innerFolder in Directory.EnumerateDirectories(subFolder))
                            { 
                                if (_xx_xx__x___xx____x__x.IsMatch(Path.GetFileName(innerFolder)))
                                { 
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // If listing is denied, only the existence of ten fixed names is probed
                    // instead. Each name is a prefix plus the index formatted as two digits, 00
                    // through 09.
                    for (int index = 0; index < 10; index++)
                    { 
                        string candidate = Path.Combine(
                            folderPath,
                            $"{___xx_xx__x____x_xxxxx_("^", "^ÞùÓ")}{index:D2}");
                        if (Directory.Exists(candidate))
                        { 
                            return true;
                        }
                    }
                }
            }  
            return false;
        }

        /// <summary>
        /// Replaces the field with a fresh list read through a new connection, discarding the
        /// earlier list.
        /// </summary>
        public void __xx____xx____xxx__x__x_()
        { 
            using (_xx_x_x___x_x_x_xx_x__x connection = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__())
            {
                _x__xx_xxxx____x_xx__xx_ = connection._xxx_xxx__xxxx_x_x_x<_x_x__x_xxx___xxxxxx_xx_>();
            }
        }

        /// <summary>
        /// Returns true at once when either table already has rows. Only when both are empty does
        /// it call the connection overload, returning false on any exception after logging it and
        /// showing a message.
        /// </summary>
        public bool ______xxx_______xxx___x_()
        {
            using (_xx_x_x___x_x_x_xx_x__x connection = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__())
            {
                if (connection._xxx_xxx__xxxx_x_x_x<_x_x__x_xxx___xxxxxx_xx_>().Count == 0
                    && connection._xxx_xxx__xxxx_x_x_x<__xxxxx___x___xx___xxx_>().Count == 0)
                {
                    _xx_x__xx__xx_xx__xx_x__._x__xxx___xx_xxx_x__xx_x(
                        _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(___xx_xx__x____x_xxxxx_(">òùñöÒÝÙÙÙå¸¼ú\u0093\u008D\u009C\u0082\u0092wi3wD\\N\u0016Y%?3w", "(þ^ù§\u0098\u0003J¥¶Îç\u0097")));
                    try
                    {
                        ______xxx_______xxx___x_(connection);
                    }
                    catch (___x_xxx_x__x_x___x__x conflict)
                    {
                        // Each conflict pair and the target number at the same position give two
                        // paths under the root folder. The first level is a prefix plus Item1, and
                        // the second is a prefix plus Item2 for the source or the target number
                        // for the target. For Item1 = 3, Item2 = 7 and target 12, the paths end in
                        // 03/07 and 03/12 after their prefixes. The target list must hold at least
                        // as many numbers as there are pairs.
                        var report = new StringBuilder();
                        string rootFolder = ___x____x_x_xxx_x__xxx_._xx_xx_xx___xxx_x___x_();
                        int index = 0;
                        string separator = 
                            _x___x_xx____xxx_x_xxx__.GetText(___xx_xx__x____x_xxxxx_("", "=N\u0085Y\u001Eï"), 1, false);
                        foreach (var folderPair in conflict.________x_x__x_x_xx_xx__)
                        {
                            var targetNumber = 
                                conflict.____x_x_xxx_x__xx_xx__x[index];
                            index++;
                            string sourcePath = Path.Combine(rootFolder,
                                $"{___xx_xx__x____x_xxxxx_("À", "\u0011^ÒSúô*xÑW")}{folderPair.Item1:D2}", $"{___xx_xx__x____x_xxxxx_("Z", "?¬×Tk¬-Û\u0013s")}{folderPair.Item2:D2}");
                            string targetPath = Path.Combine(rootFolder,
                                $"{___xx_xx__x____x_xxxxx_("í", "Xk\u0092b6\rúÁ²\u0006\u0090\u001B²")}{folderPair.Item1:D2}", $"{___xx_xx__x____x_xxxxx_("c", "'\u0013\u000BÛÕÚå8©'a.s\u0005þ")}{targetNumber:D2}");
                            report.Append(sourcePath + ___xx_xx__x____x_xxxxx_("»", "AÄs\"H") + separator + ___xx_xx__x____x_xxxxx_("f", "Æ\u0001ªÓÝUÝ") + targetPath + ___xx_xx__x____x_xxxxx_("£", "'\u001EúiÓ@ï4Ë"));
                        }
                        
                        _xx_x__xx__xx_xx__xx_x__.___xx_____xx__xx_x_xx_x_(
                            _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_($"{___xx_xx__x____x_xxxxx_("", "¾\u00A0\u0080vÎH")}{report}"));
                        
                        _xx___x__xx__xxx____x___.__x__xxx_xx___xx___x____(
                            _x___x_xx____xxx_x_xxx__.GetText(___xx_xx__x____x_xxxxx_("ÿ³º\u00A0¤ó¡\u0099\u0080\u0096s\\fbqA", "»jÝ¶G\u008F!à"), 0, false),
                            _x___x_xx____xxx_x_xxx__.GetText(___xx_xx__x____x_xxxxx_("", "\u008739u\u0087ìPX"), report.ToString()));
                        
                        return false;
                    }
                    catch (Exception ex)
                    {
                        _xx_x__xx__xx_xx__xx_x__.___xx_____xx__xx_x_xx_x_(
                            _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_($"{___xx_xx__x____x_xxxxx_("\u000E8}\u0001\u0013\u0011\u001Cðóçúò\u0083ÝÐË\u009F¥¬¡¼\u008A\u009DÐ\u0080\u0096oaq;V[I^P\"l'5A\u001A\n\u0005\tëù÷¹ÍÂÚÔ\u009C§«¥¹ñÆ", "~ÃÑ;\u0098èñ&Ï\"\u0081")}{ex}"));
                        
                        _xx___x__xx__xxx____x___.__x__xxx_xx___xx___x____(
                            _x___x_xx____xxx_x_xxx__.GetText(___xx_xx__x____x_xxxxx_("", "ÔA+\u001Fû"), 0, false),
                            _x___x_xx____xxx_x_xxx__.GetText(___xx_xx__x____x_xxxxx_("Dz}yo\nn@K/5\u001A'%\n\u0004\u0016,\u0010ÔèçïÍÛÕúÛ±\u00AD\u0097»\u0095\u0089", "õ§íuê\nH\u0094\u00AD\u00A0`"), ex.Message));
                        return false;
                    }
                }
            }
            return true;
        }
        
        /// <summary>
        /// Reads the query-record list, the entry list and the stored items while one connection is
        /// open. __xx____xx____xxx__x__x_ opens a second connection of its own during that time.
        /// The brain work runs only after this connection is disposed.
        /// </summary>
        public void _x___x_xxxxxx_x_xx_x_xx_()
        { 
            List<____xx_xx_xx_____x_xx_x_> storedItems;
            using (_xx_x_x___x_x_x_xx_x__x connection = __xx____x_x__x_xxx__xx__.______xxx_xxxx_x_x_xx__())
            {
                __xx____xx____xxx__x__x_();
                __xxx_x_xx______xxx_xxx = _x__x_xxx_xxxx____xx__x(connection);
                storedItems = connection._xxx_xxx__xxxx_x_x_x<____xx_xx_xx_____x_xx_x_>();
            }

            _xx___x___xx_xxx___xx__x();
            // Only the two statuses tested below lead to opening the brain. Any other status is
            // logged with both entry ids, and the loop moves on.
            foreach (__xxxxx___x___xx___xxx_ entry in __xxx_x_xx______xxx_xxx)
            {
                try
                {
                    _x_xxx_xxx_x_xx__xx____ brain =
                        _x___x_x___x__x__xx_xxxx(entry.__xx_x__x__xxx__xxxxx__x, entry._xx___xx_xx_xxxx__x__xx_);
                    _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx____x_xxx_x__x___xx_ status =
                        _xxx_xx_x_x__x___x_x_x_._x__x____xx_x_xxxx_x__xx(brain);
                    
                    if (status == _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx____x_xxx_x__x___xx_.__xx___xxx___xxxxx__xx
                        || status == _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx____x_xxx_x__x___xx_.____x_x_x_xx__x_xxx___x_)
                    {
                        // The opened value is disposed right after the call, whether or not the
                        // call throws.
                        using (_xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___._x__xxx____xxxx_____x_ opened = _xxx_xx_x_x__x___x_x_x_.__xxxx_x__x___x_____xx__(brain))
                        {
                            opened._x__xxx_x___xxx_xx_x_xx();
                        }
                    }
                    else
                    {
                        _xx_x__xx__xx_xx__xx_x__._xx_x_xx____xxxxxx_x_xx_(
                            _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_($"{___xx_xx__x____x_xxxxx_("", "®\u009C\u008EÁûO2")}{entry._xx___xx_xx_xxxx__x__xx_}{___xx_xx__x____x_xxxxx_("=BD@\u001954+'|", "íÈ«º3z\\\u001Ee\u009FÞ")}{entry.__xx_x__x__xxx__xxxxx__x}{___xx_xx__x____x_xxxxx_("", "ëÔ1GªÓo\u0099")}{status}{___xx_xx__x____x_xxxxx_("õ", "f±¡\"ý®\u0095e\u0002Fñ§`Ì")}"));
                    }
                }
                catch (Exception ex)
                {
                    _xx_x__xx__xx_xx__xx_x__.___xx_____xx__xx_x_xx_x_(
                        _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_($"{___xx_xx__x____x_xxxxx_("ÈôõÏÏÕ\u0098Ë©í½µ\u008B\u009D\u0099\u0096\u0092owq;@[Q^Pe", "\u0018\u0095¨8")}{entry._xx___xx_xx_xxxx__x__xx_}{___xx_xx__x____x_xxxxx_("", "")}{entry.__xx_x__x__xxx__xxxxx__x}{___xx_xx__x____x_xxxxx_("JK7\u0001ãâþáõÌÄ\u008B\u0098", "")}{ex}"));
                }
            }

            // Each stored item is turned into a brain and added to the list exposed by
            // _x_xx_xx____x_x_x_xx_x_. An item that fails to build is logged and left out.
            foreach (____xx_xx_xx_____x_xx_x_ storedItem in storedItems)
            {
                try
                {
                    _x_xxx_xxx_x_xx__xx____ brain =
                        _x___x_x___x__x__xx_xxxx(storedItem.__x_x______xx_____xx__xx, storedItem._xxxx__xx__xxxxx_x_x_x_);
                    
                    _x______xx_x_________xxx.Add(brain);
                }
                catch (Exception ex)
                {
                    _xx_x__xx__xx_xx__xx_x__.___xx_____xx__xx_x_xx_x_(
                        _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(___xx_xx__x____x_xxxxx_("ÊòóÍÍË\u0096É«ëµ¼\u0094Ç\u008F\u0096\u009FaxaZOIZPD7j77-F\u000F\u0006\u001AëçÑâêÊÿÊÔ¢è«£¸Ä\u009F\u009DÙdplsmPB]Wzg5e!", "fÅ\nVMì\u008E"), ex));
                }
            }
        }

        /// <summary>
        /// Works only on entries already loaded by _x___x_xxxxxx_x_xx_x_xx_, returning an empty
        /// list if none are loaded. An entry's path is added when its status is Outdated or
        /// ____x_x_x_xx__x_xxx___x_. The latter is also one of the two statuses that the load step
        /// opens.
        /// </summary>
        public List<string> __xxx__x_____xxx__xxx_x_()
        {
            List<string> paths = new List<string>();
            foreach (__xxxxx___x___xx___xxx_ entry in __xxx_x_xx______xxx_xxx)
            {
                try
                {
                    _x_xxx_xxx_x_xx__xx____ brain =
                        _x___x_x___x__x__xx_xxxx(entry.__xx_x__x__xxx__xxxxx__x, entry._xx___xx_xx_xxxx__x__xx_);
                    _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx____x_xxx_x__x___xx_ status =
                        _xxx_xx_x_x__x___x_x_x_._x__x____xx_x_xxxx_x__xx(brain);
                    switch (status)
                    {
                        case _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx____x_xxx_x__x___xx_.Outdated:
                        case _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx____x_xxx_x__x___xx_.____x_x_x_xx__x_xxx___x_:
                            // The null-forgiving operator only silences the compiler. If the
                            // resolver returns null, the null is added to the list.
                            paths.Add(
                            __x____xx__x_x__x_xx.______x___xx_xx_xxx__(brain)!);
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception ex)
                {
                    _xx_x__xx__xx_xx__xx_x__.___xx_____xx__xx_x_xx_x_(
                        _x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_($"{___xx_xx__x____x_xxxxx_("y'$8>\u0006I\u0004\u0018^óíÿóÅÉÛÓ\u009D¦¹³°\u008EÇ\u008A\u0094\u0088e+tvR\u0007LG]*$q", "\u0085{\u000B3ÅóõÇJ")}{entry._xx___xx_xx_xxxx__x__xx_}{___xx_xx__x____x_xxxxx_("", "0þÎ±í÷a")}{entry.__xx_x__x__xxx__xxxxx__x}{___xx_xx__x____x_xxxxx_("qF(\u000C\u0018çùäþñË\u0096\u0093", "\u000Bx.\u00ADÍp®è¼Ü\u0090")}{ex}"));
                }
            }
            return paths;
        }
    }
}
