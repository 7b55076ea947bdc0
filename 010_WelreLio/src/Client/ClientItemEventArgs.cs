/*
 * Carries the ClientItem that an event is raised for, set once at construction.
 */
using System;

namespace WelreLio.Client {
public class ClientItemEventArgs : EventArgs
{
	public WelreLio.Client.Model.ClientItem Item {
		get;
	}

	public ClientItemEventArgs(WelreLio.Client.Model.ClientItem item)
	{
		Item = item;
	}
}
}
