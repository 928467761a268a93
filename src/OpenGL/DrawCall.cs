using System.Collections.Generic;
using Uno;
using Uno.Graphics;
using BufferTarget = OpenTK.Graphics.OpenGL.BufferTarget;
using CullFaceMode = OpenTK.Graphics.OpenGL.CullFaceMode;
using DepthFunction = OpenTK.Graphics.OpenGL.DepthFunction;
using EnableCap = OpenTK.Graphics.OpenGL.EnableCap;
using TextureParameterName = OpenTK.Graphics.OpenGL.TextureParameterName;
using TextureTarget = OpenTK.Graphics.OpenGL.TextureTarget;
using TextureUnit = OpenTK.Graphics.OpenGL.TextureUnit;

namespace OpenGL
{
    /// <summary>
    /// One draw with a program. Use() binds the program and puts the state back to its defaults:
    /// blending off with every factor One, depth test and depth writes on, alpha writes on, no
    /// culling, triangles, lines 1 wide. Uniforms, samplers and attributes set after Use() go to
    /// GL at once, the state at the next Draw or DrawArrays. A location of -1 (a name the program
    /// does not use) is skipped. After each draw the colour and depth write masks are on again,
    /// so that a later clear is not masked.
    /// </summary>
    public class DrawCall
    {
        static readonly BlendingFactor[] BlendFactors =
        {
            BlendingFactor.Zero, BlendingFactor.One, BlendingFactor.SrcAlpha, BlendingFactor.OneMinusSrcAlpha,
            BlendingFactor.SrcColor, BlendingFactor.OneMinusSrcColor, BlendingFactor.DstColor,
        };

        readonly List<int> _enabledAttribs = new List<int>();
        int _textureUnits;

        public DrawCall(Program program)
        {
            Program = program;
        }

        public Program Program { get; private set; }

        public bool BlendEnabled { get; set; }
        public Blend BlendSrcRgb { get; set; }
        public Blend BlendSrcAlpha { get; set; }
        public Blend BlendDstRgb { get; set; }
        public Blend BlendDstAlpha { get; set; }
        public bool DepthTestEnabled { get; set; }
        public bool WriteDepth { get; set; }
        public bool WriteAlpha { get; set; }
        public PolygonFace CullFace { get; set; }
        public PrimitiveType PrimitiveType { get; set; }
        public float LineWidth { get; set; }

        public void Use()
        {
            Entrypoints.glUseProgram(Program.GLHandle);
            BlendEnabled = false;
            BlendSrcRgb = BlendSrcAlpha = BlendDstRgb = BlendDstAlpha = Blend.One;
            DepthTestEnabled = WriteDepth = WriteAlpha = true;
            CullFace = PolygonFace.None;
            PrimitiveType = PrimitiveType.Triangles;
            LineWidth = 1;
            _textureUnits = 0;
        }

        public void Uniform(int location, float value)
        {
            if (location != -1) Entrypoints.glUniform1f(location, value);
        }

        public void Uniform(int location, Float2 value)
        {
            if (location != -1) Entrypoints.glUniform2f(location, value);
        }

        public void Uniform(int location, Float3 value)
        {
            if (location != -1) Entrypoints.glUniform3f(location, value);
        }

        public void Uniform(int location, Float4 value)
        {
            if (location != -1) Entrypoints.glUniform4f(location, value);
        }

        public void Uniform(int location, Float3x3 value)
        {
            if (location != -1) Entrypoints.glUniformMatrix3f(location, false, value);
        }

        public void Uniform(int location, Float4x4 value)
        {
            if (location != -1) Entrypoints.glUniformMatrix4f(location, false, value);
        }

        public void Uniform(int location, Float4x4[] value)
        {
            if (location != -1) Entrypoints.glUniformMatrix4fv(location, false, value);
        }

        public void Sampler(int location, Texture2D texture)
        {
            Sampler(location, texture, SamplerState.LinearWrap);
        }

        public void Sampler(int location, Texture2D texture, SamplerState state)
        {
            BindTexture(location, TextureTarget.Texture2D, texture.GLHandle, state);
        }

        public void Sampler(int location, TextureCube texture, SamplerState state)
        {
            BindTexture(location, TextureTarget.TextureCubeMap, texture.GLHandle, state);
        }

        /// <summary>Gives the texture the next texture unit, which the sampler uniform then names.</summary>
        void BindTexture(int location, TextureTarget target, int texture, SamplerState state)
        {
            if (location == -1)
                return;
            Entrypoints.glActiveTexture(TextureUnit.Texture0 + _textureUnits);
            Entrypoints.glBindTexture(target, texture);
            Entrypoints.glTexParameteri(target, TextureParameterName.TextureMinFilter, state.Filter);
            Entrypoints.glTexParameteri(target, TextureParameterName.TextureMagFilter, state.Filter);
            Entrypoints.glTexParameteri(target, TextureParameterName.TextureWrapS, state.Wrap);
            Entrypoints.glTexParameteri(target, TextureParameterName.TextureWrapT, state.Wrap);
            Entrypoints.glUniform1i(location, _textureUnits++);
        }

        /// <summary>Floats, or four unsigned bytes, from the buffer, stride and offset in bytes.</summary>
        public void Attrib(int location, VertexAttributeType type, VertexBuffer buffer, int stride, int offset)
        {
            if (location == -1)
                return;
            Entrypoints.glBindBuffer(BufferTarget.ArrayBuffer, buffer.GLHandle);
            Entrypoints.glEnableVertexAttribArray(location);
            var bytes = type == VertexAttributeType.UByte4 || type == VertexAttributeType.UByte4Normalized;
            Entrypoints.glVertexAttribPointer(location, bytes ? 4 : (int)type, bytes ? DataType.UnsignedByte : DataType.Float, type == VertexAttributeType.UByte4Normalized, stride, offset);
            _enabledAttribs.Add(location);
        }

        /// <summary>Draws count indices from the start of the buffer; UShort is the only index type.</summary>
        public void Draw(int count, Uno.Graphics.IndexType type, IndexBuffer buffer)
        {
            ApplyState();
            Entrypoints.glBindBuffer(BufferTarget.ElementArrayBuffer, buffer.GLHandle);
            Entrypoints.glDrawElements((DrawMode)PrimitiveType, count, IndexType.UnsignedShort, 0);
            RestoreState();
        }

        public void DrawArrays(int count)
        {
            ApplyState();
            Entrypoints.glDrawArrays((DrawMode)PrimitiveType, 0, count);
            RestoreState();
        }

        void ApplyState()
        {
            Enable(EnableCap.Blend, BlendEnabled);
            Entrypoints.glBlendFuncSeparate(BlendFactors[(int)BlendSrcRgb], BlendFactors[(int)BlendDstRgb], BlendFactors[(int)BlendSrcAlpha], BlendFactors[(int)BlendDstAlpha]);
            Enable(EnableCap.DepthTest, DepthTestEnabled);
            // Less-or-equal, so a later pass can draw the same surfaces over the depth an earlier
            // one left (WowFactory's emissive pass over the diffuse pass's depth).
            Entrypoints.glDepthFunc(DepthFunction.Lequal);
            Entrypoints.glDepthMask(WriteDepth);
            Entrypoints.glColorMask(true, true, true, WriteAlpha);
            Enable(EnableCap.CullFace, CullFace != PolygonFace.None);
            if (CullFace == PolygonFace.Front)
                Entrypoints.glCullFace(CullFaceMode.Front);
            Entrypoints.glLineWidth(LineWidth);
        }

        void RestoreState()
        {
            Entrypoints.glColorMask(true, true, true, true);
            Entrypoints.glDepthMask(true);
            foreach (var location in _enabledAttribs)
                Entrypoints.glDisableVertexAttribArray(location);
            _enabledAttribs.Clear();
        }

        static void Enable(EnableCap cap, bool enabled)
        {
            if (enabled)
                Entrypoints.glEnable(cap);
            else
                Entrypoints.glDisable(cap);
        }
    }
}
