using System;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public class _xx___xx_xx_x__xxxxxx_
    {
        private readonly Guid _derivedSourceId;

        private readonly Guid _targetId;

        private readonly Guid _sourceId;

        public _xx___xx_xx_x__xxxxxx_(Guid sourceId, Guid targetId)
        {
            _sourceId = sourceId;
            _targetId = targetId;
            _derivedSourceId =
                WelreLio.Common.GuidDerivation.Derive(sourceId);
        }

        public Guid? _x__x_xxxx_x__x_x__xxxxx(Guid? id)
        {
            if (!id.HasValue)
                return null;
            return _x__x_xxxx_x__x_x__xxxxx(id.Value);
        }

        public Guid _x__x_xxxx_x__x_x__xxxxx(Guid id)
        {
            if (id == Guid.Empty)
                return Guid.Empty;
            if (id == _sourceId)
                return _targetId;
            if (id == _derivedSourceId)
                return WelreLio.Common.GuidDerivation.Derive(_targetId);

            return WelreLio.Sys.GuidUtility.Create(_targetId, id.ToString());
        }
    }
}
