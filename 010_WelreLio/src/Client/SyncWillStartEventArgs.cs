/*
 * Event arguments that give subscribers the ClientSyncJob passed at construction; the job cannot
 * be replaced afterwards.
 */
using System;

using WelreLio.Client.Sync;

namespace WelreLio.Client
{
	public class SyncWillStartEventArgs : EventArgs
	{
		public ClientSyncJob ClientSyncJob { get; }

		public SyncWillStartEventArgs(ClientSyncJob job)
		{
			ClientSyncJob = job;
		}
	}
}
