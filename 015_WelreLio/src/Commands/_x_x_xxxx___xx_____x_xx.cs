/*
 * Defines named conditions on a MainWindow. Each BrainInput subclass carries a BrainAttribute with
 * its name and answers Evaluate for a given window. Both inputs shown here report IsMet as true
 * unconditionally and check for a null window or BrainView before testing anything else.
 */
using Xwt;
using System;
using WelreLio.Data;
using WelreLio.Models.DataMapping;
using WelreLio.Plex;
using WelreLio.Services;
using WelreLioCore.Client;
using WelreLioCore.Core;
using Thought = WelreLioCore.Core.Thought;

namespace WelreLio.Commands
{
    [Brain("BrainVisible")]
    public class IsBrainVisible : BrainInput
    {
        public override bool IsMet => true;

        public override bool Evaluate(MainWindow window) {
            return window != null && window.BrainView != null;
        }
    }

    [Brain("LinkFocused")]
    public class LinkFocused : BrainInput
    {
        public override bool IsMet => true;

        public override bool Evaluate(MainWindow window) {
            // The cast throws InvalidCastException if the view's Content is not a PlexControl, and
            // a null Selection would throw as well.
            return window != null && window.BrainView != null && ((PlexControl)window.BrainView.Content).Selection.FocusedLink != null;
        }
    }


    /// <summary>
    /// Restricted to classes; the Name passed in is read back through a getter only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class BrainAttribute : Attribute
    {
        public string Name { get; private set; }

        public BrainAttribute(string name)
        {
            Name = name;
        }
    }

    public abstract class BrainInput
    {
        public abstract bool IsMet { get; }
        public abstract bool Evaluate(MainWindow window);
    }
}
