/*
 * Provides two IAttachmentDestination implementations. The first wraps an identifier and a value
 * that are fixed at construction, reports false for its flag, throws when its second Guid is read,
 * and accepts every request. The second stores a Guid given at construction, reports
 * OnlyKnownByCreator and true, and sets its identifier lazily. The first call to its method asks
 * the passed object to create the target and keeps the Id that comes back.
 */
using System;
using System.Linq;
using DataTypes = WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.__xx__x___x_xxxx____x_x.___x_x_x__xxx___x____x_
{
	public sealed class _x__x___x__xxxxx_xx__x : IAttachmentDestination
	{
		public Guid _xxxxx_xx___x_xxx__ { get; private set; }

		public DataTypes._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ _xxx_xx___xx_______xx { get; private set; }

		public bool ____x_x_x_x_x___xxx_x_xx => false;

		/// <summary>
		/// Reading this throws NotSupportedException; the flag above is false for this type.
		/// </summary>
		public Guid ___x___x__xx__x___xx____ => throw new NotSupportedException();


		public _x__x___x__xxxxx_xx__x(Guid _xx_xx__x___x__xx______x, DataTypes._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ _xx__x_xx_x___xxx_x_x_x)
		{
			_xxxxx_xx___x_xxx__ = _xx_xx__x___x__xx______x;
			_xxx_xx___xx_______xx = _xx__x_xx_x___xxx_x_x_x;
		}


		public bool _x__x_xxxx_x____x__xx_xx(_xxxx_x__x_xx___x_xx____ ____x___x_xxxx_x___x_xx, string __x_xxxxx____xxxx__x_xx_, bool __xx_x_xxxxx_x__xx___x_x)
			=> true;
	}

	public sealed class ___xx____x__xx_______x : IAttachmentDestination
	{
		private readonly Guid __xxxx___xx____xxx_xxx_;

		private bool ___xx___x__x__x__x__xx__;


		public Guid _xxxxx_xx___x_xxx__ { get; private set; }

		/// <summary>
		/// Fixed to OnlyKnownByCreator whatever Guid was passed in.
		/// </summary>
		public DataTypes._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ _xxx_xx___xx_______xx => DataTypes._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.
			OnlyKnownByCreator;

		public bool ____x_x_x_x_x___xxx_x_xx => true;

		public Guid ___x___x__xx__x___xx____ => __xxxx___xx____xxx_xxx_;


		public ___xx____x__xx_______x(Guid ___xxxxxx___x____xx_xx_x)
		{
			__xxxx___xx____xxx_xxx_ = ___xxxxxx___x____xx_xx_x;
		}


		public bool _x__x_xxxx_x____x__xx_xx(_xxxx_x__x_xx___x_xx____ ____x___x_xxxx_x___x_xx, string __x_xxxxx____xxxx__x_xx_, bool __xx_x_xxxxx_x__xx___x_x)
		{
			// The flag is set before the request is made, so the request happens at most once per
			// instance. Every later call returns true whatever the first outcome was.
			if (___xx___x__x__x__x__xx__)
			{
				return true;
			}

			___xx___x__x__x__x__xx__ = true;
			// An empty stored Guid selects Disabled instead of TagOnly. The call also passes Read,
			// null and two false flags, and forwards the caller's string and last bool.
			____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.____x_x_xxxxx____xx_x_ result =
				____x___x_xxxx_x___x_xx._xx__x___x_x______xx_(__xxxx___xx____xxx_xxx_, 
					__xxxx___xx____xxx_xxx_ != Guid.Empty ? DataTypes._x__x__xxxx__x_x_.TagOnly : DataTypes._x__x__xxxx__x_x_.Disabled, 
					__x_xxxxx____xxxx__x_xx_, DataTypes.__x___x_xx__xxx_xx___x_x.Read, null, false, false, __xx_x_xxxxx_x__xx___x_x);
			if (result._x__xxxx___x_xxx__xxx__())
			{
				// On success, the Id of the first returned item becomes this destination's
				// identifier, which starts at its default value until then.
				_xxxxx_xx___x_xxx__ = ((DataTypes.____xx_x___xx_x__xxxxx_x)result.Thoughts.First()).Id;
				return true;
			}

			return false;
		}
	}
}
