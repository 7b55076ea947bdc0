/*
 * Declares data contracts serialized under explicit member names: a flag for whether an update
 * exceeds the license, a read-only accessor entry for an access group, and update script details
 * made of a version, a download link, a message and an optional download page. CreatePending
 * builds an accessor entry for an email address that is marked as pending, with its identifier
 * derived from the brain id and the lower-cased address.
 */
using System;
using System.Runtime.Serialization;

using Object = System.Object;
using Type = System.Type;

using WelreLio.Sys;

namespace WelreLio.Shared.Access.Contracts
{
    [DataContract]
    public class UpdateInformation
    {
        [DataMember(Name = "IsExceedingLicense")]
        public Boolean IsExceedingLicense
        {
            get;
            set;
        }
    }

    [DataContract]
    public sealed class AccessGroupReadOnlyUser
    {
        /// <summary>
        /// The property is serialized as "Id" and not under its member name, so the wire name and
        /// the C# name differ.
        /// </summary>
        [DataMember(Name = "Id")]
        public Guid AccessorId
        {
            get;
            set;
        }

        [DataMember(Name = "Name")]
        public String Name
        {
            get;
            set;
        }

        [DataMember(Name = "EmailAddress")]
        public String EmailAddress
        {
            get;
            set;
        }

        [DataMember(Name = "IsOrganizationUser")]
        public Boolean IsOrganizationUser
        {
            get;
            set;
        }

        [DataMember(Name = "IsPending")]
        public Boolean IsPending
        {
            get;
            set;
        }

        [DataMember(Name = "AccessType")]
        public AccessType AccessType
        {
            get;
            set;
        }

        [DataMember(Name = "BrainAccessorUserType")]
        public BrainAccessorUserType BrainAccessorUserType
        {
            get;
            set;
        }

        [DataMember(Name = "IsGroup")]
        public Boolean IsGroup
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a pending reader entry whose Name and EmailAddress both hold the given address.
        /// The id comes from GuidUtility.Create over the brain id and the lower-cased address, so
        /// addresses that differ only in case give it the same input. A null emailAddress makes
        /// ToLower throw before any object is created.
        /// </summary>
        public static AccessGroupReadOnlyUser CreatePending(Guid brainId, String emailAddress)
        {
            return new AccessGroupReadOnlyUser
                       {
                           AccessorId = GuidUtility.Create(brainId, emailAddress.ToLower()),
                           AccessType = AccessType.Reader,
                           BrainAccessorUserType =
                               BrainAccessorUserType
                               .ReadOnly,
                           EmailAddress =
                               emailAddress,
                           IsOrganizationUser
                               = false,
                           IsPending = true,
                           IsGroup = false,
                           Name = emailAddress
                       };
        }
    }

    public class UpdateScriptInformation
    {
        /// <summary>
        /// Version, DownloadLink and Message are marked required, while DownloadPage is marked
        /// optional.
        /// </summary>
        [DataMember(Name = "Version", IsRequired = true)]
        public Version Version
        {
            get;
            set;
        }

        [DataMember(Name = "DownloadLink", IsRequired = true)]
        public String DownloadLink
        {
            get;
            set;
        }

        [DataMember(Name = "Message", IsRequired = true)]
        public String Message
        {
            get;
            set;
        }

        [DataMember(Name = "DownloadPage", IsRequired = false)]
        public String DownloadPage
        {
            get;
            set;
        }
    }
}
