// Join: this folder's themed widgets under the scrambled names its files call them by (as the readable
// twins of the files that use them name them); the classes are this folder's ThemedLabel.cs, ThemedButton.cs ...
global using __xxx__x______x_x__x = WelreLio.Widgets.ThemedLabel; // the label; its copy in this folder is listed out
global using _x_x___x__xx___xx___x__x = WelreLio.___xxxxx___x____x_______.CustomButton; // the button; its copy in this folder is listed out
global using ___xx__x_x___xxx_x__xxx_ = WelreLio.Widgets.ThemedCheckBox; // the check box; its copy in this folder is listed out
