/*
 * Holds a most-recent-first list of thought ids, capped at 100 entries, with the 25 oldest dropped
 * on overflow. Pushing moves an id to the front and removes its earlier occurrences along with any
 * adjacent repeats left behind. As a result the list holds no neighbouring duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio.Core.Model;

namespace WelreLio.Client
{
    public class PastThoughtsList
    {
        private const int MAX_CAPACITY = 100;
        private const int REMOVE_FACTOR = 25;

        private List<Guid> list;

        public PastThoughtsList()
        {
            this.list = new List<Guid>();
        }

        public Guid? Pop()
        {
            if ( list.Count > 0 )
            {
                Guid id = list[0];
                list.RemoveAt( 0 );
                return id;
            }
            return null;
        }

        /// <summary>
        /// Returns the id right after the first occurrence of after.Id, or null when that id is
        /// absent or last in the list.
        /// </summary>
        public Guid? GetFirstAfter( Thought after )
        {
            bool found = false;
            foreach ( Guid id in list )
            {
                if ( found )
                    return id;
                found = id.Equals( after.Id );
            }
            return null;
        }

        public Guid? Peek()
        {
            return ( list.Count > 0 ) ? list[0] : null;
        }

        public void Push( Guid id )
        {
            // Pushing the id that is already at the front changes nothing.
            if ( id == Peek() )
                return;

            RemoveAll( id );

            list.Insert( 0, id );
            if ( list.Count > MAX_CAPACITY )
            {
                list.RemoveRange( list.Count - REMOVE_FACTOR, REMOVE_FACTOR );
            }
        }

        /// <summary>
        /// This also drops any entry equal to the one before it. Example: removing A from [A, B, B,
        /// C, A] leaves [B, C].
        /// </summary>
        public void RemoveAll( Guid id )
        {
            Guid previous = Guid.Empty;
            for ( int i = 0; i < list.Count; i++ )
            {
                if ( list[i].Equals( id ) )
                {
                    list.RemoveAt( i );
                    i--;
                }
                else
                {
                    // We Want To Get Rid Of Repeated Thoughts...
                    if ( list[i].Equals( previous ) )
                    {
                        list.RemoveAt( i );
                        i--;
                    }
                    else
                        previous = list[i];
                }
            }
        }

        public List<Guid> AsList()
        {
            // Returns a copy, so callers cannot change the stored order.
            return new List<Guid>( this.list );
        }

        public int Count
        {
            get
            {
                return list.Count;
            }
        }

        public Guid? ThoughtIdAtIndex( int index )
        {
            // An index past the end gives null instead of throwing.
            if ( index >= list.Count )
                return null;

            return list[index];
        }
    }
}
