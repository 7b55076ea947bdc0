/*
 * Defines the keyboard navigation commands, and each one checks state on the shared AppCommand
 * base before it acts. The arrow, toggle, enter and escape commands forward to Plex; they can run
 * only while a brain is open and Plex is non-null, and each reports false for WorksInTextFields.
 * Forward and Home navigate the main window directly. The eight pin commands share a static list
 * of pinned ids in PinCommand. CanNavigateToPin refreshes that list, and NavigateToPin reads it,
 * so each pin jump needs its CanExecute check to have run first.
 */
using WelreLio.Model;
using WelreLio.Services;
using WelreLio.Window;
using Xwt;

namespace WelreLio.Desktop.Commands
{
    [Command("Navigate.Down")]
    public class NavigateDownCommand : AppCommand
    {
        /// <summary>
        /// Plex is checked as well as the open brain because Execute dereferences it without a null
        /// test.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.IsBrainOpen && AppCommand.Plex != null;
        }
        
        /// <summary>
        /// Constant false, shared by Down, Enter, Escape, Left, Right, Toggle and Up; Forward, Home
        /// and the pin commands keep whatever the base class returns.
        /// </summary>
        public override bool WorksInTextFields   
        {
            get 
            { 
                return false; 
            }
        }
        
        protected override void Execute(CommandContext context)
        {
            AppCommand.Plex.NavigateDown();
        }
    }
    
    [Command("Navigate.Enter")]
    public class NavigateEnterCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.IsBrainOpen && AppCommand.Plex != null;
        }
        
        public override bool WorksInTextFields   
        {
            get 
            { 
                return false; 
            }
        }
        
        /// <summary>
        /// Enter has two meanings: while the notes have focus it is handed to NotesEnterCommand,
        /// otherwise it activates the Plex selection.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            if (AppCommand.IsNotesFocused)
            {
                CommandManager.Get<NotesEnterCommand>().Run(context);
                // The return keeps a notes Enter from also activating the Plex selection.
                return;
            }
            
            AppCommand.Plex.ActivateSelection();
        }
    }
    
    [Command("Navigate.Escape")]
    public class NavigateEscapeCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.IsBrainOpen && AppCommand.Plex != null;
        }
        
        public override bool WorksInTextFields   
        {
            get 
            { 
                return false; 
            }
        }
        
        protected override void Execute(CommandContext context)
        {
            AppCommand.Plex.Escape();
        }
    }

    [Command("Navigate.Forward")]
    public class NavigateForwardCommand : AppCommand
    {
        /// <summary>
        /// History is null-checked before CanGoForward is called, so a window without history
        /// disables the command instead of throwing.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return 
                AppCommand.IsBrainOpen && 
                AppCommand.MainWindow.History != null &&
                AppCommand.MainWindow.History.CanGoForward();
        }
        
        protected override void Execute(CommandContext context)
        {
            // The history moves first and NavigateTo then reads its new CurrentLocation, so these
            // two steps must stay in this order.
            AppCommand.MainWindow.History.GoForward(-1);
            // Passes false as the second argument, where Home and the pin jumps pass true.
            AppCommand.MainWindow.NavigateTo(AppCommand.MainWindow.History.CurrentLocation, false, null);
        }
    }

    [Command("Navigate.Home")]
    public class NavigateHomeCommand : AppCommand
    {
        /// <summary>
        /// Needs only an open brain; unlike the arrow commands it does not depend on Plex.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.IsBrainOpen;
        }

        protected override void Execute(CommandContext context)
        {
            // Opens welrelio's home thought, passing true for the same flag the pin jumps pass.
            AppCommand.MainWindow.NavigateTo(AppCommand.MainWindow.Brain.Properties.HomeThoughtId, true, null);
        }
    }

    [Command("Navigate.Left")]
    public class NavigateLeftCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.IsBrainOpen && AppCommand.Plex != null;
        }
        
        public override bool WorksInTextFields   
        {
            get 
            { 
                return false; 
            }
        }
        
        protected override void Execute(CommandContext context)
        {
            AppCommand.Plex.NavigateLeft();
        }
    }
    
    /// <summary>
    /// Base for Pin1 to Pin8, which map to indices 0 through 7 of the pinned-id list.
    /// </summary>
    public abstract class PinCommand : AppCommand
    {
        /// <summary>
        /// Static, so every pin command shares it; it holds whichever list the most recent
        /// CanNavigateToPin call loaded and filtered, and stays null until that first call.
        /// </summary>
        private static System.Collections.Generic.List<System.Guid> pinnedIds;

        /// <summary>
        /// Reloads the brain's pinned ids, drops the unavailable ones, and then tests the index
        /// against what is left. With three ids remaining, index 2 passes (3 &gt; 2) but index 3
        /// fails. It also returns false whenever pins are hidden, even if the index exists.
        /// </summary>
        public static bool CanNavigateToPin(int index)
        {
            if (!AppCommand.IsBrainOpen)
            {
                return false;
            }
            
            // The list is refreshed on each check so the count reflects pins removed since the
            // last check.
            pinnedIds = AppCommand.MainWindow.Brain.PinnedThoughtIds;
            // The filtering happens before the count test, so unavailable pins never take up a pin
            // slot.
            AppCommand.MainWindow.RemoveUnavailable(pinnedIds);
            return AppCommand.ArePinsVisible && pinnedIds.Count > index;
        }

        /// <summary>
        /// Has no checks of its own: it indexes the cached list directly, so it depends on
        /// CanNavigateToPin having just passed for the same index.
        /// </summary>
        public static void NavigateToPin(int index)
        {
            // Passes true as the second argument, the same value Home passes.
            AppCommand.MainWindow.NavigateTo(pinnedIds[index], true, null);
        }
    }
    
    [Command("Navigate.Pin1")]
    public class NavigatePin1Command : PinCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return CanNavigateToPin(0);
        }

        protected override void Execute(CommandContext context)
        {
            NavigateToPin(0);
        }
    }

    [Command("Navigate.Pin2")]
    public class NavigatePin2Command : PinCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return CanNavigateToPin(1);
        }

        protected override void Execute(CommandContext context)
        {
            NavigateToPin(1);
        }
    }

    [Command("Navigate.Pin3")]
    public class NavigatePin3Command : PinCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return CanNavigateToPin(2);
        }

        protected override void Execute(CommandContext context)
        {
            NavigateToPin(2);
        }
    }

    [Command("Navigate.Pin4")]
    public class NavigatePin4Command : PinCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return CanNavigateToPin(3);
        }

        protected override void Execute(CommandContext context)
        {
            NavigateToPin(3);
        }
    }

    [Command("Navigate.Pin5")]
    public class NavigatePin5Command : PinCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return CanNavigateToPin(4);
        }

        protected override void Execute(CommandContext context)
        {
            NavigateToPin(4);
        }
    }

    [Command("Navigate.Pin6")]
    public class NavigatePin6Command : PinCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return CanNavigateToPin(5);
        }

        protected override void Execute(CommandContext context)
        {
            NavigateToPin(5);
        }
    }

    [Command("Navigate.Pin7")]
    public class NavigatePin7Command : PinCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return CanNavigateToPin(6);
        }

        protected override void Execute(CommandContext context)
        {
            NavigateToPin(6);
        }
    }

    [Command("Navigate.Pin8")]
    public class NavigatePin8Command : PinCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return CanNavigateToPin(7);
        }

        protected override void Execute(CommandContext context)
        {
            NavigateToPin(7);
        }
    }

    [Command("Navigate.Right")]
    public class NavigateRightCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // Same guard as the other Plex-based commands, because Execute calls Plex without a
            // null check.
            return AppCommand.IsBrainOpen && AppCommand.Plex != null;
        }
        
        public override bool WorksInTextFields   
        {
            get 
            { 
                return false; 
            }
        }
        
        protected override void Execute(CommandContext context)
        {
            AppCommand.Plex.NavigateRight();
        }
    }

    [Command("Navigate.Toggle")]
    public class NavigateToggleCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.IsBrainOpen && AppCommand.Plex != null;
        }
        
        public override bool WorksInTextFields   
        {
            get 
            { 
                return false; 
            }
        }
        
        protected override void Execute(CommandContext context)
        {
            // Toggle takes no argument; Plex acts on whatever it currently holds.
            AppCommand.Plex.Toggle();
        }
    }

    [Command("Navigate.Up")]
    public class NavigateUpCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            return AppCommand.IsBrainOpen && AppCommand.Plex != null;
        }
        
        public override bool WorksInTextFields   
        {
            get 
            { 
                return false; 
            }
        }
        
        protected override void Execute(CommandContext context)
        {
            AppCommand.Plex.NavigateUp();
        }
    }
}
