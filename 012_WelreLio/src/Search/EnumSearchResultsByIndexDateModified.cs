/*
 * A comparer over Lucene Document values for a named field. Both the constructor and Compare pass
 * straight through to IndexFieldComparer.
 */
using Lucene.Net.Documents;

namespace WelreLio.Search;

public class EnumSearchResultsByIndexDateModified : IndexFieldComparer
{
    #region Constructors

    public EnumSearchResultsByIndexDateModified(string fieldName)
        : base(fieldName) { }

    #endregion Constructors

    #region Methods

    public int Compare(Document x, Document y)
    {
        return base.Compare(x, y);
    }

    #endregion Methods
}
