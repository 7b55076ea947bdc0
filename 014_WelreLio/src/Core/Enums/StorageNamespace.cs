/*
 * Names storage namespaces with explicit numbers 1 to 9 plus LastKnownFileNameLocal at -1; no
 * member is zero, so an unassigned value matches none of them.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums;

public enum StorageNamespace
{
    [UmbraPreserve]
    LastKnownFileNameLocal = -1,
    [UmbraPreserve]
    Local = 1,
    [UmbraPreserve]
    Cloud = 2,
    [UmbraPreserve]
    FadeLocal = 3,
    [UmbraPreserve]
    RecordType = 4,
    [UmbraPreserve]
    BrainSetting = 5,
    [UmbraPreserve]
    BrainAccessEntry = 6,
    [UmbraPreserve]
    CalendarEvent = 7,
    [UmbraPreserve]
    FileNamespace = 8,
    [UmbraPreserve]
    IconFileRecordType = 9,
}
