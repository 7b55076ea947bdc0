/*
 * Defines the entity event handlers that CoreBusiness finds by reflection and calls once for each
 * stored entity of their type. EntityEventHandler<T> supplies a common first step, and each
 * concrete handler runs it through base.Handle before doing its own work: two handlers call a blob
 * store, and SourceValidator checks an attachment's source blob. Handler constructors take their
 * dependencies as parameters, and the dependency resolver supplies them when CoreBusiness creates
 * the instances.
 */
using System;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Entities;
using WelreLio.Core.Validation;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Business.EventHandlers
{
    internal abstract class EntityEventHandler<T> : EventHandlerBase<T> where T : EntityBase, new()
    {
        /// <summary>
        /// When the entity has an empty Id, it is inserted through the context's repository and a
        /// message is added to context.Messages, which CoreBusiness.Start returns to its caller;
        /// entities with any other Id pass through unchanged.
        /// </summary>
        public override void Handle(BusinessContext context, T entity)
        {
            // Insert default row if the event may create it
            if (((IEntity)entity).Id == Guid.Empty)
            {
                context.Repository.Insert<T>(entity);

                context.Messages.Add(MessageBuilder.Build(
                    EntityEventHandler<T>.Decode("¿b~pQqRHSI+=)y\u0013\u000C\u0002\u001C\u0008Âäê÷óÑÛâÜ²¡¡§±\u0086\u008E", ""), 0, false));
            }
        }
        /// <summary>
        /// Same scheme as CoreBusiness.Decode: a char seed from the first four key characters, then
        /// each character XORed with (seed + index * 7) % 255.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed;
            {
                var first = (char)(key[0]); var second = (char)(key[1]); var third = (char)(key[2]); var fourth = (char)(key[3]);
                var sum = (char)(first + second + third + fourth);
                seed = sum;
            }

            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
    }

    internal sealed class BlobInserter : EntityEventHandler<ContentBlob>
    {
        private readonly ICoreBlobStore _blobStore;

        /// <summary>
        /// Receives the blob store from the dependency resolver when CoreBusiness resolves this
        /// handler at construction time.
        /// </summary>
        public BlobInserter(ICoreBlobStore blobStore) { _blobStore = blobStore; }

        public override void Handle(BusinessContext context, ContentBlob entity)
        {
            // The base step runs first, so any repository insert for this entity happens before
            // the blob store is called.
            base.Handle(context, entity);

            // We have no blobs as we delete and re-insert data by primary key.
            // Event handling needs to be aware of this fact!
            if (((IEntity)entity).Id == Guid.Empty)
                _blobStore.DeleteBlobs(context.BrainId, ((IEntity)entity).Id);
        }
    }

    internal sealed class BlobDeleter : EntityEventHandler<DeletedBlob>
    {
        private readonly ICoreBlobStore _blobStore;

        public BlobDeleter(ICoreBlobStore blobStore) { _blobStore = blobStore; }

        public override void Handle(BusinessContext context, DeletedBlob entity)
        {
            // As in BlobInserter, the base insert step runs before any blob store call for the
            // deleted-blob entity.
            base.Handle(context, entity);

            // We have no blobs as we delete and re-insert data by primary key.
            // Event handling needs to be aware of this fact!
            if (((IEntity)entity).Id == Guid.Empty)
                _blobStore.DeleteBlobs(context.BrainId, ((IEntity)entity).Id);
        }
    }

    internal sealed class SourceValidator : EntityEventHandler<Attachment>
    {
        private readonly BlobValidator _validator;

        /// <summary>
        /// The validator comes from the dependency resolver, like the blob stores of the other
        /// handlers.
        /// </summary>
        public SourceValidator(BlobValidator validator) { _validator = validator; }

        public override void Handle(BusinessContext context, Attachment entity)
        {
            base.Handle(context, entity);

            // Only attachments whose SourceId is empty are validated; all other attachments get
            // the base step alone.
            if (entity.SourceId == Guid.Empty)
            {
                // Validation targets the attachment's own Id within the context's BlobContext, and
                // passes true as the third argument.
                var result = _validator.Validate(context.BlobContext, ((IEntity)entity).Id, true);
                // Validate the source blob after any changes, but only if it didn't exist previously. The event handler might remove the source.
                if (!((IValidationResult<BlobValidationResult>)result).IsValid())
                {
                    // A failed validation is only logged as a warning with the entity Id and the
                    // errors joined into one string; nothing is thrown, so later entities and
                    // handlers still run.
                    Logger.Warning(LogMessage.Create(Decode(")\u001E\x02v\u000Fb5{^VXT*\u0003h\x003/jIMOtBtKCtKCÐ¥\u0080\u0092¨ÀÚÜæÿÈÃÊÒ®¦ŠŸ¸Ù®Ãê÷Í{]yzuGJCU=!35«e\x07s¸DQD[\u0088xâö\u0005\u000F ´", "ÆZ.x\u0095*") + string.Format("{0}", ((IEntity)entity).Id) + Decode("\u000F\u0008jDO+9hy", "") + string.Join(Decode("\u0001T\u000F", "©\u00ADI\u0080aO\t·\u0008ÓÆ"), ((IValidationResult<BlobValidationResult>)result).Errors), Array.Empty<object>()), 94);
                }
            }
        }

        /// <summary>
        /// Private copy of the same decoding, used for this class's log texts and logger name.
        /// </summary>
        static string Decode(string text, string key)
        {
            char seed;
            {
                var first = (char)(key[0]); var second = (char)(key[1]); var third = (char)(key[2]); var fourth = (char)(key[3]);
                var sum = (char)(first + second + third + fourth);
                seed = sum;
            }

            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Static logger created when the class is first initialised; its name is a decoded string,
        /// and only the warning above uses it.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("ÜçóßÖÊÛ×î\u0084¡§¹Í®\u0090\u008CaN`ayDXXLFh\u00195(\t\u001A^2\u0013õøêÛÕÜÎÕÕ©®¼\u00AD©\u0083ª\u0094\u0088eB|mE@\\\\H:\u001E0+4", "´ô\u0003Ûw¢/\u001B"));
    }
}
