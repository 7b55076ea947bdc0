using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

namespace WelreLio._xxxxxx___xxx____xx_x__x
{
	public class QueueItem {
            public enum DelayLevel
            {
                None = 0,
                Minimal = 1,
                Short = 2,
                Medium = 3,
                Long = 4
            }

            private QueueItem.DelayLevel delayLevel;

            public System.Guid Id { get; set; }

            public System.Guid NoteId { get; set; }

            public System.Guid LinkedNoteId { get; set; }

            public System.Guid TargetNoteId { get; set; }

            public ___x___x____xx_x__x_xx_ Type { get; set; }

            public string Data { get; set; }

            public int Progress { get; set; }

            public QueueItem.DelayLevel Delay
            {
                set
                {
                    delayLevel = value;

                    var delayTime = 1;
                    switch (delayLevel)
                    {
                        case QueueItem.DelayLevel.None:
                            delayTime = 0;
                            break;
                        case QueueItem.DelayLevel.Minimal:
                            delayTime = 1;
                            break;
                        case QueueItem.DelayLevel.Short:
                            delayTime = 500;
                            break;
                        case QueueItem.DelayLevel.Medium:
                            delayTime = 2000;
                            break;
                        case QueueItem.DelayLevel.Long:
                            delayTime = 3000;
                            break;
                    }
                    DelayTime = delayTime;
                }
            }

            public int DelayTime { get; private set; }

            public bool IsInProgress {
                get
                {
                    return Progress > -1 && Progress < 100;
                }
            }

            public QueueItem()
            {
                Progress = -1;
            }

            public ___xxxx_xxx__x_xxx_x_xx Extra { get; set; }

            public int Counter { get; set; }

            public ___xxxx_xxx__x_xxx_x_xx Result { get; set; }

            /// <summary>
            /// Checks whether the given values match the queue item's values regarding a given filter.
            /// The values can be null, in which case they are skipped.
            /// </summary>
            /// <param name="noteId">The note ID.</param>
            /// <param name="linkToWebId">The link to web ID.</param>
            /// <param name="linkToNoteId">The link to note ID.</param>
            /// <param name="typeFilter">The item type; if set, the item's type must match it.</param>
            /// <returns>Yes if matching, no otherwise.</returns>
            public bool Matches(System.Guid noteId, System.Nullable<System.Guid> linkToWebId,
                    System.Nullable<System.Guid> linkToNoteId, System.Nullable<___x___x____xx_x__x_xx_> typeFilter)
            {
                return Matches(this, noteId, linkToWebId, linkToNoteId, typeFilter);
            }

            /// <summary>
            /// Generates a queue item for searching a note.
            /// </summary>
            /// <param name="searchTerm">The search note term.</param>
            /// <param name="delay">The delay level.</param>
            /// <param name="extra">The extra value.</param>
            /// <returns>The queue item.</returns>
            public static QueueItem CreateSearch(string searchTerm,
                QueueItem.DelayLevel delay,
                ___xxxx_xxx__x_xxx_x_xx extra)
            {
                return Create(
                    new QueueItem {
                        Type = ___x___x____xx_x__x_xx_._x___x____x_xxx_
                    },
                    searchTerm, delay, extra);
            }

            /// <summary>
            /// Generates a queue item for encrypting a note.
            /// </summary>
            /// <param name="content">The note content.</param>
            /// <param name="noteId">The note ID.</param>
            /// <param name="delay">The delay level.</param>
            /// <param name="extra">The extra value.</param>
            /// <returns>The queue item.</returns>
            public static QueueItem CreateEncrypt(string content,
                System.Guid noteId,
                QueueItem.DelayLevel delay,
                ___xxxx_xxx__x_xxx_x_xx extra)
            {
                return Create(
                    new QueueItem {
                        Type = ___x___x____xx_x__x_xx_._xxx__x_xxx____xx____x__,
                        NoteId = noteId
                    }, content, delay, extra);
            }

            /// <summary>
            /// Generates a queue item for decrypting a note.
            /// </summary>
            /// <param name="content">The note content.</param>
            /// <param name="noteId">The note ID.</param>
            /// <param name="delay">The delay level.</param>
            /// <param name="extra">The extra value.</param>
            /// <returns>The queue item.</returns>
            public static QueueItem CreateDecrypt(string content,
                System.Guid noteId,
                QueueItem.DelayLevel delay,
                ___xxxx_xxx__x_xxx_x_xx extra)
            {
                return Create(
                    new QueueItem {
                        Type = ___x___x____xx_x__x_xx_.__xx__xx_x_xx__x___xx_xx,
                        NoteId = noteId
                    }, content, delay, extra);
            }

            /// <summary>
            /// Generates a queue item for a note link.
            /// </summary>
            /// <param name="data">The item data.</param>
            /// <param name="linkedNoteId">The linked note ID.</param>
            /// <param name="targetNoteId">The note ID.</param>
            /// <param name="delay">The delay level.</param>
            /// <param name="extra">The extra value.</param>
            /// <returns>The queue item.</returns>
            public static QueueItem CreateLink(string data,
                System.Guid linkedNoteId, System.Guid targetNoteId,
                QueueItem.DelayLevel delay,
                ___xxxx_xxx__x_xxx_x_xx extra)
            {
                return Create(
                    new QueueItem {
                        Type = ___x___x____xx_x__x_xx_._xx_x_x__x_xx__xxxxxx_xx,
                        LinkedNoteId = linkedNoteId,
                        TargetNoteId = targetNoteId
                    }, data, delay, extra);
            }

            /// <summary>
            /// Generates a queue item for more details about the note.
            /// </summary>
            /// <param name="data">The item data.</param>
            /// <param name="targetNoteId">The note ID.</param>
            /// <param name="delay">The delay level.</param>
            /// <param name="extra">The extra value.</param>
            /// <returns>The queue item.</returns>
            public static QueueItem CreateDetails(string data,
                System.Guid targetNoteId,
                QueueItem.DelayLevel delay,
                ___xxxx_xxx__x_xxx_x_xx extra)
            {
                return Create(
                    new QueueItem {
                        Type = ___x___x____xx_x__x_xx_._x_xx_xxxx__x_xx___xxx_,
                        TargetNoteId = targetNoteId
                    }, data, delay, extra);
            }

            /// <summary>
            /// Fills in the common values of a queue item.
            /// </summary>
            /// <param name="item">The queue item to fill in.</param>
            /// <param name="data">The item data (can be the search term).</param>
            /// <param name="delay">The delay level.</param>
            /// <param name="extra">The extra value (null if not applicable).</param>
            /// <returns>The queue item.</returns>
            private static QueueItem Create(QueueItem item,
                string data,
                QueueItem.DelayLevel delay,
                ___xxxx_xxx__x_xxx_x_xx extra)
            {
                item.Id = System.Guid.NewGuid();
                item.Data = data;
                item.Delay = delay;
                item.Extra = extra;

                return item;
            }

            /// <summary>
            /// Checks whether the given values match the queue item's values regarding a given filter.
            /// The values can be null, in which case they are skipped.
            /// </summary>
            /// <param name="item">The queue item.</param>
            /// <param name="noteId">The note ID.</param>
            /// <param name="linkToWebId">The link to web ID.</param>
            /// <param name="linkToNoteId">The link to note ID.</param>
            /// <param name="typeFilter">The item type; if set, the item's type must match it.</param>
            /// <returns>Yes if matching, no otherwise.</returns>
            public static bool Matches(QueueItem item, System.Guid noteId, System.Nullable<System.Guid> linkToWebId,
                System.Nullable<System.Guid> linkToNoteId, System.Nullable<___x___x____xx_x__x_xx_> typeFilter)
            {
                bool isMatching = false;
                if (!typeFilter.HasValue || item.Type == typeFilter.Value)
                {
                    // search items always match
                    if (item.Type == ___x___x____xx_x__x_xx_._x___x____x_xxx_)
                    {
                        isMatching = true;
                    }
                    // check if the encryption item was created for the given note
                    else if (item.Type == ___x___x____xx_x__x_xx_._xxx__x_xxx____xx____x__
                             && linkToWebId == item.NoteId)
                    {
                        isMatching = true;
                    }
                    // check if the link item was created for the given linked note and note
                    else if (item.Type == ___x___x____xx_x__x_xx_._xx_x_x__x_xx__xxxxxx_xx
                             && item.LinkedNoteId == linkToNoteId
                             && item.TargetNoteId == noteId)
                    {
                        isMatching = true;
                    }
                    // check if the details item was created for the given note
                    else if (item.Type ==
                             ___x___x____xx_x__x_xx_._x_xx_xxxx__x_xx___xxx_
                             && item.TargetNoteId == noteId)
                    {
                        isMatching = true;
                    }
                    // check if the decryption item was created for the given note
                    else if (item.Type ==
                             ___x___x____xx_x__x_xx_.__xx__xx_x_xx__x___xx_xx
                             && linkToWebId == item.NoteId)
                    {
                        isMatching = true;
                    }
                }

                return isMatching;
            }
        }
}
