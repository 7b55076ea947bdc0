using System;
using Newtonsoft.Json;

namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
	public class AccountInfo
	{
		[JsonProperty("Email")] public string _x_____xx__x______xx____ { get; set; }
		[JsonProperty("FullName")] public string __xx_xx_x_xx__x_xxxx__xx { get; set; }
		[JsonProperty("AccountType")] public string ____x___xx_x_x_x____x_ { get; set; }
		[JsonProperty("ExpirationInfo")] public string _x_x_xxxxxx_x_xx____x__ { get; set; }

		[JsonProperty("ExternalAccounts")]
		public System.Collections.Generic.List<___x__xxx___xxxx__xxxx_x> _x____xx__x__xx_xxx__xx_ { get; } = new System.Collections.Generic.List<___x__xxx___xxxx__xxxx_x>();

		public class ___x__xxx___xxxx__xxxx_x
		{
			[JsonProperty("ProviderType")]  public __x__x__xx___x__xxx__x__  ___xxxxx__x_xx_xx___x_x_ { get; set; }
			[JsonProperty("Name")] public string _x_x__xx___xx____x_x__x { get; set; }
			[JsonProperty("OAuth2AuthorizationId")] public Guid ______x____x____xxxx_xx_ { get; set; }
		}
	}
}
