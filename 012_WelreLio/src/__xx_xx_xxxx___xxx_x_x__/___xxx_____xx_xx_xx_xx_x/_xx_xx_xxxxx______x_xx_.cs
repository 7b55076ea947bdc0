using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using WelreLio.__xxx___xx_x_x____xx_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio.__xx_xx_xxxx___xxx_x_x__.___xxx_____xx_xx_xx_xx_x
{
    /// <summary>
    /// Suport pour de la recherche locale de documents (bcp de documents). Tous les documents sont indexés.
    /// </summary>
    public partial class _xx_xx_xxxxx______x_xx_ : ISearcher, IDisposable
    {
        void AddThoughtDocument(
            string brainId, int category,
            string itemId, string name, string label
            , int kind, int favorite, int acType
            , string typeId, string parentIds, long createTicks, long modifTicks
            , long indexTicks)
        {
            if (___xxx_x_x_xx_xxxx_x_x_x)
            {
                return;
            }

            var titleFields = new TextField(_xxx______x_x___xxx_xx_x, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var subtitleFields = new TextField(_x_xx__x_xxx_x___xx__x__, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var markdown1Fields = new TextField(__x_x_xx_x__xxxx__xx_xx, name, Field.Store.YES)
            {
                Boost = 12F
            };

            var markdown2Fields = new TextField(_x_xxx__xx_x_x_x_xx_x, name, Field.Store.YES)
            {
                Boost = 12F
            };

            Document doc = new()
            {
                new Int32Field(_xx__x_x_x_xxxx_xxx, 2, Field.Store.NO),
                new StringField(___xxx_x_x__xx_xxxxx, brainId, Field.Store.NO),
                new Int32Field(_x_x_xxx_xx_x_xxxxx__x_x, category, Field.Store.YES),
                new StringField(___x___xxx______x_xxx__, itemId, Field.Store.NO),
                titleFields,
                subtitleFields,
                markdown1Fields,
                markdown2Fields,
                new TextField(_xx_xxxx_xx_xxxx___xxxx_, GetInitials(name), Field.Store.YES),
                new TextField(_xxx_x___x_xx_xx____xxx,  name, Field.Store.NO),
                new TextField(_______x_x_x_x_xxx_xx_x_, label, Field.Store.YES),
                new TextField(_xx__xx_____x_x_x____x_, GetInitials(label), Field.Store.YES),
                new Int32Field(__xxxx_xxxxx_x__xxx__xxx, kind, Field.Store.YES),
                new Int32Field(_xxxx_xx__xx_xx_x_x__x__, favorite, Field.Store.NO),
                new Int32Field(__xx__xx____x__xxx, acType, Field.Store.YES),
                new StringField(__x_x_x_____x_x__xxx__x_, typeId, Field.Store.YES),
                new TextField(__x_xx_____x_x_x__x___, parentIds, Field.Store.YES),
                new Int64Field(__xxxxxx_x_x_x____x_x__x, createTicks, Field.Store.YES),
                new Int64Field(_xx__x___x_x___x_xxxx_xx, modifTicks, Field.Store.YES),
                new Int64Field(_xxxx_x_xx_xx_x________, indexTicks, Field.Store.YES)
            };

            _x__x_xx__xx__x_x_x_x.AddDocument(doc);
        }

        void AddNamedItemDocument(
            string brainId, int category,
            string itemId, string name, string label
            , int kind, int favorite
            , string typeId, long createTicks, long modifTicks
            , long indexTicks)
        {
            if (___xxx_x_x_xx_xxxx_x_x_x)
            {
                return;
            }

            var titleFields = new TextField(_xxx______x_x___xxx_xx_x, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var subtitleFields = new TextField(_x_xx__x_xxx_x___xx__x__, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var markdown1Fields = new TextField(__x_x_xx_x__xxxx__xx_xx, name, Field.Store.YES)
            {
                Boost = 12F
            };

            var markdown2Fields = new TextField(_x_xxx__xx_x_x_x_xx_x, name, Field.Store.YES)
            {
                Boost = 12F
            };

            Document doc = new()
            {
                new Int32Field(_xx__x_x_x_xxxx_xxx, 3, Field.Store.NO),
                new StringField(___xxx_x_x__xx_xxxxx, brainId, Field.Store.NO),
                new Int32Field(_x_x_xxx_xx_x_xxxxx__x_x, category, Field.Store.YES),
                new StringField(___x___xxx______x_xxx__, itemId, Field.Store.NO),
                titleFields,
                subtitleFields,
                markdown1Fields,
                markdown2Fields,
                new TextField(_xx_xxxx_xx_xxxx___xxxx_, GetInitials(name), Field.Store.YES),
                new TextField(_xxx_x___x_xx_xx____xxx,  name, Field.Store.NO),
                new TextField(_______x_x_x_x_xxx_xx_x_, label, Field.Store.YES),
                new TextField(_xx__xx_____x_x_x____x_, GetInitials(label), Field.Store.YES),
                new Int32Field(_x__x__xx_x___xx_x__x_x_, kind, Field.Store.YES),
                new Int32Field(_xxxx_xx__xx_xx_x_x__x__, favorite, Field.Store.NO),
                new StringField(__x_x_x_____x_x__xxx__x_, typeId, Field.Store.YES),
                new Int64Field(__xxxxxx_x_x_x____x_x__x, createTicks, Field.Store.YES),
                new Int64Field(_xx__x___x_x___x_xxxx_xx, modifTicks, Field.Store.YES),
                new Int64Field(_xxxx_x_xx_xx_x________, indexTicks, Field.Store.YES)
            };

            _x__x_xx__xx__x_x_x_x.AddDocument(doc);
        }

        void AddAttachmentDocument(
            string brainId, int category,
            string itemId, string name, int attachmentType
            , string sourceId, int favorite
            , string content, int acType
            , string location, string details
            , long createTicks, long modifTicks, long indexTicks)
        {
            if (___xxx_x_x_xx_xxxx_x_x_x)
            {
                return;
            }

            var titleFields = new TextField(_xxx______x_x___xxx_xx_x, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var subtitleFields = new TextField(_x_xx__x_xxx_x___xx__x__, name, Field.Store.YES)
            {
                Boost = 2F
            };

            Document doc = new()
            {
                new Int32Field(_xx__x_x_x_xxxx_xxx, 4, Field.Store.NO),
                new StringField(___xxx_x_x__xx_xxxxx, brainId, Field.Store.NO),
                new Int32Field(_x_x_xxx_xx_x_xxxxx__x_x, category, Field.Store.YES),
                new StringField(___x___xxx______x_xxx__, itemId, Field.Store.NO),
                titleFields,
                subtitleFields,
                new TextField(_xx_xxxx_xx_xxxx___xxxx_, GetInitials(name), Field.Store.YES),
                new TextField(_xxx_x___x_xx_xx____xxx,  name, Field.Store.NO),
                new TextField(__xx__xx__xxx__xxx___, content, Field.Store.YES),
                new Int32Field(__x___xx____xx_xxxx_xx_, attachmentType, Field.Store.YES),
                new Int32Field(__xx__xx____x__xxx, acType, Field.Store.YES),
                new StringField(_xx_x_____xxx__xxxx__xx, sourceId, Field.Store.NO),
                new Int32Field(_xxxx_xx__xx_xx_x_x__x__, favorite, Field.Store.NO),
                new StringField(_x__x___xx_xxx_xx__x__x, location, Field.Store.YES),
                new TextField(__x_xx__xxxxx_xxxxx, details, Field.Store.YES),
                new Int64Field(__xxxxxx_x_x_x____x_x__x, createTicks, Field.Store.YES),
                new Int64Field(_xx__x___x_x___x_xxxx_xx, modifTicks, Field.Store.YES),
                new Int64Field(_xxxx_x_xx_xx_x________, indexTicks, Field.Store.YES)
            };

            _x__x_xx__xx__x_x_x_x.AddDocument(doc);
        }

        void AddPageDocument(
            string brainId, int category,
            string itemId, string name, string pageLabel
            , string documentName, int favorite
            , string content, int acType
            , long createTicks, long modifTicks, long indexTicks)
        {
            if (___xxx_x_x_xx_xxxx_x_x_x)
            {
                return;
            }

            var titleFields = new TextField(_xxx______x_x___xxx_xx_x, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var subtitleFields = new TextField(_x_xx__x_xxx_x___xx__x__, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var pageNumber = documentName + _____x_x_xxxxxx_____xx("ù", "îåÓ15\u0092ÜÛ¿") + pageLabel;
            Document doc = new()
            {
                new Int32Field(_xx__x_x_x_xxxx_xxx, 7, Field.Store.NO),
                new StringField(___xxx_x_x__xx_xxxxx, brainId, Field.Store.NO),
                new Int32Field(_x_x_xxx_xx_x_xxxxx__x_x, category, Field.Store.YES),
                new StringField(___x___xxx______x_xxx__, itemId, Field.Store.NO),
                titleFields,
                subtitleFields,
                new TextField(_xx_xxxx_xx_xxxx___xxxx_, GetInitials(name), Field.Store.YES),
                new TextField(_xxx_x___x_xx_xx____xxx,  name, Field.Store.NO),
                new TextField(__xx__xx__xxx__xxx___, content, Field.Store.YES),
                new TextField(__x_xx__xxxxx_xxxxx, pageNumber, Field.Store.YES),
                new Int32Field(_xxxx_xx__xx_xx_x_x__x__, favorite, Field.Store.NO),
                new Int32Field(__xx__xx____x__xxx, acType, Field.Store.YES),
                new Int64Field(__xxxxxx_x_x_x____x_x__x, createTicks, Field.Store.YES),
                new Int64Field(_xx__x___x_x___x_xxxx_xx, modifTicks, Field.Store.YES),
                new Int64Field(_xxxx_x_xx_xx_x________, indexTicks, Field.Store.YES)
            };
            _x__x_xx__xx__x_x_x_x.AddDocument(doc);
        }


        string GetInitials(string text)
        {
            string normalized = ______x_xxxx___xxxx_x_x_.___x___x_xxx_x_x_xx_xx_x(text);
            if (!string.IsNullOrEmpty(normalized))
            {
                return string.Join("", normalized.Split()
                                                 .Where(word => !string.IsNullOrEmpty(word))
                                                 .Select(word => word[0]));
            }

            return "";
        }

        void ScheduleCommit()
        {
            lock (________xxx_x_xx_x___xxx)
            {
                if (_x__xxxx__xxxx_xx_xxxx_x)
                {
                    return;
                }

                _x__xxxx__xxxx_xx_xxxx_x = true;
            }

            if (_x__x____xxx__xxxx_____ is not null)
            {
                _x__x____xxx__xxxx_____.Elapsed -= OnCommitTimerElapsed;
                _x__x____xxx__xxxx_____.Dispose();
            }

            _x__x____xxx__xxxx_____ = new System.Timers.Timer(5 * 1000)
            {
                AutoReset = false,
                Enabled = true
            };
            _x__x____xxx__xxxx_____.Elapsed += OnCommitTimerElapsed;
        }

        void OnCommitTimerElapsed(object sender,
                                  ElapsedEventArgs e) => Commit();

        void Commit()
        {
            if (___xxx_x_x_xx_xxxx_x_x_x)
            {
                return;
            }

            lock (__x__x___xxxxx____xxxx_x)
            {
                lock (________xxx_x_xx_x___xxx)
                    _x__xxxx__xxxx_xx_xxxx_x = false;

                _xx_xxxxxx_x_x__x__x_xxx.___x_x_x___xx_x_xxx___x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(_____x_x_xxxxxx_____xx("", "ÍtÂr²Ê\u0093")), 612);

                _x__x_xx__xx__x_x_x_x.Commit();

                ___x__x_xx_x_x_x_x__x_x_.MaybeRefresh();
                _xx_xxxxxx_x_x__x__x_xxx.___x_x_x___xx_x_xxx___x_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(_____x_x_xxxxxx_____xx("", "bÂ\u0019\u00ADå")), 615);
                _x__x_xx_xxxxx_xxxx___x();//appellé par le timer (threads background).
            }
        }

        /// <summary>
        /// delete the documents containing where a given field contains a given value.
        /// </summary>
        void DeleteItemDocuments(Guid itemId)
        {
            if (___xxx_x_x_xx_xxxx_x_x_x)
            {
                return;
            }

            _x__x_xx__xx__x_x_x_x.DeleteDocuments(new Term(___x___xxx______x_xxx__, itemId.ToString()));
        }

        void DeleteBrainDocuments(Guid brainId)
        {
            if (___xxx_x_x_xx_xxxx_x_x_x)
            {
                return;
            }

            _x__x_xx__xx__x_x_x_x.DeleteDocuments(new Term(___xxx_x_x__xx_xxxxx, brainId.ToString()));
        }

        void IndexThought(__x___x_x_xxx_x_xx_x thought, _x___xx_x____xxxxxxx_x_ category, IEnumerable<Guid> parentIdList)
        {
            var typeId = thought.TypeId == null ? "" : thought.TypeId.Value.ToString();

            string parentIds = parentIdList == null ? "" : string.Join(_____x_x_xxxxxx_____xx("Ç", "\u008AÇ(mýÇøj\u0086"), parentIdList);

            var createTicks = thought.CreationDateTime.Ticks;
            var modifTicks = thought.ModificationDateTime.Ticks;
            var UtcTicks = DateTime.UtcNow.Ticks;
            AddThoughtDocument(thought.BrainId.ToString(), (int)category, thought.Id.ToString(),
                   thought.NameForSearch, thought.Label ?? "", (int)thought.Kind, (int)thought._x__xxx_____x___xx_xx___,
                   thought.ACType, typeId, parentIds, createTicks, modifTicks, UtcTicks
                   );
        }

    }
}
