/*
 * Holds account details read from JSON by explicit property names, including a list of linked
 * external accounts.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    public class UserInfo
    {
        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("FullName")]
        public string FullName { get; set; }

        [JsonProperty("AccountType")]
        public string AccountType { get; set; }

        [JsonProperty("ExpirationInfo")]
        public string ExpirationInfo { get; set; }

        /// <summary>
        /// The list has no setter. Newtonsoft.Json adds the deserialized entries into this existing
        /// list, so the property is never null.
        /// </summary>
        [JsonProperty("ExternalAccounts")]
        public List<ExternalAccount> ExternalAccounts { get; } = new List<ExternalAccount>();

        /// <summary>
        /// Describes one linked account: its provider type, a name and the Guid of its OAuth2
        /// authorization.
        /// </summary>
        public class ExternalAccount
        {
            [JsonProperty("ProviderType")]
            public _xx__xx__xxx__x_x__xx__x ProviderType { get; set; }

            [JsonProperty("Name")]
            public string Name { get; set; }

            [JsonProperty("OAuth2AuthorizationId")]
            public Guid OAuth2AuthorizationId { get; set; }
        }
    }
}
