using System;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Model;

namespace Ixlerio.Notes
{
    /// <summary>
    /// Represents the notes area
    /// </summary>
    public interface IIxlerioNotesEditor
    {
        Guid ThoughtId { get; }
        /// <summary>
        /// Gets the organizer for the children of this object.
        /// </summary>
        /// <value>The organizer.</value>
        IIxlerioOrganizer Organizer { get; }
        /// <summary>
        /// Gets a value indicating whether this editor has focus.
        /// </summary>
        /// <value><c>true</c> if this instance has focus; otherwise, <c>false</c>.</value>
        bool HasFocus { get; }
        /// <summary>
        /// True if the cursor is at an edge of this textbox, and further key commands should be
        /// directed at the IxlerioListView
        /// </summary>
        /// <value><c>true</c> if [cursor at edge]; otherwise, <c>false</c>.</value>
        bool CursorAtEdge { get; }

        /// <summary>
        /// Gets a value indicating whether [text selected].  True if text is selected or the editor has focus
        /// and is empty.
        /// </summary>
        /// <value><c>true</c> if [text selected]; otherwise, <c>false</c>.</value>
        bool TextSelected { get; }

        /// <summary>
        /// Gets a value indicating whether [text edited].
        /// </summary>
        /// <value><c>true</c> if [text edited]; otherwise, <c>false</c>.</value>
        bool TextEdited { get; }

        /// <summary>
        /// Gets a value indicating whether [up pressed].
        /// </summary>
        /// <value><c>true</c> if [up pressed]; otherwise, <c>false</c>.</value>
        bool UpPressed { get; }

        /// <summary>
        /// Gets a value indicating whether [down pressed].
        /// </summary>
        /// <value><c>true</c> if [down pressed]; otherwise, <c>false</c>.</value>
        bool DownPressed { get; }

        bool CanDeleteThought { get; }

        /// <summary>
        /// Returns true if the cursor is on an agreeable line; for example, not within whitespace.
        /// Useful for keeping from switching away from a note that has whitespace below.
        /// </summary>
        /// <value><c>true</c> if [cursor in safespace]; otherwise, <c>false</c>.</value>
        bool CursorInSafespace { get; }

        /// <summary>
        /// Gets a value indicating whether the current thought is linked (Has child thoughts).
        /// </summary>
        /// <value><c>true</c> if this instance is linked; otherwise, <c>false</c>.</value>
        bool IsLinked { get; }

        /// <summary>
        /// Gets a value indicating whether the current thought contains properties.
        /// </summary>
        /// <value><c>true</c> if [contains properties]; otherwise, <c>false</c>.</value>
        bool ContainsProperties { get; }

        /// <summary>
        /// Gets a value indicating whether the current thought contains attachments.
        /// </summary>
        /// <value><c>true</c> if [contains attachments]; otherwise, <c>false</c>.</value>
        bool ContainsAttachments { get; }

        UndeleteOption UndeleteOption { get; }

        /// <summary>
        /// Gets the drag target version.
        /// </summary>
        /// <value>The drag target version.</value>
        int DragTargetVersion { get; }

        /// <summary>
        /// Gets the drop selection.
        /// </summary>
        /// <value>The drop selection.</value>
        DropSelection DropSelection { get; }

        /// <summary>
        /// Populates the thought under the cursor, optionally at the target location.
        /// </summary>
        /// <param name="targetLocation">The target location.</param>
        string PopulateThoughtUnderCursor(long targetLocation);

        /// <summary>
        /// Gets a value indicating whether [drag and drop marker veritical aligned].
        /// </summary>
        /// <value>
        /// <c>true</c> if [drag and drop marker veritical aligned]; otherwise, <c>false</c>.
        /// </value>
        bool DragDropMarkerVerticalAligned { get; }

        /// <summary>
        /// Get the thought at the mouse location
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <returns></returns>
        string GetThoughtAt(ScreenPoint pos);
    }
}
