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

		Toolkit (ToolkitType type, ToolkitEngineBackend backend)
		{
			Type = type;
			Backend = backend;
		}

		public ToolkitType Type { get; }
		public ToolkitEngineBackend Backend { get; }

		public static Toolkit CurrentEngine { get; private set; } = new Toolkit (ToolkitType.Other, new ToolkitEngineBackend ());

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

	}

}
