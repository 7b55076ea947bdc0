// Model types and helpers that callers name and that stand nowhere in the tree, written from their callers.
using System;
using System.Security.Cryptography;
using System.Text;

namespace WelreLio.Core.Model
{
    // An account's kind as the licence datum, the access checks and the start read it (members as they name them).
    public enum AccountType
    {
        None = 0,
        Unknown,
        Free,
        Basic,
        Standard,
        Premium,
        Pro,
        Trial,
        Demo,
        Restricted,
        LocalAccount,
        SysAdmin,
    }
}

namespace WelreLio.Core.Models
{
    // The sign-in provider of an account's external login (AccountInfo.ExternalAccount.ProviderType).
    public enum AuthProviderType
    {
        None = 0,
    }
}

namespace WelreLio.Core.Model.Layout
{
    // ILayout.SetLayoutData takes the layout, where its other members take the layout's id.
    public sealed class LayoutInfo
    {
        public Guid Id { get; set; }
    }
}

namespace WelreLio.Utilities
{
    public static class GuidHelper
    {
        // The same id and name always give the same Guid (settings are found again by brain id and key).
        public static Guid Combine(Guid id, string name)
        {
            byte[] idBytes = id.ToByteArray();
            byte[] nameBytes = Encoding.UTF8.GetBytes(name ?? string.Empty);
            byte[] all = new byte[idBytes.Length + nameBytes.Length];
            Buffer.BlockCopy(idBytes, 0, all, 0, idBytes.Length);
            Buffer.BlockCopy(nameBytes, 0, all, idBytes.Length, nameBytes.Length);
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(all));
            }
        }

        // LinkRewriter (WelreLio.Core) reads and writes the thought ids of a brain link with these; the same file writes
        // and reads the ids of its markdown with Guid.ToString / Guid.Parse.
        public static string GuidToString(Guid id) => id.ToString();

        public static Guid ParseGuid(string text) => Guid.Parse(text);
    }

    public static class EnumHelper
    {
        public static string GetValueName(Enum value)
        {
            return Enum.GetName(value.GetType(), value) ?? value.ToString();
        }
    }
}
