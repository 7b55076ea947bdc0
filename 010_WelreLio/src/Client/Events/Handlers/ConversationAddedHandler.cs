/*
 * Handles an added conversation entity. It first runs the BrainEventHandler step, which deletes
 * the entity and records a message when its Id is Guid.Empty, and then passes that same empty Id
 * to the injected blob store together with a context member.
 */
using System;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;

namespace WelreLio.Client.Events.Handlers
{
    internal sealed class ConversationAddedHandler : BrainEventHandler<_xx_xxx_x_xxxxxxx__x_x_>
    {
        private readonly ICoreBlobStore _blobStore;

        public ConversationAddedHandler(ICoreBlobStore blobStore)
        {
            _blobStore = blobStore;
        }

        #region Methods

        public override void Handle(_xx_xx_x_xx__x_xxxx__x_ context, _xx_xxx_x_xxxxxxx__x_x_ e)
        {
            // The base call runs first, so the repository delete and the message happen before the
            // blob store call; both steps use the same empty-Id test.
            base.Handle(context, e);
            if (((___x___xxx__xx___x__xx_)e).Id == Guid.Empty)
            {
                _blobStore.__x_______x_x_xx_xx____x(context.___xxxxxxx__x___xxx_xxx, ((___x___xxx__xx___x__xx_)e).Id);
            }
        }

        #endregion
    }
}
