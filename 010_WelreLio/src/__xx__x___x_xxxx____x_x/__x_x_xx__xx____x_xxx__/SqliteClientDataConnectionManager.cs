using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.____x___xxxxx_x_xx_xxxx;

namespace WelreLio.__xx__x___x_xxxx____x_x.__x_x_xx__xx____x_xxx__
{
    public sealed class SqliteClientDataConnectionManager : WelreLio.Client.Data.IClientDataConnectionManager
    {
        private static readonly string FolderName =
            Decode(
                "¹\u009EwkUZ",
                "Í\u008C[?²Á7\u0018«");

        private static readonly string DatabaseFileName =
            Decode(
                "#\u0016àÎáûÈÆâÓÉ¥å¶»",
                "DÒÀ\u009Fª2zåG");

        private readonly string _databasePath;

        public SqliteClientDataConnectionManager(WelreLio.Core.CoreConfiguration paths)
        {
            _databasePath = Path.Combine(
                paths.ApplicationDataDirectory,
                FolderName,
                DatabaseFileName);
        }

        public WelreLio.Client.Data.ClientDataConnection GetConnection()
        {
            // The file is created empty on first use so later connections open an existing
            // database.
            if (!File.Exists(_databasePath))
            {
                // CreateDirectory does nothing when the folder already exists, so this only
                // matters on a fresh install.
                Directory.CreateDirectory(Path.GetDirectoryName(_databasePath));
                File.Create(_databasePath).Close();
            }

            return new WelreLio.Client.Data.ClientDataConnection(
                true,
                ConfigureOptions,
                TryAddEntity);
        }

        private static string Decode(string text, string key)
        {
            var charmSpell = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; ++index)
                chars[index] = (char)(chars[index] ^ (charmSpell + index * 7) % 255);
            return new string(chars);
        }

        private void ConfigureOptions(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(Decode("\n4(\u0002J\"\u0017\nôîñ¦", "Îln¤\u0018\u0003À") + _databasePath);
        }

        private static bool TryAddEntity(DbContext context, WelreLio.Client.Model.EntityBase entity)
        {
            context.Add(entity);
            try
            {
                context.SaveChanges();
                return true;
            }
            catch (DbUpdateException ex) when ((ex.InnerException as SqliteException)?.SqliteErrorCode == 19)
            {
                // The entity is detached again so the failed insert is not retried by the next
                // SaveChanges on this context.
                context.Remove(entity);
                return false;
            }
        }
    }
}
