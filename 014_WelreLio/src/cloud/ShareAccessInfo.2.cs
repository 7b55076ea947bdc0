using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using WelreLio.Cloud.Models;

namespace WelreLio.Cloud
{
    /// <summary>
    /// Information about a ShareAccess
    /// </summary>
    [JsonConverter(typeof(ShareAccessInfoConverter))]
    public partial struct ShareAccessInfo
    {
        /// <summary>
        /// Creates a new instance of the ShareAccessInfo class.
        /// </summary>
        /// <param name="shareId"> Id of the share</param>
        /// <param name="ownerEmail">Owner email</param>
        /// <param name="ownerId">Id of the Owner</param>
        /// <param name="authorizedEmail">The authorised email</param>
        /// <param name="accessLevel">The authorized level</param>
        /// <param name="masterPasswordRequired">Is master password needed</param>
        public ShareAccessInfo(
            Guid shareId,
            String ownerEmail,
            Guid ownerId,
            String authorizedEmail,
            Models.ShareAccessLevel
                accessLevel,
            bool masterPasswordRequired)
              : this(
                shareId,
                ownerEmail,
                ownerId,
                authorizedEmail,
                accessLevel,
                masterPasswordRequired,
                new System.Collections.Generic.List<Guid>())
        {
        }

        public ShareAccessInfo(
            Guid shareId,
            String ownerEmail,
            Guid ownerId,
            String authorizedEmail,
            Models.ShareAccessLevel
                accessLevel,
            bool masterPasswordRequired,
            System.Collections.Generic.List<System.Guid> formerAccountIds)
        {
            ShareId = shareId;
            OwnerEmail = ownerEmail;
            OwnerId = ownerId;
            AuthorizedEmail = authorizedEmail;
            AccessLevel = accessLevel;
            MasterPasswordRequired = masterPasswordRequired;
            FormerAccountIds = formerAccountIds.AsReadOnly();



            Identity = ownerEmail + authorizedEmail;

        }

        /// <summary>
        /// True if the person has any access to the share.
        /// </summary>
        public bool HasAccess
        {
            get
            {
                return
                    AccessLevel == Models.
                        ShareAccessLevel.Admin ||
                    AccessLevel == Models.
                        ShareAccessLevel.Writer ||
                    AccessLevel == Models.
                        ShareAccessLevel.Reader ||
                    AccessLevel == Models.
                        ShareAccessLevel.PublicReader;
            }
        }

        /// <summary>
        /// True if the person is an administrator or a writer of the share.
        /// </summary>
        public bool CanEdit
        {
            get
            {
                return AccessLevel == Models.ShareAccessLevel.Admin ||
                       AccessLevel == Models.ShareAccessLevel.Writer;
            }

        }


        /// <summary>
        /// Id of the share itself.
        /// </summary>
        public Guid ShareId { get; }

        /// <summary>
        /// Owner email.
        /// </summary>
        public System.String OwnerEmail { get; }

        /// <summary>
        /// Owner Id.
        /// </summary>
        public Guid OwnerId { get; }

        /// <summary>
        /// Authorized email address.
        /// </summary>
        public System.String AuthorizedEmail { get; }

        /// <summary>
        /// The levels of access this person has to the share.
        /// </summary>
        public Models.ShareAccessLevel
            AccessLevel { get; }






        /// <summary>
        /// True if master password is needed with unencrypted item. False otherwise.
        /// </summary>
        public bool MasterPasswordRequired { get; }

        /// <summary>
        /// User identity.
        /// </summary>
        public System.String Identity { get; }

        /// <summary>
        /// If the authorized access person is also the owner.
        /// </summary>
        public bool IsOwner
        {
            get
            {
                return ShareHelper.IsOwnShare(OwnerId, ShareId);
            }
        }
        /// <summary>
        /// Accounts that used to have access to this share, but changed to a different account.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<System.Guid> FormerAccountIds { get; }

    }
}
