/*
 * Runs the tombstone-restore check on attachments, using each attachment's Name as the item name
 * shown in the recorded issue.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.Client.Integrity.Checks;

namespace WelreLio.____xxxxx_x_x__x_x___.___x___xxxxxx__x__xx_xx_._x_xx___xx_x___x____x_
{
    sealed class RestoreTombstonedAttachmentCheck : RestoreTombstonedEntityCheck<WelreLio.Core.Model.Attachment>
    {
        protected override string GetItemName(IntegrityCheckContext context, WelreLio.Core.Model.Attachment item) => item.Name;
    }
}
