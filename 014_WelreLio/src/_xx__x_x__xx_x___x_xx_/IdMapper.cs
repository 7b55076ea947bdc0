namespace WelreLio._xx__x_x__xx_x___x_xx_
{
    using System;

    public class IdMapper
    {
        private readonly Guid derivedSourceId;
        private readonly Guid targetId;
        private readonly Guid sourceId;

        public IdMapper(Guid source, Guid target)
        {
            sourceId = source;
            targetId = target;
            derivedSourceId = WelreLio.Common.GuidDerivation.Derive(source);
        }

        public Guid? MapId(Guid? id)
        {
            if (!id.HasValue)
            {
                return null;
            }
            return MapId(id.Value);
        }

        public Guid MapId(Guid id)
        {
            if (id == Guid.Empty) return Guid.Empty;
            if (id == sourceId) return targetId;
            if (id == derivedSourceId) return WelreLio.Common.GuidDerivation.Derive(targetId);

            return WelreLio.Sys.GuidUtility.Create(targetId, id.ToString());
        }
    }
}
