/*
 * Translates ids from a source tree into a target tree deterministically. Guid.Empty stays empty,
 * and the source root and its derived id map to the target root and its derived id. Every other id
 * becomes a name-based Guid built from the target root and the id's text, so the same input always
 * gives the same output.
 */
using System;

namespace WelreLio.Common
{
    public class GuidMapper
    {
        private readonly Guid derivedSourceRootId;

        private readonly Guid targetRootId;

        private readonly Guid sourceRootId;

        public GuidMapper(Guid sourceRootId, Guid targetRootId)
        {
            this.sourceRootId = sourceRootId;
            this.targetRootId = targetRootId;
            this.derivedSourceRootId = GuidDerivation.Derive(sourceRootId);
        }

        /// <summary>
        /// Null passes through as null, and any value goes to the Guid overload.
        /// </summary>
        public Guid? Map(Guid? id)
        {
            if (id == null)
            {
                return null;
            }
            return new Guid?(this.Map(id.Value));
        }

        public Guid Map(Guid id)
        {
            if (id == Guid.Empty)
            {
                return Guid.Empty;
            }
            if (id == this.sourceRootId)
            {
                return this.targetRootId;
            }
            if (id == this.derivedSourceRootId)
            {
                return GuidDerivation.Derive(this.targetRootId);
            }
            return WelreLio.Sys.GuidUtility.Create(this.targetRootId, id.ToString());
        }
    }
}
