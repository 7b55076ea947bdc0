// Stand-in for the Xwt UI toolkit (headless): the toolkit object: its type and its engine.
using Xwt.Backends;

namespace Xwt
{
	public sealed class Toolkit
	{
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
			CurrentEngine = new Toolkit (type, new ToolkitEngineBackend ());
			return CurrentEngine;
		}
	}
}
