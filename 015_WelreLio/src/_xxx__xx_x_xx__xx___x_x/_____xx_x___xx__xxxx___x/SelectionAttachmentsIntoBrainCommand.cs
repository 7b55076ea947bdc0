/*
 * Base for commands that transfer the children of the selected thoughts in one batch, with
 * _transferMode set by each subclass. The child list is rebuilt from the current selection on
 * every read, and both availability checks and both texts depend on its count. Execution runs on a
 * background task that registers a busy marker and publishes a progress item. It then calls the
 * batch transfer with a progress callback, shows a summary of done and skipped counts, and clears
 * the marker.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	public abstract class SelectionAttachmentsIntoBrainCommand : _x_xx_xx__xx_x_x__x___
	{
		/// <summary>
		/// Only the derived constructors set this, and it picks the transfer, the title key and the
		/// generated name. A subclass that leaves it unset gets the enum's default value.
		/// </summary>
		protected _x____xxxx_x__xx___x__xx _transferMode;

		/// <summary>
		/// Each read runs a fresh query per selected id and keeps only Child and SecondaryChild
		/// results, so jumps are left out. A child found under two selected thoughts appears twice,
		/// because nothing removes duplicates.
		/// </summary>
		private List<_x_xx_x___x__x___xxxxx> SelectedChildThoughts
		{
			get
			{
				// Get Thought list from selection
				List<_x_xx_x___x__x___xxxxx> thoughts = new List<_x_xx_x___x__x___xxxxx>();

				foreach (Guid thoughtId in _______xxxx____x_xxx____.______xx_x_________xx___._x_xxx_xxx___xx_x_x_xx__)
				{
					List<_x_xx_x___x__x___xxxxx> items = _______xxxx____x_xxx____._xx__x___xxxx_xx___x.__xxxx_x_xx_x__x___xx(thoughtId, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.JustChildrenAndJumps, false, false).Item;

					// Add the found items to the return value, in any order :)
					thoughts.AddRange(items.FindAll(item =>
						item._x__xx_xx___xx_x_x_xxx_x == _____xxx_xx_xxx_x__x_x_x.Child || item._x__xx_xx___xx_x_x_xxx_x == _____xxx_xx_xxx_x__x_x_x.SecondaryChild ? true : false));
				}

				return thoughts;
			}
		}

		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
		{
			return _xx_x_xxxx__x__x___x_xxx(context) && _______xxxx____x_xxx____._xxxx_xx__x__x__x_x__xx;
		}

		public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
		{
			// Counting here runs the full selection query, so each check costs one lookup per
			// selected thought.
			return _______xxxx____x_xxx____.___x_xx_xxxxxxx_____ && SelectedChildThoughts.Count > 0;
		}

		// Overiding to change the default naming
		public override string ___x_x__xxxx__x_xxx__
		{
			get
			{
				return base.__xx_x__x_____x___xx_ + Decode("XHFK_S#", "\u00CD\u004C\u0061\u00F1\u008A\u004F\u000F");
			}
		}

		private static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// The transfer mode's enum name is inserted between two fixed parts, so the Copy and Move
		/// subclasses get distinct names from one definition.
		/// </summary>
		public override string __xx_x__x_____x___xx_ => Decode("pU,%.89J*\u0006\ráäæøùÍÞ\u009F", "\u0009\u0091\u00F1\u0076\u0046\u00F3\u006C\u0067\u009F\u00CD\u0067\u00D8\u008D\u00A2\u00A3") + _transferMode.ToString() + Decode("HGEUTJ,#=\u001B\u0015\u001C\u000E\u0015\u0015éîüíÓîÀÁÓ\u0081¸°±±", "PÞ¶5â\u001AÚõç}");

		protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
		{
			// The work runs on a thread-pool task, so this method returns before any transfer is
			// done. The task is handed to EnableExceptionLogging.
			_x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(Task.Run
			(
				() =>
				{
					int processedCount = 0;
					// The selection is evaluated here and again for the loop below, each as a
					// separate query.
					int totalCount = SelectedChildThoughts.Count;
					// The name chosen by mode is reused in the busy text, in every progress update
					// and in the summary.
					string targetName = _transferMode == _x____xxxx_x__xx___x__xx.Copy ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÅáîúòÃ\u0085ÿÖ¶¢\u0081§\u009F\u008C\u009A\u0088¾ikkfUM^^zM'$:u!\u0006\0\u001E\u001Bá", "ßÂT\u008A¦Ã>{"), 0, false) : global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ãÇÔÐ¬\u00ADÿ\u0095°\u0090\u0088»\u0089@eaaYOAQH\u000B'$8\u001C\u0017\r\u001A\u0014¯ÅààøÀ", "E\u009BÝèóíº|ïff\u0003ÌN¶\u0019"), 0, false);
					Guid busyId = ___xx__xx__xx___xxx_x_x.__x________x___x_xxxx___.__xx_x___x__x__xx_____xx(string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("YMJ^V'i\u0003:*\u0006%\u0003;\u0010öôÒòÎÌÃþÐ±£\u0091¨\u0080\u0081\u0081Ø\u00ADwcthD[\\", "@W\"c\u009A9\u000E"), 0, false), processedCount, totalCount, targetName));
					__xxx_xxx__x_xxxx__x____ progressManager = ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_;
					__x__xxx_____xxxx_x__xx progressItem = __x__xxx_____xxxx_x__xx.___xxx_xxxx_xx____x___xx(string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("_x_x__xx_x____x_______xx", "\u0000\u0000\u0000"), 0, false), processedCount, totalCount, targetName), _______xxxx____x_xxx____._xx__x___xxxx_xx___x.___x_x______x_x__x, _______xxxx____x_xxx____._xx__x___xxxx_xx___x._x_xxx___xxx_xx_xx_x___.__x__xxx__xxx__xxxx___x, __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Incremental, _x_xx_x___xx_xx___x_x__.Show);
					progressManager._x___xx_xxx___xxxx__xx__(progressItem);
					List<__x__x_xxxxxxx__xxx_xxx> brainThoughts = new List<__x__x_xxxxxxx__xxx_xxx>();
					string summary;
					int skippedCount;
					foreach (_x_xx_x___x__x___xxxxx thought in SelectedChildThoughts)
					{
						// Each selected child adds one value to the batch list, in the order the
						// selection yields them.
						brainThoughts.Add(thought.__xxx__x_x____x_x____xx);
					}

					_______xxxx____x_xxx____._xx__x___xxxx_xx___x.__xx_x_x_xxx_x_xxxxxx(brainThoughts, _transferMode, doneCount =>
					{
						// processedCount holds the last reported count. For example, 3 of 12 sets
						// the percentage to 25, and the item is republished after each report.
						processedCount = doneCount;
						progressItem._x_x__xx_x___x___x_x_x = (int)(((float)processedCount / (float)totalCount) * 100f);
						progressItem._xx_xxxx_xx_x____x___xx_ = string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("_x_x__xx_x____x_______xx", "c\u001B¸¹V\tªî"), 0, false), processedCount, totalCount, targetName);
						progressManager._x___xx_xxx___xxxx__xx__(progressItem);
					});
					// The item is marked Done and published once more only after the batch call
					// returns.
					progressItem._xx___xx__x__x____x_xxx_ = __x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.Done;
					progressManager._x___xx_xxx___xxxx__xx__(progressItem);
					summary = "";
					// With 10 selected and a last report of 8, skippedCount is 2 and the summary
					// joins a done part and a skipped part. If the callback never runs, all 10
					// count as skipped.
					skippedCount = totalCount - processedCount;
					if (skippedCount > 0)
					{
						summary = String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("_x_x__xx_x____x_______xx", "pô\u0014ÕKð\u009A\u001BÆÈ\u00A0\u0008Z\u001Bß\u0016³"), 0, false), processedCount, targetName) + Decode("ã", "R¯%\u009CZ=\u000EñVÖ") + String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("SwD@\\]o\u0005  8+\u00191\u0016ðþÈüðÆÙøÖË©\u008F¦º\u008B\u0087Þ²\u008Ctbf", "\u00EC\u00B7\u00DC\u00EC\u0091\u00AA\u00C1\u00B0\u0082\u0086\u00BF\u00BD\u009B\u0097\u0084\u0096\u00FF\u00BB\u0094\u0083\u00EE\u00AA\u0083\u0082\u00DB\u00DA\u00C9\u00C7\u00C9\u00DF\u00C8"), 0, false), skippedCount, targetName);
					}
					else
					{
						summary = String.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("æÀÑÛÑ¢â\u009Eµ\u0097\u008D\u00A0\u0084¾j|j\\HDJEt*?=\u001B\u0012\u0006\u0007\u001BRËïðüúÔ", "Rõ,.\\e&¶sr"), 0, false), processedCount, targetName);
					}

					___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xxxxxx_x_xx_x_x___x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("_x_x__xx_x____x_______xx", "å¤wP¾\u008D£") + _transferMode.ToString() + Decode("_x_x__xx_x____x_______xx", "'5â\u001D"), 0, false), summary);
					// The busy marker is cleared only after the summary has been shown.
					___xx__xx__xx___xxx_x_x.__x________x___x_xxxx___._x___xx_xxx__x_xxxxx_(busyId);
				}
			));
		}

		public override string __xxxxxx_xx____xx__xxx_(____x____xx____x_x_xxx_x context)
		{
			// When this flag is false, the description is a formatted fallback text instead of the
			// count-based one.
			if (!_______xxxx____x_xxx____._x_xxx___x_xx_x__xx__xx_)
				return string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(__xx_x__x_____x___xx_, 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("_x_x__xx_x____x_______xx", "§¤¢¥+¸h"), 0, false));

			int count = SelectedChildThoughts.Count;
			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x___xx_x_x____xxx_x(count), count.ToString() ?? "");
		}

		public override string _x_x_xx_x_xx_xxx_x_xx_x(____x____xx____x_x_xxx_x context)
		{
			// This uses the same count-based key as the description, with 1 as the second argument
			// to GetText.
			int count = SelectedChildThoughts.Count;
			return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_x___xx_x_x____xxx_x(count), 1, count.ToString() ?? "");
		}
	}
}
