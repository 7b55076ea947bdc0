using System;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
	public class GuidMapper
	{
		private readonly Guid _derivedSourceId;

		private readonly Guid _targetId;

		private readonly Guid _sourceId;

		public GuidMapper(
			Guid sourceId, Guid targetId)
		{
			_sourceId = sourceId;
			_targetId = targetId;
			_derivedSourceId = _x_xxx___xxx___x_x_xx_x_.___x__xxx____xx_xx_xxxxx(sourceId);
		}

		public Guid? Map(
			Guid? id)
		{
			if (!id.HasValue) return null;
			return Map(id.Value);
		}

		public Guid Map(Guid id)
		{
			if (id == Guid.Empty)
				return Guid.Empty;
			if (id == _sourceId)
				return _targetId;
			if (id == _derivedSourceId)
				return _x_xxx___xxx___x_x_xx_x_.___x__xxx____xx_xx_xxxxx(_targetId);
			var textBetween = id.ToString();

			var isTet = _targetId;

			var fiber = WelreLio.___x_xxx_x__x_x_____xxx
				._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_
				(isTet, textBetween);
			return fiber;
		}
	}
}
