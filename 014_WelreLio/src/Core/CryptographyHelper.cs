/*
 * Derives fixed per-brain records from one source Guid. GetDerivedBrainId turns the source id into
 * a brain id through GuidUtility.Create with a seed string. Every other method starts from that
 * brain id and combines it with another seed to get the Id of a brain key, a system thought, or
 * one of four dated text field definitions and their fields. Seeds and names are built once at
 * type load by Decode, and all timestamps are fixed constants, so with a deterministic
 * GuidUtility.Create the same source id yields the same ids and dates.
 */
using System;
using WelreLio.Core.Data;
using WelreLio.Utilities;

namespace WelreLio.Core;

public static class CryptographyHelper
{
	/// <summary>
	/// Each dated pair stamps its constant on both creation and modification time, so a regenerated
	/// record carries the same dates as one built earlier.
	/// </summary>
	private static readonly DateTime FieldDate2020 = new DateTime(2020, 4, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Serves both as the system thought's name and as the seed of its Id, so changing it also
	/// changes GetSystemThoughtId.
	/// </summary>
	private static readonly string SystemThoughtName = Decode("", "");

	private static readonly string FieldSeed2021 = Decode("GAJZYi=35\u0015\u0002\u001D[\u000Cñï÷ýíÃÃ×Þ±ç³¢\u00AD\u0091\u0083\u009E×r`~d", "");

	/// <summary>
	/// Seed of the brain-id derivation. Every id in this class is computed under the derived brain
	/// id, so changing this value changes all of them.
	/// </summary>
	private static readonly string BrainSeed = Decode("", "Ìå¶oäÝ;ÅEYe");

	private static readonly string ReservedSeed = Decode("ÕÓ¤¤«û¹\u0081\u008D\u009B\u0097h|fysW\u0005BK%!+'9\r\t\u0014\u000BQåøçïÍÄ\u009DÕÌ¤¥½÷\u0092\u008D\u009B\u0082\u0094kk`", " \u000F1S)x\u008C{+");

	private static readonly string FieldDefinitionSeed2020 = Decode("@DQW&d428\u000C\u0002\u001A\u000Eèçáå³ÔÙ×ß¥µ«»¿\u0086\u0099ß\u0090icjpr\u000EHCYV(>", "ùÂ63Ë¼\u0011ÙijÝ\u001D1");

	private static readonly DateTime FieldDate2022 = new DateTime(2022, 12, 1, 0, 0, 0, DateTimeKind.Utc);

	private static readonly string FieldDefinitionSeed2022 = Decode("", "");

	private static readonly string FieldSeed2022 = Decode("", "");

	private static readonly DateTime FieldDate2023 = new DateTime(2023, 9, 1, 0, 0, 0, DateTimeKind.Utc);

	private static readonly DateTime FieldDate2021 = new DateTime(2021, 3, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Seeds both the 2023 definition Id and the 2023 field Id, so those two ids are equal. The
	/// other years use separate definition and field seeds.
	/// </summary>
	private static readonly string Seed2023 = Decode("øÌÉßÞì¾®º¨\u0081\u0098Ü\u0089smisoAEQ\\3i- /\u0017\u0005\u001CU\u001Dôìýõ\u008FÚÕÃÊ¬¢´©", "Z\u001DÉ] \u0012jä\u0085Þ©àá");

	private static readonly string FieldDefinitionSeed2021 = Decode("", "÷¯_9·íä");

	private static readonly string FieldSeed2020 = Decode("¿\u0089\u0082\u0082\u0091Ñrj~lET\0EN&,4*:\u0008\u000E\u0011\u0008¬áùóúÀÂ\u009EØ³©¦¸®", "");

	/// <summary>
	/// Sums the first four key chars into one char, wrapping past 65535. It then XORs text char i
	/// with (sum + 7i) % 255; for a sum of 10 the masks are 10, 17, 24 and so on. XOR undoes
	/// itself, so the same call also encodes, and key chars after the fourth have no effect.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	/// <summary>
	/// Recomputes the derivation used by GetDerivedBrainId and compares the result, telling whether
	/// brainId came from sourceId.
	/// </summary>
	public static bool IsDerivedBrainId(Guid brainId, Guid sourceId)
	{
		return brainId == GuidUtility.Create(sourceId, BrainSeed);
	}

	public static BrainKey CreateBrainKey(Guid sourceId)
	{
		Guid guid = GetDerivedBrainId(sourceId);
		// The key's first Guid is derived from the brain id, not from sourceId. Both Guids are
		// handed to BrainKey.Create with DateTimeUtility.Origin as the timestamp.
		return BrainKey.Create(GuidUtility.Create(guid, Decode("^pLXZ[-\u001B68>4\u0004\u001B\u0017ô", "¯ã#`Ñ\u0094£")), guid, DateTimeUtility.Origin);
	}

	/// <summary>
	/// The definition Id uses the same seed that CreateField2022 stores as FieldDefinitionId, which
	/// is what links the field to this definition.
	/// </summary>
	public static FieldDefinition CreateFieldDefinition2022(Guid sourceId)
	{
		Guid guid = GetDerivedBrainId(sourceId);
		Guid id = GuidUtility.Create(guid, FieldDefinitionSeed2022);
		return new FieldDefinition
		{
			Id = id,
			BrainId = guid,
			CreationDateTime = FieldDate2022,
			ModificationDateTime = FieldDate2022,
			DataType = FieldDataType.Text,
			Name = Decode("|a\u007FGM]SS'.!w\u0015\u0014\u000B\u0007QðïåìöÈÊÇ", "u¬Î\u001BO\u009FÐñÈÏ°d/C\u001E¤\u0081")
		};
	}

	/// <summary>
	/// Builds a field attached to the brain itself: SourceId is the brain id, SourceType is Brain
	/// and TextValue is empty. The Id comes from GetFieldId2022, so callers can look the field up
	/// without building it.
	/// </summary>
	public static Field CreateField2022(Guid sourceId)
	{
		Guid guid = GetDerivedBrainId(sourceId);
		return new Field
		{
			Id = GetFieldId2022(sourceId),
			BrainId = guid,
			CreationDateTime = FieldDate2022,
			ModificationDateTime = FieldDate2022,
			FieldDefinitionId = GuidUtility.Create(guid, FieldDefinitionSeed2022),
			SourceId = guid,
			SourceType = Field.FieldSourceType.Brain,
			TextValue = ""
		};
	}

	public static Guid GetFieldId2022(Guid sourceId)
	{
		return GuidUtility.Create(GetDerivedBrainId(sourceId), FieldSeed2022);
	}

	/// <summary>
	/// Builds the brain's system thought with its Id from GetSystemThoughtId, both times at
	/// DateTimeUtility.Origin, kind System, and an icon source of type None.
	/// </summary>
	public static Thought CreateSystemThought(Guid sourceId)
	{
		Thought thought = Thought.Create(SystemThoughtName);
		thought.Id = GetSystemThoughtId(sourceId);
		thought.CreationDateTime = DateTimeUtility.Origin;
		thought.ModificationDateTime = DateTimeUtility.Origin;
		thought.BrainId = GetDerivedBrainId(sourceId);
		thought.Kind = ThoughtKind.System;
		thought.Icon = new ThoughtIcon.Source(IconSourceType.None, "", 0, false, false, 0, null);
		return thought;
	}

	/// <summary>
	/// First step of every derivation here: maps the source id to the brain id that all generated
	/// records belong to.
	/// </summary>
	public static Guid GetDerivedBrainId(Guid sourceId)
	{
		return GuidUtility.Create(sourceId, BrainSeed);
	}

	public static Guid GetSystemThoughtId(Guid sourceId)
	{
		return GuidUtility.Create(GetDerivedBrainId(sourceId), SystemThoughtName);
	}

	/// <summary>
	/// Same shape as the 2022 definition, stamped with FieldDate2020 and keyed by the 2020
	/// definition seed.
	/// </summary>
	public static FieldDefinition CreateFieldDefinition2020(Guid sourceId)
	{
		Guid guid = GetDerivedBrainId(sourceId);
		Guid id = GuidUtility.Create(guid, FieldDefinitionSeed2020);
		return new FieldDefinition
		{
			Id = id,
			BrainId = guid,
			CreationDateTime = FieldDate2020,
			ModificationDateTime = FieldDate2020,
			DataType = FieldDataType.Text,
			Name = Decode("puksyQO_[Z5c<2\u0006\r\u0015\u0019SçþòóÏÛ", "")
		};
	}

	/// <summary>
	/// FieldDefinitionId recomputes the Id that CreateFieldDefinition2020 gives for the same source
	/// id.
	/// </summary>
	public static Field CreateField2020(Guid sourceId)
	{
		Guid guid = GetDerivedBrainId(sourceId);
		return new Field
		{
			Id = GetFieldId2020(sourceId),
			BrainId = guid,
			CreationDateTime = FieldDate2020,
			ModificationDateTime = FieldDate2020,
			FieldDefinitionId = GuidUtility.Create(guid, FieldDefinitionSeed2020),
			SourceId = guid,
			SourceType = Field.FieldSourceType.Brain,
			TextValue = ""
		};
	}

	public static Guid GetFieldId2020(Guid sourceId)
	{
		return GuidUtility.Create(GetDerivedBrainId(sourceId), FieldSeed2020);
	}

	/// <summary>
	/// The Id is computed inline from FieldDefinitionSeed2021, the same value CreateField2021
	/// stores as FieldDefinitionId.
	/// </summary>
	public static FieldDefinition CreateFieldDefinition2021(Guid sourceId)
	{
		Guid guid = GetDerivedBrainId(sourceId);
		return new FieldDefinition
		{
			Id = GuidUtility.Create(guid, FieldDefinitionSeed2021),
			BrainId = guid,
			CreationDateTime = FieldDate2021,
			ModificationDateTime = FieldDate2021,
			DataType = FieldDataType.Text,
			Name = Decode("þçùÅÏÃÝÑ¥¨§õ\u0081\u009C\u0083\u0083\u0091k drLZ", "")
		};
	}

	public static Field CreateField2021(Guid sourceId)
	{
		Guid guid = GetDerivedBrainId(sourceId);
		return new Field
		{
			Id = GetFieldId2021(sourceId),
			BrainId = guid,
			CreationDateTime = FieldDate2021,
			ModificationDateTime = FieldDate2021,
			FieldDefinitionId = GuidUtility.Create(guid, FieldDefinitionSeed2021),
			SourceId = guid,
			SourceType = Field.FieldSourceType.Brain,
			TextValue = ""
		};
	}

	public static Guid GetFieldId2021(Guid sourceId)
	{
		return GuidUtility.Create(GetDerivedBrainId(sourceId), FieldSeed2021);
	}

	/// <summary>
	/// The definition Id equals what GetFieldId2023 returns for the same source id, because both
	/// use Seed2023.
	/// </summary>
	public static FieldDefinition CreateFieldDefinition2023(Guid sourceId)
	{
		Guid guid = GetDerivedBrainId(sourceId);
		return new FieldDefinition
		{
			Id = GuidUtility.Create(guid, Seed2023),
			BrainId = guid,
			CreationDateTime = FieldDate2023,
			ModificationDateTime = FieldDate2023,
			DataType = FieldDataType.Text,
			Name = Decode("", "\u0080\u008CPO\t©+")
		};
	}

	public static Field CreateField2023(Guid sourceId)
	{
		Guid guid = GetDerivedBrainId(sourceId);
		return new Field
		{
			Id = GetFieldId2023(sourceId),
			BrainId = guid,
			CreationDateTime = FieldDate2023,
			ModificationDateTime = FieldDate2023,
			FieldDefinitionId = GuidUtility.Create(guid, Seed2023),
			SourceId = guid,
			SourceType = Field.FieldSourceType.Brain,
			TextValue = ""
		};
	}

	public static Guid GetFieldId2023(Guid sourceId)
	{
		return GuidUtility.Create(GetDerivedBrainId(sourceId), Seed2023);
	}
}
