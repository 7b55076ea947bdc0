/*
 * Translates GUIDs from a source id space into a target one. An empty GUID stays empty, the source
 * id becomes the target id, and the id derived from the source becomes the id derived in the same
 * way from the target. Any other id is replaced by a value computed from targetId and the id's
 * text form.
 */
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
            derivedSourceId = __xx__xx____xxxx_xx__x_.__xxxx_x_x__x__xxx_x___x(source);
        }

        /// <summary>
        /// A null id is passed through as null; any other value goes to the non-nullable overload.
        /// </summary>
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
            if (id == derivedSourceId) return __xx__xx____xxxx_xx__x_.__xxxx_x_x__x__xxx_x___x(targetId);

            return WelreLio._x_______xxx_xxx__x_x_.___xxxx_xx_x__xxxx____._x_x_xx_x_xxxx_xxx___x_(targetId, id.ToString());
        }
    }
}
