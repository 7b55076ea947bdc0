/*
 * Base for a one-shot user action attached to an issue. PerformAction runs the subclass work on
 * the first call only and raises an already-performed alert on every later call.
 */
using WelreLio.Core;

namespace WelreLio.Client.DataIntegrity
{
	public abstract class DataIntegrityTaskAction
	{
		public abstract string Title { get; }

		private bool actionWasInvoked;
		private readonly NotificationManager notificationManager;

		public DataIntegrityTaskAction(NotificationManager notificationManager)
		{
			this.notificationManager = notificationManager;
		}

		protected abstract void PerformActionInternal();

		public void PerformAction()
		{
			if (actionWasInvoked)
				notificationManager.RaiseAlert(Localization.GetText("DataIntegrity.ActionAlreadyPerformedTitle"), Localization.GetText("DataIntegrity.ActionAlreadyPerformedDescription"));
			else
			{
				actionWasInvoked = true;
				PerformActionInternal();
			}
		}
	}
}
