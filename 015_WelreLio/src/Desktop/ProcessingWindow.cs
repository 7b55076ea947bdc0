/*
 * Shows a progress dialog for a list of brains whose processing jobs are running or queued, and
 * closes it once that many job-finished events have arrived. ShowIfNeeded builds the list, hides
 * the main window and runs the dialog modally, which subscribes to the processing service's start
 * and finish events. A one-second timer finds the running job and, if its id and kind stay the
 * same for over StallTimeoutSeconds while the account is disconnected, starts a CloseDelaySeconds
 * countdown. If the connection returns before the countdown ends, the countdown is cancelled and
 * stall tracking starts over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wind = Xwt.Window;
using Xwt;
using Xwt.Drawing;
using CalsaVia;
using CalsaVia.Extensions;
using WelreLio.Core;
using WelreLio.Common;
using WelreLio.Desktop.Controls;
using WelreLio.Core.Services;
using WelreLio.Core.Sync;
using WelreLio.Core.Processing;
using WelreLio.Client.Accounts;

namespace WelreLio.Desktop
{
	public class ProcessingWindow : DialogWindow
	{
		/// <summary>
		/// Seconds between a detected disconnect and the window closing itself.
		/// </summary>
		private const int CloseDelaySeconds = 5;
		/// <summary>
		/// A running job with no change of id or kind for this long counts as stalled.
		/// </summary>
		private const int StallTimeoutSeconds = 15;
		private List<BrainInfo> _brains;
		/// <summary>
		/// Gets one entry per finish event, so the window closes when the event count matches
		/// _brains.Count.
		/// </summary>
		private List<BrainInfo> _finishedBrains;
		private ProcessingJob _runningJob;
		private BrainSession _brainSession;
		private Desktop.Controls.BrainLinkWidget _brainLink;
		/// <summary>
		/// Together with _lastJobKind, identifies the job seen on the previous tick; a change
		/// resets _lastProgressTime.
		/// </summary>
		private Guid? _lastJobId;
		private ProcessingJobKind _lastJobKind;
		private DateTime? _closeAt;
		private DateTime _lastProgressTime;
		Label _statusLabel;

		public ProcessingWindow(List<BrainInfo> brains)
		{
			_brains = brains;
			_finishedBrains = new List<BrainInfo>();
			Build();

			// The handler runs again while it returns true and stops once it returns false.
			Application
				.TimeoutInvoke(1000, OnTimer);
			_lastProgressTime = DateTime.Now;
		}

		bool OnTimer()
		{
			// A countdown is active: cancel it on reconnect, otherwise close when it expires or
			// refresh the remaining-seconds text.
			if (_closeAt != null)
			{
				if (App.Accounts.GetAccount(App.CurrentUserId).IsConnected())
				{
					_closeAt = null;
					// Clearing the remembered job makes the next check treat the running job as
					// new, which restarts the stall clock.
					_lastJobKind = ProcessingJobKind.Reconstruction;
					_lastJobId = null;
					ShowStatus(Guid.Empty, true);
				}
				else
				{
					if (_closeAt.Value < DateTime.Now)
					{
						// Returning false stops the timer once the window has closed.
						Close();
						return false;
					}

					ShowStatus(Guid.Empty);

					return true;
				}
			}

			var jobs = App
				.Processing
				.GetJobs();
			_runningJob = jobs
				.FirstOrDefault(job => job
					.IsRunning);
			if (_runningJob == null)
				return true;

			var kind = _runningJob.Kind;
			if (_lastJobId == _runningJob
				.Id && _lastJobKind == kind)
			{
				// For example, with the last change at t=0, the tick at t=16 is past the 15-second
				// limit.
				if (_lastProgressTime < DateTime.Now.AddSeconds(-StallTimeoutSeconds))
				{
					if (!App
						.Accounts
						.GetAccount(App.CurrentUserId)
						.IsConnected())
					{
						_closeAt = DateTime.Now.AddSeconds(CloseDelaySeconds);
						Xwt.Application.ExecuteOnApplicationThread(() =>
						{
							ShowStatus(Guid.Empty);
						});
						return true;
					}

					// Still connected, so the stall clock restarts rather than closing the window.
					_lastProgressTime = DateTime.Now;
				}
			}
			else
			{
				_lastJobId = _runningJob
					.Id;
				_lastJobKind = kind;
				_lastProgressTime = DateTime.Now;
			}

			return true;
		}

		void Build()
		{
			Title = Common.Strings
				.Localize(Decode("Ç¥¢¨¥¬÷\u009E\u009B\u009E\u009Ay\\==K305* \u0003\u0001\u001D\u0010tªäïÔåÉÐÊÞÅ±¤¶\u0095­\u0081\u0097¼", "Nº\u00181"));
			_statusLabel = new WrapLabel()
			{
				Margin = 10,
				Wrap = WrapMode.Word,
				WidthRequest = 340,
				TextAlignment = Alignment.Center
			};

			ShowInTaskbar = true;

			var box = new VBox();
			box.PackStart(_statusLabel);
			Content = box;
			BackgroundColor = Theme.DialogBackground;
			// Subscribing here, inside the constructor, means events raised after construction
			// (including from ShowIfNeeded's enqueue calls) reach this window.
			App
				.Processing
				.JobStarted += OnJobStarted;
			App
				.Processing
				.JobFinished += OnJobFinished;
		}

		static string Decode(string text, string key)
		{
			// Adds the first four key characters into a seed; each character is then XORed with
			// (seed + i*7) % 255, where i is its position.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
				chars[i] ^= (char)((seed + i * 7) % 255);
			return new string(chars);
		}

		void OnJobFinished(object sender, ProcessingJobEventArgs e)
		{
			var brain = _brains.FirstOrDefault(b =>
				b.Id == e
					.Job.BrainId &&
				b.OwnerId == e
					.Job.OwnerId);
			// The brain is looked up by both id and owner; whatever the lookup returns is still
			// counted.
			_finishedBrains.Add(brain);

			if (_finishedBrains.Count != _brains.Count)
				return;
			// Finish events may arrive off the UI thread, so the close is marshalled onto it.
			Xwt.Application.ExecuteOnApplicationThread(() =>
			{
				Close();
			});
		}

		void OnJobStarted(object sender, ProcessingJobEventArgs e)
		{
			Xwt.Application.ExecuteOnApplicationThread(() =>
				{
					ShowStatus(e.Job.BrainId);
				}
			);
		}

		public void ShowStatus(Guid brainId, bool reconnected = false)
		{
			if (reconnected)
			{
				_statusLabel.Text = Common.Strings
					.Localize(Decode("êÜÝ¯¥¶ö\u009D\u0093\u009E\u008DÕPs\u007F{PHlDK. 36*\u000C\u0003\u001D?ùáûÕòÊÅ×Ú´®¡»\u008C\u0086\u0084\u0095\u0091n`", "\u0084\u0013h®syOÂ "));
				return;
			}

			if (brainId == Guid.Empty)
			{
				_statusLabel.Text
					= Common
						.Strings
						.Localize(
							Decode("DnoysD\u0004sML?c\u0007\"\u000C\n?\u0019?õüÿóÂÉÛßÒª\u008Eª°\u0094¤\u0081\u009B\u0092ahfpOIkGN,8", ""),
							((int)(_closeAt.Value.Subtract(DateTime.Now).TotalSeconds + 0.5)).ToString());
				return;
			}

			var brain = _brains.FirstOrDefault(b =>
				b.Id == brainId);
			if (brain == null)
			{
				Logger.Warn(
					WelreLio.Diagnostics.Logging.LogMessage.Format(Decode("", "\u009AaÅ\u000Cþ+·") + $"{brainId}"));
				return;
			}

			_statusLabel.Text
				= Common
					.Strings
					.Localize(
						Decode("\u0088º»\u008D\u0087\u0088Ø¿p\u007Fj4rQAUr*\n\")\u000C\u000E\r\u0014\u0008êåÿÝçÏÙ÷Ô¬½µ¹ª", "=\u001Fsü*\t`"),
						brain.Name, (_finishedBrains.Count + 1).ToString(),
						_brains.Count.ToString());

			// The previous brain's session is closed before a new one is opened for the newly
			// started brain.
			if (_brainSession != null)
				_brainSession.Close(false);
			_brainSession = App
				.Services
				.Create<BrainSession>();
			_brainSession.Open(brain, null, false);
			if (Content is VBox box)
			{
				// Removing the old widget keeps a single link widget in the box at a time.
				if (_brainLink != null)
					box.Remove(_brainLink);
				_brainLink = new Desktop.Controls.BrainLinkWidget(_brainSession
					.Info.OwnerId,
					_brainSession, true, forceOpenLink: true);
				_brainLink.HeightRequest = 80;
				_brainLink.WidthRequest = 120;
				box.PackStart(_brainLink);
			}
		}

		public static bool IsShowing { get; private set; }

		internal static void ShowIfNeeded()
		{
			var account = App.Accounts
				.GetAccount(App.CurrentUserId);

			if (account == null || !account.IsConnected())
				return;

			var allBrains = App
				.Accounts
				.GetBrains(App.CurrentUserId, false, true, false);
			List<BrainInfo> jobBrains = new List<BrainInfo>();
			List<BrainInfo> sharedBrains = new List<BrainInfo>();
			var jobs = App
				.Processing
				.GetJobs();
			foreach (var job in jobs)
			{
				// Running jobs and NewConversations jobs both qualify; running ones are inserted
				// at the front so they come first.
				if (job.IsRunning || job
					.Kind == ProcessingJobKind.NewConversations)
				{
					var brain = allBrains
						.FirstOrDefault(b =>
							b.Id == job
								.BrainId &&
							b.OwnerId == job.
							OwnerId);
					if (brain != null)
						if (job.IsRunning)
						{
							jobBrains.Insert(0, brain);
						}
						else
						{
							jobBrains.Add(brain);
						}
				}
			}
			if (App.Settings.ProcessSharedBrains)
				foreach (var accessContext in App
					 .Accounts
					 .AccessContexts)
				{
					var brain =
						allBrains.FirstOrDefault(b =>
							b.Id ==
							accessContext.BrainId &&
							b.OwnerId ==
							accessContext.OwnerId);
					// Only conversation-shared brains that are not already listed by a job are
					// added.
					if (brain == null ||
						brain.AccessType !=
						BrainAccessType.ConversationShared ||
						jobBrains.Contains(brain)) continue;
					sharedBrains.Add(brain);
				}

			var brains = new List<BrainInfo>(jobBrains);
			brains.AddRange(sharedBrains);

			if (brains.Count > 0)
			{
				// Created before the enqueue calls so its JobStarted handler is already
				// subscribed.
				var window = new ProcessingWindow(brains);
				if (MainWindow.Current != null &&
					MainWindow.Current.Visible)
					MainWindow.Current.Hide();

				jobs = App
					.Processing
					.GetJobs();
				window._runningJob = jobs
					.FirstOrDefault(job => job
						.IsRunning);
				// Fills the status immediately for a job that was already running before the
				// window existed.
				if (window._runningJob != null)
					window.ShowStatus(window._runningJob.BrainId);
				foreach (var sharedBrain in sharedBrains)
					App
						.Processing
						.Enqueue(sharedBrain, true, false, null);
				// ShowModal blocks until the window closes, so IsShowing is true only while the
				// dialog is open.
				IsShowing = true;
				window.ShowModal(null);
				IsShowing = false;
			}
		}

		private static readonly WelreLio.Diagnostics.Logging.ILogger Logger =
			WelreLio.Diagnostics.Logging
				.LogManager.GetLogger(Decode("z]Y\u00018011H)\u0011\u0008éýÿç°öÕÝÙ\u008E¦\u008A®´\u0090¯\u009B\u0098mgh", "Ú\u001B\u0099\u009EL"));
	}
}
