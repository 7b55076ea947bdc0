/*
 * Lets an attribute give an enablement evaluator class a name, and defines the evaluator contract:
 * an IsTrue flag and Accepts, which tests a context.
 */
using Ixlerio;
using System;
using WelreLio;
using WelreLio.Data;

namespace WelreLio.MenuEnablements
{
    [AttributeUsage(AttributeTargets.Class)]
   public class MenuEnablementAttribute : Attribute
	{
		public string Name { get; private set; }

		public MenuEnablementAttribute(string name)
		{
			Name = name;
		}
	}

	public abstract class BaseMenuEnablementEvaluator
	{
		public abstract bool IsTrue { get; }

		public abstract bool Accepts(WelreLioContext context);
	}
}
