using System;

using Xwt;

using WelreLio.Core.DataClasses;

namespace WelreLio.Desktop.Sharing
{
    public partial class VisibilityEditWindow : DialogWindow
    {
        private readonly DataField<Guid> _accessorIdField = new DataField<Guid>();
        private readonly DataField<string> _accessorNameField = new DataField<string>();
        private readonly DataField<string> _accessorEmailField = new DataField<string>();
        private readonly DataField<BrainAccessType> _accessTypeField = new DataField<BrainAccessType>();
        private readonly DataField<string> _accessTypeTextField = new DataField<string>();
        private readonly DataField<Guid> _userIdField = new DataField<Guid>();
        private readonly DataField<string> _userNameField = new DataField<string>();
        private readonly DataField<OrganizationUserType> _userTypeField = new DataField<OrganizationUserType>();
        private readonly DataField<Guid> _groupIdField = new DataField<Guid>();
        private readonly DataField<string> _groupNameField = new DataField<string>();

        private readonly Canvas _canvas;
        private readonly VBox _overlay;
        private readonly VBox _mainBox;
        private readonly VBox _accessListBox;
        private readonly VBox _labelColumn;
        private readonly HBox _visibilityRow;
        private readonly HBox _descriptionRow;
        private readonly HBox _accessRow;
        private readonly HBox _userComboRow;
        private readonly HBox _urlRow;
        private readonly TextEntry _urlEntry;
        private readonly Button _copyUrlButton;
        private readonly CheckBox _privateCheckBox;
        private readonly CheckBox _accessListOnlyCheckBox;
        private readonly Label _descriptionLabel;
        private readonly ComboBox _userComboBox;
        private readonly ComboBox _groupComboBox;
        private readonly ListView _accessListView;
        private readonly HBox _addEmailRow;
        private readonly TextEntry _emailEntry;
        private readonly Button _addEmailButton;
        private readonly ListStore _userStore;
        private readonly ListStore _groupStore;
        private readonly ListStore _accessStore;

        protected override void Dispose(bool disposing)
        {
            _overlay.Dispose();

            base.Dispose(disposing);
        }

        private void ShowOverlay()
        {
            CanvasLayout.AddOnTop(_canvas, _overlay);
            CanvasLayout.SetChildBounds(_canvas, _overlay, _canvas.Bounds);
        }

        private void HideOverlay()
        {
            if (_isClosed)
            {
                return;
            }

            if (_canvas.Children.Contains(_overlay))
            {
                _canvas.RemoveChild(_overlay);
            }
        }
    }
}
