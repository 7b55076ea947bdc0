/*
 * Applies a copied color pair to thoughts in the open brain. The colors come from the clipboard's
 * custom color format: the first entry of the first palette, with its primary and secondary
 * colors. The targets are the selected thoughts, or the active thought alone when nothing is
 * selected. A single model call sets all the colors, and then a thought-changed event is
 * published.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Core;
using WelreLio.Model;

namespace WelreLio.BrainTool.Operations.Edit
{
    [MenuName("Edit.PasteThoughtColors")]
    public class PasteThoughtColorsOperation : ColorOperationBase
    {
        #region implemented abstract members of OperationBase

        /// <summary>
        /// All three conditions must hold: an active window, an active thought, and color data on
        /// the clipboard.
        /// </summary>
        public override bool IsAvailable(IOperationArguments args)
        {
            return IsWindowActive && 


                   HasActiveThought && ClipboardHasColors();
        }

        /// <summary>
        /// Can we execute this op.
        /// </summary>
        /// <param name="args">Op arguments.</param>
        /// <returns><c>true</c> if op can be executed; otherwise, <c>false</c>.</returns>
        public override bool CanExecute(IOperationArguments args)
        {
            // Execution is allowed whenever the operation is available; no separate write check is
            // made here.
            return IsAvailable(args);
        }

        public override string GetMenuText(IOperationArguments args)
        {
            return TheResourceHelper.GetString(Decode("ÞËÆßØ®£à", "ÞyXìc¹ôæýí") + MenuKeySuffix, 0, false);
        }

        public override string GetToolTip(IOperationArguments args)
        {
			return TheResourceHelper.GetString(Decode("\u0082§¢»¼\u008A\u008FÜ¼ea{8MEXF\\\u0014/! ;\u000B\u001E2\u0017\u0013éÿç", "\u009B5õúÌ\u0013"), 1, false);
        }

        /// <summary>
        /// Execute the specified operation.
        /// </summary>
        /// <param name="args">Op arguments</param>
        protected override void Execute(IOperationArguments args)
        {
            #region get pasted color

            IModelObject model = BrainContext.Current.Model;
            // The clipboard bytes are deserialized, and only the first entry of the first palette
            // is used; any other entries are ignored.
            ColorClipboard.ColorEntry selectedColor = ColorClipboard.Serializer.Instance.Deserialize((byte[])ClipboardHelper.GetData(DesktopServices.ColorClipboardType)).Palettes[0].FirstOrDefault();

            #endregion

            #region get thoughts

            // The selected ids are copied into a new list, so the model call gets a list
            // independent of the selection.
            var thoughtIds = new List<Guid>();
            if (Selection.SelectedThoughtIds != null &&
                Selection.SelectedThoughtIds.Count > 0)
            {
                foreach (Guid thoughtId in Selection.SelectedThoughtIds)
                {
                    thoughtIds.Add(thoughtId);
                }
            }
            else
            {
                // The active thought is the fallback only when the selection is null or empty.
                thoughtIds.Add(ActiveThought.Id);
            }

            #endregion

            #region assemble op

            // One call sets the same two colors on every id in the list.
            model.SetThoughtColors(model.BrainId, thoughtIds, selectedColor.PrimaryColor, selectedColor.SecondaryColor);

            // The published event names the focus thought, not each recolored thought.
            OperationEvent operation = OperationEvent.CreateChange(TheResourceHelper.GetString(Decode("", "F¨Ò\u000CyAÊîp6\u000E"), 0, false), Model.BrainId, Model.Focus.ThoughtId,
                                                     OperationEvent.EventKind.ThoughtChanged, EventFlags.None);
            DesktopServices.Events.Publish(operation);
            #endregion
        }

        #endregion

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, and seed sums the first four key
        /// characters. With seed 10, index 1 uses 17.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
