/*
 * Brings locally stored client data up to CurrentVersion by running numbered steps in ascending
 * order, but only when the app environment reports Primary. Migrate reads the stored version from
 * the settings object and maps each non-public instance method of this class that carries
 * MigrationVersionAttribute to its number. It invokes the methods numbered above the stored
 * version, and writes CurrentVersion back only after all of them finish. Most steps share one
 * shape: list brains and accounts through a client connection (GetAccounts adds a local
 * pseudo-account), pair each brain with its account, build a read-write descriptor and rewrite
 * records through a brain connection, logging and skipping a brain whose work throws. Other steps
 * move or delete files, adjust account rows or set a settings flag, and every log text is produced
 * at the call by DecodeString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx;
using WelreLio._x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_;
using WelreLio._x______xxxx_x_x__x_xx_._x_x_xxxx_xx__xxx_x_x_;
using WelreLio._x______xxxx_x_x__x_xx_.__xxxxx___xx___xx_xxx___;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio { 
	namespace _x______xxxx_x_x__x_xx_.____x____x___x_x___xxx {
		/// <summary>
		/// Holds no mutable state of its own. Progress lives in the settings version value, so a
		/// run that stops partway leaves that value unchanged and the next Migrate call starts
		/// again from the same point.
		/// </summary>
		public sealed class ClientMigrationManager {
			/// <summary>
			/// Highest step number. Migrate runs steps up to and including it and then stores it. A
			/// new step needs a method tagged with the next number and a raise of this constant; a
			/// number with no tagged method is passed over without any message.
			/// </summary>
			private const int CurrentVersion = 41;

			private readonly _xxx__xx_x_xxx_x__xxx_x_ _appEnvironment;
			private readonly _x_x__x__x_xxx__xx_x____ _pathProvider;
			private readonly ___x_xxxxxx____xxxxx_xx _storageLocations;
			private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
			private readonly __xx_xxxxx___xxx__ _settings;
			private readonly IBrainDataConnectionManager _brainConnectionManager;
			private readonly ICoreBlobStore _blobStore;
			private readonly _xx__xxxx___xx__xxxx_xx _operationProcessor;
			private readonly _xx__x_xx_xxxx_xx___xx _identityProvider;
			private readonly IClientDataConnectionManager _clientConnectionManager;

			/// <summary>
			/// Stores each dependency as given. Different steps use different subsets of these, and
			/// some steps use none of them.
			/// </summary>
			public ClientMigrationManager(_xxx__xx_x_xxx_x__xxx_x_ appEnvironment, _x_x__x__x_xxx__xx_x____ pathProvider, ___x_xxxxxx____xxxxx_xx storageLocations, IBrainFilePathResolverFactory filePathResolverFactory, __xx_xxxxx___xxx__ settings, IBrainDataConnectionManager brainConnectionManager, ICoreBlobStore blobStore, _xx__xxxx___xx__xxxx_xx operationProcessor, _xx__x_xx_xxxx_xx___xx identityProvider, IClientDataConnectionManager clientConnectionManager) {
				_appEnvironment = appEnvironment;
				_pathProvider = pathProvider;
				_storageLocations = storageLocations;
				_filePathResolverFactory = filePathResolverFactory;
				_settings = settings;
				_blobStore = blobStore;
				_brainConnectionManager = brainConnectionManager;
				_operationProcessor = operationProcessor;
				_identityProvider = identityProvider;
				_clientConnectionManager = clientConnectionManager;
			}

			/// <summary>
			/// Compares only the stored version with CurrentVersion. It does not look at the
			/// Primary check, so it can return true while Migrate would return without doing
			/// anything.
			/// </summary>
			public bool IsMigrationNeeded() {
				return _settings.__xx_xx_x___x__xxx__x < CurrentVersion;
			}

			public void Migrate() {
				// Any environment other than Primary leaves data and the stored version untouched.
				if (_appEnvironment.___x_x_xxx_xx__x___x_x_x != __x_xxx_x_x_x___x_x___.Primary) {
					return;
				}

				// Opens a client connection and makes one call on it before any version check. A
				// failure here is logged and does not stop the migration that follows.
				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						connection.__xx__x____x___xx____xx_();
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("wA#\">!5\u000C\u0004Q\u001B\u001Eóêüï\u0082ÞØÞÒ\u00A0ì²®\u0095\u008D\u0082\u0086\u0089lbt:UG\u000F[T#93-\u0005G\r\u0019\u0015æäå¸ûÇÙÕ\u009B¤»¿ºþ\u0095\u009E\u0096×t8\"->", "Ý½\u00A0õÈò°") + string.Format("{0}", ex)));
				}

				Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("áÜ´³§»»Ã¹\u0092\u0090ejoCyQYXWQ|m", "¾ûr\u0085\u0098p") + string.Format("{0}", _settings.__xx_xx_x___x__xxx__x) + DecodeString("/(LcoVN\\M`\u0014-=9\u000E\u000B'\u001D\rõäûõ\u0098\u0089", ".;x\u001F\u00919") + string.Format("{0}", CurrentVersion)));
				// Already at or past CurrentVersion, for example with a stored 41 or a higher
				// value, so there is nothing to run.
				if (_settings.__xx_xx_x___x__xxx__x >= CurrentVersion) {
					return;
				}

				// Captured once because the settings value is not raised until every step has run.
				// During the loop the stored value therefore still equals startVersion, which
				// MigrateToVersion29 depends on.
				int startVersion = _settings.__xx_xx_x___x__xxx__x;

				// Reflection finds the steps, so a step method has to be a non-public instance
				// method of this class for Migrate to see it.
				MethodInfo[] methods = typeof( ClientMigrationManager ).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic);
				Dictionary<int, MethodInfo> migrations = new Dictionary<int, MethodInfo>();

				foreach(MethodInfo method in methods) {
					MigrationVersionAttribute attribute = method.GetCustomAttribute<MigrationVersionAttribute>();
					if(attribute != null) {
						// Indexer assignment means two methods tagged with the same number do not
						// raise an error; the one met later in reflection order replaces the
						// earlier one.
						migrations[attribute.Version] = method;
					}
				}

				// Example: a stored 35 runs 36, 37, 38, 39, 40 and 41 in that order. A stored 7
				// starts at 8, finds no method for 8, and continues at 9, then 19, 20 and so on.
				for(int version = startVersion + 1; version <= CurrentVersion; version++) {
					if(migrations.ContainsKey(version)) {
						MethodInfo migration = migrations[version];
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "\u001Eå|M\u0096") + string.Format("{0}", version)));
						// An exception thrown inside a step arrives here wrapped in
						// TargetInvocationException and ends Migrate before the version is saved.
						// The steps that already ran in this pass run again next time, so each
						// step has to tolerate being repeated.
						migration.Invoke(this, new object[] { });
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("\u00AD\u009B\u0097h{gsy\u0004F[^2&:<3\rJ\u0017\u0017\r¦ûñéÑÀßÙ\u009E", "ION0Eu2n") + string.Format("{0}", version)));
					}
				}

				// Written only after the loop, so the stored version never points to a partly
				// applied step.
				_settings.__xx_xx_x___x__xxx__x = CurrentVersion;
			}

			[MigrationVersion(6)]
			private void MigrateToVersion6() {
				// Reads every row of one entity type and passes each row to a connection call,
				// then makes one closing call after the loop. Nothing here catches errors, so a
				// failure ends Migrate.
				using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
					foreach(___xxx__xxxx_xxxx_______ entry in connection.___x__xx__x__xx__x__x_x<___xxx__xxxx_xxxx_______>()) {
						connection._xxxx_x__x_x__xxxx__xx_(entry);
					}

					connection.___x_xx_x_x__x_xx_x_x__();
				}
			}

			[MigrationVersion(9)]
			private void MigrateToVersion9() {
				// Start as empty lists so that a failed read below leaves the loop with nothing to
				// do instead of a null reference.
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();

				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					// Returns null when no account owns the brain, and the brain is then skipped.
					// If two accounts share the id, SingleOrDefault throws outside the inner try,
					// which ends Migrate.
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("¢\u008BnkjenMEU\u0019\u000E(:0/C\u0007\u0018\u001F\rçùýôÌ\u0089ÖØÌå\u008E¡»\u0088\u0086Ï\u008DÍx 3ORM]\u0016Fu6rq\u001BU\u0013U\u0013åªê«â\u008F", "ION0Eu2n"), brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xxx_x__x_x_xxxx_____x_, i + 1, brains.Count));
						// The descriptor combines the account's fields with the brain's and opens
						// the brain in ReadWrite mode. The same construction recurs in each
						// per-brain step.
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true);

						try {
							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								// ToList takes a snapshot of the internal-file attachments before
								// the blob store is called for each one, so those calls do not run
								// while the query is still being enumerated.
								foreach(__xx__xxx_xx___xxxxx___x attachment in brainConnection._x_xx_x__x___xx_xx___<__xx__xxx_xx___xxxxx___x>().Where(a => a.Type == _xx_xx__xxxxx_x_xxxxx_x.InternalFile).ToList()) {
									_blobStore._xx_xx___xx_xx_x_xx_____(brainDescriptor, attachment);
								}
							}
						} catch(Exception ex) {
							Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
						}
					}
				}
			}

			/// <summary>
			/// Turns an encoded literal into text. Each character is XORed with a mask that depends
			/// on its position. The key needs at least four characters, because only the first four
			/// are read, and an empty text returns an empty string.
			/// </summary>
			private static string DecodeString(string text, string key) {
				// The four key characters are summed and cast to char, so the seed wraps modulo
				// 65536.
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for(int index = 0; index < chars.Length; index++) {
					// The % operator binds tighter than ^, so the mask is (seed + index*7) % 255
					// and stays in 0..254. Example: with a seed of 300, position 0 uses 45 and
					// position 2 uses 314 % 255 = 59.
					chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
				}
				return new string(chars);
			}

			[MigrationVersion(19)]
			private void MigrateToVersion19() {
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();

				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("\r\u0016\u0004\u0011\u001Cóôçûû\u0083éÐÔÚ¨©µ©§\u009F\u0095\u0099\u008A&^`zV\\C\u0017S,+!;\u0015\u0001\0\u0018]âäà¹âÕÏÜÒã±á¥óÆ¸\u0087\u009Eq*j)b\u0006\u0005O\t?i?1~\u001E_\u000ES", "<ºró"), brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xxx_x__x_x_xxxx_____x_, i + 1, brains.Count));
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true);

						try {
							// The first connection makes a single call on the brain and closes.
							// The second connection is opened afterwards for the event updates.
							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								brainConnection.__xx__xxxx_x___x__xxxxxx();
							}

							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								// Only events whose Status is Undefined are changed. ToList fixes
								// the set before any of them is saved.
								foreach(_xxxxx___xxx_x_xx___x__x calendarEvent in brainConnection._x_xx_x__x___xx_xx___<_xxxxx___xxx_x_xx___x__x>().Where(e => e.Status == _xxx___xx_x__xxx_x_xxx.Undefined).ToList()) {
									calendarEvent.Status = _xxx___xx_x__xxx_x_xxx.Confirmed;
									brainConnection._xx_x____xxxxxxx__x__xx(calendarEvent, false, false, false);
								}

								// Called once, after every event in the brain has been saved.
								brainConnection._xx___xxxx_xx_x_x___x__();
							}
						} catch(Exception ex) {
							Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
						}
					}
				}
			}

			[MigrationVersion(20)]
			private void MigrateToVersion20() {
				// Repeats step 19 in full. A run starting at 18 or below therefore executes step
				// 19's work twice.
				MigrateToVersion19();
			}

			[MigrationVersion(21)]
			private void MigrateToVersion21() {
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();

				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("º\u0083\u0097cb}fuMM\u0011vP2('{&\u0008\u0004\u00162àâôîÉ\u0088ìÙÏ¶®±\u00AD\u0089\u0088\u0080Õ\u009Aky2[RFG[\u001C", "\rû\u0011Ð\u000F¬") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("", "ION0Eu2n") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("\u0092\u0091", "®\u0086»Á?&¥S") + string.Format("{0}", i + 1) + DecodeString("\u0083Å×\u0098", "ION0Eu2n") + string.Format("{0}", brains.Count) + DecodeString("_", "ION0Eu2n")));
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true);

						try {
							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								// The list is fetched once, so the count that is logged matches
								// the loop below.
								List<__xx__xxx_xx___xxxxx___x> attachments = brainConnection._x_xx_x__x___xx_xx___<__xx__xxx_xx___xxxxx___x>().Where(a => a.Type == _xx_xx__xxxxx_x_xxxxx_x.InternalFile).ToList();

								Log.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "ION0Eu2n") + string.Format("{0}", attachments.Count) + DecodeString("", "ION0Eu2n") + string.Format("{0}", brainInfo.____xx_xx__xxx__xxx___x_)));

								foreach(__xx__xxx_xx___xxxxx___x attachment in attachments) {
									// Asks the blob store for the stored length of each internal
									// file.
									_xx_x_xxxx__xx_____x___<long> dataLength = _blobStore.___x__xx__xxxxxxxxxx__x_(brainDescriptor, attachment);
									// The first call reports whether the result holds a value.
									// Only when it does, and that value differs from the recorded
									// DataLength, is the row rewritten. Example: recorded 100,
									// stored 96, so DataLength becomes 96 and the row is saved.
									if(dataLength._x_x__xx_____x__x__x_x__() && attachment.DataLength != dataLength.Item) {
										Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("øÿÆÍ¡\u008BgkeqqA\rZT6,#w2\0\u0002\u0014\u000Eé¨éäòÉ\u008B", "!(q\u001E\u001CÎ") + string.Format("{0}", attachment.DataLength) + DecodeString("ó®\u008EÈ", "{3î6²26\u00A00a") + string.Format("{0}", dataLength.Item) + DecodeString("j77-F", "ION0Eu2n") + string.Format("{0}", attachment.Id)));
										attachment.DataLength = dataLength.Item;
										brainConnection._xx_x____xxxxxxx__x__xx(attachment, false, false, false);
									}
								}

								brainConnection._xx___xxxx_xx_x_x___x__();
								Log.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("×ññÏÞÜÞ¦é³¿»\u0086\u0087\u009A\u0094e)~xj@_\u0013S/h-$<\r\u0005R", "lÁ\u0005^dý\u000B") + string.Format("{0}", brainInfo.____xx_xx__xxx__xxx___x_)));
							}
						} catch(Exception ex) {
							Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("áÓÑÜ°³§º²Ã\u009D\u0099\u0091lb.`lGKEQQ!m:4\u0016\u000C\u0003W:äøòÖÄÆÈÂÕä\u00AD½«À\u0085\u009C\u0094\u0095j+", "\u0002MÞv\u009E") + string.Format("{0}", brainInfo.____xx_xx__xxx__xxx___x_) + DecodeString("ÕÖ", "ION0Eu2n") + string.Format("{0}", ex)));
						}
					}
				}
			}

			/// <summary>
			/// No body. Migrate still finds this number, logs around the call and moves on.
			/// </summary>
			[MigrationVersion(22)]
			private void MigrateToVersion22() {
			}

			/// <summary>
			/// Shared by step 32. It walks the brains the same way as the other steps and hands the
			/// three flags straight to one brain-connection call.
			/// </summary>
			private void RunBrainMaintenance(bool firstOption, bool secondOption, bool thirdOption) {
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();

				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("~6#=<6\u0008\nT(çèâôöñÃØß¯»ï°²\u0096Ë°\u008B`aa6f\u0014V\u001E\u0019\u00154+'|\u0018[\u000CXWý¿é»ÍÏ\u0090Ì\u008D¸å", "\u0013ßUóÉ$BXÍ«\u0012"), brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xxx_x__x_x_xxxx_____x_, i + 1, brains.Count));
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true);

						try {
							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								// The progress callback takes current, total and message and
								// ignores all three.
								brainConnection._____x___x_x_x_xxx_x__x_((int current, int total, string message) => {
								}, firstOption, secondOption, thirdOption);
							}
						} catch(Exception ex) {
							Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
						}
					}
				}
			}

			[MigrationVersion(23)]
			private void MigrateToVersion23() {
				// Works on the parent directory of the path that the path provider returns for the
				// decoded name, not on that path itself.
				DirectoryInfo directory = Directory.GetParent(_pathProvider.____xx_x_x___xxx___xx(DecodeString("àþÿôÙ\u0089ÍÚÑ", "\u008Aü«QE\u0016@Âú")));
				if(directory.Exists) {
					// EnumerateFiles is lazy, so files are deleted while the listing is still
					// being read. A Delete that throws escapes this method and ends Migrate.
					IEnumerable<FileInfo> files = directory.EnumerateFiles(DecodeString("22@LBR!&>y.\u000B\u000B", "~þ7c\u008F¼²E\u0090pÑÆnw"));
					Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("ÔòÀÍÁÓ¯¯ï¦¯\u0081\u009D\u009B\u0096t{co=BJ[U%#n3=\u0015\u0003\u0012\u0017\u0011¦ÿñøÍÛÔÄ\u009E£¾¼·Á", "ION0Eu2n") + directory.ToString()));
					foreach(FileInfo file in files) {
						file.Delete();
					}
				}
			}

			[MigrationVersion(24)]
			private void MigrateToVersion24() {
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();

				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("ÝæôÁÌÃÄ×««ó·\u0088\u008F\u009D\u0097\u0089lc}:\u0013\u001C\u000F\u001EY%?3y\t\t\u001A\u0010\u001Bñãåá¿ÅÅÑØ©àð±±\u0097Ì±\u0088c`~7", "p¡\u001D^\u0010êé") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("ÈË§\u008Adz/", "\r0ÕÑw\u0012") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("£¢", "ION0Eu2n") + string.Format("{0}", i + 1) + DecodeString(" hh5", "ION0Eu2n") + string.Format("{0}", brains.Count) + DecodeString("H", "ION0Eu2n")));
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true);

						try {
							__xxxx_____x_xx_xxxxxx_x brainSettings;
							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								brainSettings = __xxxx_____x_xx_xxxxxx_x.___xxx_x____x_________x_(brainConnection._x_xx_x__x___xx_xx___<___x_x_x__x_x__x__xx___x>(), brainDescriptor._xx_xx___xxx_____x_x_x_);
							}

							_x_____xxx_xx_x____ pathResolver = _filePathResolverFactory.__xxxxxx_xx_xxxx___x__x(brainDescriptor);
							__x__x_xx_xx_x__x__x____ identity = _identityProvider.__xxxx___xx____xx___xxx_(brainInfo.__xxx_x__x_x_xxxx_____x_, brainInfo.__xxxxxxxxx_xxxxx___);
							___x_x____xxx___x__xxxxx operation = new ___x_x____xxx___x__xxxxx(_xx__x_xx_x_xx_xx__xxxx.__xx_x_x_x__x_x_xx__x_._xx_x_x__xxx_x_x____x_x(brainDescriptor._xx_xx___xxx_____x_x_x_, brainSettings), brainDescriptor.__xxxx___xx_x_xx__x_x__x, _identityProvider._____xx_x_xx_x__x_x_xx_(brainDescriptor.__xxxx___xx_x_xx__x_x__x), _identityProvider.__x____xx____xx__xx_x__(brainDescriptor.__xxxx___xx_x_xx__x_x__x), brainDescriptor, pathResolver, __xxxx___x_x_x__xx____x._x_xx__x_xx__xx_xxx_____, true, "", identity);
							_operationProcessor._xxxx_xxxx__x___xx_xx___(operation);
						} catch(Exception ex) {
							Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("T`|C]@R-'p 6\u000C\0\u0016Zñúàõø×ØÛ×§ç£¼»\u0091\u008B\u0085\u0091oi.'(\u0003\u0002UYK'm=5\u0016\u000C\u0017\u0005\u0017ñõ³ùÉÍÌÝ\u0094ä\u00AD½«À¥\u009C\u0094\u0095j+", "¡T±i\u0092»") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("EP\"\ràþ³", "5KD¤") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("ïü", "+±\u001AÞ\u0090åd") + string.Format("{0}", ex)));
						}
					}
				}
			}

			[MigrationVersion(25)]
			private void MigrateToVersion25() {
				// GetFiles returns full paths of the files in the storage folder whose names match
				// a decoded prefix followed by the first extension constant.
				foreach(string file in Directory.GetFiles(_storageLocations._x___xxx__x___x___x__xxx(), DecodeString("´", "\u000F\u0015M-§Y") + DatabaseFolderHelpers.___xxx_xx_xx_x_xx__xxxx)) {
					// Removes the first extension by length and appends the second. Example: a
					// path ending in name plus first extension becomes the same path with the
					// second extension.
					string targetFile = file.Substring(0, file.Length - DatabaseFolderHelpers.___xxx_xx_xx_x_xx__xxxx.Length) + DatabaseFolderHelpers._x___x_xx_xxx__xx__xx_x;
					// When the target already exists it is kept and the old-extension file is
					// removed; otherwise the file is renamed into place.
					if(File.Exists(targetFile)) {
						File.Delete(file);
					} else {
						File.Move(file, targetFile);
					}
				}
			}

			[MigrationVersion(26)]
			private void MigrateToVersion26() {
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();

				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "«\u0098\"8i`~ö\u001D§,") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("jm!(\u0007\u001BP", "ION0Eu2n") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("\u0015\u0014", "ION0Eu2n") + string.Format("{0}", i + 1) + DecodeString("ê¾¾ÿ", "ION0Eu2n") + string.Format("{0}", brains.Count) + DecodeString("a", "Æs\u0082\u008BÃÂ±")));
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true);

						try {
							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								foreach(_xxxxx___xxx_x_xx___x__x calendarEvent in brainConnection._x_xx_x__x___xx_xx___<_xxxxx___xxx_x_xx___x__x>()) {
									// Only events whose Location is null are written, so running
									// the step again changes nothing.
									if(calendarEvent.Location == null) {
										calendarEvent.Location = "";
										brainConnection._xx_x____xxxxxxx__x__xx(calendarEvent, false, false, false);
									}
								}

								brainConnection._xx___xxxx_xx_x_x___x__();
							}
						} catch(Exception ex) {
							// A failure in one brain is logged with the brain's fields and the
							// loop continues with the next brain.
							Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("Cuw~R]YXPe;;3\r\rO\u0006\u000Fëè÷êÓÎÀÒ\u009C®£¶ª¾\u0092\u0084\u009B\u0095#8'8yI_\u0014Y0(99~", "¥\u001EPñ½ )B5\u0011") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("", "ÆÌ\u00902TÐ\u001AS") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("³°", "\u0083YâÉ¸xÁ\u00AD") + string.Format("{0}", ex)));
						}
					}
				}
			}

			/// <summary>
			/// Kept empty; the number still counts as a step during the run.
			/// </summary>
			[MigrationVersion(27)]
			private void MigrateToVersion27() {
			}

			[MigrationVersion(28)]
			private void MigrateToVersion28() {
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();

				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("|AU\"-<%4\n\u000CR\u0014éàüôèÊÅß\u0098\u008Dþí²´\u0090É\u0092\u0085\u009Foc4", "\u00ADqw\u0095\u0008") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("³\u0086ØÇÞ°é", "\u0004#0HYÎË") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("ïþ", "5&\u0092áã\u0004¥¯") + string.Format("{0}", i + 1) + DecodeString("\u0084ÄÔ\u0099", "NûgòPÌ»\u0004") + string.Format("{0}", brains.Count) + DecodeString("¬", "ION0Eu2n")));
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true);

						try {
							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								foreach(_xxxxx___xxx_x_xx___x__x calendarEvent in brainConnection._x_xx_x__x___xx_xx___<_xxxxx___xxx_x_xx___x__x>()) {
									// Events that already have an ExternalId are left alone. This
									// keeps a second run from rewriting ids.
									if(calendarEvent.ExternalId == null) {
										if(!calendarEvent.RecurringEventId.HasValue) {
											// A standalone event takes its own Id as text, with
											// every occurrence of a decoded substring removed.
											calendarEvent.ExternalId = calendarEvent.Id.ToString().Replace(DecodeString("î", "Ö\u009B&+;Ê¯V\u009F"), "");
										} else {
											// A recurring instance takes the parent id, a decoded
											// separator and its original start. In a custom format
											// string T and Z are copied literally, so the stamp
											// shows the stored time as it is, without converting
											// to UTC. A null OriginalStartDateTime throws, which
											// abandons the rest of this brain.
											calendarEvent.ExternalId = calendarEvent.RecurringEventId.Value.ToString().Replace(DecodeString("ò", "ION0Eu2n"), "") + DecodeString(":", "\u0003Ú¡åvåN$Û´»\u0011«}|") + string.Format("{0:yyyyMMddTHHmmssZ}", calendarEvent.OriginalStartDateTime.Value);
										}
										brainConnection._xx_x____xxxxxxx__x__xx(calendarEvent, false, false, false);
									}
								}

								brainConnection._xx___xxxx_xx_x_x___x__();
							}
						} catch(Exception ex) {
							Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "dÑà0õ") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("£¶è×ÎÀ\u0099", "ION0Eu2n") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("\u0002\u001F", "ë<k¤/8±") + string.Format("{0}", ex)));
						}
					}
				}
			}

			[MigrationVersion(29)]
			private void MigrateToVersion29() {
				// Reads the stored version, which during the run still equals the starting
				// version. Example: starting at 20, step 26 already ran in this pass and is
				// skipped here; starting at 27, 26 did not run now and is run here.
				if(_settings.__xx_xx_x___x__xxx__x >= 26) {
					MigrateToVersion26();
				}
			}

			[MigrationVersion(30)]
			private void MigrateToVersion30() {
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();

				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "ION0Eu2n") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("\u00AD¨ÚåøÖ\u008B", "l,;\u00AD\u0002#") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("¢¡", "ION0Eu2n") + string.Format("{0}", i + 1) + DecodeString("\u0099¯¡î", "_\u0091äã¯\u00A0Íá¨") + string.Format("{0}", brains.Count) + DecodeString("I", "óð\u0081ù4÷v'G¦")));
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true);

						try {
							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								// The set holds the ids derived from this brain's id for each
								// setting key number that is tried.
								HashSet<Guid> knownSettingIds = new HashSet<Guid>();
								// Keys 0 through 98 are cast to BrainSettingKey whether or not
								// that enum defines a name for each value.
								for(int key = 0; key < 99; key++) {
									Guid settingId = ___x_x_x__x_x__x__xx___x.__xxxx__x__xx_________(brainInfo.__xxxxxxxxx_xxxxx___, (BrainSettingKey)key);
									knownSettingIds.Add(settingId);
								}

								// Where is lazy, so Count and the foreach each rescan the same
								// fetched sequence and apply the filter again.
								IEnumerable<___x_x_x__x_x__x__xx___x> unknownSettings = brainConnection._x_xx_x__x___xx_xx___<___x_x_x__x_x__x__xx___x>().Where(setting => !knownSettingIds.Contains(setting.Id));

								int unknownCount = unknownSettings.Count();
								if(unknownCount > 0) {
									foreach(___x_x_x__x_x__x__xx___x setting in unknownSettings) {
										// Each setting whose id is outside the derived set is
										// passed to this connection call one at a time.
										brainConnection._xxxxx__xxxx___x__x__xxx(setting);
									}

									Log.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "³=\u0004ßñ)Ò[\u0006²m") + string.Format("{0}", unknownCount) + DecodeString("\u0010^P3-?3\u0005H\r\u0004\u001Cíå²êÅÓÚÜÒ¤¹ñ±±Æ\u008F\u0086\u009Ajd1", "+R[W\u0001°\u007F") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___)));
								}

								// Fetched again, so only rows that still exist after the loop
								// above are given the current UTC time as SyncUpdateDateTime and
								// saved.
								foreach(___x_x_x__x_x__x__xx___x setting in brainConnection._x_xx_x__x___xx_xx___<___x_x_x__x_x__x__xx___x>()) {
									setting.SyncUpdateDateTime = DateTime.UtcNow;
									brainConnection._xx_x____xxxxxxx__x__xx(setting, false, false, false);
								}

								Log.____xx_xxxx___xxxx_xxx(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", ":P\u001A\u001Bòg") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___)));
								brainConnection._xx___xxxx_xx_x_x___x__();
							}
						} catch(Exception ex) {
							Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("cUW^2=980E\u0008\u0006\u0008èæè¶ðÍÌÀØ´®¡»üÐÚÑ\u009Eou.wnBC_\u0018", "{à5\u00941ËÀXE\u0095\u009BÖ°ß-") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("À\"", "\u008E*Ã~Ú\u0007") + string.Format("{0}", ex)));
						}
					}
				}
			}

			[MigrationVersion(31)]
			private void MigrateToVersion31() {
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();

				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("6\u001F\u001B\u0018çúãþðÂ\u008CÞÓ¦º®¢´\u008B\u0085ÒÊ0(iyo\u0004I@X))n", "¥\u001BÆÞ9©\u009COÒH!") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("íèº¥¸\u0096Ë", "ION0Eu2n") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("\u000F\u001E", "ION0Eu2n") + string.Format("{0}", i + 1) + DecodeString("T\u0014ä©", "îa\u0095\u008EØ!¦^") + string.Format("{0}", brains.Count) + DecodeString("å", "tmswÔ«\u0090\u009DVÑ½\u0096aD3")));
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true);

						try {
							using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
								List<_xxxxx___xxx_x_xx___x__x> events = brainConnection._x_xx_x__x___xx_xx___<_xxxxx___xxx_x_xx___x__x>();
								// Only all-day instances that belong to a parent event are
								// considered. ToList fixes that set before any update.
								foreach(_xxxxx___xxx_x_xx___x__x eventInstance in events.Where(e => e.IsAllDay && e.RecurringEventId.HasValue).ToList()) {
									// Single throws when the parent id has no match or more than
									// one match in the list. That exception is caught per brain
									// and stops the updates for that brain.
									_xxxxx___xxx_x_xx___x__x recurringEvent = events.Single(e => e.Id == eventInstance.RecurringEventId);
									// Matches only ids in the exact parent, separator and
									// full-timestamp form written by step 28; ids in any other
									// form are left as they are.
									if(eventInstance.ExternalId == recurringEvent.ExternalId + DecodeString("\u009D", "|øéc\u001Bâ|\u0014x") + string.Format("{0:yyyyMMddTHHmmssZ}", eventInstance.OriginalStartDateTime.Value)) {
										// Example: a full stamp of date, T, time and Z is reduced
										// to the eight-digit year, month and day part.
										// SyncUpdateDateTime is also moved to now.
										eventInstance.ExternalId = recurringEvent.ExternalId + DecodeString("s", "ION0Eu2n") + string.Format("{0:yyyyMMdd}", eventInstance.OriginalStartDateTime.Value);
										eventInstance.SyncUpdateDateTime = DateTime.UtcNow;
										brainConnection._xx_x____xxxxxxx__x__xx(eventInstance, false, false, false);
									}
								}

								brainConnection._xx___xxxx_xx_x_x___x__();
							}
						} catch(Exception ex) {
							Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("®\u008A\u009Adx{\u007FrJ\u000BEQ)++u,\u0011\u0005\u0012\u001D\u000Cõäúü\u0082ÄÙÐÌ¤¸ºµ\u008FÈÜÇÝcca:CZN_Sd", "<ßÜò{\u000CN\"\u0012") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("ÚÝp\u007Fvh\u0001", "ION0Eu2n") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("JW", "\u00804Íí×\u0007?6\u000Cü") + string.Format("{0}", ex)));
						}
					}
				}
			}

			[MigrationVersion(32)]
			private void MigrateToVersion32() {
				// All three maintenance flags are passed as true.
				RunBrainMaintenance(true, true, true);
			}

			[MigrationVersion(33)]
			private void MigrateToVersion33() {
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();
				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				foreach(_xxxx_xx_x_xx_x__xxx_xxx account in accounts) {
					// Creates one descriptor per account, including the local pseudo-account. The
					// brain id is derived from the account id and the extra text is empty.
					_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, _xx____x__xx___xx_xx_x__._x__x_x_x________xx(account._x_x__xxxxx_x__x__x___xx), "", ____xxxx_x__xx__x__x___.ReadWrite, true);
					// The target folder is resolved from the account id through that descriptor's
					// path resolver.
					string targetPath = _filePathResolverFactory.__xxxxxx_xx_xxxx___x__x(brainDescriptor)._x_x__x___x_xx__x__xxxx(_xx____x__xx___xx_xx_x__._x_xx_x_xxxxx_xxx_xx_xx(account._x_x__xxxxx_x__x__x___xx));
					// The source is a folder with a fixed name in the same parent directory as the
					// target.
					string sourcePath = Path.Combine(Directory.GetParent(targetPath).FullName, ___x_xx_xxx_______x__x__.__xx____xxx__xx__xxxxxxx);
					if(Directory.Exists(sourcePath)) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("²ih3XSIFX\u007F+3r?\u000F\u000B\n\u0010\u000E£ïéñìÒÞ\u0094Ú¶é", "R8\u0003p,ýÎ{roqÒ¼¿") + sourcePath));
						// Moves the folder only when nothing exists at the target yet; otherwise
						// it logs and leaves both folders in place.
						if(!Directory.Exists(targetPath)) {
							Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("¶l|xvx\u0006oFZ+'\u00128&E\u0018\u001CZççãòøÖ\u008B", "ëÎÐp\\³b\u001AñüÔºù~Ö") + targetPath));
							Directory.Move(sourcePath, targetPath);
							Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("\u001B0\u000B\u001D\u0018\u001Eöìô·óÊÚÖ\u009A§º\u00A0»ý", "Â.\u007Fç\u0005PÍM¿¸-ô\u0014") + sourcePath + DecodeString("D\u001F\u001DY", "¬pfà\u0089t") + targetPath));
						} else {
							Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("jDF\u0019-(8<2\u0004J3\n\u001EïãÖôÚ\u0089ÄØ\u009E££¿¾\u0084\u009AÏ", "ION0Eu2n") + targetPath + DecodeString("", "¶Wn\u0019\u0096Dð\u000C")));
						}
					}
				}
			}

			[MigrationVersion(34)]
			private void MigrateToVersion34() {
				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						foreach(_xxxx_xx_x_xx_x__xxx_xxx account in GetAccounts(connection)) {
							// Only accounts whose Guid field is Guid.Empty have the flag cleared
							// and are written back.
							if(account.__x_x_xx_x_xxx__x___xxx_ == Guid.Empty) {
								account.__xx_xx__x_x_xxx_xxxxx__ = false;
								connection.___x__xx_x_xxxxx_x_x__x_(account);
							}
						}

						// One closing call after all account rows have been handled, including
						// when no row changed.
						connection.___x_xx_x_x__x_xx_x_x__();
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}
			}

			[MigrationVersion(35)]
			private void MigrateToVersion35() {
				try {
					string value;
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						// Reads one stored value from the client connection by a decoded key.
						value = connection._x__xx___x__x_x__x_____(DecodeString("Ê>É>Æ¾Ç>È:ï#ýæcù5î?LÑ", "}+Ãø)ë:ýßAi\u0013Õ"));
					}

					// Any other value, including null, leaves the settings flag as it was.
					if(value == DecodeString("ÖÛÅÒ", "ION0Eu2n")) {
						_settings.___x_xx___xx_xxx_xxx____ = true;
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}
			}

			[MigrationVersion(36)]
			private void MigrateToVersion36() {
			}

			/// <summary>
			/// Returns the stored accounts plus one account built here, so brains tied to the local
			/// account id also find a match in the per-brain loops.
			/// </summary>
			private List<_xxxx_xx_x_xx_x__xxx_xxx> GetAccounts(__xx_x_x____x__xxx_x___x connection) {
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = connection.___x__xx__x__xx__x__x_x<_xxxx_xx_x_xx_x__xxx_xxx>();

				_xxxx_xx_x_xx_x__xxx_xxx localAccount = new _xxxx_xx_x_xx_x__xxx_xxx();
				// Uses the account type's static local id. SingleOrDefault in the callers matches
				// on this field.
				localAccount._x_x__xxxxx_x__x__x___xx = _xxxx_xx_x_xx_x__xxx_xxx._x_x_x____xx_xxx__xx_xx_;
				localAccount._x__xxxxx_x_xxxxxx__xxx = 0;

				accounts.Add(localAccount);

				return accounts;
			}
			
			/// <summary>
			/// Used by step 40. Each brain's state is checked first, and only a brain reported as
			/// FullSyncRequired is opened for the repair call.
			/// </summary>
			private void CheckBrainDatabases() {
				List<_xx__x_____x___xx_x__x_x> brains = new List<_xx__x_____x___xx_x__x_x>();
				List<_xxxx_xx_x_xx_x__xxx_xxx> accounts = new List<_xxxx_xx_x_xx_x__xxx_xxx>();
				
				try {
					using(__xx_x_x____x__xxx_x___x connection = _clientConnectionManager._x_x_x_______x__x___x_xx()) {
						brains = connection.___x__xx__x__xx__x__x_x<_xx__x_____x___xx_x__x_x>();
						accounts = GetAccounts(connection);
					}
				} catch(Exception ex) {
					Log._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(ex.ToString()));
				}

				for(int i = 0; i < brains.Count; i++) {
					_xx__x_____x___xx_x__x_x brainInfo = brains[i];
					_xxxx_xx_x_xx_x__xxx_xxx account = accounts.SingleOrDefault(candidate => candidate._x_x__xxxxx_x__x__x___xx == brainInfo.__xxx_x__x_x_xxxx_____x_);
					if(account != null) {
						Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("cH.+*%.\r\u0005\u0015Yäå®øõÄØÐÌÖ©£ô½\u008D\u009BÐ\u0095\u008Cgdz;", "±ÚµðJÊ+¤ù#ý[{ù\u00122\u0004\u00AD") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("¿ºÔÛÊÄ\u009D", "ION0Eu2n") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("BA", "\u0008±-{&M") + string.Format("{0}", i + 1) + DecodeString("ð¸¸Å", "ION0Eu2n") + string.Format("{0}", brains.Count) + DecodeString("!", "vt\u0017\u0006ÃÈ")));
						// Unlike the other steps, this descriptor also passes one more field from
						// the account.
						_x___x__xxxx___xx__x___x brainDescriptor = new _x___x__xxxx___xx__x___x(account._x_x__xxxxx_x__x__x___xx, account._x_xxxx_xxxxx_x_xxxxxxx, brainInfo.__xxxxxxxxx_xxxxx___, brainInfo.__xx__xxx_xx__xx____x__, ____xxxx_x__xx__x__x___.ReadWrite, true, account._xxx_x__x_x___xxxx_x_);

						try {
							// Asks the brain connection manager for the state without opening a
							// brain connection.
							_x__xxx_xx_xxxxx__xxx_xx state = _brainConnectionManager.___xx_xx____x_xx______(brainDescriptor);
							if(state == _x__xxx_xx_xxxxx__xxx_xx.FullSyncRequired) {
								using(_x_xx_x_xx_xx_xx__xx_x brainConnection = _brainConnectionManager.__x_xx_xxx_xxx_xx__xx_xx(brainDescriptor)) {
									brainConnection._x__xx_xxx_x_xxx__xx___();
								}
							} else {
								// Any other state is only logged, together with the brain's fields
								// and the state value.
								Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("ÔåüìÓÃßß\u009F¢¯ô¶\u008B\u008E\u0082\u0096\u008Aobz;DFB\u0017\\7-:4A", ";\u00A0¥\u0006ïà") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("\u0084\u008FÃÎ¡¹ò", "ION0Eu2n") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("", "qò{m;'.ðé") + string.Format("{0}", state) + DecodeString("å", "\u007FÐ¶Ä¿")));
							}
						} catch(Exception ex) {
							Log.___xx__x__xx___x__x_x_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("ú¾®±«\u0096\u0080\u009F\u0099Þqe}wG\t@EQ&) )\u0008\u0006\u0008V\u0019æ«ÿðÇÕÏÁÕ¬¤ñ¾°\u0094Í\u0096\u0089bc\u007F8", "áòÊ 9/¶C¬\u0008") + string.Format("{0}", brainInfo.__xxxxxxxxx_xxxxx___) + DecodeString("", "ION0Eu2n") + string.Format("{0}", brainInfo.__xxx_x__x_x_xxxx_____x_) + DecodeString("\u000F\u001C", "\u0013Ú(\u001F§°6") + string.Format("{0}", ex)));
						}
					}
				}
			}
			
			[MigrationVersion(37)]
			private void MigrateToVersion37() {
			}

			[MigrationVersion(38)]
			private void MigrateToVersion38() {
			}

			[MigrationVersion(39)]
			private void MigrateToVersion39() {
			}

			[MigrationVersion(40)]
			private void MigrateToVersion40() {
				// All the work for this step lives in CheckBrainDatabases.
				CheckBrainDatabases();
			}

			[MigrationVersion(41)]
			private void MigrateToVersion41() {
			}

			/// <summary>
			/// Created once when the class is initialised, with a logger name decoded through
			/// DecodeString.
			/// </summary>
			private static readonly ILogger Log = __x_xx__x_x____x____x_x_.GetLogger(DecodeString("m(\"\u000C'=\n\u0004_;\u0010ôèºÖËÎÂÖÊ¬£½ô¬\u0081\u0088\u0084\u009Cqca", "Ñ¶ö¹ã"));

			/// <summary>
			/// Marks a step method with its number. Migrate reads Version and uses it as the key in
			/// its version-to-method map.
			/// </summary>
			class MigrationVersionAttribute : Attribute {
				public int Version {
					get;
					private set;
				}

				public MigrationVersionAttribute(int version) {
					Version = version;
				}
			}
		}
	}
}
