/*
 * Describes the signed-in account as Newtonsoft reads it from JSON: email, full name, account
 * type, expiration text and the linked external accounts. Each external account carries a provider
 * type, a name and an authorization id.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;


namespace WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx
{
  public class WhoAmIResponse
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
    /// There is no setter, so Newtonsoft adds the deserialized entries to this pre-created list. It
    /// stays empty, not null, when the JSON has no such array.
    /// </summary>
    [JsonProperty("ExternalAccounts")]
    public List<WhoAmIResponse.ExternalAccount> 
      ExternalAccounts { get; } = 
      new List<WhoAmIResponse.ExternalAccount>();

    public class ExternalAccount
    {
      [JsonProperty("ProviderType")]
      public WelreLio.Core.Models.AuthProviderType ProviderType { get; set; }

      [JsonProperty("Name")]
      public string Name { get; set; }

      [JsonProperty("OAuth2AuthorizationId")]
      public Guid OAuth2AuthorizationId { get; set; }
    }
  }
}
