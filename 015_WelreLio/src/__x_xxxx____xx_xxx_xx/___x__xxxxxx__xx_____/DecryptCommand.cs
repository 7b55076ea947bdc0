/*
 * Registers the "Attachment.Decrypt" command: two context predicates gate it, and execution passes
 * one value of each item in the inherited collection to a single static call.
 */
namespace WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____
{
    [___xx__xxxxx_xxxx_x___xx("Attachment.Decrypt")]
    public class DecryptCommand : _x_xxx___x___xxx____x_x
    {
        public override bool ___x__xxx__xxxxxx_____x(____x______x__xx__x__x context)
        {
            return _x____xx_xx___x____x__;
        }

        /// <summary>
        /// Narrower than the first predicate: it is also false when the second flag is set or when
        /// the collection does not hold exactly one item.
        /// </summary>
        public override bool ____xx__x_x_xxxxx_xxxx(____x______x__xx__x__x context)
        {
            return _x____xx_xx___x____x__ && !_x____xx___xx_xx_x__x_x_ && _xx__x____x__x___x__xxx.Count == 1;
        }

        protected override void _xx_____x__x__x_x_xx_x__(____x______x__xx__x__x context)
        {
            foreach (var attachment in _xx__x____x__x___x__xxx)
            {
                _xxx_xx___xxxx___x_x__x.__x___xx_x_x____xxxx____.___xxx__x_x_x_x__x__xx_(
                    attachment.____xxxx_xxxx__x_x__xx);
            }
        }
    }
}
