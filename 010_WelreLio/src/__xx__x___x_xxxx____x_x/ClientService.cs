/*
 * Keeps per-brain client state in step with storage. It updates a brain's last sync time both in
 * an in-memory collection and through a connection, reads two values from a brain's settings for
 * an account, and saves a brain's mode together with a linked id. Each write opens a connection
 * from the same field inside a using block, so the connection is disposed even when a step throws.
 * The static patterns, strings and logger are built once, when the type is first used.
 */
using WelreLio.__xx__x___x_xxxx____x_x._xxxx__xxx____xx__x_xx;
using WelreLio._xxx_xxxxx_x___xx__x_x_xx.XTP;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio._xxx_xxx__x___xx___x_x_x.Network;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.Data.Sqlite;
using WelreLio._____x_x____x__xxxx.ChangeSet;
using ___x__.__x__x_x_x_x_x_x_;
using ___x__.__x_xxx_xxxx_x_;
using ___x__._x_x___xx_x___;
using ___x__.__x___x_x__x_x_x;
using ___x__.__x__xxx__xxx_x_x_;
using ___x__.__xx____x__x__x_x_xxx_;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_x_x___x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx_xxxxx_xxxx_._xxx_x__xx_x_xx____xx___;
using System.Linq;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x_x___xxxxx___;
using WelreLio.____x___xxxxx_x_xx_xxxx._xx_x_x_xxx__x_xxxx_xxx_;
using ___x__.___xxx__x_x_x_x__xx_;
using WelreLio.__xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_._x_x__x_xxx_x_x_;
using WelreLio.__xx__x___x_xxxx____x_x._xxx__xx_x_x____xxxxx_x;
using ___x__._xxxx_xxxxx_xxxx___;
using WelreLio.____x___xxxxx_x_xx_xxxx._xx_x_x_xxx__x_xxxx_xxx_.__x_xx___x_x_x_xxx_x_;
using ___x__.___x_x_xxx__x_x_x__x_;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio._____x_x_____x_xx____x___.sys.client;
using WelreLio.____x___xxx_xx___x___xx._x____x_xx_;
using ___x__.___xxx_x_x__x_x_xx_;
using WelreLio.__xx__x___x_xxxx____x_x._xx_x_x_xxx__x_xxxx_xxx_._x_x___xxxxx___;
using System.Net.Http;
using ___x__.__x__xx_x___xx;
using WelreLio.___x_x____x_x__xxxx____x_._x_xx__x_xx_x___x___;
using ___x__.__x__x_xxx_x_x__;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x__xx____x_____x_xxx;
using System.IO.Compression;
using ___x__._x____x_xx_;
using ___x__.__x__xx_xxx_x__x__;
using WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__._x_x_x_x__x_x__xx;
using Newtonsoft.Json;
using ___x__._____x_x__x_x__xx_;
using WelreLio.__xx__x___x_xxxx____x_x._x_x_x__x_xxx_x_x_;
using ___x__.__x_xx___x_x_x_x_x_;
using ___x__.__xxx__xxx__xxxx_x_;
using WelreLio.____x___xxxxx_x_xx_xxxx._x____x_xx_
  .__x___x_x_xx__x_x_x___xxx._x_xxxx__x___x_;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
  public partial class ClientService
  {
    private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(____xxxxxx__x_x_x__x__xx("ÀóÇëÂÖ×«â\u0090¶\u0088\u008D\u0081\u0082ÓF`z\u007FO\\cYZ-(", ""));
    private static readonly string DefaultText = ____xxxxxx__x_x_x__x__xx("", "\u00AD¡Wi\u0098JÑÕ%\u0095");
    /// <summary>
    /// Both patterns are compiled once and shared by every instance; Regex objects are immutable,
    /// so concurrent matching on them is supported.
    /// </summary>
    private static readonly Regex PrimaryPattern = new Regex(____xxxxxx__x_x_x__x__xx("¬¬)73RtCBFJ~\u001C~xe>AX\\", ""));
    private static readonly Regex SecondaryPattern = new Regex(____xxxxxx__x_x_x__x__xx("ÎÕ¶\u009A\u0090÷Ó¦¡»¥ã¿ÛßÀ\\#&2", ""));
    /// <summary>
    /// These addresses and the access value are public, so other types can read them without
    /// creating an instance.
    /// </summary>
    public static readonly string PrimaryAddress = ____xxxxxx__x_x_x__x__xx("/\u0006\u000FêíÿÖúÑêÁÒ¦\u008C¢¥±\u0097³½\u0095vHtzwK", "{:TdÔ\u0095BZ9");
    public static readonly string AccessValue = ____xxxxxx__x_x_x__x__xx("\u00AD\u0080\u0089kn~Y{RkFS%\r=$2\u001641\u0018îóÜðòÂÇÔþÐª©±©", "A\u001B\"n");
    public static readonly string SecondaryAddress = ____xxxxxx__x_x_x__x__xx("/\u0006\u000FêíÿÖúÑêÁÒ¦\u008C¢¥±\u0097³¦\u0094ig\u007F`p`^AU3", "");
    private static readonly string SharedValue = WelreLio.____x___xxxxx_x_xx_xxxx._xxxx_x__xxx_xx_x___xx_._xx___x_xx_x_x_xx_xxxx_._xxxx_x_xxxx_xx_____x__;
    private static bool isInitialized = false;

    /// <summary>
    /// Carries two lists with an exception: pairs of ints and single indexes. The constructor
    /// stores the references it is given, so the caller's lists and the exception's fields are the
    /// same objects.
    /// </summary>
    private class RangeException : Exception
    {
        public readonly List<Tuple<int, int>> Ranges;
        public readonly List<int> Indexes;

        public RangeException(
          List<Tuple<int, int>> ranges,
          List<int> indexes)
        {
          this.Ranges = ranges;
          this.Indexes = indexes;
        }
    }

    public void SetLastSyncTime(
      __x_x_xxxxxxxxx_xxx__x_ brainReference,
      DateTime lastSyncTime)
    {
      // Single requires exactly one entry whose two ids match the reference. It throws if there
      // are none or several, and then nothing is changed or written.
      ___xxx____x_x__x_x__xxxx state = this.__xxxx_x__x___xx_xx__xx.Single(entry => entry._xxxxx__xx___xxxxxx___x_ == brainReference.__xx___xx_____x_____x__ && entry.__xx__xx_xx_x_xxx__xxx__ == brainReference.__xx___xxx__xx_____xx_);
      // The in-memory entry is changed before the connection is opened, so if opening or writing
      // fails, memory already holds the new time while storage does not.
      state._x_x_xx__x___xxxx_x_____ = lastSyncTime;
      // The whole state entry is passed to the connection, not just the time field.
      using (__xx_xxxx_xx_xxxx___ connection = this.______x_x_x_x_x_x___._xx____x__xxxxx__x__xx())
      {
        connection._xxx_x_xxxx_xx__xx_x__x<___xxx____x_x__x_x__xxxx>(state);
        connection._xxx_xx_______x_xx____();
      }
    }

    public void GetBrainSettings(
      Guid accountId,
      Guid brainId,
      out string setting,
      out string required)
    {
      // Looks up the account first and then the brain within it. Any failure in either lookup
      // propagates before either out value is assigned.
      _x___x_x__x_xxxxxx_x_x__ brainSettings = this._x_x_xxx__x____x______x_(accountId)._x___x_xxx__xx_xxxxx_xxx(brainId).BrainSettings;
      setting = brainSettings._x__x__x_xxxx_x_xxx__xx;
      required = brainSettings._xx_xx_x_x_x__xxxx___x_;
    }

    public void SetBrainMode(
      __x_x_xxxxxxxxx_xxx__x_ brainReference,
      __x_xxx___xx_xxx_xx__x_x mode)
    {
      // Unpacks the same two ids that SetLastSyncTime matches on and passes them to the shared
      // save path.
      this.SaveBrainMode(brainReference.__xx___xx_____x_____x__, brainReference.__xx___xxx__xx_____xx_, mode);
    }

    public void SetBrainMode(
      Guid brainId,
      Guid linkedId,
      __x_xxx___xx_xxx_xx__x_x mode)
    {
      this.SaveBrainMode(brainId, linkedId, mode);
    }

    private void SaveBrainMode(
      Guid brainId,
      Guid linkedId,
      __x_xxx___xx_xxx_xx__x_x mode)
    {
      using (__xx_xxxx_xx_xxxx___ connection = this.______x_x_x_x_x_x___._xx____x__xxxxx__x__xx())
      {
        // The record is loaded by brainId alone. linkedId only feeds the string field set below.
        _xx__xx_xxx_xx__x_xxx brain = connection._x_xxxxx_x_xxx__xxxx_<_xx__xx_xxx_xx__x_xxx>(brainId);
        brain.__x__x_xxxx___xxxxxx_xx = mode;
        // For that one mode value the link field is cleared to an empty string, whatever linkedId
        // is. For any other mode it stores the Guid in its default hyphenated form, for example
        // 0f8fad5b-d9cb-469f-a165-70867728950e.
        brain.__x_xx___x___xxx___x_xxx = mode == __x_xxx___xx_xxx_xx__x_x.__xx__x__x___x___ ? "" : linkedId.ToString();
        // Mode and link are set on the loaded record first and then written back together,
        // followed by a second call on the same connection before it is disposed.
        connection._xxx_x_xxxx_xx__xx_x__x<_xx__xx_xxx_xx__x_xxx>(brain);
        connection._xxx_xx_______x_xx____();
      }
    }
  }
}
