/*
 * Reads four string values from a registry subkey under the local machine hive, whose name ends
 * with the entry assembly's major version, and applies them to the client connection and browser
 * defaults. The 32-bit registry view is read first, and the 64-bit view is read only when all four
 * values are blank there. When both address values are present, the browser address is lowercased,
 * parsed, checked against a required scheme and reduced to scheme, host and non-default port
 * before it is passed with the base address to ServerSettings.Configure. The two flag values are
 * then parsed as booleans. Each outcome is logged, and exceptions raised inside are caught and
 * logged rather than propagated.
 */
using System;
using System.Windows.Interop;
using Microsoft.Win32;

namespace WelreLio.WinApp.Platform
{
	internal static class BrowserUtilities
	{
		private static readonly WelreLio.Core.Diagnostics.ILogger Logger =
			WelreLio.Core.Diagnostics.LogManager.GetLogger(Decode("Ì÷ÃïÆÚ«§þ\u0080·\u008B\u0088\u009C\u008Dq'Qgn\u000Bi]^1'&8) \u0002\u0001\u001Aïñëçå", "Xæ©¯\u0011¸Z/\u0082ãÅ"));

		public static void ApplyRegistryOverrides()
		{
			try
			{
				// If there is no entry assembly, the resulting exception is handled by the catch
				// below and only an error is logged.
				var currentVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
				var subkey = Decode("\"\u0017\u0019òúõéÇõäßÛ\u0087¾²³\u008FÈ", "¥\u0014íÉZg\u0005w") + currentVersion.Major.ToString();
				var baseUrl = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32, subkey, Decode("Gx`tgGTGQ,\"'\u0014\0\u0005\n", "YýYT"));
				var browser = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32, subkey, Decode(",\u0001\u000FíÌþóîÊÅÝÎ\u0094º£", "×¾Øý+siI\u0001~a9â"));
				var debug = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32, subkey, Decode("ÁÌæåÅË", "Yóg\u001F^\u0097´¹¬e"));
				var devTools = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32, subkey, Decode("\u0084®½´¾\u008F\u008F¤\u0088dfzp_KORS", "ÛDï°8[Ã\u00852ÕÏ"));

				// The fallback runs only when all four are blank, so if even one value exists in
				// the 32-bit view, the 64-bit view is never consulted for the others.
				if (string.IsNullOrWhiteSpace(baseUrl) &&
				    string.IsNullOrWhiteSpace(browser) &&
				    string.IsNullOrWhiteSpace(debug) &&
				    string.IsNullOrWhiteSpace(devTools))
				{
					baseUrl = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, subkey, Decode("ªîä×ò", "\u000CpÙ\u0007"));
					browser = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, subkey, Decode("½Ø½Ä¿Ã", "úÆØ-'\u0096Â"));
					debug = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, subkey, Decode("¾kzqur@hV\\ =#\"\u0018\n\u000F\u0002\u0016ééú", "C\u008F\u007F¨b,§"));
					devTools = RegistryHelper.GetValue<string>(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64, subkey, Decode("÷Ó²©\u00ADº¸±\u009B\u0096\u0098umL~xG@", "<aþ\u0017>*t.ìq¿"));

					if (string.IsNullOrWhiteSpace(baseUrl) &&
					    string.IsNullOrWhiteSpace(browser) &&
					    string.IsNullOrWhiteSpace(debug) &&
					    string.IsNullOrWhiteSpace(devTools))
					{
						// Nothing is configured in either view, so the method returns without
						// logging anything.
						return;
					}
				}

				// The debug and dev-tools flags are applied only inside this branch, so a missing
				// address value also leaves both flags untouched.
				if (!string.IsNullOrWhiteSpace(baseUrl) && !string.IsNullOrWhiteSpace(browser))
				{
					Uri browserUri;
					var browserLower = browser.ToLower(); // http/https are supposedly lower case only
					// On a parse failure the method returns before Configure, so no setting is
					// changed.
					if (!Uri.TryCreate(browserLower, UriKind.Absolute, out browserUri))
					{
						Logger.Warning(
							WelreLio.Core.Diagnostics.LogText.Format(Decode("\u0080§\u00808?, e\u0010)%GBC@@@OE\u001D\u00104>(\u001C5<--", "ÅµÑ/Y`oÏNfAaGÁ") + browserLower, System.Array.Empty<object>()),
							46);
						return;
					}

					// The scheme must equal the decoded literal exactly; any other scheme aborts
					// the same way as a parse failure.
					if (browserUri.Scheme != Decode("«¾¥¨¬", "*GSUM"))
					{
						Logger.Warning(
							WelreLio.Core.Diagnostics.LogText.Format(Decode("\u0090º°\u0094\u0099\u009D\u0095d*tv{VB]U6i380\u0003\u0005\u0014\u000FóéûÿòÊ\u008BÖÐ³¤¡£¹\u0091\u0093Ñ\u009Cub.as\u0003C_N^*$0{7;<W\ræäö÷Ä\u0092\u008F", "[4dÝ²Ú\u0003") + browserUri.Scheme, System.Array.Empty<object>()),
							52);
						return;
					}

					// The second argument is rebuilt from parts, so any path, query or fragment in
					// the registry value is dropped. A port segment is added only when the port is
					// not the scheme's default, and a fixed suffix closes the value.
					WelreLio.Client.Connection.ServerSettings.Configure(
						baseUrl,
						browserUri.Scheme +
						Decode("uyr", "ÓºÍÎÍÝ«£Ø½") +
						browserUri.Host +
						(browserUri.IsDefaultPort ? "" : string.Concat(Decode("&", "Í·¸ÝJ3¯"), $"{browserUri.Port}")) +
						Decode("+", "xà\u0019\u0091f«"));

					bool debugEnabled;
					// bool.TryParse accepts "true" or "false" in any case with surrounding
					// whitespace. Null, blank or text such as "1" fails, keeps the current
					// DebugLogging value and logs a warning.
					if (bool.TryParse(debug, out debugEnabled))
					{
						WelreLio.Client.Connection.ServerSettings.DebugLogging = debugEnabled;
					}
					else
					{
						Logger.Warning(
							WelreLio.Core.Diagnostics.LogText.Format(Decode("&\u0018\u000Båçûý\u0080ÑÏÙÉ¦ê··\u00ADÆ©\u009D\u0088bh}}[CKUN.=\u00159:\u0015\u0003\u001A\u0014õ²¯", "Ç§¦å2\u001A'") + debug, System.Array.Empty<object>()),
							64);
					}

					bool devToolsEnabled;
					// Same rule as the debug flag: an unparsable value leaves AllowDevTools as it
					// was.
					if (bool.TryParse(devTools, out devToolsEnabled))
					{
						WelreLio.Desktop.BrowserOptions.Defaults.AllowDevTools = devToolsEnabled;
					}
					else
					{
						Logger.Warning(
							WelreLio.Core.Diagnostics.LogText.Format(Decode("\\PZ>UPR»NQUP\u001A/m~Ým", "\u007FÞ\u008D>)¿") + devTools, System.Array.Empty<object>()),
							73);
					}

					// The logged addresses are read back from ServerSettings.Current, so they show
					// what Configure stored rather than the raw registry strings.
					Logger.Information(
						WelreLio.Core.Diagnostics.LogText.Format(string.Concat(new string[]
						{
							Decode("\u0086¤µ¨°\u008F\u0083\u0080Û`e\u007F~vAXFZ6 ?9~\u0001\u0005\0\u0019îþêää\u0084Ù×Êµ«ºïÑéã¿\u0099mb45", "½A«\u0019ÕÌ Õ"),
							WelreLio.Client.Connection.ServerSettings.Current.ServiceUrl,
							Decode("OCY\u0002\u000C)VS", "[y±\u008B\u0016b"),
							WelreLio.Client.Connection.ServerSettings.Current.WebUrl,
							Decode("`~rÆàãöüÉÉ\u0093þ¤®®£±\u0090Ë·\u0097ex`\u007FsP\u0011\u0012", "S\u0088=T:H"),
							$"{WelreLio.Client.Connection.ServerSettings.DebugLogging}",
							Decode("ó\u000C\u0004PrQHR[[e\u0019#>\0\u001C\nV>ìîñò\u009A\u0087", "J§IÃ\u0093Ç_"),
							$"{WelreLio.Desktop.BrowserOptions.Defaults.AllowDevTools}"
						}), System.Array.Empty<object>()),
						76);
				}
				else
				{
					// Reached when either address value is blank; all four raw values are logged
					// and nothing is applied.
					Logger.Warning(
						WelreLio.Core.Diagnostics.LogText.Format(
							Decode("Y}I_@R,.p20\u0001\u001C\u001C\u0013ïü¯õòÊÍÛÞµµ¯¡µ\u008C\u0084Ñ\u009CitmzjFXH\u0018[3(t/\rI\u0019\u0019\u0008äàúþ\u0081ÞÎÚÈ¡¸èÔêî¯\u0080\u0088kN|}PHG[H\r+<=eF", "J¬kµßP") + baseUrl +
							Decode("ZTl-\u0006\u000EîÍáòíËÂÜÍ\u0095µ¢ïü", "\u008B\u007FMþíß0") + browser +
							Decode("\u0094ª®êÜÏ¢¨½½\u009B\u0083\u008B\u0095\u008Eo~Tv{VB]U6sp", "ï·i\u0088p4(Z¯") + debug +
							Decode("@^R&\0\u0003\u0016\u001CééÆêÅÉÛÓþ¬®±²ÚÇ", "î\u001Caà@v\u009E±HQ¿1¿R1\u0001f~") + devTools,
							System.Array.Empty<object>()),
						80);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(
					WelreLio.Core.Diagnostics.LogText.Format(string.Concat(Decode("GqsrnQE\\Ta,&%2\u0012\u000E\0\u0010îà®ðòÇÚÞÑÑ²í·´\u008C\u008F\u0099\u0090\u008Btl`rMG\n\u0017", "Âpêã"), $"{ex}"), System.Array.Empty<object>()),
					86);
			}
		}

		/// <summary>
		/// Builds a mask seed from the sum of the key's first four characters, so the key needs at
		/// least four characters, and any characters after the fourth are ignored. Each character
		/// is XORed with (seed + 7·index) % 255, so only its low eight bits change, and applying
		/// the same key twice restores the input. For example, a seed of 300 gives masks of 45, 52
		/// and 59 at indexes 0, 1 and 2.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char keyToo = (char)((int)key[0] + (char)key[1] + (char)key[2] + (char)key[3]);
			char[] outp = text.ToCharArray();
			for (int i = 0; i < outp.Length; i++)
			{
				outp[i] = (char)(outp[i] ^ ((keyToo + i * 7) % 255));
			}

			return new string(outp);
		}
	}
}
