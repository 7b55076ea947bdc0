using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio.___x_xx_x___xx__x__x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    /// <summary>
    /// Le processeur d'événements du système de fichiers.
    /// </summary>
    public abstract partial class __xx__xxx__xx__xxx
    {
        /// <summary>
        /// Processus de sauvegarde de datasource données.
        /// </summary>
        /// <param name="thoughtId"></param>
        /// <param name="entryKind"></param>
        /// <param name="markdown"></param>
        /// <param name="useRelativePaths"></param>
        /// <param name="cleanMarkdown"></param>
        /// <param name="pathPrefix"></param>
        /// <returns></returns>
        private bool ____xx____x_xxx_x_xx___x(Guid thoughtId,
                                               _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ entryKind,
                                               ref string markdown, bool useRelativePaths, bool cleanMarkdown,
                                               string pathPrefix)
        {
            var hasChanged = false;

            // On crée le chemin du dossier pour la pensée (ou la pensée elle-même si c'est une liste).
            var directoryPath = __xxx__xx___x__xx_xx_x__(thoughtId);
            var paths = __xx_x_x__xx__xxx__xxxxx(markdown, directoryPath);

            // On ignore les chemins qui sont déjà identifiés.
            var knownPaths = ___x_x_xxx_x_x_x__x____x(thoughtId);
            paths.ExceptWith(knownPaths);

            directoryPath = _xx_x__xxx__x__xxxxx___(directoryPath);

            // On parse tous les chemins qui sont identifiés dans le markdown.
            foreach (var path in paths)
            {
                // Si c'est clairement une URL, on passe à la suite.
                if (path.StartsWith(_xxx___xx_xxxx__xxxx___("ozal\u0019", "EéØù×ðÄõÆÇ÷å¸¼¼î×ßÍÞÑÜßÛ")) ||
                    path.StartsWith(_xxx___xx_xxxx__xxxx___("0MxFEd@L??\u007Fm~nrgH bCi!/!0b5 ", "ðNm.\u0015\u0007")))
                {
                    continue;
                }

                var fileExists = File.Exists(path);

                // On vérifie également que le chemin identifié sont la forme {guid}.ext : 
                // Si le nom de fichier est un guid, on sait que le fichier va nécessairement exister.
                string fileName = null;
                try
                {
                    fileName = Path.GetFileNameWithoutExtension(path);
                }
                catch (ArgumentException)
                {
                    // Aucun nom de fichier : on ignore.
                    continue;
                }

                if (Guid.TryParse(fileName, out var parsedId))
                {
                    // On détermine si le markdown utilisé le GUID.
                    var guidIndex = markdown.IndexOf(fileName);
                    var pathStart = Math.Max(
                        Math.Max(markdown.LastIndexOf(___xx___x_x_x_xxx_x_x_x_, guidIndex),
                                 markdown.LastIndexOf(_xx____x__xxx_xxxx__x__x, guidIndex)),
                        markdown.LastIndexOf(_xxx__x_x_xxx__x__xxx_x.__x_x_xx_x_x_______x__x_, guidIndex));

                    // On vérifie que le markdown utilisé le GUID.
                    if (pathStart >= 0)
                    {
                        var before = markdown.Substring(0, pathStart);
                        var after = markdown.Substring(guidIndex);
                        var linkPath = markdown.Substring(pathStart, guidIndex - pathStart);
                        
                        // On vérifie que le chemin est valide.
                        if (linkPath.Length > 260 ||
                            linkPath.Contains('\n') ||
                            linkPath.Contains('\"') ||
                            linkPath.Contains('\''))
                        {
                            _xx_xx___x__x_xx_xxx_xxx.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("\u0098´««\u0089\u009F\u0091¶jybqqAc[O':\u0011$-\0\u00182\u000EõéìþðÁÅÆÊà®©»³\u0091\u0083\u009F\u009F %",
                                "ÜïÌý¸ÙÕ»") + path + _xxx___xx_xxxx__xxxx___("\u00AD·°\u00AE»ª»°\u009C¸ºÉ", "pô\u000F®\u0004") + $"{thoughtId}", System.Array.Empty<object>()), 817);
                            continue;
                        }

                        // Si le chemin n'existe pas, on force le retrait du guid de la partie du texte remplacée.
                        if (!fileExists)
                        {
                            // Si il s'agit d'un chemin du dossier de la pensée, on le retire.
                            if (path.StartsWith(directoryPath))
                            {
                                _xx_xx___x__x_xx_xxx_xxx._xx_x__xxxx_xx___x____xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("ÀüÓÓÁÇÙ\u008E£¢«¶\u0088\u008Aº\u0094wobYlUH@z6=146\u0008\t\u001D\u000Eò¨¬§½öÎÁÍ¯µ§»»Ã\u008C\u0083\u0097m'zg}PB\u000B\u0018", "x\u001F\u001FÛâÞ5¼") + path, 
                                                                    System.Array.Empty<object>()), 824);

                                _xxxx__x________xx___.___x__x_xx______x___xxxx(____x____x_xx_xx_x_xxx__, thoughtId, entryKind, path, new Guid(fileName), _xx__x_x_xx__x_x__xxx___.File);
                            }
                            // Le fichier n'existe pas mais semble être un chemin à jour : 
                            // on retire uniquement le guid.
                            else
                            {
                                _xx_xx___x__x_xx_xxx_xxx._xx_x__xxxx_xx___x____xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("\u0096®¡\u00AD\u008F\u0095\u008B¸\u0095wx{wGiAAY0\u000B\"+:\u0012,\0\u000FãêøúûËØÀ\u009Aâúï\u0084¸\u0097\u009F\u009D\u008Bhfh6{VD_\u001945/&4YJ", 
                                    "ø|\u0014;ïØ£\u008AGY") + 
                                    path, System.Array.Empty<object>()), 828);

                                var result = _xxxx__x________xx___.___x__x_xx______x___xxxx(____x____x_xx_xx_x_xxx__, thoughtId, entryKind, path, new Guid(fileName), _xx__x_x_xx__x_x__xxx___.File);
                                if (result._xxx__x_xxxx__xxxxxx_xx())
                                {
                                    markdown = before + _xxx__x_x_xxx__x__xxx_x.__x_x_xx_x_x_______x__x_ + _xxx___xx_xxxx__xxxx___("Ì", "ÄØÉÏÁ³³µÞ²¢£¦ÉÇ§Ä£") + after;
                                    hasChanged = true;
                                }
                            }
                        }
                        // Sinon, on parse le contenu actuel.
                        else if (!path.StartsWith(directoryPath))
                        {
                            _xx_xx___x__x_xx_xxx_xxx._xx_x__xxxx_xx___x____xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___(",àÿçõÓÍâßÎ·¢¼¾®\u0088\u009A\u0090\u008FExa|TfZA] \"<=1\u0012\u001ETX±©ÓøîÜÅÝÝá®½¹°ÞË", 
                                                                                                      "gé\u001A\u0013d") + path, 
                                                                            System.Array.Empty<object>()), 839);

                            // Le fichier est situé hors du dossier de la pensée.
                            // On va dupliquer le fichier pour éviter tout effet de bord.
                            var newId = Guid.NewGuid();
                            var newPath = Path.Combine(__xxx__xx___x__xx_xx_x__(thoughtId), Path.GetFileName(path).Replace(fileName, newId.ToString()));
                            File.Copy(path, newPath);
                            
                            _xxx__xx_xxx_x______x_xx(newPath, thoughtId, entryKind);
                            
                            // On parse la ref aux chemins globaux et on force l'absence des guids.
                            markdown = before + _xxx__x_x_xxx__x__xxx_x.__x_x_xx_x_x_______x__x_ + _xxx___xx_xxxx__xxxx___("\u007F", "Õ7\u0014/;Ãø÷\u0007;ÕJ") +
                                                     after.Replace(fileName, newId.ToString());

                            hasChanged = true;
                        }
                        else
                        {
                            _xx_xx___x__x_xx_xxx_xxx.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                                                _xxx___xx_xxxx__xxxx___("æö±±¼\u00AB\u008F¯®·\u0099Í¥¤®À\u008A½cx², =3\u0010\u001D\u001D", "CèK¬RñO\u0096") + path, System.Array.Empty<object>()), 851);

                            // Le fichier est déjà dans le dossier de la pensée, on ne touche à rien.
                        }
                    }
                }
            }

            // Si le contenu n'est pas en ordre suite à l'analyse,
            // on met à jour le contenu.
            pathPrefix = pathPrefix ?? _xx__x__x_xxx_xx_x__xx(
                __xxx__xx___x__xx_xx_x__(thoughtId),
                useRelativePaths);
            markdown = _xxxxxxx___xx_xxxxx_x__(markdown, pathPrefix, useRelativePaths, cleanMarkdown);

            return hasChanged;
        }

        /// <summary>
        /// Retourne le statut 'Partager vers le réseau en cours'.
        /// </summary>
        /// <param name="brainId"></param>
        /// <param name="localBrainId"></param>
        /// <returns></returns>
        public bool _xx__xx_xxx________xxxxx(Guid brainId, Guid localBrainId)
        {
            return _x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____ == brainId && _xx__xx_xxx________xxxxx(localBrainId);
        }

        /// <summary>
        /// Retourne le statut 'Partager vers le réseau en cours'.
        /// </summary>
        /// <param name="localBrainId"></param>
        /// <returns></returns>
        private bool _xx__xx_xxx________xxxxx(Guid localBrainId)
        {
            return __xx_x____x_x_xxx__x__ != null && __xx_x____x_x_xxx__x__.Id == localBrainId;
        }

        /// <summary>
        /// Retourne le lien pour les cerveaux en général.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="thoughtId"></param>
        /// <param name="flag"></param>
        /// <returns></returns>
        protected __x_x_x_xx_x__x___xx _x_x__xxx_x_xx_x_xxx____(string path, Guid thoughtId, bool flag) {
            _xx_xx___x__x_xx_xxx_xxx._xx_x__xxxx_xx___x____xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("\u0083²ªÅ\u00AD\u0087\u008Ecjxz{KX\u0013t %*v)\u000BK\tIý§èúî\u0083ËÅÌÞ¥¥¹¾\u008C\u009DÐ¾º&v%f", "\rÛÜ"), 
                                                                 new object[] { path, thoughtId }), 869);
            using (__xxxx_xxx_x_x__xxx_xxxx.__x_xx_x___x_x_x_xxxx_xx(null)) {
                return _xxxx__x________xx___.___x__xxx_x___x_xx_x_(
                                                                 _x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, 
                                                                 thoughtId, path, 
                                                                 flag);
            }
        }

        /// <summary>
        /// Retourne le lien vers le noeud décrit par le fichier cerveau.
        /// </summary>
        /// <param name="position"></param>
        /// <param name="thoughtId"></param>
        /// <returns></returns>
        protected __x_x_x_xx_x__x___xx _x__x____x___xx__xx____(double position, Guid thoughtId)
        {
            _xx_xx___x__x_xx_xxx_xxx._xx_x__xxxx_xx___x____xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("Qld7_QXRY)%*8)D;\u001D\néóçúò\u0083ÞÞ\u0098Äö°ô½\u008D\u009BÐ\u0096\u008ArlwsOL^C\u001E\u000C\u0008s!P\u0015",
                                                                 "úuU<F\u009C\u000EÃÆ"), 
                                                            new object[] { position, thoughtId }), 876);
            var result = _xxxx__x________xx___._x_x___xxx__x__xx_xx___(
                _x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, 
                thoughtId, position);
            if (result._xxx__x_xxxx__xxxxxx_xx() && result.Data.Attachments != null && result.Data.Attachments.Count > 0)
            {
                __xxx_x_xx_x___x__xxx__x._x_xx__x__xxxx_x___xxx__(result.Data.Attachments.FirstOrDefault());
            }

            return result;
        }

        /// <summary>
        /// Retourne (crée) le noeud correspondant à la pensée reçue.
        /// </summary>
        /// <param name="targetIndex"></param>
        /// <param name="thoughtId"></param>
        public void _x_x___xx__x____xxx_xx_x(int targetIndex, Guid thoughtId) {
            var thought = __x_x_xxx_xxx__xx_x_xx_(thoughtId);
            var thoughts = new List<_xxx__x_x_xxx__x__xxx_x>();
            thoughts.Add(thought);
            _x_x___xx__x____xxx_xx_x(targetIndex, thoughts);
        }

        /// <summary>
        /// Retourn (crée) le noeud correspondant à la pensée reçue.
        /// </summary>
        /// <param name="targetIndex"></param>
        /// <param name="thoughts"></param>
        public void _x_x___xx__x____xxx_xx_x(int targetIndex, List<_xxx__x_x_xxx__x__xxx_x> thoughts)
        {
            var children = _x__xxxx_xxx_xx__x_x____(thoughts[0].SourceId, thoughts[0].SourceType, false).Item;
            var childIds = children.Select(child => child.Id).ToList();
            var movedIds = thoughts.Select(child => child.Id).ToList();

            var indexOfFirstNode = childIds.IndexOf(thoughts[0].Id);

            // On vérifie que les noeuds sont déjà contenus dans l'ordre
            // entre les enfants de la source.
            var inOrder = true;
            var lastIndex = indexOfFirstNode;
            for (var index = 1; index < thoughts.Count; index++)
            {
                var currentIndex = childIds.IndexOf(thoughts[index].Id);
                if (currentIndex != lastIndex + 1)
                {
                    inOrder = false;
                    break;
                }

                lastIndex = currentIndex;
            }

            // Le noeud est déjà correctement positionné.
            if (inOrder && targetIndex >= indexOfFirstNode && targetIndex <= indexOfFirstNode + thoughts.Count)
            {
                return;
            }

            _xxx__x_x_xxx__x__xxx_x previous = null;
            _xxx__x_x_xxx__x__xxx_x next = null;

            // On va chercher les noeuds précédents / suivants dans la liste.
            for (int i = 0; i < children.Count; i++)
            {
                // Si le noeud fait partie de ceux à positionner, on ignore.
                if (movedIds.Contains(children[i].Id))
                {
                    continue;
                }

                // Si le noeud est avant, on le stocke.
                if (i < targetIndex)
                {
                    previous = children[i];
                    continue;
                }

                // Si le noeud est après, on l'arrête.
                next = children[i];
                break;
            }

            // On définit la position la plus adaptée.
            double start;
            double end;
            if (next == null)
            {
                if (previous == null)
                {
                    return;
                }

                start = previous.Position;
                end = previous.Position + 2;
            }
            else if (previous == null)
            {
                start = next.Position - 2;
                end = next.Position;
            }
            else
            {
                start = previous.Position;
                end = next.Position;
            }

            // On espace de façon équitable les différents éléments de la liste.
            var step = (end - start) / (thoughts.Count + 1);
            for (int i = 0; i < thoughts.Count; i++)
            {
                _x__x____x___xx__xx____(start + (i + 1) * step, thoughts[i].Id);
            }
        }

        /// <summary>
        /// Retourne pour un fichier donné le chemin correspondant au Markdown.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="entryType"></param>
        /// <param name="thoughtId"></param>
        /// <returns></returns>
        public _xx___xxx_______x_x_x_xx _xxxxxxx__xx__xxxxx__xx_(string path,
                                              _xx__x_x_xx__x_x__xxx___ entryType, Guid thoughtId) {
            _xx_xx___x__x_xx_xxx_xxx._xx_x__xxxx_xx___x____xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("²ìÓÖ¨å¬£\u008EÌãÌ£ªº¹¯×Ä¬Üê", "%Sî\u008Bbå&"), 
                                                            new object[] { path, thoughtId }), 962);
            using (__xxxx_xxx_x_x__xxx_xxxx.__x_xx_x___x_x_x_xxxx_xx(null)) {
                return _xxxx__x________xx___._xx_x____x____xxxx_x_(
                                                                  _x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, 
                                                                  thoughtId, 
                                                                  entryType,
                                                                  path);
            }
        }

        /// <summary>
        /// Vérifie le chemin pour un Markdown, et.
        /// </summary>
        /// <param name="entryType"></param>
        /// <param name="path"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        protected static bool _xxxxxx___xx__xx_xx_(_xx__x_x_xx__x_x__xxx___ entryType, string path,
                                                       out string error) {

            // Si le fichier est un dossier, on vérifie que son contenu interne n'excède pas 150 caractères 
            // en ne prenant en compte que le nom pour les sous-dossiers.
            if (entryType == _xx__x_x_xx__x_x__xxx___.Directory)
            {
                const int MAX_LENGTH = 150;
                const int MAX_EXCEPTION = 10;
                var dirName = new DirectoryInfo(path).Name;
                var dirNameLength = path.Length - dirName.Length;

                var foldersToAnalyze = new List<string>();
                var tooLongPath = new List<string>();
                foldersToAnalyze.Add(path);
                while (foldersToAnalyze.Count > 0)
                {
                    var curDir = foldersToAnalyze.ElementAt(0);
                    foldersToAnalyze.Remove(curDir);

                    // On vérifie que le chemin est bien inférieur au maximal.
                    if (curDir.Length - dirNameLength > MAX_LENGTH)
                    {
                        tooLongPath.Add(curDir);
                    }
                    else
                    {
                        // On parse les fichiers et sous-dossiers.
                        foreach (var file in Directory.GetFiles(curDir))
                        {
                            if (file.Length - dirNameLength > MAX_LENGTH)
                            {
                                tooLongPath.Add(file);
                                if (tooLongPath.Count > MAX_EXCEPTION)
                                {
                                    break;
                                }
                            }
                        }

                        foreach (var subDir in Directory.GetDirectories(curDir))
                        {
                            foldersToAnalyze.Add(subDir);
                        }
                    }

                    if (tooLongPath.Count > MAX_EXCEPTION)
                    {
                        break;
                    }
                }

                // On crée le message si besoin.
                if (tooLongPath.Count > 0)
                {
                    var builder = new System.Text.StringBuilder();
                    foreach (var longPath in tooLongPath)
                    {
                        builder.Append(longPath.Substring(dirNameLength) + _xxx___xx_xxxx__xxxx___("E", ""));
                    }
                    error = __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("", ""), 0,
                                          new[] { MAX_LENGTH.ToString() }) +
                              _xxx___xx_xxxx__xxxx___("-$", "µ-\u00104b") + builder.ToString();
                    return false;
                }
            }
            // Sinon, on vérifie la taille du titre.
            else
            {
                // On vérifie que le chemin est plus petit que 150 caractères.
                var fileName = Path.GetFileName(path);
                if (fileName.Length > 150)
                {
                    error = __xx_xx_x_x_xx__x___xx__.GetText(_xxx___xx_xxxx__xxxx___("Eu|zn\rlXTZ\0\"8?\u0007\u001B>\u0016\u0013àÿÖâÂÍÊÒð¥³", "¾yrU\u0012"), 0,
                                          new[] { 150.ToString() }) +
                              _xxx___xx_xxxx__xxxx___("ËÂ", "nhwsy·`ãCZ") + fileName;
                    return false;
                }
            }

            error = null;
            return true;
        }

        /// <summary>
        /// Retourne les données mises en forme pour le Markdown.
        /// </summary>
        /// <param name="markdown"></param>
        /// <param name="pathPrefix"></param>
        /// <param name="useRelativePaths"></param>
        /// <param name="cleanMarkdown"></param>
        /// <returns></returns>
        private static string _xxxxxxx___xx_xxxxx_x__(string markdown, string pathPrefix,
                                                      bool useRelativePaths, bool cleanMarkdown) {

            // On formate le markdown pour être compatible avec les guids
            markdown = markdown.Replace(
                                _xxx__x_x_xxx__x__xxx_x.__x_x_xx_x_x_______x__x_, 
                                pathPrefix);

            // On nettoie certaines erreurs.
            if (cleanMarkdown)
            {
                markdown = WelreLio.___x_xx_x___xx__x__x.__xx__xx_xxx__x_xx_x_xx_.__x____x_x__x___xx_xx_x(markdown);
            }

            return markdown;
        }

        /// <summary>
        /// Partage l'élément de recherche.
        /// </summary>
        /// <param name="entity"></param>
        public void _x__x__xx___xxx__xx_x(ISearchableEntity entity) {
            if (entity.SearchableEntityType == ____xxxx_x__xx_xx__xx___.Thought)
            {
                _xxxxxx_xxx_xxxxxx_x__xx._____x_xxx_____xxx_x___(new[] { entity.Id }, false, true);
            }
            else if (entity.SearchableEntityType == ____xxxx_x__xx_xx__xx___.Link)
            {
                var link = _xxx_x__x__x__x_xx_x__(entity.Id, true).Link;
                if (link != null)
                {
                    _xxxxxx_xxx_xxxxxx_x__xx._____x_xxx_____xxx_x___(new[] { link.ThoughtIdA, link.ThoughtIdB }, false, true);
                }
                else
                {
                    _xx_xx___x__x_xx_xxx_xxx.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                        _xxx___xx_xxxx__xxxx___("Hdc{H\\GS//o\"2D\u0018\u0017\u0015åäúµðÊÄÚ\u0098Ë®¬\u00A0û\u008B\u009AÐ\u0099\u008Bja.;", "\u0001¾¢¦}5V¡\u001E") +
                    $"{entity.Id}", System.Array.Empty<object>()), 1048);
                }
            }
        }
    }
}
