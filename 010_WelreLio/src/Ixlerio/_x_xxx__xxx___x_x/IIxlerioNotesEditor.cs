/*
 * Declares a read-only contract with no setters. Implementers expose a Guid, an organizer, a
 * series of bool flags, an undelete option, an int and a drop selection. They also provide two
 * lookups: one turns a long into a string, the other turns a screen point into a string.
 */
using System;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using DataTypes = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace Ixlerio._x_xxx__xxx___x_x
{
	/// <summary>
	/// Callers can only read these members, so each implementer decides how every value is computed
	/// and whether it changes between reads.
	/// </summary>
	public interface IIxlerioNotesEditor
	{
		Guid _xxxx_x_x_xxx_xx__x__ { get; }

		IIxlerioOrganizer _x____xx_xxx__x_x_____ { get; }

		bool __xxx_x__xxx_x_xxxxx___x { get; }

		bool __xxxxx_x_xxxxxx_x_xxx_x { get; }

		bool _x_x_x_xxx_x_x_x_xx__xxx { get; }

		bool _xx__x____xxx_x____x__x { get; }

		bool __x__xxxxxxxx_xxx__xxx_ { get; }

		bool _xx_x___xxxx___xx__ { get; }

		bool _xxx__x__x__xxx_x_xx { get; }

		bool _____x_x_____xxxxx_x___ { get; }

		bool __xxxxx_________x_x_x__x { get; }

		bool _xx_xxxx__xxx_xx_xxx__xx { get; }

		bool _xx____x_x_xx________x_ { get; }

		WelreLio.Client.UndeleteOption _xx_x_x_xxxxx_xx____xx_ { get; }

		int __x____x__x_x_xxxxx_xxx_ { get; }

		global::Ixlerio.Notes.DropSelection _xxxx_x__x____x_xx___x_ { get; }


		/// <summary>
		/// Takes a long and returns a string; nothing in the contract says whether the result can
		/// be null.
		/// </summary>
		string ____xxxxxxx_xxx_x___xxxx(long __x_xx_x____xxx______x);

		bool ____xxxx_xx_x___x__xxxx { get; }


		/// <summary>
		/// Maps a screen point to a string, so implementers work from a position rather than from a
		/// selection.
		/// </summary>
		string _x___x__xxx___xx______(global::Ixlerio.Notes.ScreenPoint __xx_xxx_xxx__x___x_x__x);
	}
}
