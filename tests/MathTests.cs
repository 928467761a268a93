using Uno;
using Xunit;

public class MathTests
{
    static void Near(Float3 expected, Float3 actual)
    {
        Assert.Equal(expected.X, actual.X, 4);
        Assert.Equal(expected.Y, actual.Y, 4);
        Assert.Equal(expected.Z, actual.Z, 4);
    }

    [Fact]
    public void ComposedTransformsMoveAPointInMulOrder()
    {
        // Scale by 2, turn 90 degrees about Z, then move by (10, 0, 0): (1, 0, 0) -> (2, 0, 0)
        // -> (0, 2, 0) -> (10, 2, 0).
        var turn = Matrix.RotationQuaternion(Quaternion.RotationAxis(new Float3(0, 0, 1), 1.5707964f));
        var m = Matrix.Mul(Matrix.Mul(Matrix.Scaling(2), turn), Matrix.Translation(new Float3(10, 0, 0)));
        Near(new Float3(10, 2, 0), Vector.TransformCoordinate(new Float3(1, 0, 0), m));
        // The other order moves first, then scales and turns: (11, 0, 0) -> (22, 0, 0) -> (0, 22, 0).
        var reversed = Matrix.Mul(Matrix.Translation(new Float3(10, 0, 0)), Matrix.Mul(Matrix.Scaling(2), turn));
        Near(new Float3(0, 22, 0), Vector.TransformCoordinate(new Float3(1, 0, 0), reversed));
        // Directions ignore the translation, and the inverse undoes the whole transform.
        Near(new Float3(0, 2, 0), Vector.TransformNormal(new Float3(1, 0, 0), m));
        Near(new Float3(1, 0, 0), Vector.TransformCoordinate(new Float3(10, 2, 0), Matrix.Invert(m)));
    }

    [Fact]
    public void QuaternionsTurnAboutTheirAxisAndMulAppliesTheFirstFirst()
    {
        // An axis of any length turns by the given angle: a quarter turn about +Y takes +Z to +X.
        var aboutY = Quaternion.RotationAxis(new Float3(0, 5, 0), 1.5707964f);
        Near(new Float3(1, 0, 0), Vector.Transform(new Float3(0, 0, 1), aboutY));
        var aboutX = Quaternion.RotationAxis(new Float3(1, 0, 0), 1.5707964f);
        // First about Y, then about X: +Z -> +X -> +X; first about X, then about Y: +Z -> -Y -> -Y.
        Near(new Float3(1, 0, 0), Vector.Transform(new Float3(0, 0, 1), Quaternion.Mul(aboutY, aboutX)));
        Near(new Float3(0, -1, 0), Vector.Transform(new Float3(0, 0, 1), Quaternion.Mul(aboutX, aboutY)));
        // The matrices agree with the quaternions, Mul for Mul.
        var m = Matrix.Mul(Matrix.RotationQuaternion(aboutY), Matrix.RotationQuaternion(aboutX));
        Near(new Float3(1, 0, 0), Vector.TransformCoordinate(new Float3(0, 0, 1), m));
        Near(new Float3(0, 0, 1), Vector.Transform(new Float3(0, 0, 1), Quaternion.Mul(aboutY, Quaternion.Invert(aboutY))));
    }

    [Fact]
    public void TransformCoordinateDividesByW()
    {
        var m = Float4x4.Identity;
        m.M44 = 2;
        m.M34 = 1;
        // (2, 4, 6, 1) * m = (2, 4, 6, 6 + 2).
        Near(new Float3(0.25f, 0.5f, 0.75f), Vector.TransformCoordinate(new Float3(2, 4, 6), m));
    }

    [Fact]
    public void DecomposeSplitsScaleRotationAndTranslation()
    {
        var rotation = Quaternion.RotationAxis(new Float3(1, 1, 0), 1.2f);
        var m = Matrix.Mul(Matrix.Mul(Matrix.Scaling(new Float3(1, 2, 3)), Matrix.RotationQuaternion(rotation)), Matrix.Translation(new Float3(4, 5, 6)));
        Float3 scale, translation;
        Float4 rot;
        Matrix.Decompose(m, out scale, out rot, out translation);
        Near(new Float3(1, 2, 3), scale);
        Near(new Float3(4, 5, 6), translation);
        Near(Vector.Transform(new Float3(1, 2, 3), rotation), Vector.Transform(new Float3(1, 2, 3), rot));
    }
}
