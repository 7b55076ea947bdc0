using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio.NeuronViewer.Model
{
    /// <summary>
    /// Information about the user linked to the current account
    /// </summary>
    public class ApiUserInfo
    {
        //#######################################################################
        /// <summary>
        /// Email of the api user
        /// </summary>
        [JsonProperty("Email")] public string Email { get; set; }

        //#######################################################################
        /// <summary>
        /// Name of the api user
        /// </summary>
        [JsonProperty("FullName")] public string FullName { get; set; }

        //#######################################################################
        /// <summary>
        /// Type of the account/subscription
        /// </summary>
        [JsonProperty("AccountType")] public string AccountType { get; set; }

        //#######################################################################
        /// <summary>
        /// Some information about the account expiration date
        /// </summary>
        [JsonProperty("ExpirationInfo")] public string ExpirationInfo { get; set; }

        //#######################################################################
        /// <summary>
        /// Information about external linked accounts
        /// </summary>
        [JsonProperty("ExternalAccounts")]
        public List<ExternalAccount> ExternalAccounts { get; } = new();

        //#######################################################################
        //#######################################################################
        /// <summary>
        /// Information about an external linked account
        /// </summary>
        public class ExternalAccount
        {
            //#######################################################################
            /// <summary>
            /// Type of external provider
            /// </summary>
            [JsonProperty("ProviderType")]
            public ExternalProviderType ProviderType { get; set; }

            //#######################################################################
            /// <summary>
            /// Name of external provider
            /// </summary>
            [JsonProperty("Name")]
            public string Name { get; set; }

            //#######################################################################
            /// <summary>
            /// Id of OAuth token for external provider
            /// </summary>
            [JsonProperty("OAuth2AuthorizationId")]
            public Guid OAuth2AuthorizationId { get; set; }
        }
    }
}
