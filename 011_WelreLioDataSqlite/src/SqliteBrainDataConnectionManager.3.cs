using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore.Infrastructure;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___.CoreStorage;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;

namespace WelreLio.Data.Sqlite;

public sealed class SqliteBrainDataConnectionManager : IBrainDataConnectionManager
{
    private static readonly ILogger Logger =
        _x___x_xx___x____x_xxx__.GetLogger(
            Decode("vAUuL$%=t\"\u0007\u001D\u0013SÀêæø\u008EôßÙÕ·¯\u0093ª¾\u008F\u0083°\u009AwkRwqHHWO+&>\u001A?\u000B\r\u0014\u001Fó",
                "Oduø]uk"));

    private readonly ___x___xx_xx___x______x _contextSettings;

    private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

    public SqliteBrainDataConnectionManager(___x___xx_xx___x______x contextSettings,
        IBrainFilePathResolverFactory filePathResolverFactory)
    {
        _contextSettings = contextSettings;
        _filePathResolverFactory = filePathResolverFactory;
    }

    public bool _x__xx__xx_____x___xxx__ => false;

    public void ____xxxx__x___x___x_____(DateTime cutoff, List<__x_x___x_xx__xxx__x_> brains)
    {
        foreach (var brain in brains)
            using (var dbContext = _xxx_x___x_xxxxxxx_____(brain))
            {
                dbContext._xx_x___xx__x_xx______x(cutoff);
            }
    }

    private string GetDatabasePath(__x_x___x_xx__xxx__x_ brain)
    {
        var fileName =
            brain._x____xx_xxx_xx___x_x
                ? __xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x.___xx____xx_xxxxx_xx_xx
                : __xxx_x_xxx____x_xx__x_x.__xxxx_x______xx_xx____x.__x_xx_xxx_xxx____x_xx__;

        return Path.Combine(_filePathResolverFactory._xx__x___xx_x_xx_xxx_x__(brain),
            fileName);
    }

    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] +
                          key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }

    public ______x___xx_xxx_xxxx _xxx_x___x_xxxxxxx_____(__x_x___x_xx__xxx__x_ brain)
    {
        var databasePath = GetDatabasePath(brain);

        return new ______x___xx_xxx_xxxx(
            brain._x__x__xxxxxxxxxx_x,
            _contextSettings,
            true,
            options => options.UseSqlite(
                Decode("", "ê\u0004oI«sytâÕ\u0097") + databasePath +
                Decode("", "µ\u008AÏ=z")));
    }

    public ___x_x__xx_____x_xxx_xx_ __x_x_x__x_xx__x__x_x_x_(__x_x___x_xx__xxx__x_ brain)
    {
        var databasePath = GetDatabasePath(brain);

        if (File.Exists(databasePath))
            try
            {
                using var dbContext = _xxx_x___x_xxxxxxx_____(brain);
                return dbContext._____xx_x_____x____x_x_x() > 0 ? ___x_x__xx_____x_xxx_xx_.Ready : ___x_x__xx_____x_xxx_xx_.NotReady;
            }
            catch (DbUpdateException ex) when (ex.InnerException is SqliteException
                                               {
                                                   SqliteErrorCode: 11
                                               })
            {
                Logger._x____xxx__xx_xxxx_x(
                    __x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                        Decode("y;)4(+\u000F\u0002\u001A[áèåðöÑ\u008CÄÒ¨¤ªö«\u0081\u0099\u009B\u009Fxaaq=@JFX`!!'|8",
                            "\u0082[¨µxm¾e") + databasePath + Decode("æøé", "\u0010Ç\u000BØQ»\u0087N") +
                        $"{ex}"));
                return ___x_x__xx_____x_xxx_xx_.Error;
            }

        return ___x_x__xx_____x_xxx_xx_.Missing;
    }

    public void ___xxx__x____xx_xxxxxxx(__x_x___x_xx__xxx__x_ brain)
    {
        var databasePath = GetDatabasePath(brain);
        if (File.Exists(databasePath))
            throw new Exception(Decode("ÒùñÈÂÀ\u009B«§¹£·\u0084\u0080\u009A\u0080g)~ri\u0005nA[(&av\u001B\r\u0007\u0017YáëüðýÇÓ\u0091ÝÇ¯¾\u00A0¨Ì",
                "NDÕ)\u00A0¡\u0083\u000Eb=ôÙm#Ì"));
        Directory.CreateDirectory(Path.GetDirectoryName(databasePath));
        File.Create(databasePath).Close();
        using (var dbContext = _xxx_x___x_xxxxxxx_____(brain))
        {
            dbContext.___xxx__x__x___x_xxxxx__();
        }
    }
}
