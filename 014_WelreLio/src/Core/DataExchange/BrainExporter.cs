using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Core.Data;
using WelreLio.Core.IO;
using WelreLio.Core.Model;

#nullable enable
namespace WelreLio.Core.DataExchange
{
	public class BrainExporter
	{
		private static readonly string[] UncompressedExtensions;
		private readonly IDataExchangeLogger _logger;
		private readonly CoreSettings _settings;
		private readonly IBrainDataConnectionManager _connectionManager;
		private readonly IBrainFilePathResolverFactory _pathResolverFactory;
		private readonly ICoreBlobStore _blobStore;
		private readonly ISyncDataStore _dataStore;
		public BrainExporter(CoreSettings settings, ICoreBlobStore blobStore, ISyncDataStore dataStore, IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory pathResolverFactory, IDataExchangeLoggerProvider loggerProvider)
		{
			_settings = settings;
			_connectionManager = connectionManager;
			_pathResolverFactory = pathResolverFactory;
			_blobStore = blobStore;
			_dataStore = dataStore;
			_logger = loggerProvider.CreateLogger(DecodeString("h+/\u0013*>\u000F\u0003Z8íûõ¹ÚÄØÒÿ¹«§·³\u0083\u008EÜ³rgaSeTD@M%5", "0ºfêñ´é"));
		}
		static BrainExporter()
		{
			UncompressedExtensions = new string[] {
				DecodeString("\u0098Ô·¤", ""),
				DecodeString("", "FûMÙÊ"),
				DecodeString("y3\u0015X", "='Ý\u0015ûa!²"),
				DecodeString("1VCS", "\u0089§È%X°"),
				DecodeString("¼îÁÑ", ""),
				DecodeString("*|w{P", "ö\u0081\u001Fl_R¤?EÁ\u0089\u000CìAà½#"),
				DecodeString("_\u0002\u0016ö", "fÏ\u0089±Îº´¡ná")
			};
			global::System.Text.Encoding.RegisterProvider(global::System.Text.CodePagesEncodingProvider.Instance);
		}

		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private void VerifyExport<T>(ExchangeRequest request, List<ExportedItem> written) where T : BrainEntity
		{
			IEnumerable<ExportedItem> items;
			if (request.SyncPoint.NewSyncPointDateTime == DateTime.MinValue)
			{
				items = written;
			}
			else
			{
				DateTime cutoff = request.SyncPoint.NewSyncPointDateTime - SyncSettings.SyncOverlap;
				items = from item in written
					where item.ModificationDateTime >= cutoff || item.DeletedDateTime >= cutoff
					select item;
			}
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				int expected = items.Count();
				int actual = connection.VerifyItems<T>(request, items);
				if (actual != expected)
				{
					_logger.Log(ExchangeLogLevel.Warn, request, DecodeString("", "") + $"{expected:#,0}" + DecodeString("¶øÊßÛÍ©¢½ùü\u0081\u009F\u0085Øaahp\u007FWOU\u0018", "") + $"{actual:#,0}" + DecodeString("3", "¯\u00A0§%"), 89);
				}
			}
		}

		private IEnumerable<Thought> GetNamedThoughts(ExchangeRequest request)
		{
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				foreach (Thought thought in connection.GetItems<Thought>(request.SyncPoint))
				{
					if (thought.Name == null)
					{
						_logger.Log(ExchangeLogLevel.Warn, request, DecodeString("ÝþõÓÚØÖØæ\u0099¼´\u0097\u008E\u0098\u0083Þqd`s\u0002ge{re\"27\u0004RO", "]j\u0004Âvt'ð\u0014") + $"{thought.Id}", 102);
					}
					else
					{
						yield return thought;
					}
				}
			}
		}

		public ExportResult Export(ExchangeRequest request, bool lightExport, Action<string, double> progress)
		{
			return Export(request, new List<ExchangeEntry>(), lightExport, progress);
		}

		public ExportResult Export(ExchangeRequest request, List<ExchangeEntry> extras, bool lightExport, Action<string, double> progress)
		{
			ExportResult result = new ExportResult();
			List<ExportedItem> written;
			ExportManifest manifest = new ExportManifest { BrainId = request.BrainId, ExchangeFormatVersion = 5 };
			List<Attachment> filesToPack;
			using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.Thoughts))
			{
				written = ExchangeSerializer.WriteItems(GetNamedThoughts(request), writer, (int count) =>
				{
					if (count % 10 == 0)
					{
						progress(Localizer.GetText(DecodeString("rF5#!.O-\u0017\u0006\u0012öÿ÷ýôÏÁÀÛ«¾¢", "|®ó\u0018"), count.ToString(DecodeString("Ò\u0093", ">O\u0015ù¨\u008E"))), 10.0);
					}
				});
			}
			VerifyExport<Thought>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString(":þýûéÖÌÔ\u0097", "5FK¸\u001C") + $"{written.Count:#,0}" + DecodeString("¯ÂõËÞÕÑ´´", ""), 140);
			progress(Localizer.GetText(DecodeString("ØÜÛÝË´é\u008B\u00AD¬\u008C\u0098\u0085\u009DdSfziDBEK", "ÅYö\u0087x\u0084µ\u0090ÆÁÚß-"), written.Count.ToString(DecodeString("3´", ""))), 10.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				IEnumerable<Link> links = connection.GetItems<Link>(request.SyncPoint);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.Links))
				{
					written = ExchangeSerializer.WriteItems(links, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("", "f§²Ù÷Ç"), count.ToString(DecodeString("\u0088ý", ""))), 20.0);
						}
					});
				}
			}
			VerifyExport<Link>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("ÞÚÙßÅÊ\u00A0¨ó", "¦$ª&") + $"{written.Count:#,0}" + DecodeString("@+\u0007\u001B\u0017ð", "\u0004aË/ÓL"), 158);
			progress(Localizer.GetText(DecodeString("", "\u008DàÝXÕ"), written.Count.ToString(DecodeString("É¾", ""))), 20.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				IEnumerable<Tag> tags = connection.GetItems<Tag>(request.SyncPoint);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.Tags))
				{
					written = ExchangeSerializer.WriteItems(tags, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("", "÷ÆíÇ»\u0097B¦"), count.ToString(DecodeString("ºË", "À]\u0084R2ÓéjµðÅ÷"))), 25.0);
						}
					});
				}
			}
			VerifyExport<Tag>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("", "9×äð\u0097\u0092") + $"{written.Count:#,0}" + DecodeString("", "è÷ñì/WR9Ê"), 176);
			progress(Localizer.GetText(DecodeString("", "ÄhàÖ©Ý!n¯"), written.Count.ToString(DecodeString("ê\u009B", ""))), 25.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				List<Attachment> attachments = connection.GetItems<Attachment>(request.SyncPoint).ToList();
				HostType hostType = _settings.HostType;
				if ((hostType == HostType.Server || hostType == HostType.Cloud) && request.AdditionalAttachmentIds != null)
				{
					List<Guid> missingIds = new List<Guid>();
					foreach (Guid attachmentId in request.AdditionalAttachmentIds)
					{
						if (attachments.Any((Attachment item) => item.Id == attachmentId))
						{
							_logger.Log(ExchangeLogLevel.Info, request, DecodeString("\u0092\u0085\u0087\u009F\u0085\u0097hj4iG_UEJe>6+\u0014\r\u001C\u0002]âäà¹áÓÚÔß«§´¶«Æ", "|\têk¶\u00805K\u0003GÊ{-") + $"{attachmentId}" + DecodeString("1zzELAH'i9#~\u000C\u001FS\u001Bíúê÷ùÝ\u008BÂØ²³îººÃ\u009E\u0099\u009D ckyhB\u0004", "sù¨úá"), 195);
						}
						else
						{
							missingIds.Add(attachmentId);
						}
					}
					IEnumerable<Attachment> additional = connection.GetItemsByIds<Attachment>(new HashSet<Guid>(missingIds));
					attachments.AddRange(additional);
				}
				attachments = attachments.OrderBy((Attachment item) => item.Id).ToList();
				List<Attachment> invalid = attachments.Where((Attachment item) => item.IsInvalid()).ToList();
				if (invalid.Count > 0)
				{
					result.HasInvalidAttachments = true;
					foreach (Attachment attachment in invalid)
					{
						_logger.Log(ExchangeLogLevel.Warn, request, DecodeString("\u0097±³\u0083Í\u0092\u0094q*PlkGN\\V''$w", "ápÊ´àh_j") + $"{attachment.Id}" + DecodeString("2qAT\u000E\\P//693F\u000E\u001C\u001Aðèóãû×ß\u0093Ó¯è¦¢®Ä\u0085\u0093\u0094d2/", "\nfWJ") + attachment.Location, 218);
					}
				}
				List<Attachment> longPaths = attachments.Where((Attachment item) => item.IsLocalFile && item.Location.Length > 150).ToList();
				if (longPaths.Count > 0)
				{
					result.HasLongAttachmentPaths = true;
					StringBuilder details = new StringBuilder();
					foreach (Attachment attachment in longPaths)
					{
						details.Append(DecodeString("ÑæååýÀå×\u0080á", "I\u0015cÀ\u0081µ") + attachment.SourceId.ToString() + DecodeString("", "Á¨Iæ") + attachment.Location + DecodeString("\u000C", "\u0084§®+h=Uø×±"));
					}
					{
						string detailText = details.ToString();
						_logger.Log(ExchangeLogLevel.Warn, request, DecodeString("", "") + $"{longPaths.Count}" + DecodeString("{\u000B\u0007\u0004\u0012\u000CëíÿºÀÜÛ×Þ¬¦··\u0094\u0094Î\u0082\u0095pc2uOII\u0015L\">9+el", "\u0012\\!ËIÌU") + detailText, 231);
					}
				}
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.Attachments))
				{
					written = ExchangeSerializer.WriteItems(attachments, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("ü¸·¡§¨Í¯\u0089\u0088ouzpxb^EY\\. 15\u0016\u001A", "\u001Cd/\n."), count.ToString(DecodeString("S\u0014", "]`¤ºó\u0093"))), 34.0);
						}
					});
				}
				if (lightExport)
				{
					filesToPack = new List<Attachment>();
					foreach (Attachment attachment in attachments)
					{
						if (attachment.IncludeInLightExport)
						{
							filesToPack.Add(attachment);
						}
						else
						{
							manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedLight;
						}
					}
				}
				else
				{
					filesToPack = attachments.Where((Attachment item) => item.HasStoredFile).ToList();
				}
			}
			VerifyExport<Attachment>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("@tcuS\\JR\u001D", "\u00986ÝXúÛñÑ¯ÁÓKÚ¾þ") + $"{written.Count:#,0}" + DecodeString("?gY@Z!!=20\u0011\u001F", "O\u00A0Iå"), 264);
			progress(Localizer.GetText(DecodeString("óÅ´¤\u00A0\u00ADÎ¢\u0096\u0085\u0093v\u007Fw}aSZT_+'46+\u0015", "í\u0090¹~þÅé"), written.Count.ToString(DecodeString("ç\u0080", ";ÇÂã"))), 34.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				IEnumerable<Reminder> reminders = connection.GetItems<Reminder>(request.SyncPoint);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.Reminders))
				{
					written = ExchangeSerializer.WriteItems(reminders, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("6\u0002ñçýâ³áÓÂÖ²³«±\u0091\u008C\u008E\u0098\u009EidoauLD}WX5", "ã³fuÚ\u009F"), count.ToString(DecodeString("P\u0015", "\u000C¥[\u0011ÑêsßÂ"))), 36.0);
						}
					});
				}
			}
			VerifyExport<Reminder>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("~:9?%*\0\u0008S", ":®vÛ\u0002\u00168ù\u0085FEVp<p") + $"{written.Count:#,0}" + DecodeString("", "3ÚØçð;ëF"), 282);
			progress(Localizer.GetText(DecodeString("½xwagh\roIHP491?/\u0006\u0014\u001E\u0018ìïòîÈÇÁúÒ£¸", "\u0005æ=Ï÷äË\u0011\u0097Ù&ÓÓ_>"), written.Count.ToString(DecodeString("Ô\u0091", "B\u000C}Î"))), 36.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				IEnumerable<UserSetting> userSettings = connection.GetItems<UserSetting>(request.SyncPoint).Where((UserSetting setting) => setting.UserId != Guid.Empty);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.UserSettings))
				{
					written = ExchangeSerializer.WriteItems(userSettings, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("Í÷æòÖß\u009Cü¸·¡§¨\u0086\u008E³\u008Aan`@oFXB", "î×ëÕCþÐßo\""), count.ToString(DecodeString("Ï¸", "}ìØ>Òc\u0018\u000Cæ_"))), 37.0);
						}
					});
				}
			}
			VerifyExport<UserSetting>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("", "") + $"{written.Count:#,0}" + DecodeString("O4\u000FåâüÌÓÂÜÆ", "5ô'\u001E\u0092)w|G-º["), 302);
			progress(Localizer.GetText(DecodeString("", "Ë_PKÝ\u0099pÈI"), written.Count.ToString(DecodeString("Ì¹", "³2\u0092\nÚ¯\u000CÅ:Á"))), 37.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				IEnumerable<Pin> pins = connection.GetItems<Pin>(request.SyncPoint);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.Pins))
				{
					written = ExchangeSerializer.WriteItems(pins, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("", ""), count.ToString(DecodeString("9N", "ûYKÖÕwG\u001EìN\u0081"))), 38.0);
						}
					});
				}
			}
			VerifyExport<Pin>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("ËíìÌØÅÝÛæ", "") + $"{written.Count:#,0}" + DecodeString("L \u0003ïëßùôÊßÁ", "Ã=O\u001CÏâp"), 320);
			progress(Localizer.GetText(DecodeString("ÛÝÜÜÈµæ\u008A®\u00AD\u008B\u0099\u0086\u009Ce[vx~tD[W44", "OÒ\u0094çÊ\u008AGåÝ-"), written.Count.ToString(DecodeString("¤Á", ""))), 38.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				IEnumerable<ThoughtProperty> properties = connection.GetItems<ThoughtProperty>(request.SyncPoint);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.ThoughtProperties))
				{
					written = ExchangeSerializer.WriteItems(properties, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("", ""), count.ToString(DecodeString("ö\u008F", ""))), 39.0);
						}
					});
				}
			}
			VerifyExport<ThoughtProperty>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("ýÇ¶¢¦¯\u0087\u008DÐ", "") + $"{written.Count:#,0}" + DecodeString("", "³úô\u008B±\u0089"), 338);
			progress(Localizer.GetText(DecodeString("", "Cp\u0099\u0082\u000B"), written.Count.ToString(DecodeString("\u001Dj", "NÇ\u0089³KÎ>)V"))), 39.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				IEnumerable<ViewState> viewStates = connection.GetItems<ViewState>(request.SyncPoint);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.ViewStates))
				{
					written = ExchangeSerializer.WriteItems(viewStates, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("ËíìÌØÅ\u0096ú¾½»©\u0096\u008C\u0094´\u009Fjhz\u007FC[uA[+8 ", "ýðMR<Ò#"), count.ToString(DecodeString("R\u0013", "\u0014)§7\u009C²\u00A0KYÌ"))), 40.0);
						}
					});
				}
			}
			VerifyExport<ViewState>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("·\u0081qg}bx@\u000B", ";k|Ï") + $"{written.Count:#,0}" + DecodeString("\u0011{^*(:?\u0003\u001B5\u0001\u001Bëøà", "\\am\u0006\u009FZ"), 356);
			progress(Localizer.GetText(DecodeString("\u0015/.\n\u001E\u0007TÄðÿùïÐÎÖú¡««»¸\u0082\u0098´\u008Eeizf", "ss}ë©"), written.Count.ToString(DecodeString("É¾", ""))), 40.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				IEnumerable<Modification> modifications = connection.GetItems<Modification>(request.SyncPoint);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.Modifications))
				{
					written = ExchangeSerializer.WriteItems(modifications, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("", "\u0090MyêÜ¼\u0089 ß\u00AD"), count.ToString(DecodeString("Ð\u0095", "t\u0003ý)\u0081LÅ"))), 40.0);
						}
					});
				}
			}
			VerifyExport<Modification>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("", "Ú\u0004\u0081õËë") + $"{written.Count:#,0}" + DecodeString("", "w\u0001Þå¢"), 374);
			progress(Localizer.GetText(DecodeString("¾{z~jk\u0008hLK-;$2:#\u0005\u0016\u0016åÌêðôÊÂÆÐ¯©", "\u0097\nêo\u00105"), written.Count.ToString(DecodeString("\u008Cù", "®\u0084äª\u0080nñ²§{_³"))), 40.0);
			using (BrainDataConnection connection = _connectionManager.OpenConnection(request.DataSourceId))
			{
				IEnumerable<AccessRule> accessRules = connection.GetItems<AccessRule>(request.SyncPoint);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.AccessRules))
				{
					written = ExchangeSerializer.WriteItems(accessRules, writer, (int count) =>
					{
						if (count % 10 == 0)
						{
							progress(Localizer.GetText(DecodeString("=\u0007öâæï\u008CìÈÇÑ·¸¶¾§\u0081\u008A\u009A\u0099Lb`n@FLSN", "ïÓ2\u0082J\u00A0tÄê"), count.ToString(DecodeString("\u0010U", "èZÇSô½»W\u001DA"))), 40.0);
						}
					});
				}
			}
			VerifyExport<AccessRule>(request, written);
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("", "") + $"{written.Count:#,0}" + DecodeString("", "\u009B/Y¦Ç¶á"), 392);
			progress(Localizer.GetText(DecodeString("¤\u0090\u009F\u0099\u008Fq\"VbQG]BX \r;<\u000C\u0003'\u001B\u000F÷ëÿûúÕ", "¹÷\u0093\u009CMcP"), written.Count.ToString(DecodeString("Þ§", ""))), 40.0);
			using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.Extras))
			{
				ExchangeSerializer.WriteItems(extras, writer);
			}
			_logger.Log(ExchangeLogLevel.Info, request, DecodeString("", "") + $"{extras.Count}" + DecodeString("¬ÑèÀÁÁ÷Þ§®¡ª¥\u0089\u009A\u0087\u0095ax", "#Öj(M\u0087Þ"), 401);
			progress(Localizer.GetText(DecodeString("1\u0003òæâã°àÔÃÕ³¼ª²\u009F\u0096\u008A\u009B\u0097@klsnW", ""), 0, false), 41.0);
			using (ZipOutputStream zip = _dataStore.CreateZipStream(request.ExchangeId, ExchangeFolders.Working))
			{
				HashSet<string> entryNames = new HashSet<string>();
				int packed = 0;
				foreach (Attachment attachment in filesToPack)
				{
					using (Blobs.BlobHandle blob = _blobStore.OpenAttachment(request.DataSourceId, attachment))
					{
						if (!blob.Exists)
						{
							manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedMissing;
							_logger.Log(ExchangeLogLevel.Error, request, DecodeString("ìÀÏ§¤\u00A0£·\u008B\u008BÓ\u008Em)qsz\u0005mGN +';8\n\u001FR\u001BìèìµèÌ\u008AÐÊÜ®¤¢¾ÎÉ\u0092\u0082\u008A&y|~\u0002K\\X\\e(<?\u0012H\u0001\u0019\t¤îêðÓÓ\u0080\u0095õ\u0087ðñ", "\u001BÆëßW\u000B¤g") + $"{attachment.Id}" + DecodeString("Z]ÈäñøÔÎÁÛ\u0086ã", "UÓ£©v\u009Bñ`}\u0094Ï\u0003UÄ") + attachment.Location, 418);
						}
						else
						{
							string entryName;
							if (attachment.Type == AttachmentTypes.InternalFile || attachment.Type == AttachmentTypes.InternalDirectory)
							{
								entryName = $"{attachment.SourceId}" + DecodeString("\u000B", "") + ZipHelper.AttachmentsFolder + DecodeString("&", "") + attachment.Location;
							}
							else if (attachment.Type == AttachmentTypes.NotesImage)
							{
								entryName = $"{attachment.SourceId}" + DecodeString("o", "") + ZipHelper.NotesFolder + DecodeString("º", "") + ZipHelper.ImagesFolder + DecodeString("¤", "") + attachment.Location;
							}
							else if (attachment.Type == AttachmentTypes.NotesResource)
							{
								entryName = $"{attachment.SourceId}" + DecodeString("J", "Õæ\u0088 iq\u0007\u0090D.A¯pU") + ZipHelper.NotesFolder + DecodeString("\u007F", "") + attachment.Location;
							}
							else if (attachment.Type == AttachmentTypes.NotesFile)
							{
								entryName = $"{attachment.SourceId}" + DecodeString("ã", "") + ZipHelper.NotesFolder + DecodeString("¨", "kò:îÑMm\u0012P") + ZipHelper.NotesFileName;
							}
							else
							{
								entryName = $"{attachment.SourceId}" + DecodeString("ò", "ê\u0082õz\u0080¶") + attachment.Location;
							}
							if (entryNames.Contains(entryName))
							{
								_logger.Log(ExchangeLogLevel.Warn, request, DecodeString("", "\t\u008C\u0002vôñø¦·") + entryName + DecodeString("HM0\u000EòåùôÿÑÉ\u0093Ûµ¼®µµ\u0089\u008E\u009C\u008D!zjurVO\u0012_/5n4(\u0017\u000B\u0012\u0010\u0012ããà»", "\u00815\u0099\u0016yV¨¼èó_I'") + $"{attachment.Id}" + DecodeString("\u001B", ""), 447);
							}
							else
							{
								entryNames.Add(entryName);
								int compressionLevel = 6;
								HostType hostType = _settings.HostType;
								if (hostType == HostType.Server || hostType == HostType.Cloud)
								{
									string extension = Path.GetExtension(entryName).ToLower();
									if (UncompressedExtensions.Contains(extension))
									{
										compressionLevel = 0;
									}
								}
								ZipHelper.AddEntry(zip, entryName, blob.Stream, compressionLevel);
							}
							manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.Included;
						}
					}
					packed++;
					if (packed % 10 == 0)
					{
						progress(Localizer.GetText(DecodeString("OihpTY\u001A~:9?%*\0\u00082\u000EõéìþðÁÅÆÿ©««¦", ""), packed.ToString(DecodeString("A&", "QRQ\u001A®´\u0089î¸TÖÛúè")), filesToPack.Count.ToString(DecodeString("»Ì", "Ëð\r,nD"))), 40.0 + (double)packed / (double)filesToPack.Count * 30.0);
					}
				}
				_logger.Log(ExchangeLogLevel.Info, request, DecodeString("KmlLXE][f", "\u000Cö5Õ") + $"{packed}" + DecodeString("\u0081éÛÂÜ§£¿¼\u008E\u0093Î³\u0095hna", "Bz\u0014ÐLrs5Á"), 476);
				using (StreamWriter writer = _dataStore.CreateWriter(request.ExchangeId, ExchangeFolders.Working, ExchangeFileNames.Manifest))
				{
					ExchangeSerializer.WriteItems(new ExportManifest[]
					{
						manifest
					}, writer);
				}
				string[] fileNames = new string[13];
				fileNames[0] = ExchangeFileNames.Manifest;
				fileNames[1] = ExchangeFileNames.Thoughts;
				fileNames[2] = ExchangeFileNames.Links;
				fileNames[3] = ExchangeFileNames.Tags;
				fileNames[4] = ExchangeFileNames.Attachments;
				fileNames[5] = ExchangeFileNames.Reminders;
				fileNames[6] = ExchangeFileNames.UserSettings;
				fileNames[7] = ExchangeFileNames.Pins;
				fileNames[8] = ExchangeFileNames.ThoughtProperties;
				fileNames[9] = ExchangeFileNames.ViewStates;
				fileNames[10] = ExchangeFileNames.Extras;
				fileNames[11] = ExchangeFileNames.Modifications;
				fileNames[12] = ExchangeFileNames.AccessRules;
				foreach (string name in fileNames)
				{
					AddExchangeFile(zip, request.ExchangeId, name);
				}
				_logger.Log(ExchangeLogLevel.Info, request, DecodeString("iy~v\u001F $8>\u0011I\u0011\u0013\u001Aàè³îÎ\u0088ÀÃÉ´¾¦", ""), 504);
			}
			result.FileSize = _dataStore.GetFileSize(request.ExchangeId, ExchangeFolders.Output, ZipHelper.ExportFileName);
			using (Stream exportStream = _dataStore.OpenStream(request.ExchangeId, ExchangeFolders.Output, ZipHelper.ExportFileName, FileAccess.Read, 0L, 0L))
			{
				result.Hash = WelreLio.Common.HashHelper.ComputeHash(exportStream);
			}
			return result;
		}

		private void AddExchangeFile(ZipOutputStream zip, Guid exchangeId, string fileName)
		{
			using (Stream stream = _dataStore.OpenStream(exchangeId, ExchangeFolders.Working, fileName, FileAccess.Read, 0L, 0L))
			{
				ZipHelper.AddEntry(zip, fileName, stream, 6);
			}
		}
	}
}
