/*
 * Declares two IUnknown-based COM interfaces from Windows Search. One adds a default crawl scope
 * rule for a URL and then saves all changes; the other exposes a query helper's connection string.
 * TypeIdentifier matches both to their COM types by GUID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Search.Interop
{
    [ComImport]
    [TypeIdentifier]
    [Guid("AB310581-AC80-11D1-8DF3-00C04FB6EF55")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISearchCrawlScopeManager
    {
        /// <summary>
        /// fInclude is a 32-bit integer in the Win32 BOOL style rather than a managed bool, and the
        /// URL is passed as a wide-character string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AddDefaultScopeRule([MarshalAs(UnmanagedType.LPWStr), In] string pszUrl, [In] int fInclude, [In] uint fFollowFlags);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SaveAll();
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("AB310581-AC80-11D1-8DF3-00C04FB6EF63")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISearchQueryHelper
    {
        [DispId(0x60070000)]
        string ConnectionString
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.LPWStr)]
            get;
        }
    }
}
