// Join: this folder's widgets under the scrambled names its files call them by (token alignment against the readable
// twins of the files that use them); the classes are this folder's AppLabel.cs and AppCheckBox.cs.
global using ____xx_x______x_xx__x_ = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppLabel;
global using _xx__xx_xxx__xxxx_____xx = WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox;
