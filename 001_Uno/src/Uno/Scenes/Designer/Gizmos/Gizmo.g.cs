namespace Uno.Scenes.Designer.Gizmos
{
    [global::System.Serializable]
    public struct HitResult__b00
    {
        public readonly Float4x4 Absolute;
        public readonly Part__b00 HitPart;
        public readonly Part__b00 HitPlane;
        public bool IsHit
        {
            get
            {
                return (!global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.None));
            }
        }
        public bool IsAxis
        {
            get
            {
                return ((global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.X) || global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.Y)) || global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.Z));
            }
        }
        public bool IsPlane
        {
            get
            {
                return ((global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.XY) || global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.YZ)) || global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.XZ));
            }
        }
        public bool IsAll
        {
            get
            {
                return (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.XYZ));
            }
        }
        public Float3 AbsoluteHitAxis
        {
            get
            {
                if (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.X))
                    return Vector.TransformNormal(new Float3(1.0f, 0.0f, 0.0f), Absolute);
                if (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.Y))
                    return Vector.TransformNormal(new Float3(0.0f, 1.0f, 0.0f), Absolute);
                if (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(HitPart, Part__b00.Z))
                    return Vector.TransformNormal(new Float3(0.0f, 0.0f, 1.0f), Absolute);
                throw new global::System.InvalidOperationException("No axis was hit");
            }
        }
        public bool IntersectWorldRay(global::Uno.Geometry.Ray worldRay, out Float3 wPos)
        {
            float _t0;
            if (global::Uno.Geometry.Collision__b00.RayIntersectsPlane(worldRay, Helpers__b00.GetPlane(HitPlane, Absolute), out _t0))
            {
                wPos = worldRay.Position + (worldRay.Direction * _t0);
                return true;
            }
            else
            {
                wPos = new Float3(0.0f);
                return false;
            }
        }
        public HitResult__b00(Float4x4 absolute, Part__b00 part, Part__b00 plane)
        {
            Absolute = absolute;
            HitPart = part;
            HitPlane = plane;
        }
    }
    [HideAttribute]
    public class TranslationGizmo__b00 : Gizmo__b00
    {
        protected override GizmoState__b00 CreateInitialState(Transform__b00 transform)
        {
            return new TranslationGizmo__b00.Idling(transform, new HitResult__b00());
        }
        class Idling : CommonHoverGizmoState__b00
        {
            public override void OnDraw(DrawContext__b00 c)
            {
                TranslationGizmo__b00.Draw(c, Transform, CurrentlyHovering);
            }
            public override GizmoState__b00 OnPointerDown(Context__b00 c)
            {
                if (CurrentlyHovering.IsHit)
                    c.Hit(Transform);
                if (c.HasValue<Context__b00, bool>(GizmoInstance__b00.EventHandled))
                    return this;
                if (CurrentlyHovering.IsAxis)
                    return new TranslationGizmo__b00.MovingOnAxis(Transform, CurrentlyHovering).OnPointerDown(c);
                if (CurrentlyHovering.IsPlane)
                    return new TranslationGizmo__b00.MovingOnPlane(Transform, CurrentlyHovering).OnPointerDown(c);
                return this;
            }
            public Idling(Transform__b00 transform, HitResult__b00 hit)
                : base(transform, hit, new TranslateGizmoCollider(transform))
            {
            }
        }
        abstract class Moving : CommonDragGizmoState__b00
        {
            public override void OnDraw(DrawContext__b00 dc)
            {
                TranslationGizmo__b00.Draw(dc, Transform, CurrentlyHovering);
            }
            public override GizmoState__b00 OnPointerUp(Context__b00 c)
            {
                base.OnPointerUp(c);
                return new TranslationGizmo__b00.Idling(Transform, CurrentlyHovering);
            }
            protected static void MoveEntities(object[] selection, Float3 absDelta)
            {
                foreach (object item in selection)
                {
                    var entity = item as Entity__b00;
                    if (entity == null)
                        continue;
                    if (Helpers__b00.IsDescendantOfOtherIn(entity, selection))
                        continue;
                    if (entity.Transform == null)
                        continue;
                    entity.Transform.AbsolutePosition = (entity.Transform.AbsolutePosition + absDelta);
                }
            }
            protected static bool IsWithinViewDistance(Context__b00 lc, Float3 absPos)
            {
                return (Vector.Length(absPos - lc.Camera.Transform.AbsolutePosition) < (lc.Camera.ZFar * 0.9f));
            }
            protected Moving(Transform__b00 transform, HitResult__b00 hit)
                : base(transform, hit, new TranslateGizmoCollider(transform))
            {
            }
        }
        class MovingOnPlane : TranslationGizmo__b00.Moving
        {
            Float3 wOffset;
            Float4x4 planeMatrix;
            public override void OnDraw(DrawContext__b00 dc)
            {
                Grid__b00.Instance.Draw(dc, this.planeMatrix, this.Transform.AbsolutePosition);
                base.OnDraw(dc);
            }
            protected override void OnOnPointerDown(Context__b00 lc, Float2 ssCurrent, Float3 wCurrent)
            {
                var rotation =
                    global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(this.CurrentlyHovering.HitPlane, Part__b00.XZ)
                    ? global::Uno.Quaternion.RotationX((float)(1.5707963705062866f))
                    : (
                        global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals(this.CurrentlyHovering.HitPlane, Part__b00.YZ)
                        ? global::Uno.Quaternion.RotationY((float)(1.5707963705062866f))
                        : new Float4(0.0f, 0.0f, 0.0f, 1.0f));
                var _t0 = global::Uno.Quaternion.Mul(rotation, (lc.TransformGizmoSpace == TransformGizmoSpace.World) ? new Float4(0.0f, 0.0f, 0.0f, 1.0f) : (Transform.AbsoluteRotationQuaternion));
                this.planeMatrix = Matrix.Mul(Matrix.RotationQuaternion(_t0), Matrix.Translation(this.Transform.AbsolutePosition));
                this.wOffset = (this.Transform.AbsolutePosition - wCurrent);
            }
            protected override void OnOnPointerMove(Context__b00 lc, Float2 ssCurrent, Float3 absCurrent, global::Uno.Geometry.Ray absCurrentRay, Float2 ssLast, Float3 absLast)
            {
                Float3 _t1 = (absCurrent + this.wOffset);
                if (TranslationGizmo__b00.Moving.IsWithinViewDistance(lc, _t1))
                    TranslationGizmo__b00.Moving.MoveEntities(lc.Selection, (_t1 - this.Transform.AbsolutePosition));
            }
            public MovingOnPlane(Transform__b00 transform, HitResult__b00 hit)
                : base(transform, hit)
            {
            }
        }
        class MovingOnAxis : TranslationGizmo__b00.Moving
        {
            Float3 wOffset;
            Float3 wPos;
            Float3 wAxis;
            global::Uno.Geometry.Plane wAxisPlane;
            protected override void OnOnPointerDown(Context__b00 lc, Float2 ssCurrent, Float3 wCurrent)
            {
                this.wOffset = (this.Transform.AbsolutePosition - wCurrent);
                this.wPos = wCurrent;
                this.wAxis = Vector.Normalize(this.CurrentlyHovering.AbsoluteHitAxis);
                this.wAxisPlane = Helpers__b00.FindPlaneAlongAxisFacingCamera(lc, this.wPos, this.wAxis);
            }
            protected override void OnOnPointerMove(Context__b00 lc, Float2 ssCurrent, Float3 absCurrent, global::Uno.Geometry.Ray absCurrentRay, Float2 ssLast, Float3 absLast)
            {
                Float3 absOffsetOnAxis;
                if (Helpers__b00.FindOffsetOnAxis(wPos, absCurrentRay, wAxis, wAxisPlane, out absOffsetOnAxis))
                {
                    Float3 _t1 = ((wPos + absOffsetOnAxis) + this.wOffset);
                    if (TranslationGizmo__b00.Moving.IsWithinViewDistance(lc, _t1))
                        TranslationGizmo__b00.Moving.MoveEntities(lc.Selection, (_t1 - this.Transform.AbsolutePosition));
                }
            }
            public MovingOnAxis(Transform__b00 transform, HitResult__b00 hit)
                : base(transform, hit)
            {
            }
        }
        class TranslateGizmoCollider : GizmoCollider__b00
        {
            protected override Part__b00 Hit(Float3 gizmoPos, Part__b00 plane)
            {
                Float3 _t0 = Helpers__b00.GetPartComponents(gizmoPos, plane);
                if ((_t0.X < 0.4f) && ((_t0.Y < 0.4f) && ((_t0.X >= 0.0f) && (_t0.Y >= 0.0f))))
                    return plane;
                return base.Hit(gizmoPos, plane);
            }
            public TranslateGizmoCollider(Transform__b00 transform)
                : base(transform)
            {
            }
        }
        static void Draw(DrawContext__b00 dc, Transform__b00 t, HitResult__b00 CurrentlyHovering)
        {
            Float4 _t0 = (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals((CurrentlyHovering.HitPart & Part__b00.X), Part__b00.X) ? new Float4(1.0f, 1.0f, 0.0f, 1.0f) : new Float4(1.0f, 0.0f, 0.0f, 1.0f));
            Float4 _t1 = (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals((CurrentlyHovering.HitPart & Part__b00.Y), Part__b00.Y) ? new Float4(1.0f, 1.0f, 0.0f, 1.0f) : new Float4(0.0f, 1.0f, 0.0f, 1.0f));
            Float4 _t2 = (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals((CurrentlyHovering.HitPart & Part__b00.Z), Part__b00.Z) ? new Float4(1.0f, 1.0f, 0.0f, 1.0f) : new Float4(0.0f, 0.0f, 1.0f, 1.0f));

            Cones__b00.Instance.Draw(dc, t, _t0, _t1, _t2);
            TranslateLines__b00.Instance.Draw(dc, _t0, _t1, _t2);
            TranslateQuads__b00.Instance.Draw(dc, CurrentlyHovering.HitPart);
        }
    }
    [HideAttribute]
    public class RotationGizmo__b00 : Gizmo__b00
    {
        protected override GizmoState__b00 CreateInitialState(Transform__b00 transform)
        {
            return new RotationGizmo__b00.Idling(transform, new HitResult__b00());
        }
        class Idling : CommonHoverGizmoState__b00
        {
            public override void OnDraw(DrawContext__b00 c)
            {
                RotationGizmo__b00.Draw(c, CurrentlyHovering);
            }
            public override GizmoState__b00 OnPointerDown(Context__b00 c)
            {
                if (CurrentlyHovering.IsAxis)
                    c.Hit(Transform);
                if (c.HasValue<Context__b00, bool>(GizmoInstance__b00.EventHandled))
                    return this;
                if (CurrentlyHovering.IsAxis)
                    return new RotationGizmo__b00.Rotating(Transform, CurrentlyHovering).OnPointerDown(c);
                return this;
            }
            public Idling(Transform__b00 transform, HitResult__b00 hit)
                : base(transform, hit, new RotationGizmoCollider(transform))
            {
            }
        }
        class Rotating : CommonDragGizmoState__b00
        {
            Float2 ssPoint;
            Float2 ssTangent;
            Float3 wRotationAxis;
            Float3 wInitialVector;
            Float4 wRot;
            public override void OnDraw(DrawContext__b00 dc)
            {
                Float4 mask = new Float4(Helpers__b00.Mask(new Float3(1.0f), CurrentlyHovering.HitPart), 1.0f);
                Line__b00.Instance.Draw(ssPoint - (ssTangent * 10000.0f), ssPoint + (ssTangent * 10000.0f), mask);
                Line__b00.Instance.Draw(dc, Transform.AbsolutePosition, (Transform.AbsolutePosition + wInitialVector), mask);
                Float3 rotatedVector = Vector.Transform(wInitialVector, wRot);
                Line__b00.Instance.Draw(dc, Transform.AbsolutePosition, (Transform.AbsolutePosition + rotatedVector), mask);
                RotationGizmo__b00.Draw(dc, CurrentlyHovering);
            }
            protected override void OnOnPointerDown(Context__b00 lc, Float2 ssCurrent, Float3 wCurrent)
            {
                wRotationAxis = CurrentlyHovering.AbsoluteHitAxis;
                Float3 _t0;
                var _t1 = Transform.AbsolutePosition;
                var _t2 = (wCurrent - _t1);
                var D = Vector.Normalize(Vector.Cross(wRotationAxis, _t2));
                wInitialVector = (Vector.Normalize(_t2) * Helpers__b00.GetGizmoScale(lc, Transform));
                wRot = new Float4(0.0f, 0.0f, 0.0f, 1.0f);
                _t0 = wCurrent;
                Float3 _t3 = (new Float3(_t0.X, _t0.Y, _t0.Z) + D);
                this.ssPoint = ssCurrent;
                this.ssTangent = Vector.Normalize((Helpers__b00.ToScreenSpace(lc, _t3) - Helpers__b00.ToScreenSpace(lc, new Float3(_t0.X, _t0.Y, _t0.Z))));
            }
            protected override void OnOnPointerMove(Context__b00 lc, Float2 ssCurrent, Float3 absCurrent, global::Uno.Geometry.Ray absCurrentRay, Float2 ssLast, Float3 absLast)
            {
                Float2 dragVec = ssCurrent - ssLast;
                float angle = (Vector.Dot((dragVec * 0.01f), this.ssTangent));
                Float3 _t4 = this.Transform.AbsolutePosition;
                Float4 deltaRot = Quaternion.RotationAxis(wRotationAxis, angle);
                RotateEntities(lc.Selection, deltaRot, _t4);
                this.wRot = Quaternion.Mul(this.wRot, deltaRot);
            }
            static void RotateEntities(object[] selection, Float4 deltaRotation, Float3 origo)
            {
                foreach (object item in selection)
                {
                    var entity = item as Entity__b00;
                    if (entity == null)
                        continue;
                    if (Helpers__b00.IsDescendantOfOtherIn(entity, selection))
                        continue;
                    if (entity.Transform == null)
                        continue;

                    entity.Transform.AbsolutePosition = origo + Vector.Transform(entity.Transform.AbsolutePosition - origo, deltaRotation);
                    entity.Transform.AbsoluteRotationQuaternion = Quaternion.Mul(entity.Transform.AbsoluteRotationQuaternion, deltaRotation);
                }
            }
            public override GizmoState__b00 OnPointerUp(Context__b00 c)
            {
                base.OnPointerUp(c);
                return new RotationGizmo__b00.Idling(Transform, CurrentlyHovering);
            }
            public Rotating(Transform__b00 transform, HitResult__b00 hit)
                : base(transform, hit, new RotationGizmoCollider(transform))
            {
            }
        }
        class RotationGizmoCollider : GizmoCollider__b00
        {
            protected override Part__b00 Hit(Float3 gizmoPos, Part__b00 plane)
            {
                Float3 components = Helpers__b00.GetPartComponents(gizmoPos, plane);
                float length = Vector.Length(components);
                if ((length < 1.1f) && (length > 0.9f))
                    return (Part__b00)((((int)Part__b00.XY) | ((int)Part__b00.YZ) | ((int)Part__b00.XZ)) - ((int)plane));
                return Part__b00.None;
            }
            public RotationGizmoCollider(Transform__b00 transform)
                : base(transform)
            {
            }
        }
        static void Draw(DrawContext__b00 dc, HitResult__b00 CurrentlyHovering)
        {
            Float4 _t0 = (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals((CurrentlyHovering.HitPart & Part__b00.X), Part__b00.X) ? new Float4(1.0f, 0.0f, 0.0f, 2.0f) : new Float4(1.0f, 0.0f, 0.0f, 1.0f));
            Float4 _t1 = (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals((CurrentlyHovering.HitPart & Part__b00.Y), Part__b00.Y) ? new Float4(0.0f, 1.0f, 0.0f, 2.0f) : new Float4(0.0f, 1.0f, 0.0f, 1.0f));
            Float4 _t2 = (global::System.Collections.Generic.EqualityComparer<Part__b00>.Default.Equals((CurrentlyHovering.HitPart & Part__b00.Z), Part__b00.Z) ? new Float4(0.0f, 0.0f, 1.0f, 2.0f) : new Float4(0.0f, 0.0f, 1.0f, 1.0f));
            Circles__b00.Instance.Draw(dc, dc.GetValue<Context__b00, Float4x4>(GizmoInstance__b00.GizmoMatrix), _t0, _t1, _t2);
        }
    }
}
