/*
 * Derives per-brain identifiers and mapping records for entity kinds from a small lookup table.
 * GetUniversalId checks the table row for a kind and hands the brain id and a key built from that
 * row to DeterministicGuid.Create. CreateMapping reuses that id and adds a name, a data type and
 * fixed timestamps from the same row. A kind's integer value selects its row, so EntityTable must
 * stay in step with EntityKind.
 */
using System;
using WelreLio.FirstWorkplace.Core.Models;

namespace WelreLio.FirstWorkplace.Core;

public static class UniversalIdMapper
{
    #region MapAndRegister - For when CREATING new items
    public static EntityMapping CreateMapping(Guid brainId, EntityKind kind)
    {
        var index = (int)kind;
        // Calling GetUniversalId first means its row check also guards the name and type read
        // below.
        var id = GetUniversalId(brainId, kind);
        
        var name = Decode("\nùôúðñåÃÔÔÛè", "9ô\u0005F¹mp") + (string)EntityTable[index * 3 + 1];
        var dataType = (DataType)EntityTable[index * 3 + 2];

        // Both timestamps use the fixed Epoch rather than the current time, so they don't vary
        // between calls.
        return new EntityMapping
        {
            Id = id,
            BrainId = brainId,
            CreationDateTime = Epoch,
            ModificationDateTime = Epoch,
            DataType = dataType,
            Name = name
        };
    }
    #endregion

    #region MapAndRegister - For when mapping EXISTING items from external sources

    public static Guid GetUniversalId(Guid brainId, EntityKind kind)
    {
        var index = (int)kind;

        // Rows are three entries wide (kind, name string, DataType); a kind past the end throws
        // IndexOutOfRangeException, and a row holding another kind throws Exception.
        if ((EntityKind)EntityTable[index * 3] != kind)
            throw new Exception(
                $"EntityType mismatch: expected {(EntityKind)EntityTable[index * 3]}, got {kind}");

        var key = Decode("÷òáíÅÊèÜÙ¯®ÿ", "") + (string)EntityTable[index * 3 + 1];

        return WelreLio.Sys.DeterministicGuid.Create(brainId, key);
    }
    #endregion

    private static string Decode(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = encoded.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        return new string(chars);
    }

    private static readonly DateTime Epoch = new DateTime(2018, 10, 29, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Holds a single row, so Counter is the only kind that maps.
    /// </summary>
    private static readonly object[] EntityTable =
    {
        EntityKind.Counter, Decode("\u008EjfepvQ\u0001GC1-b?.I\u0003\u001B\u001Däâà", "ûÖí:q"), DataType.Integer
    };

    public enum EntityKind
    {
        Counter = 0,
    }
}
