/*
 * Defines command classes, each registered under a string key in the Report.* or Selection.*
 * group, that override the base hooks for visibility, enablement, title, tooltip and execution.
 * The report commands read one shared static object, which holds the current report and a second
 * boolean. The to-do list commands share an abstract base that enables them and hands them the
 * current to-do list object. The selection commands read the selected id collection on Plex and
 * resolve it to thoughts through the object the code names brain. Delete and Forget use opposite
 * visibility rules, so with no modifier key held and a non-empty selection, only one of them
 * shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._xx_x_____x___x;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    // ════════════════════════════════════════════════════════════════════════
    //  REPORT TAB  (Report.* namespace)
    // ════════════════════════════════════════════════════════════════════════

    [_xx__xxx______x_____x_xx("Report.RemoveReportFromSelection")]
    public class _xxx__x_xx__xx_xxxx_xxx_ : __x_xx_xxxxxx_xx___x_x
    {
        /// <summary>
        /// Enablement is the same inherited flag that gates the visibility of the other report
        /// commands.
        /// </summary>
        public override bool CanExecute(___________x_xxxxx_xx_x context)
            => __xx___xx________xx_xxx;

        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => __xxxx__xxx__xx_xxx_x_x_._xx__xxxx___xx_x__xxxx__(false);
    }

    [_xx__xxx______x_____x_xx("Report.CurrentReportName")]
    public class _x___x__xxxxx_x_x_x_x_xx : __x_xx_xxxxxx_xx___x_x
    {
        /// <summary>
        /// Shown only while a current report exists on the shared report object.
        /// </summary>
        public override bool IsVisible(___________x_xxxxx_xx_x context)
            => __xx___xx________xx_xxx && __xxxx__xxx__xx_xxx_x_x_.__x___xxx_xx__xx_x___x__ != null;

        /// <summary>
        /// Always disabled, so it acts as a label rather than an action.
        /// </summary>
        public override bool CanExecute(___________x_xxxxx_xx_x context)
            => false;

        /// <summary>
        /// The title is the current report's name, read directly, so it relies on the non-null
        /// report that IsVisible checks.
        /// </summary>
        public override string GetTitle(___________x_xxxxx_xx_x context)
            => __xxxx__xxx__xx_xxx_x_x_.__x___xxx_xx__xx_x___x__._x_xx_x_x___x_xxx;

        /// <summary>
        /// Does nothing, because the command can never be enabled.
        /// </summary>
        protected override void OnExecute(___________x_xxxxx_xx_x context) { }
    }

    [_xx__xxx______x_____x_xx("Report.SaveAs")]
    public class _x___x___xx_xxx__x_x__x : __x_xx_xxxxxx_xx___x_x
    {
        public override bool IsVisible(___________x_xxxxx_xx_x context)
            => __xx___xx________xx_xxx;

        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => __xxxx__xxx__xx_xxx_x_x_._x__x_xx_xx_x__xx_xx__x();
    }

    [_xx__xxx______x_____x_xx("Report.SaveChanges")]
    public class __x__xx_x___x_x_xxxx___x : __x_xx_xxxxxx_xx___x_x
    {
        /// <summary>
        /// Save and Discard use the same three-part condition, so they always appear and disappear
        /// together.
        /// </summary>
        public override bool IsVisible(___________x_xxxxx_xx_x context)
            => __xx___xx________xx_xxx
                && __xxxx__xxx__xx_xxx_x_x_.__x___xxx_xx__xx_x___x__ != null
                && __xxxx__xxx__xx_xxx_x_x_.____xx_xx__xxx___xx_x___;

        /// <summary>
        /// Saves under the current report's own name, passing true as the second argument.
        /// </summary>
        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => __xxxx__xxx__xx_xxx_x_x_._xx_xx____xxxx_x___x(
                __xxxx__xxx__xx_xxx_x_x_.__x___xxx_xx__xx_x___x__._x_xx_x_x___x_xxx, true);
    }

    [_xx__xxx______x_____x_xx("Report.DiscardChanges")]
    public class _xx_xx_x___x___x__xxx_ : __x_xx_xxxxxx_xx___x_x
    {
        public override bool IsVisible(___________x_xxxxx_xx_x context)
            => __xx___xx________xx_xxx
                && __xxxx__xxx__xx_xxx_x_x_.__x___xxx_xx__xx_x___x__ != null
                && __xxxx__xxx__xx_xxx_x_x_.____xx_xx__xxx___xx_x___;

        /// <summary>
        /// Hands the current report object itself to the shared object's method.
        /// </summary>
        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => __xxxx__xxx__xx_xxx_x_x_.__xxx_xx_xxxxxx_x_xx_xx_(
                __xxxx__xxx__xx_xxx_x_x_.__x___xxx_xx__xx_x___x__);
    }

    [_xx__xxx______x_____x_xx("Report.Delete")]
    public class _x_x_xxxx_xx____x__xxx_ : __x_xx_xxxxxx_xx___x_x
    {
        /// <summary>
        /// Unlike Save and Discard, Delete does not test the second boolean, so it shows for any
        /// current report.
        /// </summary>
        public override bool IsVisible(___________x_xxxxx_xx_x context)
            => __xx___xx________xx_xxx && __xxxx__xxx__xx_xxx_x_x_.__x___xxx_xx__xx_x___x__ != null;

        /// <summary>
        /// Passes the current report with true.
        /// </summary>
        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => __xxxx__xxx__xx_xxx_x_x_._x____x_xx___xxxx___x__(
                __xxxx__xxx__xx_xxx_x_x_.__x___xxx_xx__xx_x___x__, true);
    }

    // ── To-do list commands (Report.* prefix) ────────────────────────────────

    public abstract class ____x_x____x__x_x_xx_x_x : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// Both conditions must hold; every to-do list command inherits this through CanExecute.
        /// </summary>
        protected bool IsToDoListAvailable
            => ____xx___x__x__xxxxxxx__._x___xxxx_x_x_xxx____
            && ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_._x_xx_x_x_xx_xx__x_xxx__;

        /// <summary>
        /// Resolved from shared state on each access rather than cached, so it always reflects the
        /// current to-do list.
        /// </summary>
        protected ___x_x_xxx__xxx___xx_xx_ ToDoList
            => ____xx___x__x__xxxxxxx__.________x_x_xxx_x_x__x_.____xx____x_xx___xxx___x;

        /// <summary>
        /// Derived to-do commands override only OnExecute.
        /// </summary>
        public override bool CanExecute(___________x_xxxxx_xx_x context)
            => IsToDoListAvailable;
    }

    [_xx__xxx______x_____x_xx("Report.AddToDoListToSelection")]
    public class ___xx__x_xxxx_x___x__xx_ : ____x_x____x__x_x_xx_x_x
    {
        /// <summary>
        /// Add and Remove call the same method: true here, false in the Remove command.
        /// </summary>
        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => ToDoList.____xxx____xx___x_xxx_(true);
    }

    [_xx__xxx______x_____x_xx("Report.RemoveToDoListFromSelection")]
    public class _xx_x____xx______xx__x_ : ____x_x____x__x_x_xx_x_x
    {
        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => ToDoList.____xxx____xx___x_xxx_(false);
    }

    [_xx__xxx______x_____x_xx("Report.PrintToDoList")]
    public class _x__x__xxxx__x__xx_x : ____x_x____x__x_x_xx_x_x
    {
        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => ToDoList._xxx__x__xx__x____xxx___();
    }

    [_xx__xxx______x_____x_xx("Report.CollapseAllToDoList")]
    public class _xx_____xx___xx_xx_xxx : ____x_x____x__x_x_xx_x_x
    {
        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => ToDoList._xxx_______xxxx_x_xxx_();
    }

    [_xx__xxx______x_____x_xx("Report.ExpandAllToDoList")]
    public class __x__x_xxx__x_xxx__x_xxx : ____x_x____x__x_x_xx_x_x
    {
        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => ToDoList.__x___xxxx___xxxxx_();
    }

    // ── Selection commands (Selection.* prefix) ──────────────────────────────

    [_xx__xxx______x_____x_xx("Selection.ClearSelection")]
    public class ___x_x___xx_x____x__x_x_ : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// HasPlex is tested first, and the &amp;&amp; short-circuit keeps Plex from being read
        /// when it is absent.
        /// </summary>
        public override bool CanExecute(___________x_xxxxx_xx_x context)
            => ____xx___x__x__xxxxxxx__.HasPlex
            && ____xx___x__x__xxxxxxx__.Plex._x____xxxxxx_xxxx_x_xxx.Count > 0;

        protected override void OnExecute(___________x_xxxxx_xx_x context)
            => ____xx___x__x__xxxxxxx__.Plex._xxxxx___xx_x_xx__x_x_x();
    }

    [_xx__xxx______x_____x_xx("Selection.CreateDocument")]
    public class _xx__x_xxxxx_xx_xxx_x_xx : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// Same condition as ClearSelection, so a document is never built from an empty selection.
        /// </summary>
        public override bool CanExecute(___________x_xxxxx_xx_x context)
            => ____xx___x__x__xxxxxxx__.HasPlex
            && ____xx___x__x__xxxxxxx__.Plex._x____xxxxxx_xxxx_x_xxx.Count > 0;

        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // Builds the document from the brain object, the live selection collection and a value
            // from another shared object.
            var document =
                new __x_____xxx_xx__x__xxx__(____xx___x__x__xxxxxxx__._x__x__x__xx_____xx,
                ____xx___x__x__xxxxxxx__.Plex._x____xxxxxx_xxxx_x_xxx,
                ____xx___x__x__xxxxxxx__._xx_xx_x___x__x_x__xx._x______x_x_xxxx_xx__x());
            // Runs modally over the target window, so execution waits here until the document
            // closes.
            document.RunModal(
                ____xx___x__x__xxxxxxx__.TargetWindow);
        }
    }

    [_xx__xxx______x_____x_xx("Selection.DeleteSelection")]
    public class _xx_xx_xx_____x_xx____xx : ____xx___x__x__xxxxxxx__
    {
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            // ToList copies the ids before the lookup. The lookup runs even when the flag below is
            // false.
            var thoughts = ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx
                ._xxxxx__xxx_xx_xx__xx_xx(____xx___x__x__xxxxxxx__.Plex
                ._x____xxxxxx_xxxx_x_xxx.ToList(), true).Thoughts;
            if (!__x__x_xx_x_x_xx__x__xx) return false;
            // Disabled if any selected thought has the particular id held by the brain object.
            if (thoughts.Any(thought =>
                thought.Id
                == ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x_xx___xx____xxxxx.__x_xx_x____xxxx__x____x))
                return false;
            return true;
        }

        public override bool IsVisible(___________x_xxxxx_xx_x context)
        {
            // && binds tighter than ||, so the test is (Windows and Shift) or (Mac and Alt).
            // Holding that modifier always shows Delete.
            if (!____xx___x__x__xxxxxxx__._x__xxxxx_x____x_x_x_x) return false;
            if (____x__xxxxxxx__xxxx_.IsWindows
                && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Shift)
                || ____x__xxxxxxx__xxxx_.IsMac
                && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Alt))
                return true;
            // Without the modifier, Delete is hidden only when every selected thought is
            // unforgotten and of the kind checked below.
            var thoughts = ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx
                ._xxxxx__xxx_xx_xx__xx_xx(____xx___x__x__xxxxxxx__.Plex
                ._x____xxxxxx_xxxx_x_xxx.ToList(), true).Thoughts;
            // If every thought is forgotten or of another kind, Delete shows. An empty selection
            // also passes here, since 0 == 0.
            if (thoughts.Where(thought =>
                thought.ForgottenDateTime.HasValue
                || thought.Kind !=
                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._xx___x_x_xx).ToList().Count == thoughts.Count)
                return true;
            // Otherwise at least one unforgotten thought of that kind exists. Delete shows unless
            // all of them are of that kind. Example: 3 selected, 2 unforgotten of the kind and 1
            // other. The first test gives 1 ≠ 3, this one gives 2 ≠ 3, so Delete shows and Forget
            // is hidden.
            return thoughts.Where(thought =>
                !thought.ForgottenDateTime.HasValue
                && thought.Kind ==
                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._xx___x_x_xx).ToList().Count != thoughts.Count;
        }

        /// <summary>
        /// Forget overrides this property to true in the same way.
        /// </summary>
        public override bool _x_xxx___x_x_xxxx___x__x => true;

        public override string GetTitle(___________x_xxxxx_xx_x context)
        {
            var count = ____xx___x__x__xxxxxxx__.Plex
                ._x____xxxxxx_xxxx_x_xxx.Count;
            // Only exactly one uses the name form; zero selected falls through to the count form.
            if (count == 1)
            {
                // Resolves the single id through a different lookup from the one ForgetSelection
                // uses, then takes its first result's name.
                var name = ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx.__x____x__xxx__xx_x__x_
                    ._x_x_xxxxx_xxxx_x__xx__(____xx___x__x__xxxxxxx__.Plex
                    ._x____xxxxxx_xxxx_x_xxx.ToList(), true).ElementAt(0).Name;
                return __xx__x___x__x__x_x____x.GetText(ModeText, name);
            }
            // The helper picks the text key from the count, and the count is also passed as the
            // inserted value.
            return __xx__x___x__x__x_x____x.GetText(
                _xx__xxx__x___xx___xx_x(count, null),
                count.ToString());
        }

        public override string GetToolTip(___________x_xxxxx_xx_x context)
        {
            var count = ____xx___x__x__xxxxxxx__.Plex
                ._x____xxxxxx_xxxx_x_xxx.Count;
            // Zero and one both use the single-item tooltip.
            if (count <= 1)
                return __xx__x___x__x__x_x____x.GetText(ModeText, 1, false);
            return __xx__x___x__x__x_x____x.GetText(
                _xx__xxx__x___xx___xx_x(count, null),
                1,
                count.ToString());
        }

        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // The first call must return true before the delete call runs; && short-circuits
            // otherwise. The selection must really be a List<Guid> at runtime, or the cast throws.
            if (____xx___x__x__xxxxxxx__._x__x__x__xx_____xx
                ._xx__x__xxx__xx__xxxxxx_(false)
                && ((WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<
                    WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>)
                ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx
                .______xxx__xxxx____xxx_(
                    (List<Guid>)____xx___x__x__xxxxxxx__.Plex
                    ._x____xxxxxx_xxxx_x_xxx)).IsSuccess())
            {
                // Clears the selection only on success, so after a failure the selection stays as
                // it was.
                ____xx___x__x__xxxxxxx__.Plex._xxxxx___xx_x_xx__x_x_x();
            }
        }
    }

    [_xx__xxx______x_____x_xx("Selection.ForgetSelection")]
    public class _x__x___x_xx______xxxx : ____xx___x__x__xxxxxxx__
    {
        /// <summary>
        /// Same rule as Delete's CanExecute, written as a count equal to zero instead of Any.
        /// </summary>
        public override bool CanExecute(___________x_xxxxx_xx_x context)
        {
            var thoughts = ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx
                ._xxxxx__xxx_xx_xx__xx_xx(____xx___x__x__xxxxxxx__.Plex
                ._x____xxxxxx_xxxx_x_xxx.ToList(), true).Thoughts;
            if (!__x__x_xx_x_x_xx__x__xx) return false;
            return thoughts.Count(thought =>
                thought.Id
                == ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx._xx_x_xx___xx____xxxxx.__x_xx_x____xxxx__x____x)
                == 0;
        }

        public override bool _x_xxx___x_x_xxxx___x__x => true;

        public override bool IsVisible(___________x_xxxxx_xx_x context)
        {
            if (!____xx___x__x__xxxxxxx__._x__xxxxx_x____x_x_x_x) return false;
            // The modifier that forces Delete to show hides Forget.
            if (____x__xxxxxxx__xxxx_.IsWindows
                && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Shift)
                || ____x__xxxxxxx__xxxx_.IsMac
                && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Alt))
                return false;
            var thoughts = ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx
                ._xxxxx__xxx_xx_xx__xx_xx(____xx___x__x__xxxxxxx__.Plex
                ._x____xxxxxx_xxxx_x_xxx.ToList(), true).Thoughts;
            // Forget shows only when every selected thought is unforgotten and of that kind; an
            // empty selection also passes.
            return thoughts.Where(thought =>
                !thought.ForgottenDateTime.HasValue
                && thought.Kind ==
                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__._xx___x_x_xx).ToList().Count == thoughts.Count;
        }

        public override string GetTitle(___________x_xxxxx_xx_x context)
        {
            var count = ____xx___x__x__xxxxxxx__.Plex
                ._x____xxxxxx_xxxx_x_xxx.Count;
            if (count == 1)
            {
                // For a single selection, looks up the first id and uses that thought's name.
                var thoughtName = ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx
                    .FindThought(____xx___x__x__xxxxxxx__.Plex
                    ._x____xxxxxx_xxxx_x_xxx.First()).Thought.Name;
                return __xx__x___x__x__x_x____x.GetText(ModeText, thoughtName);
            }
            return __xx__x___x__x__x_x____x.GetText(
                _xx__xxx__x___xx___xx_x(count, null),
                count.ToString());
        }

        public override string GetToolTip(___________x_xxxxx_xx_x context)
        {
            var count = ____xx___x__x__xxxxxxx__.Plex
                ._x____xxxxxx_xxxx_x_xxx.Count;
            if (count <= 1)
                return __xx__x___x__x__x_x____x.GetText(ModeText, 1, false);
            return __xx__x___x__x__x_x____x.GetText(
                _xx__xxx__x___xx___xx_x(count, null),
                1,
                count.ToString());
        }

        protected override void OnExecute(___________x_xxxxx_xx_x context)
        {
            // Only this handler checks brain for null before calling the same guard method that
            // Delete uses.
            var brain = ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx;
            if (brain != null && ____xx___x__x__xxxxxxx__._x__x__x__xx_____xx
                ._xx__x__xxx__xx__xxxxxx_(false))
            {
                // Applies the brain's operation to the selected ids, with the same List<Guid> cast
                // requirement as Delete.
                brain.__x_x_x___xxx______x_x_(
                    (List<Guid>)____xx___x__x__xxxxxxx__.Plex
                    ._x____xxxxxx_xxxx_x_xxx);
                // If the brain's flag is false afterwards, the selection is reapplied.
                if (!brain.__xx__xxx______x_xx_____)
                {
                    // The copy gives Select a list that is independent of the live selection
                    // collection.
                    var selectedIds = new List<Guid>(____xx___x__x__xxxxxxx__.Plex
                        ._x____xxxxxx_xxxx_x_xxx);
                    ____xx___x__x__xxxxxxx__.Plex.Select(
                        selectedIds, true, true);
                }
            }
        }
    }
}
