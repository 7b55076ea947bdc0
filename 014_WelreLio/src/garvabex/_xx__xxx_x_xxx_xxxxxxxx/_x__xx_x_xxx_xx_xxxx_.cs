/*
 * Holds the shared state and helpers for the export: the injected stores, connection manager and
 * logger, and the set of extensions that stay uncompressed. It also provides a count check run
 * after each export, a lazy brain query that skips unnamed brains, a short export overload, and
 * the decoder used for message texts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelreLio.garvabex.__x___xx____xx__x_xxx_xx;
using WelreLio.garvabex.__xxxxxxx____x_xx_x_;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio.garvabex.__x_xxx__x_x__xxx___xxxx;
using WelreLio.Sys;
using WelreLio.Sys.QDal;

namespace WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx
{
  public partial class _x__xx_x_xxx_xx_xxxx_ // Backup Helpers
  {
    /// <summary>
    /// Lowercased extensions that include the leading dot; a match selects compression level 0 in
    /// the packing loop.
    /// </summary>
    private static readonly string[] StoredExtensions;

    /// <summary>
    /// Runs once, before the type is first used. Besides building StoredExtensions, it registers
    /// the code pages provider, which makes legacy code page encodings available through
    /// Encoding.GetEncoding for the whole process.
    /// </summary>
    static _x__xx_x_xxx_xx_xxxx_()
    {
      StoredExtensions = new[]
      {
        Decode("ã½¨\u008D", ""), Decode("Ðl}s", "¢%XÞú®8ªë\u0099þï9qÒ"), Decode("à¸¬×", ""),
        Decode("\u0086ßØÚ", "È,\u0093 L\u0011v"), Decode("¨úõí", ",~\\\u007F"), Decode("", "¦§\u0088~÷)"),
        Decode("±ÜÄÄ", "")
      };
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }
    private readonly IDataExchangeLogger _logger;
    private readonly _x________xxxx_x_x_x__x _options;
    private readonly WelreLio.garvabex.__x___xx____xx__x_xxx_xx.IBrainDataConnectionManager
      _connectionManager;
    private readonly WelreLio.garvabex.__xxxxxxx____x_xx_x_.IBrainFilePathResolverFactory
      _pathResolverFactory;
    private readonly WelreLio.garvabex.__x___xx____xx__x_xxx_xx.ICoreBlobStore _blobStore;
    private readonly WelreLio.garvabex.__x___xx____xx__x_xxx_xx.ISyncDataStore _syncDataStore;
    public _x__xx_x_xxx_xx_xxxx_(_x________xxxx_x_x_x__x options,
      WelreLio.garvabex.__x___xx____xx__x_xxx_xx.ICoreBlobStore blobStore,
      WelreLio.garvabex.__x___xx____xx__x_xxx_xx.ISyncDataStore syncDataStore,
      WelreLio.garvabex.__x___xx____xx__x_xxx_xx.IBrainDataConnectionManager connectionManager,
      WelreLio.garvabex.__xxxxxxx____x_xx_x_.IBrainFilePathResolverFactory pathResolverFactory,
      IDataExchangeLoggerProvider loggerProvider)
    {
      _options = options;
      _connectionManager = connectionManager;
      _pathResolverFactory = pathResolverFactory;
      _blobStore = blobStore;
      _syncDataStore = syncDataStore;
      _logger =
        loggerProvider.___xx__xx___xx_xxx__x_x_(Decode(@"", "ªÕª²[\u009BÝu"));
    }
    /// <summary>
    /// Compares the number of expected items with the count the connection reports for type T, and
    /// only logs a warning on a mismatch; it never throws or alters the result. With a MinValue
    /// sync point every exported item is expected. Otherwise an item counts if either of its
    /// timestamps is at or after the sync point minus the tolerance constant.
    /// </summary>
    private void CheckExportedCount<T>(_x___xxxx__xx_____x_x_x_ context,
      List<_x__x__x__x__x_x__xx__> exported) where T : _x___x__xxx_xx_x____xx__
    {
      IEnumerable<_x__x__x__x__x_x__xx__> expected;
      if (context.__x____x__xx__x__.NewSyncPointDateTime == DateTime.MinValue)
      {
        expected = exported;
      }
      else
      {
        // Sync point with a back tolerance

        var
          since =
            context.__x____x__xx__x__.NewSyncPointDateTime - _xxx____x__x__x___x__x_x._xxxx_x_xx_x_xxx_x__xx_;
        expected = exported.Where(item =>
          item.__xxx____xxx_xxx_xx_ >= since ||
          item.__x__x__xxx__x_____xx___ >= since);
      }

      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        // expected is a lazy Where, so it is enumerated once by Count and again by the connection
        // call.
        var expectedCount = expected.Count();
        var storedCount = connection._x__x_x__xx_x__x____xx_x<T>(context, expected);
        if (storedCount != expectedCount)
        {
          _logger.__x__x___x_x_x_xxx__x_xx(
            _____x_x_x_xxxx_xxxxx__x.Warn, context,
            Decode(@"Āໄо", "Ä\u008BÄ¸4\u0093") + $"{expectedCount:#,0}" +
            Decode("\u0092Ü®³§¡µ\u0086\u0099ÝØbrz5}ELT[K#)t", "ªsZ:SI") + $"{storedCount:#,0}" +
            Decode("»", "É«p¯Èz¤y"), 79);
        }
      }
    }

    /// <summary>
    /// As an iterator, it opens the connection on the first MoveNext and keeps it open until
    /// enumeration finishes or the enumerator is disposed. Brains with a null Name are logged with
    /// their Id and not yielded.
    /// </summary>
    private IEnumerable<_xxxx__xxx__xxxxxxx_x> GetNamedBrains(_x___xxxx__xx_____x_x_x_ context)
    {
      using (var connection = _connectionManager.__x____xxx____xx__x___xx(context._x_xx___xx_xxxxxx_x))
      {
        foreach (var brain in connection.__x___xxx____xx_x_______<_xxxx__xxx__xxxxxxx_x>(
          context.__x____x__xx__x__))
        {
          if (brain.Name == null)
          {
            _logger.__x__x___x_x_x_xxx__x_xx(_____x_x_x_xxxx_xxxxx__x.Warn,
              context, Decode("\u0081²\u0089\u0097\u009E\u009C\u0092c+FqORI]Hc=8,7F#!7Î©þöóÀ\u0096\u0093", "ºEµ\u001Dýsã#u\u0005H") +
                       $"{brain.Id}");
            continue;
          }

          yield return brain;
        }
      }
    }

    /// <summary>
    /// Runs the same export with a new empty additional list, so that step writes no records.
    /// </summary>
    public ___xx_xxxxxx_x___xx_xx _xxxxx__x_xx_x_x_x_xxx_(_x___xxxx__xx_____x_x_x_ context,
      bool lightExport, Action<string, double> progress)
    {
      return _xxxxx__x_xx_x_x_x_xxx_(context, new List<__xxx___xx_xxx__xx____x>(), lightExport,
        progress);
    }

    /// <summary>
    /// The seed is the sum of the first four key characters, truncated to char. Because % binds
    /// tighter than ^, each character is XORed with (seed + 7·i) % 255; with seed 100, index 2 uses
    /// 114. Applying it again with the same key restores the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
      var seed = (char)(key[0] + key[1] + key[2] + key[3]);
      var chars = text.ToCharArray();
      for (var i = 0; i < chars.Length; i++)
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }
}
