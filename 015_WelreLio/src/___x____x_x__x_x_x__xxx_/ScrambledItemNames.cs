// Join: the item that the pointer events of the scrambled folders hand on (ItemsAtPointEventArgs, PointItemsEventArgs,
// PositionedItemsEventArgs, ItemsContextEventArgs ...: a position, a list of items, a flag, Handled) carries one
// scrambled name per folder and stands nowhere under any of them; the twin in the DistribHelpers folder
// (_xx_x_xx___xxxx_xxxxxx_x/ItemsAtPointEventArgs.cs) names it ___xxxxxxxxxxx_xxxxx, the attachment item of
// 014 (its fuller twin 014 ____x___xxxxx_x_xx_xxxx/__xx_x___x_x__xx__x__..cs: an entry with its items), and
// Attachment.Commands.cs of this folder iterates it as the attachments.
global using _xxxxxx_xx_xxx_xx___x_xx = WelreLio.___xx_x_x_x_x__xx____x__.___xxxxxxxxxxx_xxxxx;
global using ____x____x_xxxxxxxxx_xx = WelreLio.___xx_x_x_x_x__xx____x__.___xxxxxxxxxxx_xxxxx;
