/*
 * Asks the user for prompt settings and streams a model-generated reply into the current editor.
 * Settings are chosen first: fresh values from the active item, the stored settings reused as they
 * are, or the stored settings with some fields reset. The prompt object is then centered on the
 * mouse and shown, and one of its two events completes a TaskCompletionSource. If the second event
 * fires, the context flag is cleared and nothing is sent. Otherwise a title is optionally built,
 * the system and user messages are assembled, and completion chunks are streamed on a worker
 * thread and posted to syncContext for insertion.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixlerio;
using OpenAI.ObjectModels;
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._____x_x____x___x_x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
	[___x_________xxxx______x("Notes.Generate")]
	public class RunPromptForNoteSC : __xx______xxxx_xx___x__x
	{
		public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x host)
		{
			_x__x_xxxxx__x______xx_(host, null, __x______x_x_xx__x_____);
		}



		/// <summary>
		/// The flow runs in order: choose settings, show the prompt and await its outcome, build
		/// the messages, then stream. No request is made until the user has closed the prompt
		/// through one of its two events.
		/// </summary>
		protected override async Task _xxx_x_x__xxx__xxxx__x(_______x_xxx__xx_xxxx_x context, string commandText, System.Threading.CancellationToken cancellationToken,
			System.Threading.SynchronizationContext syncContext, _xx_xx_x_x_x__x_x_xxxxx_ sourceThought = null)
		{
			___x___xxx_x_x__x_____x_.___xx___x_x_x____xx_xxxx slightArgs;
			// There are three cases. With no stored settings, a new object is filled from the
			// active item. When the flag is set, the stored object is reused unchanged. Otherwise
			// the stored object is reused but refreshed from the active item.
			if (_xx_____xx_xxxx_xx__xxx_._xxxx_xx_xxxx_________xx == null)
				slightArgs = new ___x___xxx_x_x__x_____x_.___xx___x_x_x____xx_xxxx() { __xxxxxx_xx_x__x___xx = ((__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x).__xx_x____x_x_xxx__x__.__x_xx_x__x_x_xx__x___x, _x___xx_x__x_xx_xxxx_xx_ = ((__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x).__xx_x____x_x_xxx__x__ };
			else if (_xx_____xx_xxxx_xx__xxx_._xx__xxxx__x_xx_xxx___xx)
				slightArgs = _xx_____xx_xxxx_xx__xxx_._xxxx_xx_xxxx_________xx;
			else
			{
				// This is the same stored instance, not a copy. Its first two fields are refreshed
				// from the active item, and the other two are reset to null and false so title
				// choices from the last run don't carry over.
				slightArgs = _xx_____xx_xxxx_xx__xxx_._xxxx_xx_xxxx_________xx;
				slightArgs.__xxxxxx_xx_x__x___xx = ((__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x).__xx_x____x_x_xxx__x__.__x_xx_x__x_x_xx__x___x;
				slightArgs._x___xx_x__x_xx_xxxx_xx_ = ((__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x).__xx_x____x_x_xxx__x__;
				slightArgs._x_xx_xxx__xx_xxx_xx_x__ = null;
				slightArgs.__xx__xxxx__xxx_xx__xx__ = false;
			}

			var ss = new __x__x_xxx_xxxxx___xx_x(_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx.Screen, _x___xx_x_xx__xxx___xx_x._x__x_x___x_xxxx_xxxx_.___x__x_____xx_xx_x__x_,
				_x___xx_x_xx__xxx___xx_x._xxx_xx_xxx__x__x_x_xx_x, _x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x, slightArgs);

			// This centers the window on the pointer. For example, with the mouse at (500, 400)
			// and a 300×200 size, the location becomes (350, 300).
			Point location = Xwt.Desktop.MouseLocation;
			location.X -= ss.Width / 2;
			location.Y -= ss.Height / 2;
			ss.Location = location;
			ss._x_xx_xxx___xxx_x_xxxxx_(location);
			ss.___x_xxx__xx__xx_xxx_x(_x___xx_x_xx__xxx___xx_x.___x__x___x__xx_xxx.Screen);

			ss.Show();

			// This turns the two event callbacks into one awaitable result. Whichever event fires
			// supplies the settings that the rest of the method uses.
			TaskCompletionSource<___x___xxx_x_x__x_____x_.___xx___x_x_x____xx_xxxx> tcs = new TaskCompletionSource<___x___xxx_x_x__x_____x_.___xx___x_x_x____xx_xxxx>();

			ss.___xxx_xxxxxx_xxxx_xxx_ += (sender, result) =>
			{
				tcs.SetResult(result);
				_xx_____xx_xxxx_xx__xxx_._xx__xxxx__x_xx_xxx___xx = false;
			};
			// This handler also sets _x__xxxx_____xx_x_xxx__, which makes the method return right
			// after the await. Both handlers clear the stored flag so the next run refreshes the
			// settings.
			ss._______xx_x__x_____x_xxx += (sender, result) =>
			{
				tcs.SetResult(result);
				_x__xxxx_____xx_x_xxx__ = true;
				_xx_____xx_xxxx_xx__xxx_._xx__xxxx__x_xx_xxx___xx = false;
			};

			// The flag is cleared before awaiting so that only an event from this run can stop the
			// request.
			_x__xxxx_____xx_x_xxx__ = false;
			var res = await tcs.Task;
			if (_x__xxxx_____xx_x_xxx__)
			{
				context.__xxx_____xx__x_x___x._xxxxx_x__x_x___x_xxxxxx = false;
				return;
			}

			_xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__._xx_____xx__xx_xx__xxxxx(sourceThought);



			string? title = null;
			// A title is chosen only when the boolean flag is true or the other field is non-null.
			// The flag takes priority: it builds the title from the note's items through
			// MakeNoteTitle. Otherwise the chosen field's own text is used.
			if (res.__xx__xxxx__xxx_xx__xx__ || res._x_xx_xxx__xx_xxx_xx_x__ != null)
			{
				title = res.__xx__xxxx__xxx_xx__xx__ ? MakeNoteTitle(((___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)res._x___xx_x__x_xx_xxxx_xx_).Id) : res._x_xx_xxx__xx_xxx_xx_x__.__x_xx_x__x_x_xx__x___x;
			}


			string systemMessage = _x_xx_x_x_xx___x___x__x_("\u009A¥¤øº\u009E\u008E\u0091\u0097#ke8|TLRO+'7w3\u0004\u001E\u0018\u001Eîÿá¶óËß×Êà¦¬º©\u0097Ê\u0090ØpuacuGOU\u0018K)==8LI)\u0018\u000B¥íáÿ\u0081ÇÁÚÄäª¾µ\u008F\u0090\u008B\u0091Üpd2jPBO^\u001C*$q,7\u0003M\u0014", "")
			                       + res._x__xxx_x__x_xx__x_xxxx_
			                       + _x_xx_x_x_xx___x___x__x_("\u007F\u0006AUU%<10;K", "Íe0»B\u0003gC$");

			// The title section is added only when title has non-whitespace text.
			// res.__xxxxxx_xx_x__x___xx appears twice, once near the start and once after
			// res.__x_xx_xxx___x_x__x___.
			string messages2 = _x_xx_x_x_xx___x___x__x_("¡\u0093tbq#\0G", ">è\u0006ÈÑÕ") + res.__xxxxxx_xx_x__x___xx
			                   + _x_xx_x_x_xx___x___x__x_("´Ñ", "b\u008C\u0094QÐ*²S*")
			                   + _x_xx_x_x_xx___x___x__x_("ËÀÙñ", "d\u009FyiÝ\u009Fî]i\u00A0")
			                   + (string.IsNullOrWhiteSpace(title) ? "" : _x_xx_x_x_xx___x___x__x_("x-'$2&\u0011VS\u001A", "\u0005\u0090äÀýN") + title + _x_xx_x_x_xx___x___x__x_("Ë¸", "uÎd\u0003ûK5³M"))
			                   + _x_xx_x_x_xx___x___x__x_("sHAy", "")
			                   + _x_xx_x_x_xx___x___x__x_("5\u000CéãëùõÍÏÂ\u0082µ", "")
			                   + _x_xx_x_x_xx___x___x__x_("", "I´]ë\u0013\u008E,í")
			                   + $"{res.__x_xx_xxx___x_x__x___}"
			                   + _x_xx_x_x_xx___x___x__x_("¹×ÈÜÑÏã£¿ø³\u0083\u0083\u0093\u008Fk$\u001B", "\u008FV¿ó6\u00AD")
			                   + _x_xx_x_x_xx___x___x__x_("ëí\u0090´Â\u0087\u009F\u0083ÞudykNP\u0010E[5)2.A\u001C\u0007\u0013]ðäâðÃ\u0087ÀÔÑ¦ê±", "\u00A0·wöÂþÚÏU\u0090")
			                   + res.__xxxxxx_xx_x__x___xx
			                   + _x_xx_x_x_xx___x___x__x_("\u0016]åø²íÈÂ\u008EÓÕ±¹¥ø³\u008F\u0083\u0091Ûjd1apS_\u0014H7$=6,\u001CBS3õ¨âãîÐ\u008BÐÜà£§³º\u0086\u0098\u0094\u0096t)\u0004", "")
			                   + _x_xx_x_x_xx___x___x__x_("Q£ßâý¿ëÌÆÐ¦¦§¹þ\u0083\u0083\u0081\u0097c}d~pB\u000CUU3h'3<\0\u0002\u001C\u001Eó§úú¼ËÏÝÈ\u009F´¨µ¿\u0083\u008B\u0099\u009B\u0097rt:\u0011", "5Ö\u0003mz\n")
			                   + _x_xx_x_x_xx___x___x__x_("÷ÌÅå", "k;[Ø}«>")
			                   + _x_xx_x_x_xx___x___x__x_("ÆîõðÎ\u0087×ÚÉ±ê¿·«\u0083Í\u0096\u009Eoef\"", "\u001Eý¥Â%\u000F");

			float extraPow = res.____xx_xx_xx___x_x___x_;
			// One specific setting value selects Gpt_3_5_Turbo directly. Any other value is mapped
			// to a model through _______x_x_x__x__xxx__.
			var model = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx == ___x___xxx_x_x__x_____x_._xx__xxxx_xx___x_xx_xx_._____x_xxxx__x__x_xxx_xx__ ? Models.Gpt_3_5_Turbo : _______x_x_x__x__xxx__.__xxxxx_x__xx_xxxx_x__x(_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x_xx_x_x______xx);

			// Streaming runs on a worker thread so the UI stays responsive. Any exception inside,
			// including cancellation, comes back through the await.
			await Task.Run(async () =>
			{
				var completions = _______x_x_x__x__xxx__.___x__xxxxxx_x_______x__(systemMessage, messages2,
					extraPow, model);
				await foreach (var completion in completions)
				{
					// Cancellation is checked once per chunk, so a chunk that has already arrived
					// is not inserted after cancellation is requested.
					cancellationToken.ThrowIfCancellationRequested();

					// Editor changes are marshalled to syncContext. Post does not wait, so the
					// loop moves on to the next chunk at once.
					syncContext.Post((_) =>
					{
						context.__xxx_____xx__x_x___x.______xx_xx_xx__x____xx(completion, out _, true);

					}, null);
				}
			});

		}

		/// <summary>
		/// Builds the title text from the thought's items, one string per item, joined by a fixed
		/// separator. If the thought has no items, the result is an empty string.
		/// </summary>
		private string MakeNoteTitle(Guid thoughtId)
		{
			List<string> messages = new List<string>();
			var gnr = ((__xx__xxx__xx__xxx)_x___xx_x_xx__xxx___xx_x._xx_xx___xx_x_______x__x)._xx_x_xx_xxxxxx___x___xx(thoughtId, false,
				false);
			// If the lookup for thoughtId fails, an exception is thrown whose message ends with
			// the id. That exception escapes through the calling method's await.
			if (!gnr._xxx__x_xxxx__xxxxxx_xx())
				throw new Exception(_x_xx_x_x_xx___x___x__x_("pU4$+v3\u000B\u001FR\u001Eåó®áôÌßÖÐËæª¦º\u0092\u0081Ð\u0091\u0091t-`sM\\W_Je",
					"8ÀöC-\u008CÃ½P") + $"{thoughtId}");



			foreach (var item in gnr.Data._xx___x__xxxx__xx_x_x_x)
			{
				messages.Add(item.__x_xx_x__x_x_xx__x___x);
			}



			return string.Join(_x_xx_x_x_xx___x___x__x_("ïê", "`\u0098O{pÒ±1Ä.ë"), messages);
		}

		/// <summary>
		/// Transforms text by XOR-ing each character with a mask taken from key. Because XOR undoes
		/// itself, running the output again with the same key gives back the input. Only the first
		/// four characters of key are read.
		/// </summary>
		static string _x_xx_x_x_xx___x___x__x_(string text, string key)
		{
			// The four character codes are summed and cast to char, so any total above 65535 wraps
			// around.
			var hesz = (char) (key[0] + key[1] +
			                   key[2] + key[3]);
			var c = text.ToCharArray();


			for (int i = 0; i < c.Length; i++)
				c[i] = (char) (c[i] ^ ((hesz + i * 7) % 255));

			return new string(c);
		}
	}
}
