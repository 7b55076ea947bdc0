/*
 * Event data for a download item, carrying two identifiers, a kind, a count, a window, an index
 * and a layout set. Every property is get-only, so its value is fixed once the constructor has
 * run.
 */
using System;
using WelreLio.Layout;

namespace WelreLio.Client.Downloads
{
    public class DownloadItemEventArgs : EventArgs
    {
        public Guid BrainId
        {
            get;
        }

        public Guid ItemId
        {
            get;
        }

        public DownloadKind Kind
        {
            get;
        }

        public int Count
        {
            get;
        }

        public XWindow Window
        {
            get;
        }

        public int Index
        {
            get;
        }

        public KnowledgeLayoutXamlWindow.Set LayoutSet
        {
            get;
        }

        /// <summary>
        /// Arguments are stored as given, with no checks, so a null window or layout set, or a
        /// negative count or index, passes through to the handlers unchanged.
        /// </summary>
        public DownloadItemEventArgs(Guid brainId, Guid itemId, DownloadKind kind, int count, XWindow window, int index, KnowledgeLayoutXamlWindow.Set layoutSet)
        {
            BrainId = brainId;
            ItemId = itemId;
            Kind = kind;
            Count = count;
            Window = window;
            Index = index;
            LayoutSet = layoutSet;
        }
    }
}
