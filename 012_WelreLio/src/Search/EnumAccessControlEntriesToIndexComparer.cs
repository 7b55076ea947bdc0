/*
 * A comparer over IndexEntry values for a named field. Both the constructor and Compare pass
 * straight through to IndexFieldComparer.
 */
using WelreLio.Core;

namespace WelreLio.Search;

public class EnumAccessControlEntriesToIndexComparer : IndexFieldComparer
{
    #region Constructors

    public EnumAccessControlEntriesToIndexComparer(string fieldName)
        : base(fieldName) { }

    #endregion Constructors

    #region Methods

    public int Compare(IndexEntry x, IndexEntry y)
    {
        return base.Compare(x, y);
    }

    #endregion Methods
}
