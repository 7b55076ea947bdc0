/*
 * Holds the state of one thought-graph element, such as identity, styling, sync state and
 * selection, plus event data describing an action on an element at an index. Kind, role, direction
 * and access type are set only by the constructor; the other members stay mutable.
 */
using System;
using System.Collections.Generic;
using Xwt.Drawing;

namespace WelreLio.ThoughtGraphs
{
    public class GraphElement
    {
        public string SourceId;
        public string Key;
        public ElementKind Kind { get; private set; }
        public ElementRole Role { get; private set; }
        public bool IsSelected;
        public System.DateTime ModificationDateTime;
        public WelreLio.Data.Model.AccessType AccessType { get; private set; }
        public ElementDirection Direction { get; private set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Only Thought and Tag elements keep an expanded state: for any other kind the getter
        /// always reports false and the setter throws InvalidOperationException instead of storing
        /// the value.
        /// </summary>
        public bool IsExpanded { get { return (Kind == ElementKind.Thought || Kind == ElementKind.Tag) && isExpanded; } set { if (Kind == ElementKind.Thought || Kind == ElementKind.Tag) { isExpanded = value; } else { throw new System.InvalidOperationException(Decode("", "jpÇ=?ãý")); } } }
        public bool IsPinned { get; set; }
        private bool isExpanded;
        public Sync.SyncState SyncState { get; set; }
        public WelreLio.Data.Model.ThoughtStyle Style { get; set; }
        public int Thickness { get; set; }
        public System.Guid Id { get; set; }
        public System.Guid ParentId { get; set; }
        public System.Guid TypeId { get; set; }
        public Color? ForegroundColor { get; set; }
        public Color? LinkColor { get; set; }
        public Color? BackgroundColor { get; set; }
        public Color? LabelColor { get; set; }
        public int? FontSize { get; set; }
        public List<WelreLio.Data.Model.Attachment> Attachments { get; set; }
        public Guid BrainId { get; set; }
        /// <summary>
        /// A new element starts with an empty label, no colour overrides, unpinned and with
        /// thickness 1.
        /// </summary>
        public GraphElement(ElementKind kind, ElementRole role, ElementDirection direction = ElementDirection.None, WelreLio.Data.Model.AccessType accessType = WelreLio.Data.Model.AccessType.Normal) { Label = ""; ForegroundColor = null; BackgroundColor = null; Kind = kind; Role = role; Direction = direction; AccessType = accessType; IsPinned = false; Thickness = 1; LinkColor = null; }
        /// <summary>
        /// XORs each character with (keySum + i * 7) % 255, where keySum is the sum of the key's
        /// first four characters wrapped to a char, so the key needs at least four characters.
        /// </summary>
        private static string Decode(string text, string key) { char keySum = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((keySum + i * 7) % 255)); } return new string(chars); }
    }
    public class ElementEventArgs : System.EventArgs
    {
        public ElementAction Action { get; private set; }
        public int Index { get; set; }
        public bool IsUserInitiated { get; private set; }
        /// <summary>
        /// Action and IsUserInitiated are fixed here, while Index stays settable afterwards.
        /// </summary>
        public ElementEventArgs(ElementAction action, int index, bool isUserInitiated)
        {
            Action = action;
            Index = index;
            IsUserInitiated = isUserInitiated;
        }
    }
}
