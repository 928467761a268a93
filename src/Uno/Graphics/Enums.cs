namespace Uno.Graphics
{
    public enum Format
    {
        RGBA8888,
    }

    public enum Usage
    {
        None,
        Default,
        Static,
        Immutable,
        Dynamic,
        Write,
    }

    public enum Blend
    {
        Zero,
        One,
        SrcAlpha,
        OneMinusSrcAlpha,
        SrcColor,
        OneMinusSrcColor,
        DstColor,
    }

    public enum PolygonFace
    {
        None,
        Front,
    }

    /// <summary>
    /// The float types are numbered by their count of floats in each vertex; the byte types are
    /// four unsigned bytes read as floats, 0-255 (bone indices) or normalized to 0-1 (bone weights).
    /// </summary>
    public enum VertexAttributeType
    {
        Float = 1,
        Float2 = 2,
        Float3 = 3,
        Float4 = 4,
        UByte4 = 5,
        UByte4Normalized = 6,
    }

    /// <summary>Numbered by the bytes in each index.</summary>
    public enum IndexType
    {
        UShort = 2,
    }

    /// <summary>Numbered as GL numbers the modes.</summary>
    public enum PrimitiveType
    {
        Lines = 1,
        LineStrip = 3,
        Triangles = 4,
    }
}
