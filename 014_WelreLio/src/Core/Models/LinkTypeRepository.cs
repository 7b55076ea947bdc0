/*
 * Fills in each link type's effective name, color, thickness and direction from its own values,
 * falling back to the parent's effective values wherever its own are unset; null or empty stands
 * for an unset name, null for an unset color, and -1 for an unset thickness or direction.
 */
namespace WelreLio.Core.Models
{
    public class LinkTypeRepository : BaseRepository<LinkTypeEntity>
    {
        protected override void RaiseEntityLoaded(LinkTypeEntity parent, LinkTypeEntity entity)
        {
            entity.EffectiveName = entity.Name;
            entity.EffectiveColor = entity.Color;
            entity.EffectiveThickness = entity.Thickness;
            entity.EffectiveDirection = entity.Direction;

            // LoadData's breadth-first walk resolves a parent before its children, so the parent's
            // effective values already include anything it inherited itself.
            if (parent != null)
            {
                if (string.IsNullOrEmpty(entity.EffectiveName))
                {
                    entity.EffectiveName = parent.EffectiveName;
                }

                if (!entity.EffectiveColor.HasValue)
                {
                    entity.EffectiveColor = parent.EffectiveColor;
                }

                if (entity.EffectiveThickness == -1)
                {
                    entity.EffectiveThickness = parent.EffectiveThickness;
                }

                if (entity.EffectiveDirection == -1)
                {
                    entity.EffectiveDirection = parent.EffectiveDirection;
                }
            }
        }
    }
}
