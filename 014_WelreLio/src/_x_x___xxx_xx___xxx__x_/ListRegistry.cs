/*
 * Exposes one shared instance through Instance, created on the first read. The constructor is
 * private, so no other instance can be made.
 */
using System;

using TL = WelreLio.___x_xx_x___xx__x__x;

namespace WelreLio._x_x___xxx_xx___xxx__x_ {
  public class ListRegistry {
    private static ListRegistry instance;
    private System.Collections.Generic.Dictionary<Type, System.Collections.Generic.List<WeakReference>> lists;
    public static ListRegistry Instance {
      get {
        if (instance == null) instance = new ListRegistry();
        return instance;
      }
    }
    private ListRegistry() {
    }
    public void Register(object list) {
    }
    public void Refresh(Type type) {
    }
  }
}
