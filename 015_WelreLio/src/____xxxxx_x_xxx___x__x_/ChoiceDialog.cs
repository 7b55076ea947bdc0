/*
 * Builds a dialog's buttons from a list of labels and records which label was picked. Each button
 * click, and the action stored in ______x__x____xxx__x__x, goes through SelectAndClose, which
 * writes the label to _xxx_x_xx_x__xx_xxxxxx_x and then closes.
 */
using WelreLio.___x___x___xxxx_x_xxxx.___xxx___x___xx__xxxxx__;
using WelreLio;
using WelreLio._WelreLio._____x_____x_____x___x_____._ExternalResources.___xxxxx__;
using WelreLio._WelreLio._____x_____x_____x___x_____._Utilities._x_x_xxxx_x__xxx____x_x_;
using WelreLio____Printing____;

#nullable enable
namespace WelreLio.____xxxxx_x_xxx___x__x_ {

	public class ChoiceDialog: _x_x_xxxx_x__xxx____x_x_ {

		public ChoiceDialog ()
		{
		}

		public void AddButtons (string primaryLabel, params string[] otherLabels)
		{
			__xxxxx__x_x__x_x_____x = new ___xxx___x___xx__xxxxx__(primaryLabel);

			// Because && binds tighter than ||, this is the first value, or the second value when
			// the OS major version is 14 or higher.
			if (__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______ ||
				__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ && System.Environment.OSVersion.Version.Major>=14) {
				__xxxxx__x_x__x_x_____x.IsDefault = true;
			}

			______x__x____xxx__x__x = new System.Action(() => {SelectAndClose(__xxxxx__x_x__x_x_____x.Label);});

			__xxxxx__x_x__x_x_____x.Clicked += (sender, e) => {
				SelectAndClose(__xxxxx__x_x__x_x_____x.Label);
			};

			var buttons = new Xwt.Button[otherLabels.Length];

			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i] = new ___xxx___x___xx__xxxxx__(otherLabels[i]);
				// Copying the label into a local gives each handler its own value; capturing i
				// would read the index after the loop ends.
				var label = buttons[i].Label;
				buttons[i].Clicked += (sender, e) => {
					SelectAndClose(label);
				};
                _xx__xx__x_x___x___x_x__.Add(buttons[i]);
			}
		}


		public virtual bool CanClose => true;

		/// <summary>
		/// If an override of CanClose returns false, nothing is recorded and the dialog stays open.
		/// </summary>
		void SelectAndClose (string label)
		{
			if (!CanClose) {
				return;
			}
			_xxx_x_xx_x__xx_xxxxxx_x = label;
            Close();
		}
    }
}
