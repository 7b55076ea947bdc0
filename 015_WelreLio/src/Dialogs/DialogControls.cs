// Gap: the entry and label of the dialogs' forms (new DialogTextEntry(), new DialogLabel(text) in 33 files of
// 015), declared nowhere: Xwt's TextEntry and Label under the names the dialogs use.
namespace WelreLio
{
    public class DialogTextEntry : Xwt.TextEntry
    {
    }

    public class DialogLabel : Xwt.Label
    {
        public DialogLabel()
        {
        }

        public DialogLabel(string text) : base(text)
        {
        }
    }
}
