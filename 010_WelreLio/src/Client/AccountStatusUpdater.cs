/*
 * Every two minutes, a background loop tells the server that each in-use account is active and
 * learns whether it exceeds its license. Initialize stores the callback that supplies the in-use
 * accounts and starts that loop. Each pass compares the current accounts with the previous
 * snapshot and reports dropped accounts as inactive on a separate task, then requests active
 * status for every remaining account. Users flagged as exceeding are kept in a set, and
 * AccountStatusChanged fires only when an account's flag flips. Shutdown makes the loop exit after
 * its current sleep and reports every last-known account as inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Client.Model;
using WelreLio.Core.Response;
using WelreLio.Core.Model.Api;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public sealed class AccountStatusUpdater
	{
		/// <summary>
		/// The name built from the nameof parts is "WelreLio.Client.AccountStatusUpdater".
		/// </summary>
		private static readonly ILogger logger = LogManager.GetLogger(nameof(WelreLio) + "." + nameof(Client) + "." + nameof(AccountStatusUpdater));
		private static readonly TimeSpan TIMER_DELAY = TimeSpan.FromMinutes(2);
		private readonly ClientLogic clientLogic;
		private bool isInitialized;
		private bool isShutdown;
		/// <summary>
		/// The snapshot from the previous refresh, used to find dropped and newly added accounts;
		/// each refresh replaces it wholesale.
		/// </summary>
		private List<Account> lastLoggedInAccounts = new List<Account>();
		private GetAccountsInUse getAccountsInUse;
		public EventHandler<AccountStatusEventArgs> AccountStatusChanged;
		/// <summary>
		/// User ids whose last successful response reported exceeding the license; this set answers
		/// IsExceedingLicense and detects flips.
		/// </summary>
		private HashSet<Guid> disabledUsers = new HashSet<Guid>();

		public delegate void DisableBrainsForAccount(Account account);
		public delegate List<Account> GetAccountsInUse();

		public AccountStatusUpdater(ClientLogic clientLogic)
		{
			this.clientLogic = clientLogic;
		}

		public void Initialize(GetAccountsInUse getAccountsInUse)
		{
			// Later calls are ignored, so only one loop runs and the first callback is kept.
			if (isInitialized) return;
			
			isInitialized = true;
			this.getAccountsInUse = getAccountsInUse;
			
			// Returns at once; the loop runs on a thread-pool task.
			RunLoop();
		}

		/// <summary>
		/// Call when application is exiting
		/// </summary>
		public void Shutdown()
		{
			// Set first so the loop sees it on its next check; the snapshot itself is left in
			// place.
			isShutdown = true;
			foreach (var account in lastLoggedInAccounts)
			{
				DisconnectFromAccount(account);
			}
		}

		public void RefreshAccountsInUse()
		{
			// Before Initialize the callback is null, so nothing is compared.
			if (!isInitialized) return;
			
			// Contains compares with Account's Equals. Example: previous {A,B} and current {B,C}
			// disconnects A, connects C, and stores {B,C}.
			var currentLoggedInAccounts = getAccountsInUse();
            
            //Logout accounts that are no longer logged in
            foreach (var account in lastLoggedInAccounts.Where(a => !currentLoggedInAccounts.Contains(a)))
            {
	            DisconnectFromAccount(account);
            }

            //Login accounts that were not previously logged in
            foreach (Account account in currentLoggedInAccounts.Where(a => !lastLoggedInAccounts.Contains(a)))
            {
	            ConnectAccount(account);
            }
            
            // The returned list itself becomes the next baseline.
            lastLoggedInAccounts = currentLoggedInAccounts;
		}

		public bool IsExceedingLicense(Guid userId)
		{
			// Reflects only the last successful poll; users never flagged give false.
			return disabledUsers.Contains(userId);
		}

		private void DisconnectFromAccount(Account account)
		{
			// Runs on a task so callers, Shutdown included, don't block; failures are only logged.
			Task.Run(() =>
			{
				try
				{
					clientLogic.GetServerLogicConnector(account.UserId).UpdateAccountStatus(false);
					logger.Info(LogMessage.Create("Disconnected account: " + account.EmailAddress));
					
				}
				catch (Exception ex)
				{
					logger.Error(LogMessage.Create($"Exception while disconnecting account: {ex}"));
				}
			});
		}

		private void ConnectAccount(Account account)
		{
			logger.Info(LogMessage.Create("Connected account: " + account.EmailAddress));
		}

		private void RunLoop()
		{
			Task.Run(() =>
			{
				while (!isShutdown)
				{
					try
					{
						UpdateStatusForAllAccounts();
					}
					catch (Exception e)
					{
						logger.Error(LogMessage.Create($"Exception caught during account status update: {e}"));
					}
					// Also sleeps after an exception, so a failed pass is retried a full interval
					// later.
					Thread.Sleep(TIMER_DELAY);
				}
			});
		}

		/// <summary>
		/// Runs a pass synchronously on the caller's thread.
		/// </summary>
		public void UpdateNow()
		{
			UpdateStatusForAllAccounts();
		}

        private void UpdateStatusForAllAccounts()
		{
			RefreshAccountsInUse();
			
			foreach (Account account in lastLoggedInAccounts)
			{
				// An exception here skips the remaining accounts for this pass; RunLoop catches
				// it, UpdateNow lets it propagate.
				var accountStatusResponse = clientLogic.GetServerLogicConnector(account.UserId).UpdateAccountStatus(true);
				// Failed responses leave the account's flag unchanged.
				if (accountStatusResponse.IsSuccess())
				{
					var sendEvent = false;
					var isExceedingLicense = accountStatusResponse.Item.IsExceedingLicense;
					// Only transitions send: false to true adds the id and fires, true to true
					// does nothing.
					if (isExceedingLicense && !disabledUsers.Contains(account.UserId))
					{
						disabledUsers.Add(account.UserId);
						sendEvent = true;
					}
					else if (!isExceedingLicense && disabledUsers.Contains(account.UserId))
					{
						disabledUsers.Remove(account.UserId);
						sendEvent = true;
					}

					if (sendEvent)
					{
						logger.Warn(LogMessage.Create($"Account status changed: {nameof(IsExceedingLicense)}={isExceedingLicense}"));
						var e = new AccountStatusEventArgs
						{
							Account = account,
							IsExceedingLicense = isExceedingLicense,
						};
						// Handlers run on whichever thread did the pass, the loop task or the
						// UpdateNow caller.
						AccountStatusChanged?.Invoke(this, e);
					}
				}
			}
		}
	}
}
