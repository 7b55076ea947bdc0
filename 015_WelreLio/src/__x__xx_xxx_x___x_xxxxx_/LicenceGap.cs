// Gap: this folder's application class _xx_xxx__x_xx__x__x__x__ declares the core's licence queries
// (WelreLio.Core.IAllowProProvider; its other file _xx_xxx__x_xx__x__x__x__.cs is not built yet) and no built file of it
// holds the three members. Written here, they answer unlicensed: no pro, no editing, expired (as LicenceGap.cs of
// _xxxxxxxxxx____xx_xxxxxx and ____x_xxx__xxx___x_x_ do).
namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public partial class _xx_xxx__x_xx__x__x__x__
    {
        public bool IsProAllowed(System.Guid brainId) => false;

        public bool IsEditingAllowed(System.Guid brainId) => false;

        public System.DateTime GetExpirationDate(System.Guid brainId) => System.DateTime.MinValue;

        // The decoder this class calls on its literals, defined nowhere: the project's decoder (010 EncodedStringTable).
        private static string _xxx___xx_x_xx_x____x_x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    }
}
