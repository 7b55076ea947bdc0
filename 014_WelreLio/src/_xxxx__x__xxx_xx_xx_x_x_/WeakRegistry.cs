/*
 * Exposes one lazily created WeakRegistry through Instance; the private constructor blocks other
 * instances, and Register and Unregister take an object and a type.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
	public class WeakRegistry
	{
		private static WeakRegistry _instance;

		private Dictionary<Type, List<WeakReference>> _registrations;

		private WeakRegistry()
		{
		}

		public static WeakRegistry Instance
		{
			get
			{
				if (_instance == null)
					_instance = new WeakRegistry();
				return _instance;
			}
		}

		public void Register(object target)
		{
		}

		public void Unregister(Type type)
		{
		}
	}
}
