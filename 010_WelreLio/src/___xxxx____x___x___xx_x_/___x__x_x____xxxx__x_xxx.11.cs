/*
 * Exposes calendar, report, attachment, member and thought actions for the current brain, and most
 * of them pass BrainId to BrainOperations. A dictionary of expiry times keyed by Guid is shared by
 * the expiry check and the method that sets those times. A report query string is split by regex
 * into attribute tokens, which set the type, access, type-id, tag and time filters. The remaining
 * words become free search text. The filled object is written as JSON to a temporary file, and
 * that file is uploaded as a note attachment. Thought creation can change which thought is active
 * and then restore the earlier selection.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using WelreLio.__x__xxx__xxxx_x__xxx___;

using Newtonsoft.Json;

using WelreLio.___x_x__xx____xx_x___xx__;
using WelreLio._x___x__x_xx_x___x_x;
using WelreLio._xx_xx____x_x_xx_xxxx;
using WelreLio._xxxxx__xxx__x_x__x_xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio._xxxxxx__x_xxxxx__xxx__._xx___xxx_x___xx___x___;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.Notice;

namespace WelreLio.___xxxx____x___x___xx_x_;

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public abstract
partial class ___x__x_x____xxxx__x_xxx
{
	public bool __x_x_xxxxxxxxxxxx_x___ ( Guid _x_x_x__xx_x__x_xx_x )
	{
		// ContainsKey is checked first so that a missing Guid returns false instead of throwing
		// KeyNotFoundException; a stored time only counts while it is still later than
		// DateTime.Now.
		return __x_x______x___xxx_.ContainsKey( _x_x_x__xx_x__x_xx_x ) && __x_x______x___xxx_ [ _x_x_x__xx_x__x_xx_x ] > DateTime.Now;
	}

    public static bool _x_xxx____xx___x__xxxx_x (
        _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.BrainCalendarEvent          __xx_xxx__x____x______xx, DateTime ________x_xx____x_x___x_ )
    {
        // A reminder is due once start minus the reminder lead time is earlier than the given
        // time, and the event is not dismissed. For example, a 10:00 start with 15 minutes gives
        // 9:45, so at 9:50 the result is true. ToLocalTime treats an Unspecified-kind argument as
        // UTC.
        if ( __xx_xxx__x____x______xx.ReminderMinutes.HasValue &&
             __xx_xxx__x____x______xx.LocalStartDateTime - TimeSpan.FromMinutes ( __xx_xxx__x____x______xx.ReminderMinutes.Value ) <
             ________x_xx____x_x___x_.ToLocalTime() && !__xx_xxx__x____x______xx.IsDismissed )
        {
            return true;
        }

        return false;
    }
	public void _xxx_xxxxxxx___xx_x_x_xx ( Guid _x_xx_xx__x__xxx___x_x_x, DateTime _x___x_xx_xxx________ )
	{
		// Upsert: each Guid keeps exactly one time, and the newest call overwrites any earlier
		// value.
		if ( __x_x______x___xxx_.ContainsKey ( _x_xx_xx__x__xxx___x_x_x ) )
		{
			__x_x______x___xxx_ [ _x_xx_xx__x__xxx___x_x_x ] = _x___x_xx_xxx________;
		}
		else
		{
			__x_x______x___xxx_.Add ( _x_xx_xx__x__xxx___x_x_x, _x___x_xx_xxx________ );
		}
	}
	public _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._x_x___xxxx_x____x_xxxx_ _x__x__xx_xxx____xxxxx_ (
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.BrainCalendarEvent          _xxx____xxxxxx_xxx______ )
	{
		return BrainOperations.__x_x___x__x___x___x_x_ ( BrainId, _xxx____xxxxxx_xxx______ );
	}

	public _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult _x____xx___x_x_x__xxxxx_ (
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.BrainCalendarEvent			___xxxxx_xxxx_x_______x,
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._____x_xx__xxxxxx__x__x_			_x___xxx__x_xxx___x,
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx____xx_____xxxxxx			_x__xxxxx_x_xxx__xxx__xx )
	{
		// A virtual event is an occurrence of a recurring series, so it is addressed by the series
		// id plus its local start. A concrete event uses its own id and a null date. A virtual
		// event with no RecurringEventId would make .Value throw InvalidOperationException.
		return

			___xxxxx_xxxx_x_______x.IsVirtual ?
				BrainOperations._xxx__xx___x__x___x_xxx ( BrainId, ___xxxxx_xxxx_x_______x.RecurringEventId.Value, ___xxxxx_xxxx_x_______x.LocalStartDateTime, _x___xxx__x_xxx___x, _x__xxxxx_x_xxx__xxx__xx ) :
				BrainOperations._xxx__xx___x__x___x_xxx ( BrainId, ((_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity)___xxxxx_xxxx_x_______x).Id, null, _x___xxx__x_xxx___x, _x__xxxxx_x_xxx__xxx__xx );
	}
	public _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<int> __xx___x_x_x____x_xxx_x (
		List<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.BrainCalendarEvent>	 __x__x_xx_xxxxx__xxx____,
		Action<int>														___xx_xx___xxx____xxx_x )
	{
		return BrainOperations._xxxx__valleren_xx ( BrainId, __x__x_xx_xxxxx__xxx____, ___xx_xx___xxx____xxx_x );
	}

	/// <summary>
	/// Splits one regex token into an attribute prefix and its value. Both outputs stay empty
	/// unless the extracted prefix is a key of the attribute dictionary. The value is everything
	/// after the prefix, lowercased. For example, a 12-character token with a 9-character prefix
	/// gives its last 3 characters.
	/// </summary>
	public void _x_xxx__xx______x_xx____ ( Match _x__x_____xxxx__xxx_xx, out string __xx___xxx____x___xxxx, out string value )
	{
		__xx___xxx____x___xxxx = value = "";

		string		@as	=	_x__x_____xxxx__xxx_xx.Value;
		string											by	=	Regex.Match ( @as, __xxxx___x_x_x_x_x__x_x_( "¤w,4", "\u0093xq{öT\u0098ÎO\u0007Â÷V." ) ).Value;

		if ( __xx__xxx__xx____xxxx.ContainsKey ( by ) )
		{
			__xx___xxx____x___xxxx	=	by.ToLowerInvariant();
			value								=	@as.Substring ( __xx___xxx____x___xxxx.Length ).ToLowerInvariant();
		}
	}

	/// <summary>
	/// With an empty or null query, no parsing happens and the report is saved with the defaults
	/// its constructor sets.
	/// </summary>
	public _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ ___x__x__xxxxxx_xx____x ( string _x___xxx_x____xxxx___, string ___xx___xx_x_x_x___x_ )
	{
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x__x__x__xx_xxxx_						@as		=	new ( _x___xxx_x____xxxx___ );

		if ( string.IsNullOrEmpty ( ___xx___xx_x_x_x___x_ ) )
		{
			return ___x__x__xxxxxx_xx____x ( @as, true );
		}

		MatchCollection														by			=	_xxxx_x_xxx___x__xx_x.Matches ( ___xx___xx_x_x_x___x_ );

		// This is the fallback report type; it is kept when no type token exists or its value is
		// neither "type" nor "tag".
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx	@do		=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.NoteFilter;


		// Only the first token with this prefix is used; any later ones are ignored.
		Match						@if			=	by.FirstOrDefault ( ______xxxx___xxx_xxxx___ => ______xxxx___xxx_xxxx___.Value.StartsWith ( __xxxx___x_x_x_x_x__x_x_( "#¾º¼Ë", "\u001CòzÜ²·\\ëb" ) ) );

		if ( @if is not null )
		{
			_x_xxx__xx______x_xx____	( @if, out _, out string		___xx___xxxx___xxxx_x_ );

			switch ( ___xx___xxxx___xxxx_x_ )
			{
				case "type":
					@do	=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.NoteTypeFilter;

					break;

				case "tag":
					@do	=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx___xxx_xx_xxxx_x__xx.NoteTagFilter;

					break;

				default:

					break;
			}
		}

		// Access defaults to all; a token valued "public" or "private" narrows it.
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x_x_x_xxxx______xx_	@in	=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x_x_x_xxxx______xx_.PublicPrivatedAll;


		Match							@is		=	by.FirstOrDefault ( ______xxxx___xxx_xxxx___ => ______xxxx___xxx_xxxx___.Value.StartsWith ( __xxxx___x_x_x_x_x__x_x_( "´Ó?*\\", "ÜÕ<v\\ïëQ\u001Cñ·öÄ" ) ) );

		if ( @is is not null )
		{
			_x_xxx__xx______x_xx____	( @is, out _, out string		_x_x_x__xx_x_x_xxx__ );
			switch ( _x_x_x__xx_x_x_xxx__ )
			{
				case "public":
					@in	=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x_x_x_xxxx______xx_.PublicFilter;

					break;

				case "private":
					@in	=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x_x_x_xxxx______xx_.PrivateFilter;

					break;

				default:

					break;
			}
		}
		// The three lists become the selected type ids, the tag ids to include and the tag ids to
		// exclude, in that order.
		List<Guid>		on	=	new List<Guid>();

		List<Guid>		or	=	new List<Guid>();

		List<Guid>		add	=	new List<Guid>();

		foreach ( Match match in by )
		{
			if ( match.Value.StartsWith ( __xxxx___x_x_x_x_x__x_x_( "\u000Eøøê¬", "<£}\u001D\u008D" ) ) )
			{
				_x_xxx__xx______x_xx____	( match, out _, out string id_o );

				// A value that is not a valid Guid is silently dropped.
				if ( Guid.TryParse ( id_o, out Guid id ) )
				{
					on.Add ( id );
				}
			}
			else

				if ( match.Value.StartsWith ( __xxxx___x_x_x_x_x__x_x_( "áýÄ\u0090", "~à\u001F\u0017¹¾L¾" ) ) )
			{
				_x_xxx__xx______x_xx____	( match, out _, out string id_o );
				// Remove(match.Index) keeps only the query text before this token. After trimming,
				// its ending decides whether the tag is excluded or required.
				var									pre	=	___xx___xx_x_x_x___x_.Remove ( match.Index ).Trim();

				if ( pre.EndsWith ( __xxxx___x_x_x_x_x__x_x_( "\u0008\u0002", "ì×ß" ) ) ||
					pre.EndsWith ( __xxxx___x_x_x_x_x__x_x_( "\u0088áùé", "ï¥½" ) ) )
				{
					if ( Guid.TryParse ( id_o, out var id ) )
					{
						add.Add ( id );
					}
				}
				else
				{
					if ( Guid.TryParse ( id_o, out var id ) )
					{
						or.Add ( id );
					}
				}
			}
		}
		// MinValue to MaxValue means unbounded when no time token or parsable date is found.
		DateTime								st						=	DateTime.MinValue;

		DateTime								end						=	DateTime.MaxValue;
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x	timefilter				=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.None;
		// The first prefix is preferred, and the second is only searched when no token has the
		// first.
		Match																	createdOrModifedMatch	=	by.FirstOrDefault ( ______xxxx___xxx_xxxx___ => ______xxxx___xxx_xxxx___.Value.StartsWith ( __xxxx___x_x_x_x_x__x_x_( "\u0014\u000CàíçÿÅ\u0092", "j<Öù½I\u0017\u0013Gä»L\u0019ª×a" ) ) ) ??

			by.FirstOrDefault ( ______xxxx___xxx_xxxx___ => ______xxxx___xxx_xxxx___.Value.StartsWith ( __xxxx___x_x_x_x_x__x_x_( "oft~xLIW\0", "" ) ) );


		if ( createdOrModifedMatch is not null )
		{
			_x_xxx__xx______x_xx____	( createdOrModifedMatch, out string timeAttribute, out string		_x_x___x__xx_____x_x_ );

			// The attribute keeps its colon, so only these exact lowercase forms select a time
			// filter.
			switch ( timeAttribute )
			{
				case "created:":
					timefilter	=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.TimeCreatedFilter;

					break;

				case "modified:":
					timefilter	=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.FilterTimeModified;

					break;

				default:
					timefilter	=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.None;

					break;
			}

			// The first date match becomes the start and the next one the end. With a single date,
			// NextMatch yields a failed match whose Value is empty, so TryParse fails and end
			// stays MaxValue.
			MatchCollection datetimeMatchs = __xxx_xx___x_x_x__xx__x_.Matches ( _x_x___x__xx_____x_x_ );

			if ( datetimeMatchs.Count > 0 )
			{
				Match		firstMatch	=	datetimeMatchs [ 0 ];
				Match										secondMatch	=	firstMatch.NextMatch();

				if ( DateTime.TryParse ( firstMatch.Value, out DateTime start ) )
				{
					st = start;
				}
				if ( DateTime.TryParse ( secondMatch.Value, out var endt ) )
				{
					end = endt;
				}
			}
		}

		string						txt				=	___xx___xx_x_x_x___x_;


		// Tokens are removed from last to first so that earlier tokens keep valid indexes. For
		// example, with tokens at 0 and 10, cutting the one at 10 first leaves index 0 unchanged.
		for ( int i = by.Count - 1; i >= 0; i-- )
		{
			Match match		=	by [ i ];


			// Only tokens that start with a known attribute key are removed; every other word
			// stays in the free search text.
			if ( __xx__xxx__xx____xxxx.Keys.FirstOrDefault ( x => match.Value.StartsWith ( x ) ) != null )
			{
				// remove the "attribute:" substring
				txt = txt.Remove ( match.Index ) + txt.Substring ( match.Index + match.Length );
			}
		}

			@as.ReportType							=	@do;
			// The sort order is fixed and not taken from the query, and the attachment filters are
			// always reset.
			@as.ReportSortOrder						=	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtOrder.NoteLastEdited;
			@as.ReportThoughtAccessType												=	@in;
			@as.SelectedTypes						=	on;
			@as.WithTags							=	or;
			@as.WithoutTags						=	add;
			@as.StartTime							=	st;
			@as.EndTime							=	end;
			@as.TimeFilterType						=	timefilter;
			@as.AttachmentFilter =	_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x__xxx_xx__xxxxx_xx__x.None;

			@as.AttachmentsQueryTextEntry = "";
			@as.AttachmentsSizeTextEntry = "";
			@as.SearchFilterTextEntry			=	txt;
			// The unparsed query is stored next to the derived filters, so the report keeps the
			// text it was built from.
			@as.ReportQuery									=	___xx___xx_x_x_x___x_;

		return ___x__x__xxxxxx_xx____x ( @as, true );
	}



    public _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_ ___x__x__xxxxxx_xx____x ( _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___x__x__x__xx_xxxx_ _xx_____xxxx_xxxx_x___x, bool __x__xxx_x___x_xxx____x )
	{
		// The object is serialized as JSON into a temporary file, which is then uploaded as an
		// attachment.
		string tempFile = _xx__x_x__x____x__xxx___.__x___xxx_x_x_x_xx_x_x();


		// The writer must be disposed before FileInfo is read, so the length and write time
		// reflect the flushed JSON. The false argument overwrites any earlier content.
		using ( StreamWriter sw = new StreamWriter ( tempFile, false ) )
		{
			sw.Write ( JsonConvert.SerializeObject ( _xx_____xxxx_xxxx_x___x ) );
		}

		FileInfo							file		=	new FileInfo ( tempFile );

		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_	temp		=	new _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_(

			Brain.Id,
			BrainId,
			_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.User,
			_xx_____xxxx_xxxx_x___x.Name,
			"",
			file.Length,
			file.LastWriteTimeUtc,
			__x__xxx_x___x_xxx____x ? _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.Note : _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx.Null, 0 );
			// The location is a fixed path prefix followed by the attachment's own id.
			temp.Location = _xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x.FileUtils.___x__xxxx__x___xx___xx + ( ( _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IIdEntity )temp ).Id;
		// The file is opened again for reading and streamed into the create call.
		using ( FileStream fs = File.OpenRead ( tempFile ) )
		{
			_xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult result =
				BrainOperations.CreateAttachment ( Brain.Id, temp, true, _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ImportSource.PutAttachment, fs, tempFile );

			// Only a successful result triggers the notification; any failure falls through to the
			// null return.
			if ( result.__x_xxxx_xx_xx_x___xx__x() )
			{
				UserInteraction.ShowNotification ( _xxxxxx__x_xxxxx__xxx__.Notice.___x__x_x__x__xxx_x__x_x ( _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText( __xxxx___x_x_x_x_x__x_x_( "þÖÊ®º»ø\u008E\u0085\u009D\u0097ºnfi\u007FoIJFP/)", "û ¾ÑL" ), 0, false ), BrainId, Brain.UserId, _xxxxxx__x_xxxxx__xxx__.Notice.NoticeKind.Attachment, _xxxxxx__x_xxxxx__xxx__.NoticeOptions.Add ) );
                // The created attachment is taken as the first entry of the result data.
                return result.Data.Attachments[0];
			}

		}

		return null;

	}

	public void __x___x___xx__x____x____ ( HashSet<Guid> _x___x_xx_xxx__xxxx___, HashSet<Guid> __x__x_______xx____xx__ )
	{
        // The second set is passed to the session first, and then each Guid of the first set is
        // fetched.
        Session.____xx_xxx_xx__xx_xx____.__xxxx__x__x_xxx__x_xxx_( __x__x_______xx____xx__ );
		foreach ( Guid id in _x___x_xx_xxx__xxxx___ )
		{
			var s2 = BrainOperations._xxx_xxx______x_____x_( BrainId, id );

			// Events that fail to load or come back without a calendar event are skipped, so the
			// remaining ids still load.
			if ( s2.__x_xxxx_xx_xx_x___xx__x() && s2.CalendarEvent is not null )
            {
                Session.____xx_xxx_xx__xx_xx____.______xxxx_x_x____xx_x__( s2.CalendarEvent );
            }
		}
        _x_____xxx_xxx___xxxx___.__xxx_x_____xxx_xx_____x();
	}

	/// <summary>
	/// Each of these one-line members forwards to BrainOperations with the current BrainId; where
	/// .Item is read, that unwraps the result's payload.
	/// </summary>
	public _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x__x___x_____xx_ _____x_x_xx__x__xxxx_xxx ( Guid ____x_xxxx_x___x_xx_xxx ) => BrainOperations._xxxxx_xxxxxx__x__x___( BrainId, ____x_xxxx_x___x_xx_xxx ).Item;

	public _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x__x___x_____xx_ __xx___xxxxxx__xx_xxx__ ( Guid _x_x___xxx__xxxxxxxxx_, Guid ___x_____x_xx__x_xxxxx__ ) => BrainOperations._xxx__x_xx__x___x_x____( BrainId, _x_x___xxx__xxxxxxxxx_, ___x_____x_xx__x_xxxxx__ ).Item;

	public void ___x__xx__x_xxxx______xx ( _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____x__x___x_____xx_ _xx_x___xx______x_xx_x ) => BrainOperations._x_x_x_x_x_xxx__xx_x_x_( BrainId, _xx_x___xx______x_xx_x );

	public void __xxxxx_x_xx__x_xxxx____ ( Guid _x_x___x_xxxx_xxxxxxxxx ) => BrainOperations._x_xx_x_x_x_x__xxx_( BrainId, _x_x___x_xxxx_xxxxxxxxx );

	private _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___ _xxx___xx___xx_xxxx_x ( Guid _x____x_x__xxx_x_____xxx ) => BrainOperations._xx___xx_xx_x________x( BrainId, _x____x_x__xxx_x_____xxx ).Item;

	private void ______x_xx_xx__xx_xx_xxx ( _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___ __xx_x___xxxx_xxxxxxx___ ) => BrainOperations._xx_x__xxxx___xxxx__xxx_( BrainId, __xx_x___xxxx_xxxxxxx___ );

	public void _x______x_xx_xxx__x___x_ ( Guid __xx_x_x__x___x_______ ) => BrainOperations._x_x__xxxx__xxx___x_x( BrainId, __xx_x_x__x___x_______ );

    public void __x__xxxx_xx_xx____xx(
        _xxxxxx__x_xxxxx__xxx__._x__xx_xx__xxx_xxx__x_xx.__x__x_xx__x__xxxxxx_x_x ____x__xxxx___xx__x_xx__ )
    {

        // The member is looked up by a key derived from BrainId and the argument. When none
        // exists, one is created and saved, so the call makes sure the member exists.
        _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xx_xxx_xx_x_x_____xx___ member = _xxx___xx___xx_xxxx_x( _xxxxxx__x_xxxxx__xxx__._x__xx_xx__xxx_xxx__x_xx.___x_xxx_xxxxx_x_x______( BrainId, ____x__xxxx___xx__x_xx__ ) );

        if ( member is null )
        {
            member = _xxxxxx__x_xxxxx__xxx__._x__xx_xx__xxx_xxx__x_xx._x_xxx__x_x_xxx___xx__( BrainId, ____x__xxxx___xx__x_xx__ );
            ______x_xx_xx__xx_xx_xxx( member );
        }
    }


	public _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._xx__x__x_xxx_xxxxx_ _xx__xxxxxx_x______x_x_ (
		List<Guid>													_x__x____x___x_______xx,
		Guid														_x___x______xxx_x,
		Dictionary<Guid, Guid>										___xx___xxxx____x__xx_xx,
		bool														___x_x_x__xxxxxx___x_xx_ )
	{
		// The thought ids, the target id and the Guid-to-Guid map are passed through unchanged to
		// the creation call.
		_xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._xx__x__x_xxx_xxxxx_	thoughts	=	BrainOperations.__x___x________x_xx_x___( BrainId, _x__x____x___x_______xx, _x___x______xxx_x, ___xx___xxxx____x__xx_xx, _xxx_xx_x_x_x_x__x____x_ );


		if ( thoughts.__x_xxxx_xx_xx_x___xx__x() )
		{
			// A successful result is expected to hold at least one thought, and only the first one
			// is used.
			_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x	t				=	thoughts.Thoughts [ 0 ];

			// The flag argument forces the forgotten path even when ForgottenDateTime is null.
			bool																hasForgottern	= ___x_x_x__xxxxxx___x_xx_ || __x_____x__x__x__xxx_xx_.ForgottenDateTime != null;

			if ( !hasForgottern )
			{
				// The previous selection is saved so it can be restored after the new thought has
				// been made active.
				Guid?		currentThought	=	ThoughtSelection.GetActiveId();
				Session._xx_x_______xx___xxxxx_x.SetActive( t.Id );

				ThoughtSelection.SetActive( t.Id );
				// When no thought was active before, the new thought stays selected.
				if ( currentThought != null )
					ThoughtSelection.SetActive(
currentThought.Value );

				Session.___xx__xx__x_____xxxx_x_(  );


			}
            else
            {
				_xx_xx_______xx_____x_x_ ( t.Id, true, null );
			}

			// This runs on either success path but not on failure; the result is returned in every
			// case.
			View._xxxxxx__xxx_x_____x_x(  );
		}

		return thoughts;
	}

}
