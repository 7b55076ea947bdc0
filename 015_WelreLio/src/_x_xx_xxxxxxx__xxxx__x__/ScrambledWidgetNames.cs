// Join: this folder's widgets under the scrambled names its files call them by (as the readable
// twins of the files that use them name them); the classes are this folder's AppCheckBox.cs and, for AppLabel.cs (a copy), Widgets/StyledLabel.cs.
global using ____xx_x______x_xx__x_ = WelreLio.Widgets.StyledLabel;
global using _xx__xx_xxx__xxxx_____xx = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox;
// The button its dialogs build from nothing, a label or an image (14 files; the readable twins pair it with DialogButton, declared
// nowhere, and AppButton): this folder's AppButton.cs (same constructors).
global using _xxx____xx___x_xxx_x_x = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppButton;
// Its radio button __x_xx_x___x_x_x__xx_xx (3 files; assigned to RadioButton fields): _xxxx___x____xxxx_xxx__x.cs,
// set against its readable twin Dialogs/ScheduleEditorDialog.cs, pairs it with ThemedRadioButton (5 places); this folder's
// AppRadioButton.cs (same constructors: none, or the label).
// Its text entry _______xx___xxx_xxx_x_ (8 files; assigned to TextEntry fields): the same twins pair it with
// ThemedTextEntry, AttachmentEditorView.cs against AttachmentViews/WebAttachmentView.cs with AddressEntry; the folder
// holds no entry of its own, so it names the entry ThemedTextEntry names (StyledTextEntry, parameterless).
global using _______xx___xxx_xxx_x_ = WelreLio._xxxxx_xx____x___x_____.StyledTextEntry;
// Its combo box _xx_x_x____xx____xxxxxxx (6 files, parameterless, assigned to ComboBox fields): its users'
// readable twins pair it with ThemedComboBox; this folder's AppComboBox.cs.
global using _xx_x_x____xx____xxxxxxx = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppComboBox;
