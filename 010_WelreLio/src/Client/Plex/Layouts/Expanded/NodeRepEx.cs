/*
 * Builds a sector collider for a node's leaves that spans radius 0 to LeavesRadius around the
 * node's scaled, panned centre, between the angles GetAngles returns at indices 0 and 2.
 */
using CoreFx.System.Drawing;
using WelreLio.Graphics;

namespace WelreLio.Client.Plex.Layouts.Expanded
{
    public static class NodeRepEx
    {
        public static Stage.ColliderBuilder WithLeavesScrollCollider(this Stage.PrimitiveBuilder pb, 
                NodeRep nr, 
                PointF PanOffset,
                Modality modality)
        {

            var dis = nr.LeavesRadius;
            var t = nr.GetAngles();
            var laa = t[0];
            var laR = t[2];


            var cc = nr.ScaledBallCenter(PanOffset);

            return pb.WithSectorCollider(
                cc,
                0,
                dis,
                laa,
                laR,
                modality
                );
        }
    }
}
