/*
 * Base for gizmo states that turn a pointer drag into motion. Pointer down marks the event
 * handled, registers a hit and captures events. Each move intersects the world ray with the
 * hovered collider and passes the current and previous screen and world points to the subclass.
 */
using Uno.Geometry;

namespace Uno.Scenes.Designer.Gizmos
{
    abstract class CommonDragGizmoState : CommonHoverGizmoState
    {
        protected abstract void OnOnPointerDown(Context lc, Float2 ssCurrent, Float3 wCurrent);
        protected abstract void OnOnPointerMove(Context c, Float2 ssCurrent, Float3 absCurrent, Ray absCurrentRay, Float2 ssLast, Float3 absLast);

        /// <summary>
        /// Last screen and world points that hit the collider. A missed ray leaves them unchanged,
        /// so the next hit measures its delta from there.
        /// </summary>
        Float2 ssLast;
        Float3 absLast;

        public override GizmoState OnPointerDown(Context c)
        {
            c.SetValue(GizmoInstance.EventHandled, true);
            c.Hit(this.Transform);
            c.CaptureEvents();

            Float3 absCurrent;
            // If the ray misses here, the previous drag's points are kept.
            if (CurrentlyHovering.IntersectWorldRay(c.WorldRay, out absCurrent))
            {
                var ssCurrent = c.PointCoord;
                OnOnPointerDown(c, ssCurrent, absCurrent);

                this.ssLast = ssCurrent;
                this.absLast = absCurrent;
            }
            return this;
        }

        public override GizmoState OnPointerMove(Context c)
        {
            c.SetValue(GizmoInstance.EventHandled, true);

            Float3 absCurrent;
            if (CurrentlyHovering.IntersectWorldRay(c.WorldRay, out absCurrent))
            {
                var ssCurrent = c.PointCoord;
                OnOnPointerMove(c, ssCurrent, absCurrent, c.WorldRay, this.ssLast, this.absLast);

                this.ssLast = ssCurrent;
                this.absLast = absCurrent;
            }
            return this;
        }

        public override GizmoState OnPointerUp(Context c)
        {
            // Undoes the handled flag and capture from OnPointerDown, then returns whatever the
            // hover base chooses.
            c.ClearValue(GizmoInstance.EventHandled);
            c.ReleaseEvents();
            return base.OnPointerUp(c);
        }

        protected CommonDragGizmoState(Transform transform, HitResult hit, GizmoCollider collider)
            : base(transform, hit, collider)
        {
        }
    }
}
