using System;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public class GuidMapper
    {
        private readonly Guid _derivedSourceId;

        private readonly Guid _targetId;

        private readonly Guid _sourceId;

        public GuidMapper(Guid sourceId, Guid targetId)
        {
            _sourceId = sourceId;
            _targetId = targetId;
            _derivedSourceId =
                ____x___x_x_xxxxxx_x.__xxxx_xx____x__xxx_____(sourceId);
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
                return ____x___x_x_xxxxxx_x.__xxxx_xx____x__xxx_____(_targetId);

            return WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x___xxxx___xxx_x_x__x_._xx__x___xxxx____x__x_x_(_targetId, id.ToString());
        }
    }
}
