/*
 * Builds a tree of thoughts from the brain data and renders it either as indented text or as a
 * folder hierarchy on disk. A thought with several parents is placed once under a chosen parent
 * and then repeated as a duplicate entry under each of its other parents. ___x__xxxx___xx__xx__xx
 * must run first, because it fills _entries, which both the text method and the folder export
 * read. The export creates one folder per primary entry and fills it with attachments and notes.
 * After that, it turns each duplicate entry into a link that points to the primary folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Core = WelreLio.___xx_xxx_________xx_x__;
using Model = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx {
    public class _x_x__x___x_x______xx__ {
        /// <summary>
        /// Store used to resolve attachment ids into file-system information and to open note
        /// content.
        /// </summary>
        readonly __x_xxx____xx_x_x__x_xxx _brainStore;
        /// <summary>
        /// Source of the thoughts, the links between them and their attachments; every tree query
        /// in this class filters these collections.
        /// </summary>
        readonly Model._x_x_xxx__xx__xxx____x_.____xx_xx_x_x___x___xx_x _brainData;
        /// <summary>
        /// Upper bound applied by MakeSafeName. For example, a 30-character name is cut to its
        /// first 25 characters and trimmed.
        /// </summary>
        const int MaxNameLength = 25;
        /// <summary>
        /// Flat list of tree entries in sorted order; each entry carries its full path from a root,
        /// so nesting is implied by path length rather than by object references.
        /// </summary>
        List<TreeEntry> _entries = new List<TreeEntry>();

        /// <summary>
        /// One placement of a thought in the tree. A thought appears once as a primary entry and
        /// may appear again as duplicates under its other parents.
        /// </summary>
        class TreeEntry : IComparable<object> {
            public bool IsDuplicate { get; set; }
            public Guid ThoughtId { get; private set; }
            /// <summary>
            /// Ids from the root down to this thought inclusive, so PathIds.Count is the depth and
            /// the second-to-last id is the parent it is shown under.
            /// </summary>
            public List<Guid> PathIds { get; private set; }
            /// <summary>
            /// Lowercased concatenation of the names along the path, built by CreateEntry and used
            /// only for ordering.
            /// </summary>
            string _sortKey;

            public TreeEntry(Guid thoughtId, List<Guid> pathIds, string sortKey) {
                ThoughtId = thoughtId;
                PathIds = pathIds;
                _sortKey = sortKey;
            }

            /// <summary>
            /// Casts the argument to TreeEntry, so comparing against any other type throws; the
            /// sort key comparison itself is delegated to a helper.
            /// </summary>
            public int CompareTo(object other) {
                return _xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_.___xxx__x_x_x_x_xxxx__x(_sortKey, ((TreeEntry)other)._sortKey);
            }
        }

        public _x_x__x___x_x______xx__( __x_xxx____xx_x_x__x_xxx brainStore, Model._x_x_xxx__xx__xxx____x_.____xx_xx_x_x___x___xx_x brainData ) {
            _brainStore = brainStore;
            _brainData = brainData;
        }

        /// <summary>
        /// Rebuilds _entries from scratch in four phases: parentless roots, breadth-first
        /// descendants, cycle-only components, then duplicates for extra parents, followed by a
        /// sort.
        /// </summary>
        public void ___x__xxxx___xx__xx__xx() {
            _entries = new List<TreeEntry>();

            var allIds = _brainData._x____x__xx_xx_____x__x_.Select( thought => thought.Id ).ToList();

            var placed = new List<Guid>();
            var entriesById = new Dictionary<Guid, TreeEntry>();
            // Every thought with no parent becomes a root whose path holds only itself.
            foreach (var rootId in allIds.Where( id => GetParents( id ).Count == 0 )) {
                placed.Add( rootId );
                var rootPath = new List<Guid>();
                rootPath.Add( rootId );
                var rootEntry = CreateEntry( rootId, rootPath );
                _entries.Add( rootEntry );
                entriesById.Add( rootId, rootEntry );
            }

            // placed grows while AddChildren runs, so this loop keeps going until every descendant
            // reachable from the roots is placed; it acts as a breadth-first queue.
            for (var i = 0; i < placed.Count; i++) {
                AddChildren( placed[i], placed, _entries, entriesById );
            }

            // Any thoughts still missing can only be reached through parent cycles, since none of
            // their ancestors is parentless. Each pass of this loop places one such component.
            while (_entries.Count != allIds.Count) {
                var unplacedId = allIds.First( id => !entriesById.ContainsKey( id ) );

                // Walks upward level by level from an unplaced thought. The first thought found
                // with a parent already in visited lies on or leads into a cycle, and it becomes
                // the component's artificial root.
                var visited = new HashSet<Guid>();
                var frontier = new HashSet<Guid>();
                frontier.Add( unplacedId );

                var cycleStart = Guid.Empty;
                List<Guid> cyclePath;
                TreeEntry cycleEntry;
                while (true) {
                    var nextFrontier = new HashSet<Guid>();

                    foreach (var currentId in frontier) {
                        var parentIds = GetParents( currentId ).Select( thought => thought.Id ).ToList();

                        // Guid.Empty is the not-found result of FirstOrDefault here, so a visited
                        // parent whose id is Guid.Empty would not be detected.
                        if (parentIds.FirstOrDefault( id => visited.Contains( id ) ) != Guid.Empty) {
                            cycleStart = currentId;
                            // Ends only the inner foreach; the check below then stops the
                            // level-by-level walk.
                            break;
                        }

                        foreach (var parentId in parentIds) {
                            nextFrontier.Add( parentId );
                        }

                        visited.Add( currentId );
                    }

                    if (cycleStart != Guid.Empty) {
                        break;
                    }

                    frontier = nextFrontier;
                }

                placed.Add( cycleStart );

                cyclePath = new List<Guid>();
                cyclePath.Add( cycleStart );
                cycleEntry = CreateEntry( cycleStart, cyclePath );
                _entries.Add( cycleEntry );
                entriesById.Add( cycleStart, cycleEntry );

                // Starts at the newly placed cycle start and runs while AddChildren keeps
                // appending, so only this component's descendants are processed. Already placed
                // thoughts are skipped inside AddChildren.
                for (var j = placed.Count - 1; j < placed.Count; j++) {
                    AddChildren( placed[j], placed, _entries, entriesById );
                }
            }

            // Adds a duplicate entry for each parent other than the one a thought was placed
            // under. Cycle starts have a path of length one, so the length check skips them.
            foreach (var thoughtId in allIds) {
                var parents = GetParents( thoughtId );

                if (parents.Count != 0 && entriesById.ContainsKey( thoughtId )) {
                    var path = entriesById[thoughtId].PathIds;
                    if (path.Count >= 2) {
                        // The parent the thought was placed under, which is the second-to-last id
                        // on its path.
                        var primaryParentId = path[path.Count - 2];
                        foreach (var parent in parents.Where( thought => thought.Id != primaryParentId )) {
                            var duplicatePath = new List<Guid>();
                            // The duplicate nests under the other parent's primary path, so its
                            // ancestors are all primary entries.
                            var parentEntry = entriesById[parent.Id];
                            duplicatePath.AddRange( parentEntry.PathIds );
                            duplicatePath.Add( thoughtId );

                            var duplicateEntry = CreateEntry( thoughtId, duplicatePath );
                            duplicateEntry.IsDuplicate = true;
                            _entries.Add( duplicateEntry );
                        }
                    }
                }
            }

            // Orders entries by their name-path sort keys, using TreeEntry.CompareTo.
            _entries.Sort();
        }

        /// <summary>
        /// Renders _entries as lines, adding one indent unit for each level below the root.
        /// Duplicates get a marker and no details. With includeDetails, a primary entry is followed
        /// by its export locations and its note lines, indented by its full depth.
        /// </summary>
        public string _xx___x_x_xx_xx_x_x_xx_x( bool includeDetails ) {
            var builder = new System.Text.StringBuilder();
            // Line ending depends on the platform reported by the Core helper.
            var lineEnd = Core._xxx_x__xxx________xxx_x.IsWindows ? "¤º" : DecodeString( "Ý", "Á \u0002óÜ=j\u0006~ýFÐWÃ\u0017" );
            foreach (var entry in _entries) {
                var depth = entry.PathIds.Count;
                for (var i = 0; i < depth - 1; i++) {
                    builder.Append( "ð" );
                }

                if (entry.IsDuplicate) {
                    builder.Append( DuplicateMarker );
                }

                builder.Append( GetThoughtName( entry.ThoughtId, false ) + lineEnd );

                if ((!entry.IsDuplicate) && includeDetails) {
                    var indent = "";
                    for (var j = 0; j < depth; j++) {
                        indent += DecodeString( "=", "q1\u0014}\u0082H" );
                    }

                    foreach (var location in GetExportLocations( entry.ThoughtId )) {
                        builder.Append( indent + LocationPrefix + location + lineEnd );
                    }

                    var notes = ReadNotes( entry.ThoughtId );
                    if (!string.IsNullOrWhiteSpace( notes )) {
                        // Splits on '\n' only, so any '\r' from Windows line endings stays at the
                        // end of each note line.
                        foreach (var line in notes.Split( '\n' )) {
                            builder.Append( indent + NotePrefix + line + lineEnd );
                        }
                    }
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Writes the tree under targetFolder in two passes: primary entries become folders with
        /// their content, then duplicates become links via createLink. Progress runs from 5 to 98.
        /// Cancellation is checked after each entry and each link, and it returns early, leaving
        /// partial output on disk.
        /// </summary>
        public void _xxxx__x_xx_x___xx_xx_( string targetFolder, Core._xxx_x___________x__x__x progress, Core._xx_x_xx_x_x_xx____xxxx progressReporter, CancellationToken cancellationToken, System.Action<string, string> createLink, System.Action<Core._____xxxxx____x_x_____x_._x____x_xxx_xxx_x__xx, string, string> exportNotes ) {
            System.IO.Directory.CreateDirectory( targetFolder );

            // folderNames maps a thought to its sanitized folder name, and folderPaths maps it to
            // its path relative to targetFolder. usedPaths collects every relative path handed
            // out, so names stay unique within a parent.
            var folderNames = new Dictionary<Guid, string>();
            var folderPaths = new Dictionary<Guid, string>();
            var usedPaths = new HashSet<string>();
            var duplicates = new List<TreeEntry>();

            progress._x__xxx_xx_xx____xx_x___ = Core._____xxxx_x_x_xx__xxx.Stage1Start;
            progress._xxx_____xx_xx__x_____x_ = Core._____xxxx_x_x_xx__xxx.None;
            progress._xxx__xx__xx___xxx_x_x_ = Core._x_x_xx___xxx_x_x_x___.GetText( "", 0, false );
            progress.__xxxxx_xxxxx__x_xxxxxxx = 5;
            progressReporter.____xx_x__xx__x_xxxxx___( progress );

            var total = _entries.Count;
            var done = 0;
            foreach (var entry in _entries) {
                var prefixBuilder = new System.Text.StringBuilder();
                // The prefix is built from the folder names of all ancestors on the path. Every
                // ancestor must already have been processed earlier in _entries, or the dictionary
                // lookup throws KeyNotFoundException.
                if (entry.PathIds.Count > 1) {
                    for (var i = 0; i < (entry.PathIds.Count - 1); i++) {
                        prefixBuilder.Append( folderNames[entry.PathIds[i]] + DecodeString( "þ", "\u0001ù°&øÊ\u0080óH±yñÐ\u00A0~" ) );
                    }
                }

                var prefix = prefixBuilder.ToString();
                var folderName = GetUniqueFolderName( prefix, entry.ThoughtId, usedPaths );
                var folderPath = prefix + folderName;
                // Only primary entries get folders and content. Duplicates are deferred so their
                // link targets exist by the time the links are made.
                if (!entry.IsDuplicate) {
                    folderNames.Add( entry.ThoughtId, folderName );
                    folderPaths.Add( entry.ThoughtId, folderPath );
                    usedPaths.Add( folderPath );

                    System.IO.Directory.CreateDirectory( targetFolder + DecodeString( "\u0090", "\u0093ßÑz^\u0011ô" ) + folderPath );
                    ExportThoughtContent( entry.ThoughtId, targetFolder + "9" + folderPath, createLink, exportNotes );
                } else {
                    duplicates.Add( entry );
                }

                done++;

                var localCount = done;

                // Scales completed entries into the 5 to 98 range. For example, with total 4 and
                // done 2, the value is 5 + (int)46.5, which is 51.
                progress.__xxxxx_xxxxx__x_xxxxxxx = 5 + (int)(93d * ( (double)localCount / total ));
                progressReporter.____xx_x__xx__x_xxxxx___( progress );

                if (cancellationToken.IsCancellationRequested) {
                    return;
                }
            }

            progress._xxx__xx__xx___xxx_x_x_ = Core._x_x_xx___xxx_x_x_x___.GetText( DecodeString( "\u009B\u009D\u009C\u009C\u0088vMyvrJK\u001Dy3-.\"4\n\u000C4\u0016ìãëçÐÊÄÚË", "¦·f\u001AD¸\u001B" ), 0, false );
            progress.__xxxxx_xxxxx__x_xxxxxxx = 98;
            progress._xxx_____xx_xx__x_____x_ = Core._____xxxx_x_x_xx__xxx.LinkStart;

            progressReporter.____xx_x__xx__x_xxxxx___( progress );

            foreach (var duplicate in duplicates) {
                // The parent this duplicate is shown under, whose folder will hold the link.
                var parentId = duplicate.PathIds[duplicate.PathIds.Count - 2];
                // The unique-name check here uses the parent's folder path as the prefix.
                string linkName = GetUniqueFolderName( folderPaths[parentId], duplicate.ThoughtId, usedPaths );
                var linkPath = folderPaths[parentId] + DecodeString( " ", "ßË%>¬öß:*òo" ) + linkName;

                usedPaths.Add( linkPath );
                // The link lives inside the parent's folder and points to the thought's primary
                // folder, which the first pass recorded in folderPaths.
                createLink( targetFolder + "\u0094" + linkPath, targetFolder + DecodeString( "S", "é\u0095\u008EnÚ2W±v¿" ) + folderPaths[duplicate.ThoughtId] );

                if (cancellationToken.IsCancellationRequested) {
                    return;
                }
            }
        }

        /// <summary>
        /// Fills one thought's folder. File attachments are copied and note directories are copied
        /// recursively. Child and attachment links become links, and the thought's notes are handed
        /// to exportNotes. Included files are copied and export attachments are written as UTF-8
        /// text files.
        /// </summary>
        void ExportThoughtContent( Guid thoughtId, string folder, Action<string, string> createLink, Action<Core._____xxxxx____x_x_____x_._x____x_xxx_xxx_x__xx, string, string> exportNotes ) {
            var subFolder = "";

            foreach (var attachment in GetFileAndNoteAttachments( thoughtId )) {
                var info = _brainStore._xxxx_xx_xxxxx___xx_xx__( attachment.Id );

                if (info.___x_xxx_xx_xxx_xx____xx == Model._x__xxxxx___x____x___xxx.File) {
                    if (System.IO.File.Exists( info._xx__xx_x____xx_xx__xxxx )) {
                        var targetFile = folder + DecodeString( "½", "Î¨\u009D}" ) + info._xx___x_x_xx_xx_xx__x_;

                        // An existing target file is never overwritten; the collision is logged
                        // instead.
                        if (!System.IO.File.Exists( targetFile )) {
                            System.IO.File.Copy( info._xx__xx_x____xx_xx__xxxx, targetFile );
                        } else {
                            Log.__xx_xxxxxxxx___xxxxx_xx( _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_( DecodeString( "¬\u0098\u0089fkua?EBDR'-p\u007F:\u0010\u001C\u001F\u0013âéûó½ÅßÆØ£¯£°²\u0097Ê\u0083\u009Dch|q<NEBL\u001F*$?>\u000E\u0010YM^", "ü\u0095\u0013H+a" ) + targetFile ) );
                        }
                    } else {
                        Log.__xx_xxxxxxxx___xxxxx_xx( _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_( "Âçä³®³¶\x1E\x11µ¤\x05\tßòúêÚÜîÞ¨ \x1C\xad\xa7®´íïëêæ\rÌ÷Õ¤Èâ»òÉÀË£" + info._xx__xx_x____xx_xx__xxxx ) );
                    }
                } else if (info.___x_xxx_xx_xxx_xx____xx == Model._x__xxxxx___x____x___xxx.Note) {
                    if (System.IO.Directory.Exists( info._xx__xx_x____xx_xx__xxxx )) {
                        // Copies the note directory through the helper; the two true flags are
                        // passed as they stand.
                        _xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_._xxxx_xxxxxxxx___xxxx__( info._xx__xx_x____xx_xx__xxxx, folder + DecodeString( "\u000F", "ÀÁ\u009EþÊë\u007F" ) + info._xx___x_x_xx_xx_xx__x_, true, true );
                    } else {
                        Log.__xx_xxxxxxxx___xxxxx_xx( _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_( "ÒßËàììâäÞ®©ßªªö\x0F\x07<:O\x0C\x16\"\"\x0F*+ã -9\x011WTDW]" + info._xx__xx_x____xx_xx__xxxx ) );
                    }
                }
            }

            foreach (var linkAttachment in GetLinkedAttachments( thoughtId )) {
                var linkInfo = _brainStore._xxxx_xx_xxxxx___xx_xx__( linkAttachment.Id );
                // Creates a link named after the attachment that points at the attachment's stored
                // location.
                createLink( folder + DecodeString( "®", "ycø«±W-U6õ\u009B$" ) + linkInfo._xx___x_x_xx_xx_xx__x_, linkInfo._xx__xx_x____xx_xx__xxxx );
            }

            // subFolder is passed both to note retrieval and to exportNotes, and included files
            // below are placed under folder plus subFolder.
            var noteContent = _brainStore.__xxxxxx_____x_x__x_x_( thoughtId, Model._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Child, false, true, false, subFolder );
            exportNotes( noteContent, folder, subFolder );

            foreach (var included in GetIncludedAttachments( thoughtId )) {
                var includedInfo = _brainStore._xxxx_xx_xxxxx___xx_xx__( included.Id );
                if (System.IO.File.Exists( includedInfo._xx__xx_x____xx_xx__xxxx )) {
                    var includeFolder = folder + DecodeString( "å", "_±vC\u0013æ" ) + subFolder;

                    // Creates the target folder before each copy. Unlike the file attachments
                    // above, File.Copy here does not check for an existing target, so a name clash
                    // throws IOException.
                    System.IO.Directory.CreateDirectory( includeFolder );
                    System.IO.File.Copy( includedInfo._xx__xx_x____xx_xx__xxxx, includeFolder + DecodeString( "\u0019", "WªÔ_v;J\u001CÚ" ) + includedInfo._xx___x_x_xx_xx_xx__x_ );
                } else {
                    Log.__xx_xxxxxxxx___xxxxx_xx( _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_( DecodeString( "¶°£¦ñÓÖÐÉÝÇÆÄî÷ïøýíïûîôö\r þ\x00", ">Qâh?R?\u0081ê\u007F¤,¨" ) + includedInfo._xx__xx_x____xx_xx__xxxx + "¼" ) );
                }
            }

            foreach (var exportAttachment in GetExportAttachments( thoughtId )) {
                var exportInfo = _brainStore._xxxx_xx_xxxxx___xx_xx__( exportAttachment.Id );
                var content = "" + exportInfo._xxxxx______xxx_;
                // Content is prefixed with "" so a null value becomes an empty file rather than an
                // exception.
                System.IO.File.WriteAllText( folder + "\x86" + MakeSafeName( exportInfo._xx___x_x_xx_xx_xx__x_ ) + "Z\x0E", content, new System.Text.UTF8Encoding() );
            }
        }

        /// <summary>
        /// Sanitizes a name through the helper, truncates it to MaxNameLength, and trims it.
        /// Trimming after truncation removes any space exposed by the cut.
        /// </summary>
        string MakeSafeName( string name ) {
            name = _xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_._______x_x__x___xx_x_( name, false, true );

            if (name.Length > MaxNameLength) {
                name = name.Substring( 0, MaxNameLength ).Trim();
            }

            return name.Trim();
        }

        /// <summary>
        /// Produces a folder name that is unique for the given prefix. Trailing dots and spaces are
        /// stripped, because Windows does not allow names that end in them.
        /// </summary>
        string GetUniqueFolderName( string prefix, Guid thoughtId, HashSet<string> usedPaths ) {
            var name = GetThoughtName( thoughtId, false );
            name = MakeSafeName( name );
            var length = name.Length;
            while (length > 0 && ((name[length - 1] == '.') || (name[length - 1] == ' '))) {
                length--;
            }

            // A name made only of dots and spaces, or an empty one, is replaced by a fixed
            // fallback name.
            if (length == 0) {
                name = DecodeString( "×", "æC\u001A¶" );
            } else {
                name = length == name.Length ? name : name.Remove( length );
            }

            if (!usedPaths.Contains( prefix + name )) {
                return name;
            }

            // On a collision it appends fixed text and a counter from 2 upward. For example, if
            // the name and its variant with 2 are both used, the variant with 3 is returned.
            var counter = 2;
            while (true) {
                var candidate = name + "IX" + string.Format( "{0}", counter ) + DecodeString( "|", "ÏE\u008B´\u0091" );
                if (!usedPaths.Contains( prefix + candidate )) {
                    return candidate;
                }

                counter++;
            }
        }

        /// <summary>
        /// Places each unplaced child of parentId under one of its already placed parents. With
        /// several placed parents, it picks the one with the most children, and a tie keeps the
        /// first parent found. The child is appended to placed, so callers iterating placed visit
        /// it later.
        /// </summary>
        void AddChildren( Guid parentId, List<Guid> placed, List<TreeEntry> entries, Dictionary<Guid, TreeEntry> entriesById ) {
            foreach (var child in GetChildren( parentId )) {
                if (!entriesById.ContainsKey( child.Id )) {
                    var chosenParentId = Guid.Empty;
                    var placedParentCount = 0;
                    foreach (var parent in GetParents( child.Id )) {
                        if (placed.Contains( parent.Id )) {
                            placedParentCount++;
                            chosenParentId = parent.Id;
                        }
                    }

                    // Cannot happen when called from parentId's own children, since parentId is
                    // placed; the throw guards that assumption.
                    if (placedParentCount == 0) {
                        throw new Exception( "ÊâóòÁÈÜ\u0097Û·¾¼¨ÁÅÏ\u0098\u0092%|rhDF[E\x1D+%r-\b\x02N\x16\tñøôöë\x86ÝÕÉ§§¤÷²\u008c\u009f\x87" );
                    }

                    if (placedParentCount != 1) {
                        int minChildren = -1, maxChildren = -1;
                        foreach (var parent in GetParents( child.Id )) {
                            if (placed.Contains( parent.Id )) {
                                var childCount = GetChildren( parent.Id ).Count;
                                // For example, placed parents with 3 and 5 children choose the one
                                // with 5. If PreferParentWithMostChildren were false, the one with
                                // 3 would be chosen.
                                if (PreferParentWithMostChildren) {
                                    if (maxChildren == -1 || childCount > maxChildren) {
                                        maxChildren = childCount;
                                        chosenParentId = parent.Id;
                                    }
                                } else if (minChildren == -1 || childCount < minChildren) {
                                    minChildren = childCount;
                                    chosenParentId = parent.Id;
                                }
                            }
                        }
                    }

                    var path = new List<Guid>();
                    var parentEntry = entriesById[chosenParentId];
                    if (parentEntry != null && parentEntry.PathIds != null) {
                        path.AddRange( parentEntry.PathIds );
                    }

                    var childId = child.Id;
                    path.Add( childId );
                    var entry = CreateEntry( childId, path );
                    entries.Add( entry );
                    entriesById.Add( childId, entry );
                    placed.Add( childId );
                }
            }
        }

        /// <summary>
        /// Single throws unless exactly one thought has the id. useName picks the Name property
        /// (used for sort keys) over the other name property (used for display and folder names).
        /// </summary>
        string GetThoughtName( Guid thoughtId, bool useName = false ) {
            if (useName) {
                return _brainData._x____x__xx_xx_____x__x_.Single( thought => thought.Id == thoughtId ).Name;
            } else {
                return _brainData._x____x__xx_xx_____x__x_.Single( thought => thought.Id == thoughtId ).__x_x_xxx___x_x___x__x__;
            }
        }

        List<Model._xxx_x__x_x_x_____xx__x> GetChildren( Guid parentId ) {
            // A thought link of Parent relation stores the parent as ThoughtIdA and the child as
            // ThoughtIdB. The result follows the order of the thoughts collection, not the order
            // of the links.
            var childIds = _brainData.__xx__xx__xxx__x_x_xx_.Where( link => link.Kind == Model._xxxxx____xx_xx__xxxx__x.Thought && link.Relation == Model._x_xxx__xxxx__xx__x_x__x.Parent && link.ThoughtIdA == parentId ).Select( link => link.ThoughtIdB ).ToList();
            return _brainData._x____x__xx_xx_____x__x_.Where( thought => childIds.Contains( thought.Id ) ).ToList();
        }

        /// <summary>
        /// Mirror of GetChildren: selects the links whose ThoughtIdB is the child and returns the
        /// ThoughtIdA thoughts.
        /// </summary>
        List<Model._xxx_x__x_x_x_____xx__x> GetParents( Guid childId ) {
            var parentIds = _brainData.__xx__xx__xxx__x_x_xx_.Where( link => link.Kind == Model._xxxxx____xx_xx__xxxx__x.Thought && link.Relation == Model._x_xxx__xxxx__xx__x_x__x.Parent && link.ThoughtIdB == childId ).Select( link => link.ThoughtIdA ).ToList();
            return _brainData._x____x__xx_xx_____x__x_.Where( thought => parentIds.Contains( thought.Id ) ).ToList();
        }

        List<Model._x____x____x_xx_x___x_xx> GetExportAttachments( Guid thoughtId ) {
            return _brainData.___x___x_____xxx__x_x_xx.Where( attachment => attachment.SourceId == thoughtId && attachment.Type == Model._x__xxxxx___x____x___xxx.Export ).ToList();
        }

        List<Model._x____x____x_xx_x___x_xx> GetIncludedAttachments( Guid thoughtId ) {
            return _brainData.___x___x_____xxx__x_x_xx.Where( attachment => attachment.SourceId == thoughtId && ( ( attachment.Type == Model._x__xxxxx___x____x___xxx.IncludeFileRelation ) || ( attachment.Type == Model._x__xxxxx___x____x___xxx.IncludeNoteRelation ) ) ).ToList();
        }

        List<Model._x____x____x_xx_x___x_xx> GetFileAndNoteAttachments( Guid thoughtId ) {
            return _brainData.___x___x_____xxx__x_x_xx.Where( attachment => attachment.SourceId == thoughtId && ( ( attachment.Type == Model._x__xxxxx___x____x___xxx.File ) || ( attachment.Type == Model._x__xxxxx___x____x___xxx.Note ) ) ).ToList();
        }

        List<Model._x____x____x_xx_x___x_xx> GetLinkedAttachments( Guid thoughtId ) {
            return _brainData.___x___x_____xxx__x_x_xx.Where( attachment => attachment.SourceId == thoughtId && ( ( attachment.Type == Model._x__xxxxx___x____x___xxx.Child ) || ( attachment.Type == Model._x__xxxxx___x____x___xxx.Attachment ) ) ).ToList();
        }

        List<string> GetExportLocations( Guid thoughtId ) {
            return _brainData.___x___x_____xxx__x_x_xx.Where( attachment => attachment.SourceId == thoughtId && attachment.Type == Model._x__xxxxx___x____x___xxx.Export ).Select( attachment => attachment.Location ).ToList();
        }

        string ReadNotes( Guid thoughtId ) {
            // Picks the most recently modified qualifying attachment. It returns an empty string
            // when there is none or when the opened note fails its check, and otherwise the whole
            // stream as text. Both the note and the reader are disposed.
            var noteAttachment = _brainData.___x___x_____xxx__x_x_xx.Where( attachment => attachment.SourceId == thoughtId && attachment.___xxx_xx__x__xx__x_xxxx ).OrderByDescending( attachment => attachment.ModificationDateTime ).FirstOrDefault();

            if (noteAttachment == null) {
                return "";
            }

            using (var note = _brainStore.__xx___x__x_xx___x_x____( noteAttachment.Id )) {
                if (!note._xx_xx_xxx_xxx___x_x_x__) {
                    return "";
                }

                using (var reader = new System.IO.StreamReader( note._x__x__x___x__x_xx_xx_xx )) {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Builds the sort key from each path name followed by the separator, then lowercases it.
        /// Entries sharing a path prefix therefore share a key prefix.
        /// </summary>
        TreeEntry CreateEntry( Guid thoughtId, List<Guid> pathIds ) {
            var sortKey = "";
            foreach (var id in pathIds) {
                sortKey = sortKey + GetThoughtName( id, true ) + PathSeparator;
            }

            return new TreeEntry( thoughtId, pathIds, sortKey.ToLower() );
        }

        static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Log = _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger( DecodeString( "gR$\n=74\nE1\u0016òâ\u00A0ÝõÆØÐÊÜ®´\u0091£\u0092\u0086\u0082\u0083\u009Bt", "Ñ£õÇ\u009EàV" ) );

        /// <summary>
        /// Symmetric XOR transform, so applying it twice with the same key restores the text. The
        /// key needs at least four characters. The seed is the char-wrapped sum of the first four
        /// key characters, and character i is XORed with (seed + 7*i) % 255. For example, with seed
        /// 100, i = 0 uses 100 and i = 2 uses 114.
        /// </summary>
        static string DecodeString( string text, string key ) {
            var seed = (char)( key[0] + key[1] + key[2] + key[3] );
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)( chars[i] ^ ( ( seed + ( i * 7 ) ) % 255 ) );
            }

            return new string( chars );
        }

        static readonly string PathSeparator = DecodeString( "èõì\u0093¡³¦¦HL5,=", "" );
        static readonly string DuplicateMarker = DecodeString( "Z\u00A0", "" );
        static readonly string NotePrefix = DecodeString( "¨¬", "O¹\u0087ô\u0084" );
        static readonly string LocationPrefix = DecodeString( "?;", "sÃ\u008FM\u001AJÎ\u008C.hm·J!z" );
        /// <summary>
        /// Fixed to true, so AddChildren always prefers the placed parent with the most children.
        /// </summary>
        static readonly bool PreferParentWithMostChildren = true;
    }
}
