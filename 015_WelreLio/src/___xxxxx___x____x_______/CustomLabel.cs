using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
	public class CustomLabel : Label
	{
		public CustomLabel()
		{
			Initialize();
		}

		public CustomLabel(string text)
		{
			Text = text;

			Initialize();
		}

		private void Initialize()
		{
			TextColor = global::Styling.UiColors.Text;
		}
	}
}
