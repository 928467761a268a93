namespace Uno.Scenes.Designer.Gizmos
{
    [global::System.Serializable]
    public struct HitResult
    {
        public readonly Float4x4 Absolute;
        public readonly Part HitPart;
        public readonly Part HitPlane;
        public bool IsHit
        {
            get
            {
                return (!global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.None));
            }
        }
        public bool IsAxis
        {
            get
            {
                return ((global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.X) || global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.Y)) || global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.Z));
            }
        }
        public bool IsPlane
        {
            get
            {
                return ((global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.XY) || global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.YZ)) || global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.XZ));
            }
        }
        public bool IsAll
        {
            get
            {
                return (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.XYZ));
            }
        }
        public Float3 AbsoluteHitAxis
        {
            get
            {
                if (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.X))
                    return Vector.TransformNormal(new Float3(1.0f, 0.0f, 0.0f), Absolute);
                if (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.Y))
                    return Vector.TransformNormal(new Float3(0.0f, 1.0f, 0.0f), Absolute);
                if (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(HitPart, Part.Z))
                    return Vector.TransformNormal(new Float3(0.0f, 0.0f, 1.0f), Absolute);
                throw new global::System.InvalidOperationException("No axis was hit");
            }
        }
        public bool IntersectWorldRay(global::Uno.Geometry.Ray worldRay, out Float3 wPos)
        {
            float distance;
            if (global::Uno.Geometry.Collision.RayIntersectsPlane(worldRay, Helpers.GetPlane(HitPlane, Absolute), out distance))
            {
                wPos = worldRay.Position + (worldRay.Direction * distance);
                return true;
            }
            else
            {
                wPos = new Float3(0.0f);
                return false;
            }
        }
        public HitResult(Float4x4 absolute, Part part, Part plane)
        {
            Absolute = absolute;
            HitPart = part;
            HitPlane = plane;
        }
    }
    [HideAttribute]
    public class TranslationGizmo : Gizmo
    {
        protected override GizmoState CreateInitialState(Transform transform)
        {
            return new TranslationGizmo.Idling(transform, new HitResult());
        }
        class Idling : CommonHoverGizmoState
        {
            public override void OnDraw(DrawContext c)
            {
                TranslationGizmo.Draw(c, Transform, CurrentlyHovering);
            }
            public override GizmoState OnPointerDown(Context c)
            {
                if (CurrentlyHovering.IsHit)
                    c.Hit(Transform);
                if (c.HasValue<Context, bool>(GizmoInstance.EventHandled))
                    return this;
                if (CurrentlyHovering.IsAxis)
                    return new TranslationGizmo.MovingOnAxis(Transform, CurrentlyHovering).OnPointerDown(c);
                if (CurrentlyHovering.IsPlane)
                    return new TranslationGizmo.MovingOnPlane(Transform, CurrentlyHovering).OnPointerDown(c);
                return this;
            }
            public Idling(Transform transform, HitResult hit)
                : base(transform, hit, new TranslateGizmoCollider(transform))
            {
            }
        }
        abstract class Moving : CommonDragGizmoState
        {
            public override void OnDraw(DrawContext dc)
            {
                TranslationGizmo.Draw(dc, Transform, CurrentlyHovering);
            }
            public override GizmoState OnPointerUp(Context c)
            {
                base.OnPointerUp(c);
                return new TranslationGizmo.Idling(Transform, CurrentlyHovering);
            }
            protected static void MoveEntities(object[] selection, Float3 absDelta)
            {
                foreach (object item in selection)
                {
                    var entity = item as Entity;
                    if (entity == null)
                        continue;
                    if (Helpers.IsDescendantOfOtherIn(entity, selection))
                        continue;
                    if (entity.Transform == null)
                        continue;
                    entity.Transform.AbsolutePosition = (entity.Transform.AbsolutePosition + absDelta);
                }
            }
            protected static bool IsWithinViewDistance(Context lc, Float3 absPos)
            {
                return (Vector.Length(absPos - lc.Camera.Transform.AbsolutePosition) < (lc.Camera.ZFar * 0.9f));
            }
            protected Moving(Transform transform, HitResult hit)
                : base(transform, hit, new TranslateGizmoCollider(transform))
            {
            }
        }
        class MovingOnPlane : TranslationGizmo.Moving
        {
            Float3 wOffset;
            Float4x4 planeMatrix;
            public override void OnDraw(DrawContext dc)
            {
                Grid.Instance.Draw(dc, this.planeMatrix, this.Transform.AbsolutePosition);
                base.OnDraw(dc);
            }
            protected override void OnOnPointerDown(Context lc, Float2 ssCurrent, Float3 wCurrent)
            {
                var rotation =
                    global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(this.CurrentlyHovering.HitPlane, Part.XZ)
                    ? global::Uno.Quaternion.RotationX((float)(global::System.Math.PI / 2))
                    : (
                        global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals(this.CurrentlyHovering.HitPlane, Part.YZ)
                        ? global::Uno.Quaternion.RotationY((float)(global::System.Math.PI / 2))
                        : new Float4(0.0f, 0.0f, 0.0f, 1.0f));
                var planeRotation = global::Uno.Quaternion.Mul(rotation, (lc.TransformGizmoSpace == TransformGizmoSpace.World) ? new Float4(0.0f, 0.0f, 0.0f, 1.0f) : (Transform.AbsoluteRotationQuaternion));
                this.planeMatrix = Matrix.Mul(Matrix.RotationQuaternion(planeRotation), Matrix.Translation(this.Transform.AbsolutePosition));
                this.wOffset = (this.Transform.AbsolutePosition - wCurrent);
            }
            protected override void OnOnPointerMove(Context lc, Float2 ssCurrent, Float3 absCurrent, global::Uno.Geometry.Ray absCurrentRay, Float2 ssLast, Float3 absLast)
            {
                Float3 wNewPosition = (absCurrent + this.wOffset);
                if (TranslationGizmo.Moving.IsWithinViewDistance(lc, wNewPosition))
                    TranslationGizmo.Moving.MoveEntities(lc.Selection, (wNewPosition - this.Transform.AbsolutePosition));
            }
            public MovingOnPlane(Transform transform, HitResult hit)
                : base(transform, hit)
            {
            }
        }
        class MovingOnAxis : TranslationGizmo.Moving
        {
            Float3 wOffset;
            Float3 wPos;
            Float3 wAxis;
            global::Uno.Geometry.Plane wAxisPlane;
            protected override void OnOnPointerDown(Context lc, Float2 ssCurrent, Float3 wCurrent)
            {
                this.wOffset = (this.Transform.AbsolutePosition - wCurrent);
                this.wPos = wCurrent;
                this.wAxis = Vector.Normalize(this.CurrentlyHovering.AbsoluteHitAxis);
                this.wAxisPlane = Helpers.FindPlaneAlongAxisFacingCamera(lc, this.wPos, this.wAxis);
            }
            protected override void OnOnPointerMove(Context lc, Float2 ssCurrent, Float3 absCurrent, global::Uno.Geometry.Ray absCurrentRay, Float2 ssLast, Float3 absLast)
            {
                Float3 absOffsetOnAxis;
                if (Helpers.FindOffsetOnAxis(wPos, absCurrentRay, wAxis, wAxisPlane, out absOffsetOnAxis))
                {
                    Float3 wNewPosition = ((wPos + absOffsetOnAxis) + this.wOffset);
                    if (TranslationGizmo.Moving.IsWithinViewDistance(lc, wNewPosition))
                        TranslationGizmo.Moving.MoveEntities(lc.Selection, (wNewPosition - this.Transform.AbsolutePosition));
                }
            }
            public MovingOnAxis(Transform transform, HitResult hit)
                : base(transform, hit)
            {
            }
        }
        class TranslateGizmoCollider : GizmoCollider
        {
            protected override Part Hit(Float3 gizmoPos, Part plane)
            {
                Float3 components = Helpers.GetPartComponents(gizmoPos, plane);
                if ((components.X < 0.4f) && ((components.Y < 0.4f) && ((components.X >= 0.0f) && (components.Y >= 0.0f))))
                    return plane;
                return base.Hit(gizmoPos, plane);
            }
            public TranslateGizmoCollider(Transform transform)
                : base(transform)
            {
            }
        }
        static void Draw(DrawContext dc, Transform t, HitResult CurrentlyHovering)
        {
            Float4 xColor = (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals((CurrentlyHovering.HitPart & Part.X), Part.X) ? new Float4(1.0f, 1.0f, 0.0f, 1.0f) : new Float4(1.0f, 0.0f, 0.0f, 1.0f));
            Float4 yColor = (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals((CurrentlyHovering.HitPart & Part.Y), Part.Y) ? new Float4(1.0f, 1.0f, 0.0f, 1.0f) : new Float4(0.0f, 1.0f, 0.0f, 1.0f));
            Float4 zColor = (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals((CurrentlyHovering.HitPart & Part.Z), Part.Z) ? new Float4(1.0f, 1.0f, 0.0f, 1.0f) : new Float4(0.0f, 0.0f, 1.0f, 1.0f));

            Cones.Instance.Draw(dc, t, xColor, yColor, zColor);
            TranslateLines.Instance.Draw(dc, xColor, yColor, zColor);
            TranslateQuads.Instance.Draw(dc, CurrentlyHovering.HitPart);
        }
    }
    [HideAttribute]
    public class RotationGizmo : Gizmo
    {
        protected override GizmoState CreateInitialState(Transform transform)
        {
            return new RotationGizmo.Idling(transform, new HitResult());
        }
        class Idling : CommonHoverGizmoState
        {
            public override void OnDraw(DrawContext c)
            {
                RotationGizmo.Draw(c, CurrentlyHovering);
            }
            public override GizmoState OnPointerDown(Context c)
            {
                if (CurrentlyHovering.IsAxis)
                    c.Hit(Transform);
                if (c.HasValue<Context, bool>(GizmoInstance.EventHandled))
                    return this;
                if (CurrentlyHovering.IsAxis)
                    return new RotationGizmo.Rotating(Transform, CurrentlyHovering).OnPointerDown(c);
                return this;
            }
            public Idling(Transform transform, HitResult hit)
                : base(transform, hit, new RotationGizmoCollider(transform))
            {
            }
        }
        class Rotating : CommonDragGizmoState
        {
            Float2 ssPoint;
            Float2 ssTangent;
            Float3 wRotationAxis;
            Float3 wInitialVector;
            Float4 wRot;
            public override void OnDraw(DrawContext dc)
            {
                Float4 mask = new Float4(Helpers.Mask(new Float3(1.0f), CurrentlyHovering.HitPart), 1.0f);
                Line.Instance.Draw(ssPoint - (ssTangent * 10000.0f), ssPoint + (ssTangent * 10000.0f), mask);
                Line.Instance.Draw(dc, Transform.AbsolutePosition, (Transform.AbsolutePosition + wInitialVector), mask);
                Float3 rotatedVector = Vector.Transform(wInitialVector, wRot);
                Line.Instance.Draw(dc, Transform.AbsolutePosition, (Transform.AbsolutePosition + rotatedVector), mask);
                RotationGizmo.Draw(dc, CurrentlyHovering);
            }
            protected override void OnOnPointerDown(Context lc, Float2 ssCurrent, Float3 wCurrent)
            {
                wRotationAxis = CurrentlyHovering.AbsoluteHitAxis;
                var wFromCenter = (wCurrent - Transform.AbsolutePosition);
                var wTangent = Vector.Normalize(Vector.Cross(wRotationAxis, wFromCenter));
                wInitialVector = (Vector.Normalize(wFromCenter) * Helpers.GetGizmoScale(lc, Transform));
                wRot = new Float4(0.0f, 0.0f, 0.0f, 1.0f);
                this.ssPoint = ssCurrent;
                this.ssTangent = Vector.Normalize((Helpers.ToScreenSpace(lc, wCurrent + wTangent) - Helpers.ToScreenSpace(lc, wCurrent)));
            }
            protected override void OnOnPointerMove(Context lc, Float2 ssCurrent, Float3 absCurrent, global::Uno.Geometry.Ray absCurrentRay, Float2 ssLast, Float3 absLast)
            {
                Float2 dragVec = ssCurrent - ssLast;
                float angle = (Vector.Dot((dragVec * 0.01f), this.ssTangent));
                Float4 deltaRot = Quaternion.RotationAxis(wRotationAxis, angle);
                RotateEntities(lc.Selection, deltaRot, this.Transform.AbsolutePosition);
                this.wRot = Quaternion.Mul(this.wRot, deltaRot);
            }
            static void RotateEntities(object[] selection, Float4 deltaRotation, Float3 origo)
            {
                foreach (object item in selection)
                {
                    var entity = item as Entity;
                    if (entity == null)
                        continue;
                    if (Helpers.IsDescendantOfOtherIn(entity, selection))
                        continue;
                    if (entity.Transform == null)
                        continue;

                    entity.Transform.AbsolutePosition = origo + Vector.Transform(entity.Transform.AbsolutePosition - origo, deltaRotation);
                    entity.Transform.AbsoluteRotationQuaternion = Quaternion.Mul(entity.Transform.AbsoluteRotationQuaternion, deltaRotation);
                }
            }
            public override GizmoState OnPointerUp(Context c)
            {
                base.OnPointerUp(c);
                return new RotationGizmo.Idling(Transform, CurrentlyHovering);
            }
            public Rotating(Transform transform, HitResult hit)
                : base(transform, hit, new RotationGizmoCollider(transform))
            {
            }
        }
        class RotationGizmoCollider : GizmoCollider
        {
            protected override Part Hit(Float3 gizmoPos, Part plane)
            {
                Float3 components = Helpers.GetPartComponents(gizmoPos, plane);
                float length = Vector.Length(components);
                if ((length < 1.1f) && (length > 0.9f))
                    return (Part)((((int)Part.XY) | ((int)Part.YZ) | ((int)Part.XZ)) - ((int)plane));
                return Part.None;
            }
            public RotationGizmoCollider(Transform transform)
                : base(transform)
            {
            }
        }
        static void Draw(DrawContext dc, HitResult CurrentlyHovering)
        {
            Float4 xColor = (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals((CurrentlyHovering.HitPart & Part.X), Part.X) ? new Float4(1.0f, 0.0f, 0.0f, 2.0f) : new Float4(1.0f, 0.0f, 0.0f, 1.0f));
            Float4 yColor = (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals((CurrentlyHovering.HitPart & Part.Y), Part.Y) ? new Float4(0.0f, 1.0f, 0.0f, 2.0f) : new Float4(0.0f, 1.0f, 0.0f, 1.0f));
            Float4 zColor = (global::System.Collections.Generic.EqualityComparer<Part>.Default.Equals((CurrentlyHovering.HitPart & Part.Z), Part.Z) ? new Float4(0.0f, 0.0f, 1.0f, 2.0f) : new Float4(0.0f, 0.0f, 1.0f, 1.0f));
            Circles.Instance.Draw(dc, dc.GetValue<Context, Float4x4>(GizmoInstance.GizmoMatrix), xColor, yColor, zColor);
        }
    }
}
