namespace Uno
{
    /// Row order: M11 M12 M13 is the first row. The fields are laid out in that order, so GL gets
    /// the matrix from a reference to M11.
    public struct Float3x3
    {
        public float M11, M12, M13;
        public float M21, M22, M23;
        public float M31, M32, M33;

        public Float3x3(Float3 row1, Float3 row2, Float3 row3)
        {
            M11 = row1.X; M12 = row1.Y; M13 = row1.Z;
            M21 = row2.X; M22 = row2.Y; M23 = row2.Z;
            M31 = row3.X; M32 = row3.Y; M33 = row3.Z;
        }
    }
}
