/*
 * Wraps an information record together with its owner, session, connector, pending action,
 * settings, level and a few fixed values. Id, Message, RelatedId, CreatedAt and Category read
 * from, or write to, the wrapped record, and UpdateInfo hands updates to it. DisplayLevel maps
 * Level to a display value and throws for any level it does not list. MarkActionPerformed swaps
 * the pending action for a copy marked Performed.
 */
namespace WelreLio.___x__xx_xxx__x__xx_xx_ {
	public class InformationActivity {
		/// <summary>
		/// This is the record behind the forwarding properties; it is set once, in the constructor.
		/// </summary>
		private WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.______xx_x_x__xxx_xxxxx _info;

		public System.Guid Id { get { return _info._xxx_xx___xx_xx__x_xx__x; } }

		public string Message { get { return _info._x__xx_xxxxxx___xx_x_x__; } set { _info._x__xx_xxxxxx___xx_x_x__ = value; } }

		public System.Guid RelatedId { get { return _info.__xxxx__xxx___xxx_x_x__x; } set { _info.__xxxx__xxx___xxx_x_x__x = value; } }

		public System.DateTime CreatedAt { get { return _info._xxx_x_x____xxxx_x_xx; } }

		public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_xx_x___xxxx__x_x_ Category { get { return _info._xxx_x__x____xxx_xx_x; } }

		/// <summary>
		/// Level can be set after construction, and DisplayLevel reads it on every call, so a
		/// change shows on the next read.
		/// </summary>
		public __xx_xxx_x_xxxxxx____x Level { get; set; }

		public System.Guid OwnerId { get; private set; }
		public WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x.____xx___x_xx___xxxxx__x
				Session { get; private set; }
		public WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x._x___xx_x___xx_xx_xx_xx
				Connector { get; private set; }
		public WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x PendingAction { get; private set; }
		public WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.__xxx_xx__xx_xxxx_xx_x Settings { get; private set; }

		#region Construction

		public InformationActivity(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__.______xx_x_x__xxx_xxxxx info,
			System.Guid ownerId,
			WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x.____xx___x_xx___xxxxx__x session,
			WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x._x___xx_x___xx_xx_xx_xx connector,
			WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x pendingAction,
			WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.__xxx_xx__xx_xxxx_xx_x settings,
			__xx_xxx_x_xxxxxx____x level,
			bool isPersistent,
			string details,
			WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_ origin,
			bool isActive = true) {
			_info = info;
			OwnerId = ownerId;
			Session = session;
			Connector = connector;
			PendingAction = pendingAction;
			Settings = settings;
			Level = level;
			IsPersistent = isPersistent;
			Details = details;
			Origin = origin;
		}

		#endregion

		public void MarkActionPerformed() {
			// PendingAction has a private setter, so it is replaced by a new instance that copies
			// the other five values and passes Performed in the fifth position.
			PendingAction = new WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x(PendingAction.___xx_xxxxx__x_x__xxxx_,
				PendingAction.____xxx_x_xxxx_x__xx_x, PendingAction.__x_xxx__x_x_x_____x___,
				PendingAction._xxxxx_x__xx_xx_x___xx,
				WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx___xxx_____x__x__x_xx.Performed,
				PendingAction.__xxx________x__x__xxx__);
		}

		/// <summary>
		/// True only when Session is of the local session type; a null Session gives false.
		/// </summary>
		public bool IsLocalSession { get { return Session is WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x._x__xx_x_x_xx_xxx___x_x_; } }

		public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__xx___xx__xxxx_xx_ DisplayLevel {
			get {
				switch (Level) {
					case __xx_xxx_x_xxxxxx____x._x______xx_x_____xxx_x__:
						return WelreLio._x_x___xxx_xx___xxx__x_
							.___x___xxx_x_x__x_____x_._xx_x__xx___xx__xxxx_xx_
							.___xx_xx_xxx_xxxx;
					case __xx_xxx_x_xxxxxx____x.___xxx__xxxx___xx_x_x_x_:
						return WelreLio._x_x___xxx_xx___xxx__x_
							.___x___xxx_x_x__x_____x_._xx_x__xx___xx__xxxx_xx_
							.___xxxx_x_xx_xx;
					case __xx_xxx_x_xxxxxx____x.__xxxx___xx_x_x_xx__xx_x:
						return WelreLio._x_x___xxx_xx___xxx__x_
							.___x___xxx_x_x__x_____x_._xx_x__xx___xx__xxxx_xx_
							.___xxx__xx_x_;
					// Any Level not matched above, including a value outside the listed members,
					// throws with a decoded message.
					default:
						throw new System.Exception(Decode("tFJNM!(&<\u0004G,\u0007\u001DêäÂìþÒØÇ", "\u0081«ç\u000Cß\u0016"));
				}
			}
		}

		public bool IsPersistent { get; }

		/// <summary>
		/// The key is the sum of the first four characters of keyText, and character i is XORed
		/// with (key + 7i) % 255. With a key of 100, index 0 uses 100 and index 1 uses 107. keyText
		/// needs at least four characters, or the indexing throws. Applying the method twice with
		/// the same key returns the input.
		/// </summary>
		private static string Decode(string encoded, string keyText) {
var chars = keyText;
char key = (char)(chars[0] + chars[1] + chars[2] + chars[3]);

char[] text = encoded.ToCharArray();

for (int i = 0; i < text.Length; i++) {
	text[i] = (char)(text[i] ^ (key + i * 7) % 255);
}

return new string(text);
		}

		public string Details { get; }

		public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_ Origin { get; }

		public void UpdateInfo(WelreLio._x_x___xxx_xx___xxx__x_._xxx_x_xx__x_xx______xx_ update) {
			_info._x_x_x__x_xxx__x_x_xx__x(update);
		}
	}
}
