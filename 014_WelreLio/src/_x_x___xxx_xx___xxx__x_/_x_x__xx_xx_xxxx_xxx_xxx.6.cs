/*
 * Moves an existing link to new endpoints, relation and meaning, and re-stamps a context's pins in
 * a given order. Both methods return early with a result built from no arguments when the session
 * flag is false. Otherwise they work inside a try block that logs any exception with a numeric
 * code and rethrows only while a debugger is attached. When no debugger is attached, the exception
 * message becomes a failure result. Each entity change is wrapped between two calls that pass the
 * entity and an operation value such as Update, Delete or Insert: one before the fields change and
 * one after the entity is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_x_xx__xxx____x_xxxx;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x;

namespace WelreLio._x_x___xxx_xx___xxx__x_
{
	public partial class _x_x__xx_xx_xxxx_xxx_xxx
	{
		/// <summary>
		/// Returns a failure result when another link already joins the two thoughts or when
		/// validation fails. Otherwise it rewrites the link with the validated values and then
		/// updates the type of the thought it touches. It then runs extra context calls when
		/// supertype or tag status changes, and returns a result wrapping the link.
		/// </summary>
		public WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxxxxx___x__xx__xx_x_xx _x_x_xxxx__x__x__xx____x(_x_x___xx__xx___x_x_xx_ context, Guid linkId, Guid thoughtIdA, Guid thoughtIdB, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_ relation)
		{
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ requestedThoughtA;
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ requestedThoughtB;
			_xx_x__x_xxx______xxx__x session;
			session = context._x_xxxx______________x;
			// Nothing is read or changed before this check, so a false flag leaves the database
			// untouched.
			if (!session._xx_x_x_xx____x_xx__xx__)
			{
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxxxxx___x__xx__xx_x_xx>.___x____xxx_x_x_x___xx();
			}
			// The requested thoughts are only the input to validation; the thoughts actually
			// stored come back from the validation call through its out parameters.
			requestedThoughtA = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(thoughtIdA);
			requestedThoughtB = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(thoughtIdB);
			string duplicateMessage;
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x existingLink;
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x link;
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_ oldMeaning;
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_ newMeaning;
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thoughtA, thoughtB;
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_ newRelation;
			bool reversed;
			WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx validation;
			WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxxxxx___x__xx__xx_x_xx result;
			try
			{
				// The same message is shared by both duplicate checks below.
				duplicateMessage = _x__x___xxxx__xx___xx_xx("", "õôÙ2«cöfj[Á");
				// A link between the two thoughts is looked up in this order and then, below, in
				// the reverse order. Finding the link being edited is allowed, so keeping the same
				// endpoints is not treated as a duplicate.
				existingLink = context.__x_x_x___xx_xxx_xx_xx_x._x_xxxx_xx__x_x__x_x__x_(thoughtIdA, thoughtIdB);
				if (existingLink != null && existingLink.Id != linkId)
				{
					return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxxxxx___x__xx__xx_x_xx>.__xx_x____xx___xx_x__xx_(new string[] {
					duplicateMessage});
				}
				existingLink = context.__x_x_x___xx_xxx_xx_xx_x._x_xxxx_xx__x_x__x_x__x_(thoughtIdB, thoughtIdA);
				if (existingLink != null && existingLink.Id != linkId)
				{
					return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxxxxx___x__xx__xx_x_xx>.__xx_x____xx___xx_x__xx_(new string[] {
					duplicateMessage});
				}
				// Out parameters supply the endpoint thoughts, relation and meaning to store, plus
				// a reversed flag. Any error list from validation is returned unchanged as the
				// failure.
				validation = ___xx__x_xxxx__xx_xx__x_(context, requestedThoughtA, requestedThoughtB, relation, out thoughtA, out thoughtB, out newRelation, out newMeaning, out reversed, false);
				if (!validation._xxx__x_xxxx__xxxxxx_xx())
				{
					return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxxxxx___x__xx__xx_x_xx>.__xx_x____xx___xx_x__xx_(validation.Errors);
				}
				link = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(linkId);
				// The old meaning and endpoint ids are captured before the link's fields are
				// overwritten further down; every old-versus-new flag below depends on them.
				oldMeaning = link.Meaning;
				Guid oldThoughtIdA;
				Guid oldThoughtIdB;
				oldThoughtIdA = link.ThoughtIdA;
				oldThoughtIdB = link.ThoughtIdB;
				WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ formerTypedThought;
				formerTypedThought = null;
				bool typeLinkCheckNeeded;
				// Computed from the validated thoughts, not the requested ones.
				typeLinkCheckNeeded = ___x__x_xx_x___x_x___x__(context, thoughtA, thoughtB);
				bool endpointsChanged;
				bool oldIsTypeOrSuperType;
				bool oldIsSuperType;
				bool oldIsTag;
				bool newIsTypeOrSuperType;
				bool newIsSuperType;
				bool newIsTag;
				bool clearOldType;
				bool setNewType;
				// Compares the requested ids, not the validated thoughtA and thoughtB, with the
				// stored endpoints.
				endpointsChanged = thoughtIdA != oldThoughtIdA || thoughtIdB != oldThoughtIdB;
				oldIsTypeOrSuperType = oldMeaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._x___x_x_x_x_x__xx___xxx || oldMeaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x;
				oldIsSuperType = oldMeaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x;
				oldIsTag = oldMeaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._xxxx_xxxx_x_xx_xx__xxx_;
				newIsTypeOrSuperType = newMeaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._x___x_x_x_x_x__xx___xxx || newMeaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x;
				newIsSuperType = newMeaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x;
				newIsTag = newMeaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._xxxx_xxxx_x_xx_xx__xxx_;
				// The old type is cleared when the link carried one of the two type meanings and
				// either moved or lost that meaning. For example, old = supertype meaning with new
				// = tag meaning, and no move, gives false || (true && true) = true.
				clearOldType = endpointsChanged & oldIsTypeOrSuperType || oldIsTypeOrSuperType && !newIsTypeOrSuperType;
				// Mirrors clearOldType: a type is set when the new meaning is a type meaning and
				// either the endpoints moved or the old meaning was not one. Changing between the
				// two type meanings without moving sets nothing.
				setNewType = endpointsChanged & newIsTypeOrSuperType || !oldIsTypeOrSuperType & newIsTypeOrSuperType;
				if (clearOldType)
				{
					// The previously typed thought is taken from the old B endpoint, read before
					// the link is rewritten.
					formerTypedThought = context.__x_x_x___xx_xxx_xx_xx_x.____xxx_____x__xx_x____<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(oldThoughtIdB);
				}
				context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("\u009F¿¼°È\u00A0\u009B\u009FjlhTvHF", "R\u0015R\u0011jV¦"), System.Array.Empty<string>());
				// These calls receive the link's current endpoint ids, taken before the link is
				// changed.
				context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_xxx____xx_xxx_x_x__x(WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx._xx_xx___x_xxxx_x_x(link.ThoughtIdA));
				context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_xxx____xx_xxx_x_x__x(WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx._xx_xx___x_xxxx_x_x(link.ThoughtIdB));
				// Opens the Update wrapper on the link; the matching call follows the save further
				// down.
				context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(link, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
				WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ typedThought;
				System.Nullable<System.Guid> typeId;
				// Runs only when the typeLinkCheckNeeded helper asks for it and the new relation
				// is not the one excluded member.
				if (typeLinkCheckNeeded && newRelation != WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_.__xxxx_x_x_xx___xxx_x_x_)
				{
					// The typed side is thoughtB for one relation value and thoughtA for every
					// other relation.
					typedThought = newRelation == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x______xx_x_xxxx_xxx_._____xx_x_x____xx___xx__ ? thoughtB : thoughtA;
					typeId = typedThought.TypeId;
					if (typeId.HasValue)
					{
						WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext repository;
						repository = context.__x_x_x___xx_xxx_xx_xx_x;
						Guid typedThoughtId;
						typedThoughtId = typedThought.Id;
						typeId = typedThought.TypeId;
						WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x typeLink;
						// The link between the thought and its type is looked up first as
						// (thought, type) and then as (type, thought).
						typeLink = repository._x_xxxx_xx__x_x__x_x__x_(typedThoughtId, typeId.Value);
						if (typeLink == null)
						{
							WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext reverseRepository;
							reverseRepository = context.__x_x_x___xx_xxx_xx_xx_x;
							typeId = typedThought.TypeId;
							typeLink = reverseRepository._x_xxxx_xx__x_x__x_x__x_(typeId.Value, typedThought.Id);
						}
						// If a type link is found, it gets a Delete wrapper call and an Insert
						// wrapper call, and is then passed to the database context.
						if (typeLink != null)
						{
							context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(typeLink, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Delete);
							context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(typeLink, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Insert);
							context.__x_x_x___xx_xxx_xx_xx_x.__xx__x_xxx_x_xxxxxx___<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(typeLink);
						}
					}
				}
				// Endpoints come from the validated thoughts, so they can differ from thoughtIdA
				// and thoughtIdB.
				link.ThoughtIdA = thoughtA.Id;
				link.ThoughtIdB = thoughtB.Id;
				link.Relation = newRelation;
				link.Meaning = newMeaning;
				// When reversed and Direction is non-negative with bit 0 set, bit 1 is toggled.
				// For example, 1 becomes 3, and 3 becomes 1 because 3 & -3 = 1. Negative values,
				// and values with bit 0 clear, are left alone.
				if (reversed && link.Direction >= 0 && (link.Direction & 1) == 1)
				{
					if ((link.Direction & 2) == 2)
					{
						// -3 has every bit set except bit 1, so this clears only bit 1.
						link.Direction &= -3;
					}
					else
					{
						link.Direction |= 2;
					}
				}
				// The link is saved before the MovedLink call and the closing Update wrapper.
				context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(link, true, false);
				____xx__x____xxx__xx__x(context, (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx) link, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.MovedLink, (string) null, (string) null);
				context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(link, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
				context._x____x_____xxxx_xxxx__.__x_x_xx__xxxx_xxxx__xx(new Guid[] {linkId});
				// Clearing runs after the link is saved, using the thought loaded from the old B
				// endpoint.
				if (clearOldType)
				{
					context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(formerTypedThought, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
					WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ untypedThought;
					untypedThought = formerTypedThought;
					typeId = default(System.Nullable<System.Guid>);
					// Setting TypeId to null removes the former thought's type before it is saved
					// and a SetType entry is recorded for it.
					untypedThought.TypeId = typeId;
					context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(formerTypedThought, true, false);
					____xx__x____xxx__xx__x(context, (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx) formerTypedThought, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.SetType, (string) null, (string) null);
					context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(formerTypedThought, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
					context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_xxx____xx_xxx_x_x__x(WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx._xx_xx___x_xxxx_x_x(formerTypedThought.Id));
					context._x____x_____xxxx_xxxx__._x_xxxxxx____x____x_____(new Guid[] {formerTypedThought.Id});
				}
				// The new type always goes onto thoughtB and points at thoughtA. Its SetType call
				// passes thoughtA's name as the last argument.
				if (setNewType)
				{
					context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(thoughtB, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
					// Runs after the clearing step, so if the same thought is both cleared and
					// set, it ends with thoughtA's id.
					thoughtB.TypeId = new System.Nullable<System.Guid>(thoughtA.Id);
					context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(thoughtB, true, false);
					____xx__x____xxx__xx__x(context, (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx) thoughtB, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.SetType, (string) null, thoughtA.Name);
					context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(thoughtB, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
					context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.__x_xxx____xx_xxx_x_x__x(WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx._xx_xx___x_xxxx_x_x(thoughtB.Id));
					context._x____x_____xxxx_xxxx__._x_xxxxxx____x____x_____(new Guid[] {thoughtB.Id});
				}
				// The two calls without parameters run only when the supertype status flips, or
				// when the new meaning is a tag and the endpoints moved.
				if (oldIsSuperType != newIsSuperType || newIsTag & endpointsChanged)
				{
					context._x____x_____xxxx_xxxx__.__x_x_x__x__xx__xxx___x();
					context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx._xxxxxxxx_xxxxx_xxx_xx_();
				}
				// The other pair runs when the tag status flips, or when an old tag moved.
				if (oldIsTag != newIsTag || oldIsTag & endpointsChanged)
				{
					context._x____x_____xxxx_xxxx__._xxxx___xxxxx__xx__x__();
					context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.____xxx___x___x_xx_xx_xx();
				}
				// Reached only when every step above finished without throwing.
				result = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxxxxx___x__xx__xx_x_xx.__xx_x__xx_xx___x_xx__(link);
			}
			catch (System.Exception ex)
			{
				// The numeric code passed with the exception tells this method's failures apart
				// from the reordering method's.
				_x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("\u00865q", "\u0015\\\u008Dþ¿ó!.ÅJKk\u0096"), new object[] {
				ex}), 7206);
				// While a debugger is attached the exception is rethrown instead of being turned
				// into a result.
				if (System.Diagnostics.Debugger.IsAttached)
				{
					throw;
				}
				result = WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xxxxxx___x__xx__xx_x_xx>.__xx_x____xx___xx_x__xx_(new string[] {
				ex.Message});
			}
			return result;
		}

		/// <summary>
		/// Orders the context's pins by the position of each pin's ThoughtIdB in orderedThoughtIds.
		/// Each pin then gets a modification time that increases with its position, and the reorder
		/// is recorded once at the end.
		/// </summary>
		public WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx _x_x_xx__x_x_x__xxx__x_x(_x_x___xx__xx___x_x_xx_ context, System.Collections.Generic.List<Guid> orderedThoughtIds)
		{
			if (!context._x_xxxx______________x._xx_x_x_xx____x_xx__xx__)
			{
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.___x____xxx_x_x_x___xx();
			}
			try
			{
				context.__x__xxx_xxxxxxxx_x_x(_x__x___xxxx__xx___xx_xx("\u0081µ\u0086\u0086Þ´\u0096gcs~r@^xL!)!", "ym\u009DP^\u0088Ú"), System.Array.Empty<string>());
				context._____x_xx_xx_____xx_xx__.___x___xx_xxx_x______xx.___xx_xxxxxxx_xxx______();
				// IndexOf gives -1 for ids missing from the list, so those pins sort first.
				// OrderBy is stable, so ties keep the query's order.
				System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x> pins = System.Linq.Enumerable.ToList<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(System.Linq.Enumerable.OrderBy<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x, int>(context.__x_x_x___xx_xxx_xx_xx_x.___xx__x_x_xx_xxx___x__x(_______x_____x_xxxx_x__.__xxxx_xxx_xxxx___x_(context._x__xxx_xx_x_x_x__x)), pin => orderedThoughtIds.IndexOf(pin.ThoughtIdB)));
				for (int i = 0; i < pins.Count; i++)
				{
					WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x pin = pins[i];
					context._____x_xx_xx_____xx_xx__.__x__x_xx_x_xx_xxxxx_<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(pin, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
					// The last pin gets the current time and each earlier pin 10 ms less per step.
					// With 3 pins the offsets are -20, -10 and 0 ms. UtcNow is read again on every
					// pass, so the real gaps can be slightly larger.
					pin.ModificationDateTime = System.DateTime.UtcNow.AddMilliseconds((double) -10 * (pins.Count - 1 - i));
					// Both sync ids are set to null on each reordered pin before it is saved.
					pin.SyncReceivedId = default(System.Nullable<System.Guid>);
					pin.SyncSentId = default(System.Nullable<System.Guid>);
					context.__x_x_x___xx_xxx_xx_xx_x._xxx_x_xx__xxxx_x_xx__<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(pin, false, false);
					context._____x_xx_xx_____xx_xx__.__xx___xx_x_x_x___x_x__x<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(pin, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____x__x_x__x___x____xx_.Update);
				}
				// A single ReorderedPins call is made for the whole context rather than one per
				// pin.
				____xx__x____xxx__xx__x(context, context._x__xxx_xx_x_x_x__x, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xxxx_x__xx_xx__xx___._xxxx_x__x_x_xx_x__x, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___._xx_x__x_xxx_x_________x.ReorderedPins, (string) null, (string) null);
				// Success carries a null value; callers get nothing back beyond success.
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx._xxxxx__x_xx___________x(null);
			}
			catch (System.Exception ex)
			{
				// A failure partway through can leave pins that were already saved with their new
				// times.
				_x__x____xxx__x_x_x___x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_x__x___xxxx__xx___xx_xx("R\0J", "\u0090Ú,\u0091"), new object[] {
				ex}), 7253);
				if (System.Diagnostics.Debugger.IsAttached)
				{
					throw;
				}
				return WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_(new string[] {
				ex.Message});
			}
		}
	}
}
