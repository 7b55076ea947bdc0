/*
 * Base class for commands that choose how a brain's children are arranged. Each subclass supplies
 * one arrange order. Executing stores that order's name as the brain's child-arrange setting and
 * then asks the brain's view to rearrange. The command is enabled only while a brain is open and
 * editable, and it shows as checked when the brain's stored order equals the subclass's order.
 */
using WelreLio.Desktop.Framework;

namespace WelreLio.Desktop.Commands
{
	public abstract class ArrangeCommand : DesktopCommand
	{
		protected abstract WelreLio.Common.BrainSettings.ArrangeOrder Order { get; }

		public override string CommandKey
		{
			get
			{
				return base.CommandKey + Unscramble("KyyzLBT", "");
			}
		}

		public override bool CanExecute(CommandContext context)
		{
			return DesktopCommand.IsBrainOpen && DesktopCommand.IsBrainEditable;
		}

		public override bool IsChecked(CommandContext context)
		{
			return ((WelreLio.Model.LocalBrain)DesktopCommand.CurrentBrain).Settings.ArrangeOrder == Order;
		}

		/// <summary>
		/// The setting is written before Rearrange is called, and Rearrange takes no order
		/// argument.
		/// </summary>
		protected override void OnExecute(CommandContext context)
		{
			((WelreLio.Model.LocalBrain)DesktopCommand.CurrentBrain).SetSetting(WelreLio.Common.BrainSettings.BrainSettingKey.ChildArrangeOrder, Order.ToString());
			((WelreLio.Model.LocalBrain)DesktopCommand.CurrentBrain).View.Rearrange();
		}

		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			int num = 0;
			while (num < array.Length)
			{
				// Each character is XORed with a mask: the truncated sum of the first four key
				// characters, plus seven times the character's index, taken modulo 255. The mask
				// therefore changes at every position.
				array[num] = (char)((int)array[num] ^ ((int)c + num * 7) % 255);
				num++;
			}
			return new string(array);
		}
	}
}
