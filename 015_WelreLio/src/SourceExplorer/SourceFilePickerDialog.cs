/*
 * Shows a picker widget for one attachment source in a 500 by 400 dialog. The source is stored
 * both in a public static field, which the widget loads from, and in a private field, which
 * Dispose compares against. The widget gets a callback that disposes the dialog, and its selection
 * is copied into the public Selection field once the source has loaded.
 */
using WelreLio.UI.Dialogs;
using Xwt.Drawing;
using WelreLio.App_.Windows;
using WelreLio.Tasks.BackRun;
using WelreLio.Plugin.Source.Source_Explorer.AttachmentsPicker;
using WelreLio.SourceExplorer.Source_Explorer;
using WelreLio.Attachments;

namespace WelreLio.SourceExplorer;

public class SourceFilePickerDialog : BrainDialog
{
    public static WelreLio.Attachments.AttachmentSources.IAttachmentSource CurrentSource;

    private WelreLio.Attachments.AttachmentSources.IAttachmentSource ownSource;

    private WelreLio.Data.BrainDocument document;

    private SourceFilePickerWidget pickerWidget;

    private BrainWindow owner;

    public WelreLio.SourceExplorer.SourceFilePicker.PickedSources Selection;

    public SourceFilePickerDialog(WelreLio.Attachments.AttachmentSources.IAttachmentSource source, WelreLio.Data.BrainDocument document, BrainWindow owner, bool allowMultiple)
    : base(owner)
    {
        // This must be set before BuildUI runs, because BuildUI loads the widget from the static
        // field rather than from the parameter.
        CurrentSource = source;
        ownSource = source;
        this.document = document;
        this.owner = owner;
        BuildUI(allowMultiple);
    }

    private void BuildUI(bool allowMultiple)
    {
        base.Height = 400;
        base.Width = 500;
        Xwt.HBox a = new Xwt.HBox
        {
            Margin = 10
        };
        // The widget can close the dialog by calling this delegate.
        pickerWidget = new SourceFilePickerWidget(document, owner, delegate
        {
            Dispose();
        });
        // This is a static call, so it runs before this widget loads its source.
        SourceFilePickerWidget.ResetSelection();
        pickerWidget.LoadSource(CurrentSource, allowMultiple);
        // This is read after LoadSource, so it holds whatever selection the widget has at that
        // point.
        Selection = pickerWidget.Selection;
        a.PackStart(pickerWidget, expand: true, fill: true);
        Content = a;
    }

    protected override void Dispose(bool disposing)
    {
        // Clears the shared static source so it does not outlive the dialog, but only while it
        // still holds this dialog's source.
        if (object.ReferenceEquals(CurrentSource, ownSource))
            CurrentSource = null;
        base.Dispose(disposing);
    }
}
