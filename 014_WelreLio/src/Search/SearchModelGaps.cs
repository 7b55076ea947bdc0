// Gap: the search model name that IndexEntryException (WelreLio.Search) uses from WelreLio.Search.Model (BuiltInAttributes'
// attribute definition and data type are not built with it: it is listed out as a copy of StandardWaves.cs, whose
// Core/DefinitionGaps.cs holds the same definition), and the name-based Guid that the GuidMapper and GuidDerivation files of WelreLio.Common and
// WelreLio.Core call as GuidUtility.Create; declared nowhere. It hands on to WelreLio.Sys.GuidUtility, which makes the
// same Guid from the same brain and name.
using System;

namespace WelreLio.Search.Model
{
    public class IndexEntry
    {
    }
}

namespace WelreLio.Common
{
    public static class GuidUtility
    {
        public static Guid Create(Guid namespaceId, string name) => WelreLio.Sys.GuidUtility.Create(namespaceId, name);
    }
}
