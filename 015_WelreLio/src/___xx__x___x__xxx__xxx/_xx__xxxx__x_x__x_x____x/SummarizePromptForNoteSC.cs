/*
 * Summarizes either the selected text or the whole current note and streams the result into the
 * editor. The command is enabled only when the current item has non-whitespace text, and its
 * labels depend on whether the active editor has a selection. When run, it sends the source text
 * to an async helper first, then works out an insertion point and collapses the selection there.
 * It builds messages that contain the helper's response twice, with the source text at the end. A
 * fixed prefix is inserted first, then model chunks are streamed on a worker thread and posted to
 * syncContext.
 */
using System;
using System.Threading.Tasks;
using Ixlerio;
using OpenAI.ObjectModels;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._____x_x____x___x_x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
	[___x_________xxxx______x("Notes.Summarize")]
	public class SummarizePromptForNoteSC : __xx______xxxx_xx___x__x
	{
		/// <summary>
		/// Both the base condition and non-whitespace text for the current item are required. An
		/// empty note therefore leaves the command disabled.
		/// </summary>
		public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx state) =>
			base._xx_x_xx_____xx_x__xxx_x(state) && 
			!string.IsNullOrWhiteSpace(_xxx__x___x_xx_xxxx._x_x_xxx___x_x__.___x_x_x__x__xx_xxx_x(_x___xx_x_xx__xxx___xx_x._x_xx_x_xxx_x__xx_xx____._x_xx__x_xx__x_xx_xx_));


		/// <summary>
		/// The text depends on whether the active editor has a selection, with one string for each
		/// case. GetText is called with index 0 here and index 1 in the next method.
		/// </summary>
		public override string ___xxxx_xx____xx_xxxxx_x(_x__x__x__xxxx__x_x__xx state)
		{
			if (!_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
				return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(____xx__xxx__xxx__x____("à¹Äã¿Åº¶É\u0090ÖÎÙÔÒ°®ÏºÚFC8VSFGP#öÎÔÏÍÒÊÕÿÝîÕÖæÝÜôù¤âåßë¢Èáä½ú°®É¶º¤´»\u0082", "\"þ\u0095¨$%3Fô¹\u007F"), 0, false);
			return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(____xx__xxx__xxx__x____("ÉüÔÊÎÙÝÊÓùÖÍÑÚÛÓÅý©Ä¶Ä\"82;825〈〉,\\\u001A#1% 4ìÖÚÉÑÞÃÊÀÃÁÈùà»ÓÒÏÓÙÓÖÚ", "Ù´ÅÌI"), 0, false);
		}

		public override string _xxxx__xx______xxxx___(_x__x__x__xxxx__x_x__xx state)
		{
			if (!_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx)
				return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(____xx__xxx__xxx__x____("ÝÊÁÞÛ¯¬á\u0098²\u0090\u008E\u0081×R}b{|VBH\\\u000E(:0", "nãÓx\rÊ¿Õ"), 1, false);
			return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(____xx__xxx__xxx__x____("´ÒðÛñÈÜÚßý¡¥¯¦¸áþütupmjN:304BW[hp~ggaim\u00AD\u0090\u0095såû\u009Câ\u0094«¢¸íúöûõþƨĦÀìöüõìö¶œ®”¾ïüê÷á?939;7:?8<<<ØÜíÚÚÙÝÚã90742!{$ß$3)4 23", "q\u001F£ì#°·Ð"), 1, false);
		}
		public override string _x___xxxxx_x__xxx__x => ____xx__xxx__xxx__x____("Af}z\u007FKH\u001Dt.<*%s7\u001E\u001F\u0014áõçïùíÅÅÝ", "&\r\u0090>\u0097Ó¶ü\u000B@");

		public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x host)
		{
			_x__x_xxxxx__x______xx_(host, null, __x______x_x_xx__x_____);
		}



		/// <summary>
		/// The selection state is read once at the start, before any await. Later branches use
		/// these values even if the editor changes while the helper call is running.
		/// </summary>
		protected override async Task _xxx_x_x__xxx__xxxx__x(_______x_xxx__xx_xxxx_x context, string commandText, System.Threading.CancellationToken cancellationToken,
			System.Threading.SynchronizationContext syncContext, _xx_xx_x_x_x__x_x_xxxxx_ sourceThought = null)
		{
			Ixlerio.__xxxx__xx__x_xxxxxx___._xx___x___xxx_xx_xx_xx_ selection = context.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x;
			bool hasSelection = context.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xxxx_xx__x_x___x_x_xxxx;
			var textBuffer = context.__xxx_____xx__x_x___x._x_x__x_xxx___x____xxxx;

			// The text between the selection's two positions is read every time. It is used only
			// when hasSelection is true; otherwise the whole note text from noteText is used.
			var text = textBuffer.____xxx___x____x______xx(selection._xx_x_xx___x_xxxxxx__xxx, selection._xx_xxxxx_x_xx__x__xxxx_, false);
			string noteText = context._x_x_xxx___x_x__.___x_x_x__x__xx_xxx_x(context._x_xx__x_xx__x_xx_xx_);

			string sourceText = hasSelection ? text : noteText;


			// The helper's result is awaited before any editor change, so nothing is inserted
			// while it runs.
			var response = await __xx__x_xx_x_xx_x__xxxx_(sourceText);

			Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx insertPosition;
			// With a selection, output goes right after the selection. Without one,
			// context._x_x__x__x__x___x____xx_() runs first and the insertion point is read
			// afterwards from the active editor's selection.
			if (hasSelection)
				insertPosition = selection._xx_xxxxx_x_xx__x__xxxx_;
			else
			{
				context._x_x__x__x__x___x____xx_();
				insertPosition = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x
					._xx_xxxxx_x_xx__x__xxxx_;
			}
			// The same position is passed as both ends, which collapses the selection to a caret.
			// The streamed text then goes in at that point instead of replacing the selected text.
			context.__xxx_____xx__x_x___x._xx_x_x___xxx_xx____x__(insertPosition, insertPosition, false);

			string systemMessage = ____xx__xxx__xxx__x____("\u00AD\u0094v-c}?GIQK6i1#~\u0006\u001E\u0012\u001Cõááñ½ÇÄÜÚ©´«õ\u0091\u0082\u0098\u009A\u009Cop`5oVG\\YM/('u", "\u0096ÃÅÒÈ¸¼ÍÅ¾Ì");
			// The user message contains response twice, with fixed text between and around the two
			// copies, and ends with sourceText.
			string userMessage = ____xx__xxx__xxx__x____("wKBS\u0005f\u001F1:\u0006I\u0004\u001F\u001B¥êüöÍÇØßÓ£ë¦¼\u0098\u0093ÂÕ\u009Djo2mHB@\u0015L1%5-<\u0003M\u0015[áæþô÷ÖÉ\u0093É´¥¢·¯\u009DË\u009B\u0097!Endv@DEW`!!'1\u0002\u001EQ\u0011\u0011¦ùüþ\u0082ÏßÛÒª»º´\u0086È\u0083\u0097\u0093byr}D\u0012\u000F", "ÄÜµÉø¬s¶û¢®°³Ëßô\u0010*/%3+,§©¨©×µ´ÏÍÔÙÖ÷ÿÿÍËïô÷ÖùÚßÚï÷âÕèçËÕÚÔïëìòÖñíîÛÊÐÚÑÍÑôÙÃ¿½Æ¹ýÞíÞÂÖÔØáÀýÐÄññä×¿ÅÀð½²¸îâÇØÊÒõåØÚë¢")
			                     + response
			                     + ____xx__xxx__xxx__x____("ìÃ", "\u0019è\u001B¥,l\u009FSn´ü¯")
			                     + ____xx__xxx__xxx__x____("", "r\u009F(çÌ}\u0016N")
			                     + ____xx__xxx__xxx__x____("nE^Z  :4\u0004\u001BU|", "Þâlú\u0093D")
			                     + ____xx__xxx__xxx__x____("¸¼úÅÄ\u0098Ò³¾\u00A0û\u0090\u008C\u0083\u0087\u0091hi4~ZJ\\BM,:66\u0018H\u0006\u0018]ðã÷¹À", "óf\u008C®\u0098U")
			                     + response
			                     + ____xx__xxx__xxx__x____("g.y}MMDYX#c^", "OÞëì0y7^\u0087T")
			                     + ____xx__xxx__xxx__x____("BV)ìî²ëÅÔÞÚÒ°¯ñ«·\u0089\u0098\u0098\u009F#ht8~\u0006^\\T0=p60\u0001L\u0010\u0015ïëæåø\u0084ØÇÔ\u00AD¦¼¬ü\u008C\u008CÑ\u008Chb.fsVXR]\u001F2(,/Lc", "")
			                     + ____xx__xxx__xxx__x____("", "fù¶u\u008Awb")
			                     + ____xx__xxx__xxx__x____("\";0.", "")
			                     + ____xx__xxx__xxx__x____("", "Ãô\u0088Æ©p×ë")
			                     + sourceText;

			// Unlike the generate command, this value is fixed here rather than taken from user
			// settings.
			float extraPow = 0.7f;

			var model = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx == ___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_._____x_xxxx__x__x_xxx_xx__ ? Models.Gpt_3_5_Turbo : _______x_x_x__x__xxx__.__xxxxx_x__xx_xxxx_x__x(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx);

			// A fixed prefix is inserted before any model output. Each chunk posted later is
			// inserted after it.
			context.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(____xx__xxx__xxx__x____("e|P©¦\u0098\u0093", "·´Ä>ÓO¯¸Úm\u0099õíª"), out _, true);

			await Task.Run(async () =>
			{
				var completions = _______x_x_x__x__xxx__.___x__xxxxxx_x_______x__(systemMessage, userMessage,
					extraPow, model);
				await foreach (var completion in completions)
				{
					// Cancellation is checked per chunk. An exception thrown here escapes
					// Task.Run, so the insertion after the loop does not happen.
					cancellationToken.ThrowIfCancellationRequested();

					syncContext.Post((_) =>
					{
						context.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(completion, out _, true);

					}, null);
				}
			});
			context.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(____xx__xxx__xxx__x____("", ""), out _, true);
		}

		/// <summary>
		/// Works the same way as the transform in the generate command. The mask is (sum of key's
		/// first four characters + 7i) mod 255, and applying it twice with the same key returns the
		/// input.
		/// </summary>
		private static string ____xx__xxx__xxx__x____(string text, string key)
		{
			var hesz = (char) (key[0] + key[1] +
			                   key[2] + key[3]);
			var c = text.ToCharArray();


			for (int i = 0; i < c.Length; i++)
				c[i] = (char) (c[i] ^ ((hesz + i * 7) % 255));

			return new string(c);
		}
	}
}
