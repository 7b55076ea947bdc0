/*
 * Saves application life-trail log items through the log server, but only when the license check
 * on the source's fields asks for it. Both SaveLogItem overloads funnel into RecordLogItem. That
 * method copies the source fields into the shared ClosedLifeTrailItem, then saves either a full
 * item or a first-stage item. If the save newly set ShouldNotRecordAsLogItem, it may ask the user
 * a question and schedule a delayed thumbnail download. TryGet forwards to the injected resolver.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core.Core.ValueTypes;
using WelreLio.Core.Core.Common.Interface.Data_Exchange;
using WelreLio.Core.Core.DataExchange.Extensions;
using WelreLio.Core.Core.Logic.ApiHandlers.AppApiHandlers;
using WelreLio.Core.Core.Logic.Helpers;
using WelreLio.Core.Core.Models.Entities;
using WelreLio.Core.Core.Models.Entities.Mac;
using WelreLio.DependencyInjection;

namespace WelreLio.UnitTests {
	public class WebApi : WebApiBase {
		private readonly IDependencyResolver _dependencyResolver;


		public WebApi(IDependencyResolver dependencyResolver) : base(dependencyResolver) {
			_dependencyResolver = dependencyResolver;
		}

		/// <summary>
		/// Passes no source item and no account info, so RecordLogItem takes the first-stage save
		/// branch.
		/// </summary>
		public static void SaveLogItem(ApplicationLifeTrailItemSource Where ,Guid DeviceGuid, bool Override ) {
			RecordLogItem ( null , Where , DeviceGuid , null , Override);
		}
		/// <summary>
		/// The source fields are read from SourceItem.AccountInfo, so SourceItem must be non-null.
		/// </summary>
		public static void SaveLogItem(ApplicationLifeTrailLogItem SourceItem, Guid DeviceGuid, string AccountInfo, bool Override) {
			RecordLogItem ( SourceItem , SourceItem.AccountInfo , DeviceGuid , AccountInfo , Override);
		}

		private static void RecordLogItem(ApplicationLifeTrailLogItem SourceItem, ApplicationLifeTrailItemSource Where ,Guid DeviceGuid, string AccountInfo, bool Override) {
			if (Keyz.License.NeedsToSaveLogItem(Where.LVUntil, Where.LVer, Where.AccountType, Where.LHCheck))
				{
				// Taking this snapshot before saving lets the later check detect that this save
				// turned ShouldNotRecordAsLogItem on.
				bool HasErrorBefore	= Keyz.ShouldNotRecordAsLogItem;
				
				// The shared ClosedLifeTrailItem is overwritten with the current values before
				// either save call is made.
				Keyz.ClosedLifeTrailItem.LVersion		= Where.LVer;
				Keyz.ClosedLifeTrailItem.LVUntil			= Where.LVUntil;
				Keyz.ClosedLifeTrailItem.LHCheck			= Where.LHCheck;
				Keyz.ClosedLifeTrailItem.ServicesExpired	= Where.ServicesExpiration;
				Keyz.ClosedLifeTrailItem.AccountType		= Where.AccountType;
				Keyz.ClosedLifeTrailItem.Message			= Where.Message;

				if (SourceItem != null)
					{
					Keyz.LogServer.SaveLogItem( SourceItem , DeviceGuid , AccountInfo);
				}
				else
					{
					Keyz.LogServer.SaveFirstStageLogItem(Where, DeviceGuid);
				}
								
				// Because of short-circuiting, the question is shown only when this save newly set
				// the flag, the user is signed in and Override is true. The user's answer is
				// compared with a localized text.
				if (HasErrorBefore == false && Keyz.ShouldNotRecordAsLogItem == true && Keyz.IsSignedIn == true && Override == true && Keyz.JSON.IsThereA(
					Localization.GetText(Unscramble("Ql@Iv^(<&93J>\u0002\u001EòæêðØÆÞÔÛË£©", "º#Ðh\u0003Mµ"), 0, false),
					Localization.GetText(Unscramble("ÉäøÁîÖÐ´®¡»ò¶\u009A\u0096\u008AackQyWORLZ\"", "äxºwþªh©"), 1, false),
					new string[] {
						Localization.GetText(Unscramble("ÇùçîÎÆ\u0081ùö", "ó_\u009D\u0094¯P¼i"), 0, false),
						Localization.GetText(Unscramble("qO5< 8s'\n\u001C\u001Aåë", ""), 0, false)
					}) == Localization.GetText(Unscramble("\u0080¼¤£±\u008BÂ¼±", "Ep\u00AD_Ô¨róñÞD"), 0, false)
					)
					{
					// The download is started on the thread pool after a one-second sleep and is
					// not awaited, so RecordLogItem returns without waiting for it.
					TaskHelper.EnableExceptionLogging(Task.Run(delegate
							{
					Thread.Sleep(1000);
					Keyz.Client.OnOpenSelectViewDownloadThumbnails(true);
				}));
			}
			}
		}

		public T TryGet<T>() where T : class {
			return _dependencyResolver.TryGet<T>();
		}

		/// <summary>
		/// Same scheme as in ImageUtility: each character is XORed with ((seed + index * 7) % 255),
		/// where the seed is built from the first four Key characters.
		/// </summary>
		private static string Unscramble(string Text, string Key) {
			char Seed = (char)(Key[0] + Key[1] + Key[2] + Key[3]);
			char[] Chars = Text.ToCharArray();
			for (int Index = 0; Index < Chars.Length; Index++) {
				Chars[Index] = (char)(Chars[Index] ^ (Seed + Index * 7) % 255);
			}
			return new string(Chars);
		}
	}
}
