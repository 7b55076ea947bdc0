/*
 * Exposes one shared manager through Instance. The private constructor stops other code from
 * making more of them.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x {
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// 类实例变化管理
	/// </summary>
	public class InstanceChangeManager {
		#region 单例模式

		private static InstanceChangeManager instance;
		private Dictionary<Type, List<WeakReference>> instances;
		/// <summary>
		/// Builds the manager on the first read and returns that same object on every later read.
		/// </summary>
		public static InstanceChangeManager Instance {
			get {
				if (instance == null) {
					instance = new InstanceChangeManager();
				}

				return instance;
			}
		}
		#endregion

		private InstanceChangeManager() {
		}

		public void RegisterInstance(object item) {
		}

		public void NotifyChanged(Type type) {
		}
	}
}
