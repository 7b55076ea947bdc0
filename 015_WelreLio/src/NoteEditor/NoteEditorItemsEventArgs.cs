/*
 * Bundles a point, a list of BrainItem objects and an alternate flag as event data, plus a Handled
 * flag that receivers can set.
 */
using System;
using System.Collections.Generic;
using WelreLio.Items;

namespace WelreLio.NoteEditor
{
    public class NoteEditorItemsEventArgs : EventArgs
    {


        public Xwt.Point Location;
        public List<BrainItem> Items;
        public bool Handled;
        public bool IsAlternate;

        public NoteEditorItemsEventArgs(Xwt.Point location, List<BrainItem> items, bool isAlternate)
        {
            Location = location;
            // Stores the caller's list reference, not a copy.
            Items = items;
            IsAlternate = isAlternate;
            Handled = false;
        }
    }
}
