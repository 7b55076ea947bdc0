// Gap: this folder's application class __x_xx___x__xxx____xx_ declares the core's licence queries
// (WelreLio.Core.IAllowProProvider) and no file of it holds the three members. Written here, they answer unlicensed:
// no pro, no editing, expired (as LicenceGap.cs of _xxxxxxxxxx____xx_xxxxxx and ____x_xxx__xxx___x_x_ do).
namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public partial class __x_xx___x__xxx____xx_
    {
        public bool IsProAllowed(System.Guid brainId) => false;

        public bool IsEditingAllowed(System.Guid brainId) => false;

        public System.DateTime GetExpirationDate(System.Guid brainId) => System.DateTime.MinValue;

        // The decoder this class calls on its literals, defined nowhere: the project's decoder (010 EncodedStringTable).
        private static string __x__x_x__x_xx_xx(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    }
}
