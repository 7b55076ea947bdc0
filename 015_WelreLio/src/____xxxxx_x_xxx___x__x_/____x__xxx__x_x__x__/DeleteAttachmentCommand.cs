/*
 * Command keyed Attachment.DeleteAttachment that deletes a list of items from a target and then
 * tidies shared state. Execute picks the list and target and hands them to DeleteAttachments. It
 * may then call a static method when a static list is empty, and clears a held reference whose id
 * was deleted. DeleteAttachments deletes one item synchronously and reports a problem at once, or
 * runs the multi-item path on a background task that reports progress through status bar messages.
 */
using System;
using System.Collections.Generic;
using WelreLio;

namespace WelreLio.____xxxxx_x_xxx___x__x_.____x__xxx__x_x__x__
{
	[_xxxxx__xx_x_xx__x_____("Attachment.DeleteAttachment")]
	public class DeleteAttachmentCommand : __xxx_x___xx_xxx__x_xxxx
	{
		public override string ____xx___x_xxx_xx__x_(_xxxx_xx_xx_xx___x_x context)
		{
			return __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_x__xx_x_xx_x___x__x_x__(_x_xx__xxxxx__xxxxx___xx.Count, null), 0, false);
		}

		public override string _x___xxx____x_xx___xxx_x(_xxxx_xx_xx_xx___x_x context)
		{
			return __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(_x__xx_x_xx_x___x__x_x__(_x_xx__xxxxx__xxxxx___xx.Count, null), 1, false);
		}

		public override bool __x___xxxxxxx_xxx___(_xxxx_xx_xx_xx___x_x context)
		{
			return _xxx_x_xxxx_xxxxx___xxxx;
		}

		protected override void ____x________xxxx__x__xx(_xxxx_xx_xx_xx___x_x context)
		{
			List<__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx> attachments;
			_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x target;
			// The second list and its target are used only when the static object is non-null and
			// that list has entries; otherwise the inherited list and inherited target are used.
			if (__xxx_x___xx_xxx__x_xxxx._x___xxx__x_x__xx_x_x___ != null && __x___x_xxxx_xxxx_____.Count != 0)
			{
				attachments = __x___x_xxxx_xxxx_____;
				target = __xxx_x___xx_xxx__x_xxxx._x___xxx__x_x__xx_x_x___.__xx_____x_xx_x__x__xxx;
			}
			else
			{
				attachments = _x_xx__xxxxx__xxxxx___xx;
				target = _xx__x____xx____xxxxxx._x__xxxxx_xxx__xx__;
			}
			DeleteAttachments(target, attachments);
			// This check runs right after DeleteAttachments returns, so in the multi-item case the
			// deletion may still be running on its background task.
			if (_xx__x_xx_x_____x_x_xxx.__xxx_xx_x_x___x__xx__xx != null && _xx__x_xx_x_____x_x_xxx.__xxx_xx_x_x___x__xx__xx._x__xx________x__xx_xxx_._xx_xxxxxxxxxxxx___xxx__.__x___xx_xxx_x_xxx__().Count == 0)
			{
				____xx____xx_x__xx_xxx_x._x__x_x_xx_____xxxx_x___(_xx__x_xx_x_____x_x_xxx.__xxx_xx_x_x___x__xx__xx.____x_xx_xx__xx_x_xx.__xxx_x__x__x___x_x___);
			}
			// The ?. stops the lookup when the first object is null; when the held object's id
			// matches the Guid of any deleted item, the reference is cleared.
			if (_xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x?.__x__x__xx__x____xx != null && attachments.Find((__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx attachment) => attachment.__x__xxx_xxxxxxx_x__xx_x == _xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x.__x__x__xx__x____xx.___xxxxx_xx_xxx_x____x.Value) != null)
			{
				_xx__x____xx____xxxxxx._x_x_xx_____xxxx_xxx__x.__x__x__xx__x____xx = null;
			}
		}

		private void DeleteAttachments(_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x target, List<__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx> attachments)
		{
			if (attachments.Count == 0)
			{
				return;
			}
			if (attachments.Count == 1)
			{
				// Both lists are gathered from the item's path before the delete call, and each
				// entry is later called with that same path.
				List<__xx_xxxxx_xx_x___x_xxx> viewers = __xx_xxxxx_xx_x___x_xxx._xxxx___xx___xx_x_xxxxx_(attachments[0].___x__x_xx___x_xxxx_x_xx);
				List<_xx_xxx_x_________xx> handlers = _xx_xxx_x_________xx._x____x_x__xxxxx__x__xx(attachments[0].___x__x_xx___x_xxxx_x_xx);
				WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_._xxx__xxx___xxxxxx__x__<WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__> result = target.__xxx_x__xxxx__xx__xx_(attachments[0].__x__xxx_xxxxxxx_x__xx_x, true);
				// Only when this check on the result returns true does the code show a message and
				// call the gathered objects. The message uses the first error, or a fallback text
				// when Errors is null or empty.
				if (result.__x_xx_x___xxx_xxx_xxxx())
				{
					___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString(">ëåæüÎÓøÜÙ´ä\u0095½³\u0083\u0099\u0091", "ôÌaZH°ö\u0081.IÁ"), 1, false), result.Errors == null || result.Errors.Count == 0 ? WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("6\u0013íþôöëðÄÑÌì\u008Dµ»»\u0091\u0089", ""), 1, false) : result.Errors[0]);
					foreach (__xx_xxxxx_xx_x___x_xxx item in viewers)
					{
						item.___xx___xxx_xxxxx__xx_xx(attachments[0].___x__x_xx___x_xxxx_x_xx);
					}
					foreach (_xx_xxx_x_________xx item2 in handlers)
					{
						item2._xx______x____xxx_x__(attachments[0].___x__x_xx___x_xxxx_x_xx);
					}
				}
				return;
			}
			// Task.Run makes this method return at once; the wrapper receives the task, and the
			// steps below run in order on a pool thread, ending with release of the progress key.
			WelreLio.__xxx_xxxxx_xxxx__xxx_._xx_x_xx_xx_______xxx.EnableExceptionLogging(System.Threading.Tasks.Task.Run(delegate
			{
				Guid progressKey = ___x__x___xxx__xxxx_____._xx_x__xx__xxxxx_xxx__x_.______xx_x_____x_xxxxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("§\u0099\u0080\u009A`b|}qR\u0003p^.,$>0\u0002-\u0007\u000EàëçûøÊßÁ", "O&e\u000Cn\u0094`\u0004"), 0, false));
				WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_x____x_x_xxxxx__x_x statusBar = ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx;
				WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x message = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ìÀÏ£ª¸º»\u008B\u0098Ý¾geucwKKrN5),>0\u0001\u0005\u0006\n", "X\u00AD«ûU\u0016\u0006ÅÅ´"), 0, false), target.___x___xxxx___xx_xx____, target._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Normal, WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx.Low);
				statusBar.__xx_x___x_x_xxxxxx_x__x(message);
				List<Guid> ids = new List<Guid>();
				foreach (__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx item3 in attachments)
				{
					ids.Add(item3.__x__xxx_xxxxxxx_x__xx_x);
				}
				// Each callback stores the count it receives on the shared message object and
				// posts that same object again.
				target._x__x_xxxxx_xx____xx_xx(ids, true, delegate(int count)
				{
					message._____xx___xx___xxxxxx__ = count;
					___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(message);
				});
				// After the bulk call returns, the message is marked Finished, and then a second
				// message with Error status and High priority is posted.
				message._x______x__xx_xx_x__xx_ = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Finished;
				statusBar.__xx_x___x_x_xxxxxx_x__x(message);
				string text = WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("Dxg{B@BSS0e\u0013-\u0014\u0006\r\u001D\u0011æäåëÛÃÁÑÏ§\u00AD", "Z}Cé_åE\u001A´"), 0, false);
				___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.__xx_x___x_x_xxxxxx_x__x(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.___x____x_x__xxx_xxxxxxx(text, target.___x___xxxx___xx_xx____, target._xxxx____x__x_xxx_x_x__._xx_______x____x_xxx__xx, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Error, WelreLio.__xx__x__x_x__xxxxxx_x_x._x___xx_x_x_x_x___x_xxx.High));
				___x__x___xxx__xxxx_____._xx_x__xx__xxxxx_xxx__x_._xxxxx__xxx__x_xx___xxxx(progressKey);
			}));
		}

		/// <summary>
		/// Sums the first four key characters into c, then XORs character i with (c + 7i) mod 255;
		/// a sum of 300 gives masks 45, 52 and 59. The key needs at least four characters, and
		/// applying this twice with one key returns the input.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((uint)array[i] ^ (uint)((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
