// Join: this folder's widgets under the scrambled names its files call them by (token alignment against the readable
// twins of the files that use them); the classes are this folder's AppLabel.cs and AppCheckBox.cs.
global using ____xx_x______x_xx__x_ = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppLabel;
global using _xx__xx_xxx__xxxx_____xx = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox;
// The button its dialogs build from nothing, a label or an image (14 files; alignment pairs it with DialogButton, declared
// nowhere, and AppButton): this folder's AppButton.cs (same constructors).
global using _xxx____xx___x_xxx_x_x = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppButton;
