/*
 * Handles a deleted conversation entity the same way as the added case. The shared base step
 * removes an entity with an empty Id, and that Id then goes to the blob store method along with a
 * context member.
 */
using System;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;

namespace WelreLio.Client.Events.Handlers
{
    internal sealed class ConversationDeletedHandler : BrainEventHandler<_x______x__x_x_xx_x_xxx_>
    {
        private readonly ICoreBlobStore _blobStore;

        public ConversationDeletedHandler(ICoreBlobStore blobStore)
        {
            _blobStore = blobStore;
        }

        #region Methods

        public override void Handle(_xx_xx_x_xx__x_xxxx__x_ context, _x______x__x_x_xx_x_xxx_ e)
        {
            // The base runs before the blob store call, and the test below repeats the base's own
            // Guid.Empty condition on Id.
            base.Handle(context, e);
            if (((___x___xxx__xx___x__xx_)e).Id == Guid.Empty)
            {
                _blobStore.__x_______x_x_xx_xx____x(context.___xxxxxxx__x___xxx_xxx, ((___x___xxx__xx___x__xx_)e).Id);
            }
        }

        #endregion
    }
}
