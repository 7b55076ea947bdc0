/*
 * Carries account profile fields mapped to JSON keys, plus a nested list of external accounts,
 * each with a provider type, a name and an authorization id.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelreLio.Core.Models
{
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
		/// With no setter, the list starts empty and Json.NET fills it in place when reading.
		/// </summary>
		[JsonProperty("ExternalAccounts")]
		public List<ExternalAccount> ExternalAccounts { get; } =
			new List<ExternalAccount>();

		public AccountInfo() { }

		public class ExternalAccount
		{
			[JsonProperty("ProviderType")]
			public AuthProviderType ProviderType { get; set; }

			[JsonProperty("Name")]
			public string Name { get; set; }

			[JsonProperty("OAuth2AuthorizationId")]
			public Guid OAuth2AuthorizationId { get; set; }
		}
	}
}
