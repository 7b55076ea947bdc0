/*
 * Translates ids from a source id space into a target one: empty stays empty, and the source id
 * and its derived form go to the target id and its derived form.
 */
using System;
using WelreLio.Core;
using WelreLio.Common;

namespace WelreLio.Core
{
    public class GuidMapper
    {
        private readonly Guid _derivedSourceId;
        private readonly Guid _targetId;
        private readonly Guid _sourceId;

        public GuidMapper(Guid sourceId, 
                          Guid targetId)
        {
            _sourceId = sourceId;
            _targetId = targetId;
            _derivedSourceId = GuidDerivation.Derive(sourceId);
        }

        public Nullable<Guid> Map(Nullable<Guid> id)
        {
            if (id.HasValue == false) return null;
            return Map(id.Value);
        }
        public Guid Map(Guid id)
        {
            if (id == Guid.Empty) return Guid.Empty;
            if (id == _sourceId) return _targetId;
            if (id == _derivedSourceId) return GuidDerivation.Derive(_targetId);
            // Every other id is passed to GuidUtility.Create together with the target id and the
            // id's string form.
            return GuidUtility.Create(_targetId, id.ToString());
        }
    }
}
