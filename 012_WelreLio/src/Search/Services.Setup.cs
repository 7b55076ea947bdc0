/*
 * Defines SearchEventArgs, an EventArgs payload that carries the search text, a message, the
 * result list and status flags.
 */
using System;
using System.Collections.Generic;
using WelreLio.Models;

namespace WelreLio.Search;

public class SearchEventArgs : EventArgs
{
    public string SearchText { get; set; }
    public string Message { get; set; }
    public List<SearchResult> Results { get; set; }
    public bool IsCompleted { get; set; }
    public bool IsCancelled { get; set; }
    public bool HasError { get; set; }
    public bool HasMore { get; set; }

    /// <summary>
    /// Nothing here ties these two flags to the completion, cancellation or error flags, so each
    /// must be set on its own.
    /// </summary>
    public bool IsIncremental { get; set; }
    public bool IsFiltered { get; set; }
}
