/*
 * Declares an abstract string store that is set up with three strings and a dispatcher, then
 * checked, queried, added to, removed from and shut down. It also holds a public static default
 * list and a static background polling loop. RegisterPoll stores actions and starts one pool task
 * that runs them all, pauses 100 ms after each pass, logs exceptions and stops once no actions
 * remain.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Brain = WelreLio._x_x_x_xx____xx__x_xx___;
using Logging = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;

namespace Ixlerio
{
	public abstract class ProviderBase
	{
		/// <summary>
		/// The dispatcher takes an action; where and when it runs is up to whoever supplies the
		/// delegate.
		/// </summary>
		public abstract void Initialize(string firstValue, string secondValue, string thirdValue, Action<Action> dispatcher);
		public abstract void Shutdown();
		public abstract bool Contains(string key);
		public abstract List<string> Query(string text);
		public abstract void Add(string value);
		public abstract void Remove(string value);
		/// <summary>
		/// Built once when the type is first used: one constant followed by fourteen decoded
		/// strings. Being public, static and mutable, any change is seen by every user of the type.
		/// </summary>
		public static List<string> DefaultEntries = new List<string> { Brain.__xx___xxxx__xx____xx_._xx_x____xxxxxx_x_xxx_x, DecodeString("ÍÁ\u009Bè\u0097", "¯QÜÊ½\u009FÂL"), DecodeString("öô\u008Cïí", "\u0005¾na\u0086N"), DecodeString("ïó", "JHô\u0004tàÐp3\u0007"), DecodeString("Ù¡", "¸ió§¦³\u0018JÁÏ\u0086z-¯"), DecodeString("ñè", ""), DecodeString("FU", ">ý(»"), DecodeString("±«", "?\n©åµ\u0008GÜ^\t\u0081"), DecodeString(":9O'?", "Øþü\u007FC"), DecodeString("4\r", ""), DecodeString("\u0012í§ß×", ""), DecodeString("Y\\", "I?VJ+\u001B´a¹"), DecodeString("gj\u0008na", "\u001DZp/p\u00A0o"), DecodeString("\u008Bw'AL", "[\u0001=b\u0017"), DecodeString("\u0090\u009C", "") };

		public static void RegisterPoll(Action pollAction)
		{
			// A null argument is not stored, but the loop start still runs; with an empty list the
			// new task exits at once and clears isPolling.
			if (pollAction != null) PollActions.Add(pollAction);
			StartPollingLoop();
		}

		public static void UnregisterPoll(Action pollAction) { PollActions.Remove(pollAction); }

		private static void StartPollingLoop()
		{
			// The isPolling flag keeps repeated RegisterPoll calls from starting a second task
			// while one is running.
			if(isPolling) return;
			isPolling = true;
			Task.Run(()=>{
				while(PollActions.Count > 0) {
					try {
						foreach(var element in PollActions)
						{
							element();
						}
					} catch(InvalidOperationException) {
						// the list was modified while it was being enumerated
					} catch(Exception ex) {
						Logger.__xx_xxx_x_xxxxx__xxxx(Logging._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("sCQC2,3#;\u0001L\u0016\u0002âíÿâôËÅ\u0092Ýµµ§»»Ã\u0099\u0081\u009Dlkm}y@A\u000B\u0018", "´\u0016-.ðm(\u008AÐ") + $"{ex}", Array.Empty<object>()), 61);
					}
					// This pause sits outside the try, so passes stay at least 100 ms apart even
					// while an action keeps throwing.
					Thread.Sleep(100);
				}
				// The flag is cleared only after the list is seen empty, so the next RegisterPoll
				// starts a fresh task.
				isPolling = false;
			});
		}

		/// <summary>
		/// The key is the sum of the first four characters of keyText, so keyText must have at
		/// least four characters.
		/// </summary>
		private static string DecodeString(string encoded, string keyText) { char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]); char[] ch = encoded.ToCharArray(); for (int i = 0; i < ch.Length; i++) ch[i] = (char)(ch[i] ^ (key + (i * 7)) % 255); return new string(ch); }
		private static readonly Logging.ILogger Logger = Logging.____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("@wcA\t}EY/&\u00120:\u0005\u0006\u0011\t", "Î,ËD\u0089°K,Õä·1\u009Aõs\u0090fF"));
		private static List<Action> PollActions = new List<Action>();
		private static bool isPolling = false;
	}
}
