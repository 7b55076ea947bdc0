/*
 * Reads links, thought ids, modification dates and single thoughts from a brain, creates thoughts
 * from one delimited names string, and loads a graph, all wrapped in response objects. Each public
 * method checks the brain's permissions first and returns an access-denied response if they fail.
 * Reads go through an object from _xxx_x__xxxxx_x__xx__x_.Open, which a using block disposes.
 * CreateThoughts rewrites each entry's text, then passes it to CreateThought one entry at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Responses;
using WelreLio.Sys;

namespace WelreLio.Core
{
    public partial class BrainManager
    {
        // Called in this class and defined nowhere: joined to the project decoder.
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Returns an already completed task; any exception from opening or reading is logged and
        /// returned as a Failure carrying its message.
        /// </summary>
        public Task<LinksResponse> GetLinksAsync(BrainInfo brain, Guid thoughtId, Link.LinkType linkType, string filter)
        {
            if (!CanAccessLinks(brain, thoughtId, linkType))
                return Task.FromResult(ResponseFactory<LinksResponse>.AccessDenied());

            // Assigned here so the variable is definitely assigned before the try block; GetLinks
            // replaces it.
            var links = new List<Link>();

            try
            {
                using (var brainAccess = _xxx_x__xxxxx_x__xx__x_.Open(brain))
                    links = brainAccess.GetLinks(thoughtId, filter);
            }
            catch (Exception x)
            {
                // Formatting the exception with string.Format logs its ToString output, which
                // includes the stack trace.
                ____xx___xx___x_xxxxx_xx.Error(Logging.LogMessage.Format(DecryptString("", "à\u0010isR\u0094ç") + string.Format("{0}", x), Array.Empty<object>()), 558);
                return Task.FromResult(ResponseFactory<LinksResponse>.Failure(new List<string> { x.Message }));
            }

            return Task.FromResult(LinksResponse.FromLinks(links));
        }

        public ValueResponse<string> GetThoughtIdAt(BrainInfo brain, Guid thoughtId, DateTime date)
        {
            if (!brain.CanRead)
                return ResponseFactory<ValueResponse<string>>.AccessDenied();

            using (var brainAccess = _xxx_x__xxxxx_x__xx__x_.Open(brain))
            {
                var foundId = brainAccess.GetThoughtIdAt(thoughtId, date);
                // Only a null id becomes an InvalidArgument failure; any non-null id counts as
                // success.
                return foundId != null ? ValueResponse<string>.Success(foundId) : ResponseFactory<ValueResponse<string>>.Failure(ErrorCode.InvalidArgument, DecryptString("", "\u008C=À0Y"));
            }
        }

        public ValueResponse<DateTime?> GetModificationDate(BrainInfo brain, Guid thoughtId)
        {
            if (!brain.CanRead)
                return ResponseFactory<ValueResponse<DateTime?>>.AccessDenied();

            using (var brainAccess = _xxx_x__xxxxx_x__xx__x_.Open(brain))
                return ValueResponse<DateTime?>.Success(brainAccess.GetModificationDate(thoughtId));
        }

        public ThoughtResponse GetThought(BrainInfo brain, Guid thoughtId)
        {
            if (!brain.CanRead)
                return ResponseFactory<ThoughtResponse>.AccessDenied();

            using (var brainAccess = _xxx_x__xxxxx_x__xx__x_.Open(brain))
                return LoadThought(brain, brainAccess, thoughtId);
        }

        public ThoughtsResponse CreateThoughts(BrainContext context, string names,
            LinkRelation relation, ThoughtVisibility visibility,
            Guid? parentId, Guid? typeId, bool capitalize, bool allowMultiple)
        {
            new ThoughtsResponse();
            // Blank input fails before the write check, so it reports InvalidArgument even on a
            // read-only brain.
            if (string.IsNullOrWhiteSpace(names))
                return ResponseFactory<ThoughtsResponse>.Failure(ErrorCode.InvalidArgument, Strings.Get(DecryptString("=\rôâæµöÁßÂÙ\u00AD\u0082²·\u0084º\u008A\u0087\u0088l~v~", ""), 0, false));

            if (!context.Brain.CanWrite)
                return ResponseFactory<ThoughtsResponse>.AccessDenied();

            var thoughts = new List<Thought>();
            var errors = new List<string>();

            // Example with allowMultiple: "a|x;b" gives entry "a" with detail "x" and entry "b"
            // with no detail; without it the whole string is one entry.
            var builds = allowMultiple ? names.Split(';') : new[] { names };

            foreach (var build in builds)
            {
                if (!string.IsNullOrWhiteSpace(build))
                {
                    // RemoveEmptyEntries means "|x" yields only "x", so the else branch keeps the
                    // whole trimmed "|x" as text; parts after the second are ignored.
                    var buildParts = allowMultiple ? build.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries) : new[] { build };
                    string text, addedDetail;
                    if (buildParts.Length > 1)
                    {
                        text = buildParts[0].Trim();
                        addedDetail = buildParts[1].Trim();
                    }
                    else
                    {
                        text = build.Trim();
                        addedDetail = null;
                    }

                    // Entries that trim to nothing are skipped without adding an error.
                    if (text.Length == 0) continue;

                    // The first character is dropped, the rest is trimmed and optionally
                    // capitalised, and a fixed prefix goes in front.
                    if (text.StartsWith(DecryptString("²", "ÌÐ\u008Er´+w")))
                        text = DecryptString("ë", "å\u0086\u000BP|\u0083¸") + (capitalize ? TextUtilities.Capitalize(text.Substring(1).Trim()) : text.Substring(1).Trim());
                    else
                        text = capitalize ? TextUtilities.Capitalize(text) : text;

                    ThoughtResponse saveResponse;
                    // A null or an empty parent id both skip the parent-based rewriting.
                    if (parentId != null && parentId != Guid.Empty)
                    {
                        // A leading marker puts the parent's text before the rest; otherwise a
                        // trailing marker appends the parent's text. Both cases fetch the parent
                        // through GetThought.
                        if (text.StartsWith(DecryptString("\u0095", "æµá;ñNy\u000E·Ây\u000B")))
                        {
                            var thoughtResponse = GetThought(context.Brain, parentId.Value);
                            text = thoughtResponse.Thought.Text + DecryptString("éì", "") + text.Substring(1).Trim();
                        }
                        else if (text.EndsWith(DecryptString("¢", "[¿J)!TP")))
                        {
                            var parentThought = GetThought(context.Brain, parentId.Value).Thought;
                            text = text.Substring(0, text.Length - 1).Trim() + DecryptString("sF", "$ìûR¤8÷Q") + parentThought.Text;
                        }
                    }

                    // Clean up the text.
                    text = TextUtilities.Clean(text);

                    // Cleaning runs after every rewrite, so any parent text joined in is cleaned
                    // too.
                    saveResponse = CreateThought(context, text, addedDetail, relation, visibility, parentId, typeId);

                    // One failed entry does not stop the loop; its errors are collected and later
                    // entries are still created.
                    if (saveResponse.IsSuccess())
                        thoughts.Add(saveResponse.Thought);
                    else
                        errors.AddRange(saveResponse.Errors);
                }
            }

            // Any created thought makes this a success and drops the collected errors; if every
            // entry was skipped, the failure carries an empty error list.
            return thoughts.Count != 0 ? ThoughtsResponse.FromThoughts(thoughts) : ResponseFactory<ThoughtsResponse>.Failure(errors);
        }

		public GraphResponse GetGraph(BrainContext context, Guid thoughtId, List<Guid> expandedIds, LinkRelation relation)
		{
			// Unlike the reads above, this checks CanWrite rather than CanRead.
			if (!context.Brain.CanWrite)
				return ResponseFactory<GraphResponse>.AccessDenied();
            
			return LoadGraph(context, thoughtId, expandedIds, relation, false, null, null, null, null, null);
		}

    }
}
