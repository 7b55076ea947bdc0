/*
 * Translates ids from a source id space into a target space: the source id maps to the target id,
 * the source's derived id maps to the target's derived id, and any other id gets one built from
 * the target id.
 */
using System;

using TL = WelreLio.___x_xx_x___xx__x__x;

namespace WelreLio._x_x___xxx_xx___xxx__x_ {
  public class GuidMapper {
    #region Constructors
    public GuidMapper(Guid sourceId, Guid targetId) {
      this.sourceId = sourceId; this.targetId = targetId; derivedSourceId = WelreLio.Common.GuidDerivation.Derive(sourceId);
    }
    #endregion
    #region Public members
    public Guid? Map(Guid? id) {
      if (!id.HasValue) return null;
      return Map(id.Value);
    }
    /// <summary>
    /// Guid.Empty passes through unchanged. Ids other than the source and its derived id go through
    /// GuidUtility.Create, with targetId and the id's string form as inputs.
    /// </summary>
    public Guid Map(Guid id) {
      if (id == Guid.Empty) return Guid.Empty;
      if (id == sourceId) return targetId;
      if (id == derivedSourceId) return WelreLio.Common.GuidDerivation.Derive(targetId);
      return WelreLio.Sys.GuidUtility.Create(targetId, id.ToString());
    }
    #endregion
    #region Private members
    readonly Guid derivedSourceId;
    readonly Guid targetId;
    readonly Guid sourceId;
    #endregion
  }
}
