/*
 * Translates ids into a target context. Empty stays Empty, and the source id and its derivation
 * map to the target id and its derivation. Any other id goes through GuidUtility.Create with the
 * target id and the id's text.
 */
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
			_derivedSourceId = WelreLio.Common.GuidDerivation.Derive(sourceId);
		}

		public Guid? Map(
			Guid? id)
		{
			if (!id.HasValue) return null;
			return Map(id.Value);
		}

		public Guid Map(Guid id)
		{
			// Checked first, so a source id of Guid.Empty never maps to the target.
			if (id == Guid.Empty)
				return Guid.Empty;
			if (id == _sourceId)
				return _targetId;
			if (id == _derivedSourceId)
				return WelreLio.Common.GuidDerivation.Derive(_targetId);
			var textBetween = id.ToString();

			var isTet = _targetId;

			var fiber = WelreLio.Sys
				.GuidUtility.Create
				(isTet, textBetween);
			return fiber;
		}
	}
}
