// Gap: the confirmation dialogs (Desktop/ConfirmBackupDialog.cs, ValviDex/DocumentTemplateDialog.cs) colour their warning
// heading with DialogColors.Warning, declared nowhere; it is the desktop's warning colour (WarningColor of Desktop/Colors.cs).
namespace WelreLio
{
	public static class DialogColors
	{
		public static global::Xwt.Drawing.Color Warning => global::Xwt.Drawing.Colors.Red;
	}
}
