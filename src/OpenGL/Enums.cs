/*
 * Declares only the GL enum members this code uses, each set to the number GL itself defines, so a
 * value can be passed to GL unchanged.
 */
using System;

namespace OpenGL
{
    // Entrypoints casts these to OpenTK's by number, so each value is GL's own constant.

    public enum Error
    {
        /// <summary>
        /// GL's error query returns zero, NoError, when nothing has gone wrong.
        /// </summary>
        NoError = 0,
        InvalidEnum = 0x0500,
        InvalidValue = 0x0501,
        InvalidOperation = 0x0502,
        OutOfMemory = 0x0505,
        InvalidFramebufferOperation = 0x0506,
    }

    public enum FramebufferStatus
    {
        FramebufferComplete = 0x8CD5,
    }

    public enum FramebufferTarget
    {
        Framebuffer = 0x8D40,
    }

    /// <summary>
    /// Members are separate bits that combine with |, so ColorBufferBit | DepthBufferBit is 0x4100
    /// and clears both buffers at once.
    /// </summary>
    [Flags]
    public enum ClearBufferMask
    {
        DepthBufferBit = 0x0100,
        StencilBufferBit = 0x0400,
        ColorBufferBit = 0x4000,
    }

    public enum TextureParameterValue
    {
        Nearest = 0x2600,
        Linear = 0x2601,
        Repeat = 0x2901,
        ClampToEdge = 0x812F,
    }

    public enum BufferUsage
    {
        StaticDraw = 0x88E4,
        DynamicDraw = 0x88E8,
    }

    public enum DrawMode
    {
        Lines = 0x0001,
        LineStrip = 0x0003,
        Triangles = 0x0004,
    }

    /// <summary>OpenTK's DataType has no members.</summary>
    public enum DataType
    {
        UnsignedByte = 0x1401,
        Float = 0x1406,
    }

    public enum IndexType
    {
        UnsignedShort = 0x1403,
    }

    public enum BlendingFactor
    {
        Zero = 0,
        One = 1,
        SrcColor = 0x0300,
        OneMinusSrcColor = 0x0301,
        SrcAlpha = 0x0302,
        OneMinusSrcAlpha = 0x0303,
        DstColor = 0x0306,
    }

    public enum BlendEquation
    {
        FuncAdd = 0x8006,
    }

    public enum ShaderType
    {
        FragmentShader = 0x8B30,
        VertexShader = 0x8B31,
    }
}
