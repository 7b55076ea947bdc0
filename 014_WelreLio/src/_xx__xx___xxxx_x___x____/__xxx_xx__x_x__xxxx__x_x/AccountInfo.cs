/*
 * Plain data holder for account details read from or written to JSON via Newtonsoft.Json, with one
 * string field per JSON property and a nested list of linked external accounts, each carrying a
 * provider type, a name and an OAuth2 authorization id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

public class AccountInfo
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
    /// The property has no setter, so Newtonsoft.Json fills the existing, never-null list on
    /// deserialization instead of replacing it.
    /// </summary>
    [JsonProperty("ExternalAccounts")]
    public List<ExternalAccount> ExternalAccounts { get; } = new List<ExternalAccount>();
    
    public class ExternalAccount
    {
        [JsonProperty("ProviderType")]
        public ___x____x_xx_x__x_x_xx ProviderType { get; set; }
        
        [JsonProperty("Name")]
        public string Name { get; set; }
        
        [JsonProperty("OAuth2AuthorizationId")]
        public Guid OAuth2AuthorizationId { get; set; }
    }
}
