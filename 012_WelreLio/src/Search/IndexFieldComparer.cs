// Gap: EnumSearchResultsByIndexDateModified orders found documents by one index field through this base,
// defined nowhere. Stored numbers (dates are kept as ticks) compare by value, other text by ordinal.
using System.Collections.Generic;
using Lucene.Net.Documents;

namespace WelreLio.Search;

public class IndexFieldComparer : IComparer<Document>
{
    private readonly string _fieldName;

    public IndexFieldComparer(string fieldName)
    {
        _fieldName = fieldName;
    }

    public int Compare(Document x, Document y)
    {
        string a = x.Get(_fieldName);
        string b = y.Get(_fieldName);
        if (long.TryParse(a, out long numberA) && long.TryParse(b, out long numberB))
        {
            return numberA.CompareTo(numberB);
        }
        return string.CompareOrdinal(a, b);
    }
}
