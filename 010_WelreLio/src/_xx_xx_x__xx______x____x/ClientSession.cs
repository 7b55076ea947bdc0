/*
 * Represents one open session around a model object, combining the model's data with the user,
 * server, connector, sync state, storage, theme and access settings supplied at construction.
 * Identity, name, active item, creation time and kind are read from and written to the wrapped
 * model directly, so assignments through Name or ActiveItemId change the model itself.
 * MarkModified replaces the sync record instead of editing it, and Theme converts the stored
 * ThemeType into the model's theme value on every read.
 */
using System;
using WelreLio._xx_xx_x__xx______x____x._xxxx_____x_x_xxx__x__xx;

namespace WelreLio._xx_xx_x__xx______x____x
{
	public class ClientSession
	{
		/// <summary>
		/// Every forwarding property and ApplyChange go through this reference, so a null model
		/// passed to the constructor shows up as a NullReferenceException on first use.
		/// </summary>
		private _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xxxxx_x__x_xxxxx_x_ _model;

		public Guid ModelId
		{
			get
			{
				return this._model.____x__x_x__xx_xx_xx__;
			}
		}

		public string Name
		{
			get
			{
				return this._model._xxx______x_x__x__xx_xx_;
			}
			set
			{
				this._model._xxx______x_x__x__xx_xx_ = value;
			}
		}

		public Guid ActiveItemId
		{
			get
			{
				return this._model.__xx__xxx__xx___xxxx;
			}
			set
			{
				this._model.__xx__xxx__xx___xxxx = value;
			}
		}

		public DateTime CreationDateTime
		{
			get
			{
				return this._model.___xxxxx__x__xx___x_x_x_;
			}
		}

		public _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xx___x___x__x Kind
		{
			get
			{
				return this._model.___x_xx_xx_xxxxxxxx__xx_;
			}
		}

		public __x____x___x_xxxx_x__x ThemeType { get; set; }

		public Guid UserId { get; private set; }

		public _xxxx_____x_x_xxx__x__xx._xx__x__xx___x_xx_xxx__ Server { get; private set; }

		public _xxxx_____x_x_xxx__x__xx._x_____x_xxx__x__xxx_ ServerConnector { get; private set; }

		public _xxxx__x__xxx_xx_xx_x_x_._x_x______x_x__xx_xxx__ SyncInfo { get; private set; }

		public _xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_.___x__xx_x_x___x__x__xx Storage { get; private set; }

		/// <summary>
		/// Builds a new sync record that copies every field of the current one except the fifth,
		/// which is set to Modified. SyncInfo must already be non-null.
		/// </summary>
		public void MarkModified()
		{
			this.SyncInfo = new _xxxx__x__xxx_xx_xx_x_x_._x_x______x_x__xx_xxx__(this.SyncInfo.__x_xx_x__xx__xxxxxx___x, this.SyncInfo._xxxx____xx_x_x_x__xxxx_, this.SyncInfo.__xxx_xxxx_x_x_xxxxxxxx, this.SyncInfo.___x____xx_x_xxxx__xxx, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._____xxx_xx_xx__xxx_x__x.Modified, this.SyncInfo._x___xxx____xxx_xxxx_x);
		}

		/// <summary>
		/// Decided only by the runtime type of Server; a null Server gives false.
		/// </summary>
		public bool IsLocal
		{
			get
			{
				return this.Server is _xxxx_____x_x_xxx__x__xx._xx__x_xx___xxx__x_x_x_x;
			}
		}

		public _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x Theme
		{
			get
			{
				// Evaluated on each read. A ThemeType outside the three handled values throws a
				// plain Exception instead of falling back to a default.
				switch (this.ThemeType)
				{
				case __x____x___x_xxxx_x__x._xx__x_xxxxx__xxx_:
					return _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.dark;
				case __x____x___x_xxxx_x__x.__xx_xxx__x___x_x_____xx:
					return _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.light;
				case __x____x___x_xxxx_x__x.___xxx_x_xxxx__x___xxx__:
					return _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.inverted;
				default:
					throw new Exception(ClientSession.DecodeString("\u0016$4 /\u0003\u000E\0\u001Eæ©ÒåÿÌÂàÎ\u00A0¼º¥", "ù2GÏDÕç"));
				}
			}
		}

		public bool IsReadOnly { get; }

		public string Source { get; }

		public _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxxxxxxxxx_xxx____xx_x Platform { get; }

		/// <summary>
		/// Passes the change to the wrapped model without touching SyncInfo, so callers that need
		/// the session flagged must also call MarkModified.
		/// </summary>
		public void ApplyChange(_xxxx__x__xxx_xx_xx_x_x_.__xxx_xx____xxx__xxx__xx change)
		{
			this._model._x_xxxxxx___xx_x___x_xx_(change);
		}

		public ClientSession(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xx_xxxxx_x__x_xxxxx_x_ model, Guid userId, _xxxx_____x_x_xxx__x__xx._xx__x__xx___x_xx_xxx__ server, _xxxx_____x_x_xxx__x__xx._x_____x_xxx__x__xxx_ serverConnector, _xxxx__x__xxx_xx_xx_x_x_._x_x______x_x__xx_xxx__ syncInfo, _xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_.___x__xx_x_x___x__x__xx storage, __x____x___x_xxxx_x__x themeType, bool isReadOnly, string source, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxxxxxxxxx_xxx____xx_x platform)
		{
			this._model = model;
			this.UserId = userId;
			this.Server = server;
			this.ServerConnector = serverConnector;
			this.SyncInfo = syncInfo;
			this.Storage = storage;
			this.ThemeType = themeType;
			this.IsReadOnly = isReadOnly;
			this.Source = source;
			this.Platform = platform;
		}

		/// <summary>
		/// The first four key characters are summed into c, and each character i is XORed with (c +
		/// 7i) % 255. Applying the same key a second time restores the input, because XOR with the
		/// same value undoes itself.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
