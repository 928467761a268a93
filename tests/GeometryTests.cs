/*
 * Ray tests against planes and boxes, and a test of moving a ray by a matrix.
 */
using Uno;
using Uno.Geometry;
using Xunit;

public class GeometryTests
{
    [Fact]
    public void RayHitsAPlaneAheadAndMissesOneBehindOrAlong()
    {
        var ray = new Ray(new Float3(0, 0, 10), new Float3(0, 0, -2));
        float t;
        // The ray drops 2 in z per unit of t from z = 10, so it reaches the plane z = 4 at t = 3.
        Assert.True(Collision.RayIntersectsPlane(ray, new Plane(new Float3(3, 3, 4), new Float3(0, 0, 1)), out t));
        Assert.Equal(new Float3(0, 0, 4), ray.Position + ray.Direction * t);
        // The plane at z = 12 lies behind the start, at t = -1, so it does not count as a hit.
        Assert.False(Collision.RayIntersectsPlane(ray, new Plane(new Float3(0, 0, 12), new Float3(0, 0, 1)), out t));
        // The direction is parallel to this plane, since its dot product with the normal is zero.
        Assert.False(Collision.RayIntersectsPlane(ray, new Plane(new Float3(1, 0, 0), new Float3(1, 0, 0)), out t));
    }

    [Fact]
    public void RayHitsABoxAtItsNearFaceAndMissesBeside()
    {
        var box = new Box(new Float3(-2), new Float3(2));
        float d;
        Assert.True(Collision.RayIntersectsBox(new Ray(new Float3(-10, 1, 1), new Float3(1, 0, 0)), box, out d));
        // The distance from x = -10 to the near face at x = -2 is 8.
        Assert.Equal(8, d);
        Assert.False(Collision.RayIntersectsBox(new Ray(new Float3(-10, 3, 1), new Float3(1, 0, 0)), box, out d));
        Assert.False(Collision.RayIntersectsBox(new Ray(new Float3(-10, 1, 1), new Float3(-1, 0, 0)), box, out d));
    }

    [Fact]
    public void TransformedRayMovesItsPositionButNotItsDirection()
    {
        var ray = Ray.Transform(new Ray(new Float3(1, 0, 0), new Float3(0, 1, 0)), Matrix.Translation(new Float3(0, 0, 5)));
        Assert.Equal(new Float3(1, 0, 5), ray.Position);
        Assert.Equal(new Float3(0, 1, 0), ray.Direction);
    }
}
