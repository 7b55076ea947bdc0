/*
 * Defines an abstract command executor that reports one of four outcomes, plus a shared static
 * polling loop. RegisterPoll stores an action and starts the loop if it is not already running.
 * The loop runs every stored action on a pool thread about every 100 ms and ends once the list is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Logging = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;

namespace Ixlerio
{
	public abstract class CommandInterface
	{
		public enum CommandResult
		{
			Success,
			Failed,
			NotFound,
			Pending,
		}

		/// <summary>
		/// Implementations return the outcome and hand back any produced data through result.
		/// </summary>
		public abstract CommandResult Execute(string command, out object result, bool flag);
		public static void RegisterPoll(Action pollAction){ PollActions.Add(pollAction); StartPollingLoop(); }
		/// <summary>
		/// Removing the last action makes the while test fail on its next check, which ends the
		/// task.
		/// </summary>
		public static void UnregisterPoll(Action pollAction){ PollActions.Remove(pollAction); }
		
		private static void StartPollingLoop()
		{
			if(isPolling) return;
			isPolling = true;
			Task.Run(()=>{
				while(PollActions.Count > 0) {
					try {
						// If an action is added or removed during this foreach, List enumeration
						// throws InvalidOperationException, and the whole pass is dropped.
						foreach(var elemnt in PollActions)
						{
							elemnt();
						}
						// The sleep is inside the try, so a pass cut short by an exception starts
						// again with no pause.
						Thread.Sleep(100);
					} catch(InvalidOperationException) {
						// means enum modified at place
					} catch(Exception ex) {
						Logger.__xx_xxx_x_xxxxx__xxxx(Logging._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecodeString("", "") + $"{ex}", Array.Empty<object>()), 60);
					}
				}
				isPolling = false;
			});
		}

		/// <summary>
		/// Each character is XORed with ((sum of the first four key characters) + 7 × index) % 255,
		/// since % binds tighter than ^. For example, with a key sum of 300 at index 2, the mask is
		/// (300 + 14) % 255 = 59.
		/// </summary>
		private static string DecodeString(string encoded, string keyText) { char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]); char[] ch = encoded.ToCharArray(); for (int i = 0; i < ch.Length; i++) ch[i] = (char)(ch[i] ^ (key + (i * 7)) % 255); return new string(ch); }
		private static List<Action> PollActions = new List<Action>();
		private static bool isPolling = false;
		private static readonly Logging.ILogger Logger = Logging.____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("", "né(é\u0085\u008F"));
	}
}
