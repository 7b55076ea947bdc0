// Stand-in for the Xwt UI toolkit (headless): the toolkit object that wraps native widgets and hands out native handles.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xwt.Backends;

namespace Xwt
{
	public sealed class Toolkit
	{
		static readonly Dictionary<ToolkitType, ToolkitEngineBackend> engines = new Dictionary<ToolkitType, ToolkitEngineBackend> ();
		static readonly ConditionalWeakTable<object, object> backends = new ConditionalWeakTable<object, object> ();

		Toolkit (ToolkitType type, ToolkitEngineBackend backend)
		{
			Type = type;
			Backend = backend;
		}

		public ToolkitType Type { get; }
		public ToolkitEngineBackend Backend { get; }

		public static Toolkit CurrentEngine { get; private set; } = new Toolkit (ToolkitType.Other, new ToolkitEngineBackend ());

		/// <summary>Makes a platform engine the one used when that toolkit type is loaded (the Xwt.Mac stand-in registers itself).</summary>
		public static void RegisterBackend (ToolkitType type, ToolkitEngineBackend backend) => engines[type] = backend;

		public static Toolkit Load (ToolkitType type)
		{
			if (!engines.TryGetValue (type, out var backend))
				backend = FindEngine (type) ?? new ToolkitEngineBackend ();
			CurrentEngine = new Toolkit (type, backend);
			return CurrentEngine;
		}

		/// <summary>Looks for a platform engine (a ToolkitEngineBackend subclass) in the backend assembly of the toolkit type.</summary>
		static ToolkitEngineBackend FindEngine (ToolkitType type)
		{
			string name = type == ToolkitType.XamMac ? "Xwt.Mac" : type == ToolkitType.Wpf ? "Xwt.WPF" : null;
			if (name == null)
				return null;
			System.Reflection.Assembly asm;
			try {
				asm = System.Reflection.Assembly.Load (name);
			} catch (Exception) {
				return null;
			}
			System.Type[] types;
			try {
				types = asm.GetTypes ();
			} catch (System.Reflection.ReflectionTypeLoadException e) {
				types = e.Types;
			}
			foreach (var t in types)
				if (t != null && !t.IsAbstract && typeof (ToolkitEngineBackend).IsAssignableFrom (t) && t.GetConstructor (System.Type.EmptyTypes) != null)
					return (ToolkitEngineBackend)Activator.CreateInstance (t);
			return null;
		}

		/// <summary>The backend object of a widget or window: what the platform engine made for it (made once), else the object itself.</summary>
		public static object GetBackend (object obj)
		{
			if (obj == null)
				return null;
			if (backends.TryGetValue (obj, out var b))
				return b;
			var made = CurrentEngine.Backend.CreateBackend (obj);
			if (made == null)
				return obj;
			backends.AddOrUpdate (obj, made);
			return made;
		}

		/// <summary>Wraps a native widget of the platform in an Xwt widget.</summary>
		public Widget WrapWidget (object nativeWidget, NativeWidgetSizing preferredSizing = NativeWidgetSizing.External, bool reparent = true)
		{
			if (nativeWidget is Widget w)
				return w;
			return new NativeWidgetHost (nativeWidget) { Sizing = preferredSizing };
		}

		public object GetNativeWidget (Widget w)
		{
			if (w is NativeWidgetHost host)
				return host.NativeWidget;
			return Backend.GetNativeWidget (w) ?? GetBackend (w);
		}

		public object GetNativeWindow (WindowFrame w) => w == null ? null : Backend.GetNativeWindow (w) ?? GetBackend (w);

		public void InvokePlatformCode (Action a) => a ();
	}

	/// <summary>A widget that holds a native widget of the platform.</summary>
	class NativeWidgetHost : Widget
	{
		public NativeWidgetHost (object nativeWidget)
		{
			NativeWidget = nativeWidget;
		}

		public object NativeWidget { get; }
		public NativeWidgetSizing Sizing { get; set; }
	}
}
