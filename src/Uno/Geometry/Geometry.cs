/*
 * Rays, planes and axis-aligned boxes, with two intersection tests that report how far along a ray
 * the hit lies. The distance is in units of the direction's length, since neither test normalizes
 * it.
 */
namespace Uno.Geometry
{
    public struct Ray
    {
        public Float3 Position;
        public Float3 Direction;

        public Ray(Float3 position, Float3 direction)
        {
            Position = position;
            Direction = direction;
        }

        /// The position moves as a point, the direction as a direction.
        public static Ray Transform(Ray ray, Float4x4 matrix)
        {
            return new Ray(Vector.TransformCoordinate(ray.Position, matrix), Vector.TransformNormal(ray.Direction, matrix));
        }
    }

    public struct Plane
    {
        public Float3 Normal;
        public float D;

        /// The plane through point, facing normal: the points p with Dot(Normal, p) == D.
        public Plane(Float3 point, Float3 normal)
        {
            Normal = normal;
            // Example: normal (0, 1, 0) through (3, 2, 5) gives D 2, the plane y = 2.
            D = Vector.Dot(normal, point);
        }
    }

    public struct Box
    {
        public Float3 Minimum;
        public Float3 Maximum;

        public Box(Float3 minimum, Float3 maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }
    }

    public static class Collision
    {
        /// Hits at Position + Direction * distance, ahead of the ray's position.
        public static bool RayIntersectsPlane(Ray ray, Plane plane, out float distance)
        {
            var facing = Vector.Dot(plane.Normal, ray.Direction);
            distance = 0;
            // A direction perpendicular to the normal runs parallel to the plane and never meets
            // it.
            if (facing == 0)
                return false;
            // Example: from (0, 5, 0) along (0, -1, 0) to the plane y = 2, facing is -1 and the
            // distance is (2 - 5) / -1 = 3. A plane behind the ray gives a negative distance and
            // false.
            distance = (plane.D - Vector.Dot(plane.Normal, ray.Position)) / facing;
            return distance >= 0;
        }

        /// The distance to where the ray enters the box, or 0 when it starts inside it.
        public static bool RayIntersectsBox(Ray ray, Box box, out float distance)
        {
            // Starting near at 0 is what makes a ray that begins inside the box report 0, and what
            // makes a box wholly behind the ray fail.
            float near = 0, far = float.MaxValue;
            var p = new float[] { ray.Position.X, ray.Position.Y, ray.Position.Z };
            var d = new float[] { ray.Direction.X, ray.Direction.Y, ray.Direction.Z };
            var min = new float[] { box.Minimum.X, box.Minimum.Y, box.Minimum.Z };
            var max = new float[] { box.Maximum.X, box.Maximum.Y, box.Maximum.Z };
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    // An axis the ray does not move along passes only if the start already lies
                    // within that axis' bounds.
                    if (p[i] < min[i] || p[i] > max[i])
                        return false;
                    continue;
                }
                var t1 = (min[i] - p[i]) / d[i];
                var t2 = (max[i] - p[i]) / d[i];
                // Each axis narrows the span to the part inside its slab. From the origin along
                // (1, 0, 0) to x from 2 to 4, with y and z bounds around 0, the result is near 2.
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return false;
            }
            distance = near;
            return true;
        }
    }
}
