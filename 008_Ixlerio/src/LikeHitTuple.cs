/*
 * Keeps a map from note ids to packed setting strings, read from and written back to one tagged
 * string. ParseString checks a fixed prefix and suffix, cuts two characters from each end and
 * fills the map from regex matches. GetLikeFromLemma splits each stored value into parameter/value
 * pairs. This lets GetLikeFromNoteId and SetRandomLikeHit work at two levels: first the note id,
 * then the parameter name. ToString rebuilds the tagged form from the map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio
{
	/// <summary>
	/// Per-note key/value settings stored as one tagged string
	/// </summary>
	public class LikeHitTuple
	{

		private static readonly string _strLikeMain							= "^NOTE#HEADERVGCLIP\\\\(.+)NOTE#ENDVGCLIP\\\\$";
		private static readonly Regex _matchLikeMain						= new Regex(_strLikeMain, RegexOptions.Compiled);
		public static LikeHitTuple ParseString(string strRaw)
		{
			if (!strRaw.StartsWith(DecodeText("\u008F\u0094", "\u0012o¼wÏ#óíCÁ"), StringComparison.OrdinalIgnoreCase) ||
				!strRaw.EndsWith(DecodeText("LV", "óàJFCq\u000C{"), StringComparison.OrdinalIgnoreCase))
			{
				throw new Exception(DecodeText("YyhD@Z^a);\"/\r\t\u0007\råô®æåÍÞÐÀ", "Ûèàj;T\u001Ff\u008F¾"));
			}
			// Drops the two leading and two trailing characters matched by the check above.
			strRaw = strRaw.Substring(2, strRaw.Length - 4);

			var dict = new LikeHitTuple();
			foreach (Match gs in _matchLikeMain.Matches(strRaw))
			{
				string keyWord = gs.Groups[1].Value;

				string keyIndex = gs.Groups[2].Value;

				// Indexer assignment lets a later match for the same note id overwrite an earlier
				// one.
				dict._permLikeHit[keyWord] = keyIndex;
			}
			return dict;
		}
		private Dictionary<string, string> _permLikeHit = new Dictionary<string, string>();

		public string GetRandomLikeHit(string orgStr)
		{
			// Returns null rather than an empty string for an unknown note id, and the methods
			// below test for that null.
			if (_permLikeHit.ContainsKey(orgStr))
			{
				return _permLikeHit[orgStr];
			}
			else return null;
		}


		private static readonly string _matchStrA161						= "";
		private static readonly Regex _TupleRegex							= new Regex(_matchStrA161, RegexOptions.Compiled);
		private static Dictionary<string, string> GetLikeFromLemma(string paramNot)
		{
			var dict = new Dictionary<string, string>();
			foreach (Match gs in _TupleRegex.Matches(paramNot))
			{
				string keyOid = gs.Groups[1].Value;
				string keyValue = gs.Groups[2].Value;
				dict[keyOid] = keyValue;
			}
			return dict;
		}
		public string GetLikeFromNoteId(string paramLit, string paramOid)
		{
			// Looks up the note's packed string, splits it into pairs and returns the named
			// parameter. Returns null when either level is missing.
			string strForName = GetRandomLikeHit(paramLit);
			if (strForName == null)
			{
				return null;
			}
			Dictionary<string, string> dict = GetLikeFromLemma(strForName);
			if (dict.ContainsKey(paramOid))
			{
				return dict[paramOid];
			}
			return null;
		}
		public void SetRandomLikeHit(string strNoteId, string strParamName, string value)
		{
			string strForName = GetRandomLikeHit(strNoteId);
			if (strForName == null)
			{
				// An unknown note starts from an empty packed string, so setting its first
				// parameter creates the entry.
				strForName = "";
			}
			Dictionary<string, string> dict = GetLikeFromLemma(strForName);
			// A null value removes the parameter instead of storing null.
			if (value != null)
			{
				dict[strParamName] = value;
			}
			else
			{
				if (dict.ContainsKey(strParamName))
				{
					dict.Remove(strParamName);
				}
			}
			// Re-packs every remaining pair as key, separator and value, joined by "y".
			StringBuilder builder = new StringBuilder();
			int index = 0;
			foreach (var key in dict.Keys)
			{
				if (index > 0)
				{
					builder.Append("y");
				}
				builder.Append(key + DecodeText("\u008F", "f\u0011Îoº\u0013z?") + dict[key]);
				index++;
			}
			strForName = builder.ToString();
			// Removing the last parameter leaves an empty string. The note id is then dropped from
			// the map instead of being stored empty.
			if (strForName.Length > 0)
			{
				_permLikeHit[strNoteId] = strForName;
			}
			else
			{
				if (_permLikeHit.ContainsKey(strNoteId))
				{
					_permLikeHit.Remove(strNoteId);
				}
			}
		}
		public override string ToString()
		{
			// An empty map serialises to an empty string, not to an empty tagged wrapper.
			if (_permLikeHit.Count == 0)
			{
				return "";
			}
			StringBuilder sb = new StringBuilder();
			// Otherwise the output opens with "sx" and separates notes with "ì". Each id and
			// packed value is wrapped in fixed delimiters, and a closing tag ends the string.
			sb.Append("sx");
			int noteIndex = 0;
			foreach (var noteId in _permLikeHit.Keys)
			{
				if (noteIndex > 0)
				{
					sb.Append("ì");
				}
				sb.Append(noteId + DecodeText("\"\u0004", "SÅ\u0003\u0003") +
							_permLikeHit[noteId] + DecodeText("V", "\u009A\n\u000EÁ\u000BÓWQêÑ*£Í\u008Aêñ"));
				noteIndex++;
			}
			sb.Append(DecodeText("òØ", "\u0098}Xmå\u0014UI"));

			return sb.ToString();
		}

		private static string DecodeText(string text, string key)
		{
			// Uses the same XOR routine as LawInWheel.
			char sPwd = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; ++i)
			{
				chars[i] = (char)(chars[i] ^ (sPwd + (i * 7)) % 255);
			}
			return new string(chars);
		}
	}
}
