/*
 * Reads and writes thoughts of a brain, returning each outcome wrapped in a result object instead
 * of throwing. Each public method starts with a guard (a flag on the brain or on the session's
 * brain, a helper check, or an input check) and returns early when it fails. Most then open a
 * short-lived database context for the brain, which is disposed when the method or block ends. The
 * batch upsert parses its input into id and content entries, rewrites ids relative to a parent
 * when one is given, upserts each entry on its own, and reports either the created thoughts or the
 * collected errors.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
	public partial class __x_x__x_xx_______xxx_
	{
		/// <summary>
		/// Get a thought by the ID.
		/// </summary>
		public Task<_x_xx____xxx__xx_xxxxxx> __xxx_x___x_x_x_xx____x(_xx_x___xx__xx___x__ brain, Guid thoughtId,
			_x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x linkType, String? filter = null)
		{
			// The guard checks brain, id and link type together; the returned task is already
			// completed, so no asynchronous work happens anywhere in this method.
			if (!_xx__xx_x__xxxx_xx__xxx(brain, thoughtId, linkType)) return Task.FromResult<_x_xx____xxx__xx_xxxxxx>(_xx__x__xx_xx__xxxxxx_<_x_xx____xxx__xx_xxxxxx>.___xx_xxx__x__xx___xx___());

			var belleRens = new List<_x_x__xx____xxxx___x__x>();

			try
			{
				using var memories = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(brain); // Get a temporary connection to the SQL server.

				// Get a list of connected Thoughts.
				belleRens = memories.__x_xx_x_x_xxx_x_x__xxxx(thoughtId, filter);
			}
			catch (Exception ex)
			{
				// The full exception is logged, and the caller receives an error result built from
				// the exception's Data, so no exception leaves this method.
				____x_x__x_xx__________x.____xx____x____xx_______("Failed to load a Thought from welreLio! Error: " + $"{ex}");
				return Task.FromResult<_x_xx____xxx__xx_xxxxxx>(_xx__x__xx_xx__xxxxxx_<_x_xx____xxx__xx_xxxxxx>._____xx_xxx_xxxxx_xxx_x(new List<String> { ex.Data.ToString()! }));
			}

			return Task.FromResult<_x_xx____xxx__xx_xxxxxx>(_x_xx____xxx__xx_xxxxxx.___x_x_xxxxxxxx__xxx___x(belleRens));
		}

		/// <summary>
		/// Get a Thought's content by the ID.
		/// </summary>
		public _xxxx_xx_x_x__xx_xx__x<String?> _xxxxx__x___xxxxx__x__x(_xx_x___xx__xx___x__ brain,
			Guid thoughtId, DateTime timestamp)
		{
			if (!brain._x_xx_xx__xxxxx____) return _xx__x__xx_xx__xxxxxx_<_xxxx_xx_x_x__xx_xx__x<String?>>.___xx_xxx__x__xx___xx___();

			String? thoughtContent;

			// The context lives only for this single read and is disposed before the result is
			// built.
			using (var context = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(brain)) // Get a temporary connection to the SQL server.
				thoughtContent = context._x___x___xxx_x__xx__xx__(thoughtId, timestamp);
			// A null content is reported as an error with a code and message rather than as a
			// successful null value.
			if (thoughtContent != null) return _xxxx_xx_x_x__xx_xx__x<String?>._____xxx_xx__x_x_x_x__x_(thoughtContent);

			return _xx__x__xx_xx__xxxxxx_<_xxxx_xx_x_x__xx_xx__x<String?>>._____xx_xxx_xxxxx_xxx_x(_x__xx_xxx_xx_x_xx_xxxx.____xx_xx_x_xxxx_____xx_, _____xx_____x_xx_x_x_xxx("§\u007f>ÈX\u0084Ú»­ØÁ4\u0090æ", ""));
		}

		/// <summary>
		/// Get a Thought's Last Updated timestamp by their ID.
		/// </summary>
		public _xxxx_xx_x_x__xx_xx__x<DateTime?> __xx_x_xx_xxxxx__xxxxxx(_xx_x___xx__xx___x__ brain,
			Guid thoughtId)
		{
			if (!brain._x_xx_xx__xxxxx____) return _xx__x__xx_xx__xxxxxx_<_xxxx_xx_x_x__xx_xx__x<DateTime?>>.___xx_xxx__x__xx___xx___();

			using var context = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(brain);

			// Unlike the content lookup, a null timestamp is wrapped as a success, so callers must
			// check the value itself.
			return _xxxx_xx_x_x__xx_xx__x<DateTime?>._____xxx_xx__x_x_x_x__x_(context.__x_xx_x_x__x_x___xx_(thoughtId));
		}

		/// <summary>
		/// Update or Insert a Thought by their ID.
		/// </summary>
		public __xxxxxx_x___xx__x_x_xx_ _x___xx_xxx_xx______xxxx(_xx_x___xx__xx___x__ brain, Guid thoughtId)
		{
			if (!brain._x_xx_xx__xxxxx____) return _xx__x__xx_xx__xxxxxx_<__xxxxxx_x___xx__x_x_xx_>.___xx_xxx__x__xx___xx___();

            // Get a temporary connection to the SQL server.
            using var context = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(brain);

			// The helper receives this method's context, which is disposed as soon as this method
			// returns.
			return _xx_xxxx_x_xx___x____(brain, context, thoughtId);
		}

		/// <summary>
		/// Update or Insert Thoughts in an agent.
		/// </summary>
		public ____xx_xx_xx_x_xxxxx_x__ ____xxxx_xx__xx_x______x(__x_x__xxx_x_xxxxxxx session, string input, _xx___x_xxx_xxxx_x__xx kind,
			___x_xxxx_x_xx_xx__x____ access,
            Guid? parentId = null, Guid? otherId = null,
            bool decryptIds = false, bool multiple = false)
		{
			// Blank input is rejected before the session flag is checked.
			if (String.IsNullOrWhiteSpace(input))
				return _xx__x__xx_xx__xxxxxx_<____xx_xx_xx_x_xxxxx_x__>._____xx_xxx_xxxxx_xxx_x(_x__xx_xxx_xx_x_xx_xxxx.____xx_xx_x_xxxx_____xx_, _xxxx_x_x__xx_x___x____.GetText(_____xx_____x_xx_x_x_xxx("ó8úØÏ`óandc°Î%1÷\u0091x\u0085fñ", "h7é³ÓÈ!®Íêx¯É\u0098¦¢\u001f"), 0));

			if (!session._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
				return _xx__x__xx_xx__xxxxxx_<____xx_xx_xx_x_xxxxx_x__>.___xx_xxx__x__xx___xx___();

			var createdThoughts = new List<_xx_xxx_x_xxxxxxx__x_x_>();

            var contents = new List<String>();

			String[] splitContent;
			// With multiple set, ';' separates entries and '|' separates id from content: "a|x;b"
			// gives id "a" with content "x", then id "b" with null content; parts after the second
			// are ignored. Without it, the whole input is one id with null content.
			if (multiple)
				splitContent = input.Split(';');
			else
				splitContent = new[] { input };

			foreach (var splitString in splitContent)
			{
				if (String.IsNullOrWhiteSpace(splitString)) continue;

                String[] splitChars;
                if (multiple)
                    splitChars = splitString.Split('|', StringSplitOptions.RemoveEmptyEntries);
                else
                    splitChars = new[] { splitString };

                String id;
                String? content;
                if (splitChars.Length > 1)
                {
                    id = splitChars[0].Trim();
                    content = splitChars[1].Trim();
                }
                else
                {
                    // Here the id comes from the whole trimmed entry, so "|a" (which splits to one
                    // part) keeps the id "|a".
                    id = splitString.Trim();
                    content = null;
                }
                // An entry whose id trims to nothing is skipped without adding an error.
                if (id.Length == 0) continue;

				// Check if the first character is escaped or not.
				if (id.StartsWith(_____xx_____x_xx_x_x_xxx("·", "")))
				    id = _____xx_____x_xx_x_x_xxx(",", "") + (decryptIds ? ____x__x____x___x_x_xxxx.__x_xxxxxx____xx_x___x__(id[1..].Trim()) : id[1..].Trim()); // Escape the Automatic decryption if first char is a raw Guid.
                else
                    id = decryptIds ? ____x__x____x___x_x_xxxx.__x_xxxxxx____xx_x___x__(id) : id; // Automatically decrypt the Guid.

                // Ids are rewritten only for a non-empty parent: a leading marker joins the parent
                // thought's field before the rest, and a trailing marker appends that field after
                // the trimmed id.
                if (parentId.HasValue && parentId.Value != Guid.Empty)
				{
					if (id.StartsWith(_____xx_____x_xx_x_x_xxx("Ã", "\"ÉP³>Cç\u007F\u000CÛ")))
						id = _x___xx_xxx_xx______xxxx(session._xx_xx_x___x_xx_x___xx__, parentId.Value).Thought._x__xx_xxxxxx____xxxxx_x + _____xx_____x_xx_x_x_xxx("R¥", "") + id[1..].Trim();
					else if (id.EndsWith(_____xx_____x_xx_x_x_xxx("*", "Ã\rJêc§\u0091\u0092")))
					{
						var otherThought = _x___xx_xxx_xx______xxxx(session._xx_xx_x___x_xx_x___xx__, parentId.Value).Thought;
						id = id.Substring(0, id.Length - 1).Trim() + _____xx_____x_xx_x_x_xxx("\u0096á", "Í\u0007ìø>©") + otherThought._x__xx_xxxxxx____xxxxx_x;
					}
				}

				// Escape any characters that would cause an XSS-like exploit on the
				// WebView client.
				id = ____x__x____x___x_x_xxxx.____xx_____x_x__xx__xx(id);

				// Each entry is upserted separately, so one failure does not stop the loop; its
				// errors are collected instead.
				var result = _x__xx_xxxxx___xx_(session, id, content, kind, access,
					parentId, otherId);
				if (result.___xxx___xxx__xx______x())
					createdThoughts.Add(result.Thought);
				else contents.AddRange(result.Errors);
			}

			// Get the call return message for the client.
			if (createdThoughts.Count != 0) return ____xx_xx_xx_x_xxxxx_x__.__x_xxxx_xx___x___x__x__(createdThoughts);

			// If nothing was created, including when every entry was skipped, the collected
			// messages are returned, and that list may be empty.
			return _xx__x__xx_xx__xxxxxx_<____xx_xx_xx_x_xxxxx_x__>._____xx_xxx_xxxxx_xxx_x(contents);
		}

		/// <summary>
		/// Update or Insert Thoughts in an agent.
		/// </summary>
		public ____x_x__xxxx_xx__x_x_x __xx_xx_x_xxx_____x_x_(__x_x__xxx_x_xxxxxxx session, Guid parentId, List<Guid> childIds,
			_xx___x_xxx_xxxx_x__xx kind)
		{
			if (!session._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__) return _xx__x__xx_xx__xxxxxx_<____x_x__xxxx_xx__x_x_x>.___xx_xxx__x__xx___xx___();

			// Only the session guard runs here; the parent, child ids and kind are passed
			// unchanged to the helper along with a fixed false.
			return _xxx_xxx__xx__xxx__xxx_(session, parentId, childIds, kind,
				false);
		}
	}
}
