/*
 * Declares access to stored layouts keyed by Guid, with separate data, version and order values.
 * It also defines a three-way layout mode whose default 0 is Default.
 */
using System;

namespace WelreLio.Core.Model.Layout
{
    public interface ILayout
    {
        string GetLayoutData(Guid layoutId);
        void SetLayoutData(LayoutInfo layout, string data);
        int GetLayoutVersion(Guid layoutId);
        void SetLayoutVersion(Guid layoutId, int version);
        void SetLayoutOrder(Guid layoutId, int order);
    }

    public enum LayoutMode
    {
        Default = 0,
        Horizontal = 1,
        Vertical = 2,
    }
}
