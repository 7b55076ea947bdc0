/*
 * Loads and reconciles stored records for the client logic. One method collapses entities that
 * share a composite key down to one per key and hands the extras back to the context. Another
 * fetches an entity by id and, when asked, runs a catalog sync before failing. The last walks a
 * folder of numbered user directories, each holding numbered brain directories, and deserializes
 * every user and brain file into output lists. Brain numbers are checked for clashes across all
 * users, and any clash aborts the scan with an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._x______xxxx_x_x_____.___xx_x__xx_xx___x;
using WelreLio._x______xxxx_x_x_____.__xx_x__x___xxx_xx_x_x;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_ {

	public partial class __x_garvabexx_ : IClientLogic {

		/// <summary>
		/// Returns one entity per composite key, and passes the extra copies in each larger group
		/// back to the context through its generic call.
		/// </summary>
		private List<_xxxxx_x_____x_xx____x_.__x_x__xx_xxx_xx__xx____> _xx___x__xxxx_xxx_xx_xx_(_xxx_x_x_x__xxxxx___x_.__x_xx_xx____x___x___xxx ________x_x__x_x_xx_x_x_) {

			#region Find duplicate (concurrences).

			List<_xxxxx_x_____x_xx____x_.__x_x__xx_xxx_xx__xx____> kept = new List<_xxxxx_x_____x_xx____x_.__x_x__xx_xxx_xx__xx____>();

			var duplicates = new HashSet<_xxxxx_x_____x_xx____x_.__x_x__xx_xxx_xx__xx____ >();

			// The key joins two properties' text around a value from the string helper, so
			// entities match only when both properties render identically.
			foreach (var group in ________x_x__x_x_xx_x_x_._x_x_x_xx_x_xx_xxx_x___<_xxxxx_x_____x_xx____x_.__x_x__xx_xxx_xx__xx____ >().GroupBy(_x_xxx__x____xx_xx____x_ => {

				return _x_xxx__x____xx_xx____x_._x__x_xxxxxxxx_x_xx___.
				ToString() + _xxx_x_x_xxxxxx____xxx_("\u0096", "") + _x_xxx__x____xx_xx____x_.___xxx___x____xx____xx_.ToString();
			})) {
				if (group.Count() == 1) {

					kept.
					Add(group.Single());
				} else {

					// The entity with the lowest ordering value survives; for example, with values
					// 5, 2 and 9, the one with 2 is kept.
					var _xxxx__x_xx_xx__x_xx__ = group.OrderBy(_x_xxx__x____xx_xx____x_ => {

                        return _x_xxx__x____xx_xx____x_.______xxxxx__x_xxxxxx__;
                    }).First();

					kept.Add(  _xxxx__x_xx_xx__x_xx__);

					// Only group members whose identifier differs from the survivor's count as
					// duplicates, so a member sharing the survivor's identifier goes into neither
					// list.
					foreach (var duplicate in group.Where(_x_xxx__x____xx_xx____x_ => {

                        return _x_xxx__x____xx_xx____x_._x____x___x__xx_x_xxx_x != 
					_xxxx__x_xx_xx__x_xx__._x____x___x__xx_x_xxx_x;
                    })) {

						duplicates.Add(
						duplicate);
					}
				}
			}

			if (duplicates.Count > 0
			) {
				foreach (
				var item
				in duplicates) {

					________x_x__x_x_xx_x_x_.
					_______x_x_____x___x_x<_xxxxx_x_____x_xx____x_.__x_x__xx_xxx_xx__xx____>(item
					);
				}

				// Runs once after every duplicate has been passed, and only when at least one
				// exists.
				________x_x__x_x_xx_x_x_.__xxxx__xx__x__x_xxxx_xx();
			}

			#endregion Find duplicate (concurrences).

			return kept;
		}

		/// <summary>
		/// Returns the entity with the given id, or null. With the flag set, a missing entity can
		/// be recovered by a catalog sync.
		/// </summary>
		private _xxxxx_x_____x_xx____x_._xx___xx_x__x__x__x____ __xxx_xxx__xxx___xx____(_xxx_x_x_x__xxxxx___x_.__x_xx_xx____x___x___xxx 
		___xxx_x__x__xxxxx_x_x_, 
		Guid _x__xx_x__xx__x_x_____, 
		Guid? _x_xxxxxxxxx_x_xx_x__xx_ = null, bool _x_xx__xx___xxx_x_xxxx_ = false) {

			var entity =
			___xxx_x__x__xxxxx_x_x_.
			____xxx_____x__x___x_x__<_xxxxx_x_____x_xx____x_._xx___xx_x__x__x__x____>(_x__xx_x__xx__x_x_____);


			if (_x_xx__xx___xxx_x_xxxx_) {

				if (!_x_xxxxxxxxx_x_xx_x__xx_.HasValue) {
					// The second id is required only in flag mode, because the check and the sync
					// both need it.
					throw new System.ArgumentNullException(nameof(_x_xxxxxxxxx_x_xx_x__xx_));
				}

				// The sync runs only when the static check accepts this id pair; otherwise null is
				// returned.
				if (entity == null && _xx__xx___xxxx_x___x____.__x_xx_x_xx_x____xxxxx__.___x_xx__xx_xx_xxxxxxx(
				_x__xx_x__xx__x_x_____,
				_x_xxxxxxxxx_x_xx_x__xx_.Value)) {

					_xxx_x__xxx__x_xxx___xx_(
					_x__xx_x__xx__x_x_____,
					_x_xxxxxxxxx_x_xx_x__xx_.Value,
					WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xxx__xx___x_____xxx_.CatalogSync

					);

					entity = ___xxx_x__x__xxxxx_x_x_.____xxx_____x__x___x_x__<_xxxxx_x_____x_xx____x_._xx___xx_x__x__x__x____>(_x__xx_x__xx__x_x_____);

					// Having synced and still found nothing is treated as a hard failure rather
					// than a null result.
					if (entity == null) {
						throw new
						System.
						Exception(_xxx_x_x_xxxxxx____xxx_("nN_Q!/r-\u000FG\r\u0007\u0019âþô¸ÝÔÌÝÕâ¯¿¥þ\u0088\u0089\u0087\u009B`{q~p"
						, "µ\u008C¸-+_`Gë}"));
					}
				}
			}

			return entity;
		}

		/// <exception cref="_x__x_xx____xx_x__x_x"></exception>
		public bool ___x______xxxx___x_(string _xxx_xx_x___x___x__x_xx, out List<_xxxxxx_xxx___xx__x__xx_> _xxxxxxx_______xx_xx___, out List<_xxxxx_x____xxxx__x_x_x_> _xx_x_xx___xxx___xx_xxx_) {

			// Both lists are created before the existence check, so a false return still leaves
			// them empty rather than unassigned.
			_xxxxxxx_______xx_xx___ = new List<_xxxxxx_xxx___xx__x__xx_>();
			_xx_x_xx___xxx___xx_xxx_ = new List<_xxxxx_x____xxxx__x_x_x_>();

			if (!Directory.Exists(_xxx_xx_x___x___x__x_xx)) {
				return false;
			}

			// This set spans all users, so the same brain number under two different users also
			// counts as a clash.
			var brainNumbers = new HashSet<int>();
			var doublons = new List<System.Tuple<int, int>>();
			_xxxxxx_xxx___xx__x__xx_ user = default;
			Guid userId;
			_xxxxx_x____xxxx__x_x_x_ brain = default;

			foreach (var userDirectory in new DirectoryInfo(_xxx_xx_x___x___x__x_xx).GetDirectories()) {

				var userFilePath = Path.Combine(userDirectory.
				FullName, _xxxxxx_xxx___xx__x__xx_.____x____x_x_xxxxx_x__x);

				var userMatch = ____x_xxxx__x__xxx_____x.Match(userDirectory.Name);
				if (userMatch.Success) {

					int userNumber = int.Parse(userMatch.Groups[_xxx_x_x_xxxxxx____xxx_("ZLKZN2", "\u000F\u00160ÈõãUKFqI")].Value);

					// A non-zero user with no file gets a fresh placeholder entry, and its brain
					// folders are skipped.
					if (!File.Exists(userFilePath) && userNumber != 0) {

						__x_xx__xx___xx_x_xxx__.
						_xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("哘f摬\ue9e5竀ソd歴k裤怞榑诫CzD\ue875镇ハ鸆\ue19c\U0009fe2e佦« ", "")
						+ userFilePath));

						user = new _xxxxxx_xxx___xx__x__xx_();
						userId = user.UserId;
						user.___xx__xx_x__xx_x__(userNumber);
						_xxxxxxx_______xx_xx___.Add(user);
						continue;
					}

					// User zero reads no file, is not added to the user list, and gives its brains
					// a fixed owner id from a static value.
					if (userNumber == 0) {

						userId = _xxxxx_x_____x_xx____x_._xxxxxxx_xxxx__x_x___xx._x_xx__x______x_xxx_xx_x;
					} else {

						bool readFailed = false;

						if (!WelreLio._xx__xx___xxxx_x___x____._______xx__xx_xx_xxx_.
						_xxxx_____xx_x_xxxx_xxxx<_xxxxxx_xxx___xx__x__xx_>(File.ReadAllText(userFilePath), ref user)) {

							__x_xx__xx___xx_x_xxx__.
							_xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("mSP,\"*u(\u000CJ\u0004\u0016\u000Fçîÿ»", "")
							+ userFilePath));

							user = new _xxxxxx_xxx___xx__x__xx_();
							readFailed = true;
						}

						userId = user.UserId;
						user.___xx__xx_x__xx_x__(userNumber);
						_xxxxxxx_______xx_xx___.Add(user);

						// An unreadable user file is replaced by a placeholder, and its brains are
						// not loaded.
						if (readFailed) {
							continue;
						}
					}

					foreach (var brainDirectory in userDirectory.GetDirectories()) {

						var brainMatch = _x_xxxxxx_xxxx_x_____x.Match(brainDirectory.Name);
						if (brainMatch.Success)
						{
							string brainFilePath = Path.Combine(brainDirectory.
							
							FullName, 
							
							_xxxxx_x____xxxx__x_x_x_._x_xx_xxxx___x_x___xxxx_);


							if (!File.Exists(brainFilePath))
							{
								__x_xx__xx___xx_x_xxx__.
								_xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("ßÉËË\u0095Ø¬¯¢ø±\u0089\u0099Ô\u009E{cbl?GY\u0014"
								, "\u0014ÃÙçådK¸Âc\u0005")
								+ brainFilePath));

								brain = new _xxxxx_x____xxxx__x_x_x_();
							}

							else if (!WelreLio._xx__xx___xxxx_x___x____.
								_______xx__xx_xx_xxx_._xxxx_____xx_x_xxxx_xxxx<_xxxxx_x____xxxx__x_x_x_>(
								File.ReadAllText(brainFilePath), ref brain
								))
							{
								__x_xx__xx___xx_x_xxx__.
								_xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("ø¤¥¿¿\u0085È\u009B\u0099Ýpbc{BC\u000F", "\u0006M±¹E¯í_wCÆÉ\u0082JÔ")
								+ brainFilePath));

								brain = new _xxxxx_x____xxxx__x_x_x_();
							}

							// The number comes from the folder name even when the brain file was
							// missing or unreadable.
							int brainNumber = int.Parse(brainMatch.Groups[_xxx_x_x_xxxxxx____xxx_("/\u001B\u001Eéóý", "âÁùÌ^¹ª\r")].Value);

							brain.__xx_x_x_xxxxxx____xx_x(brainNumber);


							// Each repeat is recorded as a user and brain number pair. The first
							// occurrence stays in the set, and the repeat is not added again.
							if (brainNumbers.Contains(brainNumber))
							{
								doublons.Add(new System
								.
								Tuple<int, int>(userNumber, brainNumber));
							}

							else {
								brainNumbers.Add(brainNumber);
							}

							brain.__x__xx__x____x_xxx_xx_x(userId);

							// A brain with an empty id is logged and left out of the output,
							// though its number has already been counted.
							if (brain.BrainId == System.
							
							Guid.Empty) {

								__x_xx__xx___xx_x_xxx__.
								_xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx_x_x_xxxxxx____xxx_("çÐ«¹\u00A0¾°\u0082Ì\u0096\u0097r}i7|WMZTa!+v<\u0010K", "ÍÆ?à-\u0005\u008E9")
								+ brainFilePath));
							}

							else {

								_xx_x_xx___xxx___xx_xxx_.Add(brain);
							}
						}
					}
				}
			}

			if (doublons.Count > 0)
			{
				var freeNumbers = new List<int>();

				for (int i = 0; i < doublons.Count; i++)
				{
					// Each clash takes the smallest positive number still free, which is then
					// reserved; for example, with numbers 1, 2 and 4 used and two clashes, the
					// suggestions are 3 and 5.
					for (int candidate = 1; ; candidate++)
					{
						if (!brainNumbers.Contains(candidate))
						{
							freeNumbers.Add(candidate);
							brainNumbers.Add(candidate);
							break;
						}
					}
				}

				// The exception carries the clashing pairs and the suggested numbers, so a clash
				// returns neither true nor false.
				throw new __x_garvabexx_.
				_x__x_xx____xx_x__x_x(doublons, freeNumbers);
			}

			return true;
		}
	}
}
