using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.UI.Windows;

/// <summary>
/// Plain mutable fields, so handlers can change them.
/// </summary>
public class LinksEventArgs : EventArgs
{
  /// <summary> The place for the bubble link menu display. </summary>
  public Point Point;
  /// <summary> The selected drag'n drop links. </summary>
  public List<WelreLio.Data.BubbleLinkRecord> Links;
  /// <summary> If we drag files. </summary>
  public bool IsDragFiles;
  /// <summary> If true, we open the other brain to pick links. </summary>
  public bool IsPickLinks;

  public LinksEventArgs(Point point, List<WelreLio.Data.BubbleLinkRecord> links, bool isDragFiles)
  {
    Point = point;
    Links = links;
    IsDragFiles = isDragFiles;
    // Always starts false; the constructor cannot set it, so a caller that opens another brain to
    // pick links must set the field afterwards.
    IsPickLinks = false;
  }
};
