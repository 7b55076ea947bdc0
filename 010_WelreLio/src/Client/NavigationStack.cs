/*
 * Keeps back-and-forward navigation history for the thoughts of one brain as a list with the
 * newest entry at index 0. PlaceInHistory counts how many steps back from that front the user
 * currently is. Pushing a new thought drops any entries ahead of the current place, so going back
 * and then somewhere else discards the forward branch. CanGoBack and CanGoForward prune
 * neighbouring entries the BrainContext can no longer show, while MovePlaceInHistory does no such
 * check.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
    public class NavigationStack
    {
        private const int MAX_CAPACITY = 100;
        /// <summary>
        /// When a push makes the list exceed 100 entries, the 25 oldest are cut, so 101 entries
        /// become 76.
        /// </summary>
        private const int REMOVE_FACTOR = 25;

        private List<Guid> stack;
        private BrainContext context;

        private int PlaceInHistory { get; set; }

        public NavigationStack( BrainContext context )
        {
            this.context = context;
            this.stack = new List<Guid>();
            this.PlaceInHistory = 0;
        }

        public Guid? Peek()
        {
            return ( stack.Count > 0 ) ? stack[0] : (Guid?)null;
        }

        public void Push( Guid thoughtId )
        {
            // ThoughtId Equality Is Semantic
            if ( thoughtId == Peek() )
            {
                // Pushing the thought already at the front adds nothing; the place simply jumps to
                // that front entry.
                PlaceInHistory = 0;
                return;
            }

            // Example: with [C, B, A] and the place at 1 (on B), pushing D removes C and gives [D,
            // B, A], with the place back at 0.
            RemoveFutureThoughts();

            stack.Insert( 0, thoughtId );
            if ( stack.Count > MAX_CAPACITY )
            {
                stack.RemoveRange( stack.Count - REMOVE_FACTOR, REMOVE_FACTOR );
            }
        }

        private void RemoveFutureThoughts()
        {
            if ( PlaceInHistory == 0 )
                return;
            for ( int i = 0; i < PlaceInHistory; i++ )
                stack.RemoveAt( 0 );
            PlaceInHistory = 0;
        }

        public bool CanGoBack()
        {
            // Entries behind the current place are removed one by one while they fail to load, are
            // forgotten while forgotten thoughts are excluded, or are private while private ones
            // are hidden. The loop stops when a showable entry is next or none remain.
            while ( Count > PlaceInHistory + 1 )
            {
                Guid id = stack[PlaceInHistory + 1];
                var response = context.GetThought( id );
                if ( response.HasErrors() == false )
                {
                    if ( context.IncludeForgottenThoughts || response.Thought.ForgottenDateTime == null )
                    {
                        if ( context.ShouldHidePrivateThoughts == false || response.Thought.ACType != AccessControlType.Private )
                        {
                            // The Thought Was Found...
                            break;
                        }
                    }
                }
                // The Thought Wasn't Found... Remove It From Stack...
                stack.RemoveAt( PlaceInHistory + 1 );
            }

            return Count > PlaceInHistory + 1;
        }

        public bool CanGoForward()
        {
            while ( PlaceInHistory > 0 )
            {
                Guid id = stack[PlaceInHistory - 1];
                var response = context.GetThought( id );
                if ( response.HasErrors() == false )
                {
                    if ( context.IncludeForgottenThoughts || response.Thought.ForgottenDateTime == null )
                    {
                        if ( context.ShouldHidePrivateThoughts == false || response.Thought.ACType != AccessControlType.Private )
                        {
                            // The Thought Was Found...
                            break;
                        }
                    }
                }
                // The Thought Wasn't Found... Remove It From Stack...
                stack.RemoveAt( PlaceInHistory - 1 );
                // Removing the entry just ahead shifts the current entry down one index, so the
                // place moves down with it.
                PlaceInHistory -= 1;
            }

            return Count > 1 && PlaceInHistory > 0;
        }

        // positive Number To Go Back In History, Negative Number To Go Forward In History
        public void MovePlaceInHistory( int delta )
        {
            // The result is clamped to the range 0 through Count - 1. For example, moving 5 back
            // from place 1 in a 4-entry stack lands on place 3.
            this.PlaceInHistory += delta;

            if ( this.PlaceInHistory < 0 )
            {
                this.PlaceInHistory = 0;
                return;
            }

            if ( this.PlaceInHistory >= stack.Count )
                this.PlaceInHistory = stack.Count - 1;
        }

        public Guid ThoughtIdAtPlaceInHistory
        {
            get
            {
                // This throws on an empty stack, because there is no entry at index 0.
                return stack[PlaceInHistory];
            }
        }

        public int Count
        {
            get
            {
                return stack.Count;
            }
        }

        public List<Guid> AsList()
        {
            // Returns the live list, so any change a caller makes alters this history.
            return stack;
        }
    }
}
