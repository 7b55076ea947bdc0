using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Desktop.UI.Commands;
using WelreLio.Logic;
using WelreLio.Logic.NeuronSets;
using WelreLio.ObjectModel;
using WelreLio.UICommon;

namespace WelreLio.Desktop.Addins.FastOnTable
{
    // Provider for actions in the cursor-in-table context
    [ActionContext("CursorInTable")]
    public class OnTableCursorInTableActionProvider : ActionProvider
    {
        public override bool CacheGetterResult => true;

        public override bool GetIsActionAvailable(ActionProviderData data)
        {
            if (data?.Thought?.Brain?.Navigator?.CurrentNeuronSet == null)
                return false;

            var currentIndex = data.Thought.Brain.Navigator.CurrentNeuronSet.Cursor.PositionOffset;
            bool hasCurrent = data.Thought.Brain.Navigator.NeuronSetRange.IsOffsetValid(currentIndex);
            bool hasBefore = !hasCurrent && data.Thought.Brain.Navigator.NeuronSetRange.IsOffsetValid(currentIndex + 1);
            bool hasAfter = !hasCurrent && data.Thought.Brain.Navigator.NeuronSetRange.IsOffsetValid(currentIndex - 1);

            return hasCurrent || hasBefore || hasAfter;
        }
    }

    // Provider for actions in the thought-focused context
    [ActionContext("ThoughtFocused")]
    public class OnTableThoughtFocusedActionProvider : ActionProvider
    {
        public override bool CacheGetterResult => true;

        public override bool GetIsActionAvailable(ActionProviderData data)
        {
            return data != null && data.Thought != null && data.Thought.Workspace.Platform.FocusedView != null;
        }
    }

    /// <summary>
    /// Represents a neuron in the hierarchical structure for mindmap display
    /// </summary>
    public class OnTableNeuron
    {
        public OnTableNeuronKind Kind { get; set; }
        public OnTableModel.OnTableMapView AssociatedView { get; set; }
        public ActionProvider Provider { get; set; }
        public List<OnTableNeuron> Children { get; set; }

        /// <summary>
        /// Gets the display text (truncated to 40 characters)
        /// </summary>
        public string GetDisplayText(OnTableTreeItem treeItem)
        {
            string fullText = string.Empty;

            // For regular thoughts, get the text from the map view
            if (Kind == OnTableNeuronKind.Thought)
            {
                fullText = AssociatedView.GetItemText(treeItem);
            }
            // For the root item, use the localized label
            else if (Kind == OnTableNeuronKind.Root)
            {
                fullText = WelreLio.UICommon.Localization.GetString(DecodeString("ÜýñÓ\u0083", "n\u0016ÊBýá") + LabelKey, 0, false);
            }
            else
            {
                fullText = "";
            }

            // Truncate text to 40 characters if needed
            if (fullText.Length > 40)
            {
                if (Url.Contains(DecodeString("Æ", "2fgä^(Òì")))
                {
                    return fullText.Substring(0, 40).Trim() + DecodeString("?61\u0004", "_²\u000Bó4");
                }
                else
                {
                    return fullText.Substring(0, 40).Trim() + "…";
                }
            }
            return fullText;
        }

        /// <summary>
        /// Gets the details text for optional line 2
        /// </summary>
        public string DetailsText
        {
            get
            {
                if (AssociatedView == null || AssociatedView.Items == null)
                    return "";

                var textItem = AssociatedView.Items.OfType<OnTableTextViewModel>().FirstOrDefault();
                if (textItem == null)
                    return "";

                return OnTableTextFormatter.GetText(textItem);
            }
        }

        public string Url { get; set; }

        public string LabelKey { get; set; }

        public string ModificationDate { get; set; }

        public string ModificationPath { get; set; }

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Event argument class for double-click events.
    /// </summary>
    public class OnTableDoubleClickEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the selected OnTable neuron that was double-clicked.
        /// </summary>
        public WelreLio.UICommon.OnTableEntry SelectedNeuron { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OnTableDoubleClickEventArgs"/> class.
        /// </summary>
        /// <param name="selectedNeuron">The OnTable neuron that was double-clicked.</param>
        public OnTableDoubleClickEventArgs(WelreLio.UICommon.OnTableEntry selectedNeuron)
        {
            SelectedNeuron = selectedNeuron;
        }
    }
}
