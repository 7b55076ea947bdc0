/*
 * Event data for a result filter: a title, a path, a list of attachment records, and status flags.
 */
using System;
using System.Collections.Generic;
using sc = WelreLio.Core;

namespace WelreLio.Crawling;

public class ResultFilterEventArgs : EventArgs
{
    public string Title { get; set; }
    public string Path { get; set; }
    /// <summary>
    /// No initializer, so this stays null until a caller assigns it.
    /// </summary>
    public List<sc.AttachmentRecord> Results { get; set; }
    public bool IsCancelled { get; set; }
    public bool IsPartial { get; set; }
    public bool IsSecure { get; set; }
    public bool IsPublic { get; set; }
    public bool IsReadOnly { get; set; }
    public bool HasMore { get; set; }
}
