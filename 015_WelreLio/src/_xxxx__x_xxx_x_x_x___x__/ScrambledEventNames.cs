// Join: the result popup of this folder (_x__x_xx_x__x_xxx_xxx_.cs) raises, when a result is clicked, the item-chosen
// event arguments under the scrambled name _x_x___xxx__xx_xx_xx____ (an EventArgs holding the chosen value as one
// readonly string set by its constructor); that class was a copy of the built WelreLio.Desktop.ItemChosenEventArgs,
// which ItemPickerPopup and ReportForm raise, and is listed out, so the name hands on to it.
global using _x_x___xxx__xx_xx_xx____ = WelreLio.Desktop.ItemChosenEventArgs;
