/*
 * Exposes OpenGL calls as static methods named after the GL C API. Each one forwards to OpenTK's
 * GL class and then runs CheckError, so a failing call throws where it is made. Handles are plain
 * ints that callers keep and pass back. Methods that take an Uno.Buffer pin the managed bytes only
 * while the GL call runs. uglCompileShader and uglLinkProgram chain several GL calls into a
 * compile step and a link step that throw with GL's info log; Program.Create calls them in that
 * order, compiling both shaders before linking.
 */
using System;
using OpenTK.Graphics.OpenGL;
using Uno.Text;

namespace OpenGL
{
    /// <summary>
    /// Wrappers that take this namespace's enums (Enums.cs) cast them to OpenTK's by numeric value,
    /// so both must hold the same GL constants; the others take OpenTK's enums as they are. Calls are followed by CheckError, which throws on a pending GL error.
    /// </summary>
    public static class Entrypoints
    {
        /// <summary>
        /// GL keeps error flags until they are read, and glGetError returns and clears one flag per
        /// call. This therefore throws on the first pending error, and any other flags stay set for
        /// the next check. The message shows the enum name, or the number if Error has no matching
        /// member.
        /// </summary>
        public static void CheckError()
        {
            var error = glGetError();
            if (error != Error.NoError)
            {
                throw new Exception("GL ERROR: " + error);
            }
        }

        /// <summary>
        /// Converts OpenTK's ErrorCode to this namespace's Error by numeric value; Error.NoError
        /// means no flag was pending.
        /// </summary>
        public static Error glGetError()
        {
            return (Error)GL.GetError();
        }

        public static FramebufferStatus glCheckFramebufferStatus(FramebufferTarget target)
        {
            // The check runs before the query, so an error left by an earlier call throws here.
            // The status itself is returned, not thrown.
            CheckError();
            return (FramebufferStatus)GL.CheckFramebufferStatus((OpenTK.Graphics.OpenGL.FramebufferTarget)target);
        }

        public static void glGenerateMipmap(TextureTarget target)
        {
            // TextureTarget is cast to GenerateMipmapTarget by number, so only targets that both
            // enums hold with the same value pass through.
            GL.GenerateMipmap((OpenTK.Graphics.OpenGL.GenerateMipmapTarget)target);
            CheckError();
        }

        public static void glClear(ClearBufferMask mask)
        {
            GL.Clear((OpenTK.Graphics.OpenGL.ClearBufferMask)mask);
            CheckError();
        }

        public static void glClearColor(float r, float g, float b, float a)
        {
            GL.ClearColor(r, g, b, a);
            CheckError();
        }

        public static void glClearDepth(float depth)
        {
            // OpenTK's ClearDepth takes a double, so the float widens without loss; GL clamps the
            // value to 0..1.
            GL.ClearDepth(depth);
            CheckError();
        }

        public static void glColorMask(bool red, bool green, bool blue, bool alpha)
        {
            GL.ColorMask(red, green, blue, alpha);
            CheckError();
        }

        public static void glDepthMask(bool flag)
        {
            GL.DepthMask(flag);
            CheckError();
        }

        public static int glCreateTexture()
        {
            // GL never generates the name 0, which stays free to mean no texture in glBindTexture.
            var handle = GL.GenTexture();
            CheckError();
            return handle;
        }

        public static void glDeleteTexture(int texture)
        {
            GL.DeleteTexture(texture);
            CheckError();
        }

        public static void glActiveTexture(TextureUnit texture)
        {
            // Unit values are Texture0 plus the unit index, so unit 3 is Texture0 + 3. Later
            // glBindTexture calls affect the unit chosen here.
            GL.ActiveTexture(texture);
            CheckError();
        }

        public static void glBindTexture(TextureTarget target, int texture)
        {
            GL.BindTexture(target, texture);
            CheckError();
        }

        public static void glTexParameteri(TextureTarget target, TextureParameterName pname, TextureParameterValue param)
        {
            // GL takes this parameter as an int, so the enum is passed by its numeric value.
            GL.TexParameter(target, pname, (int)param);
            CheckError();
        }

        public static void glTexImage2D(TextureTarget target, int level, PixelFormat internalFormat, int width, int height, int border, PixelFormat format, PixelType type, Uno.Buffer data)
        {
            // With data, the buffer is pinned so the garbage collector cannot move it while GL
            // reads the pixels. The handle is freed right after the call.
            if (data != null)
            {
                unsafe
                {
                    System.Runtime.InteropServices.GCHandle hnd;
                    // internalFormat arrives as PixelFormat and is cast to PixelInternalFormat by
                    // number, so only formats with the same value in both enums, such as RGBA,
                    // keep their meaning.
                    GL.TexImage2D(target, level, (OpenTK.Graphics.OpenGL.PixelInternalFormat)internalFormat, width, height, border, format, type, Uno.BufferAccessor.PinPtr(data, out hnd));
                    hnd.Free();
                    CheckError();
                }
            }
            else
            {
                // A null pointer gives this level width by height storage with undefined contents.
                GL.TexImage2D(target, level, (OpenTK.Graphics.OpenGL.PixelInternalFormat)internalFormat, width, height, border, format, type, IntPtr.Zero);
                CheckError();
            }
        }

        public static int glCreateRenderbuffer()
        {
            int handle;
            // Gen with count 1 writes a single new name into handle.
            GL.GenRenderbuffers(1, out handle);
            CheckError();
            return handle;
        }

        public static void glDeleteRenderbuffer(int renderbuffer)
        {
            // Passing the parameter by ref gives GL a one-element array; GL silently ignores 0 or
            // an unknown name.
            GL.DeleteRenderbuffers(1, ref renderbuffer);
            CheckError();
        }

        public static void glBindRenderbuffer(RenderbufferTarget target, int renderbuffer)
        {
            GL.BindRenderbuffer(target, renderbuffer);
            CheckError();
        }

        public static void glRenderbufferStorage(RenderbufferTarget target, RenderbufferStorage internalFormat, int width, int height)
        {
            GL.RenderbufferStorage(target, internalFormat, width, height);
            CheckError();
        }

        public static int glCreateFramebuffer()
        {
            int handle;
            GL.GenFramebuffers(1, out handle);
            CheckError();
            return handle;
        }

        public static void glDeleteFramebuffer(int framebuffer)
        {
            GL.DeleteFramebuffers(1, ref framebuffer);
            CheckError();
        }

        public static void glBindFramebuffer(FramebufferTarget target, int framebuffer)
        {
            // Binding 0 returns drawing to the default framebuffer.
            GL.BindFramebuffer((OpenTK.Graphics.OpenGL.FramebufferTarget)target, framebuffer);
            CheckError();
        }

        public static void glFramebufferTexture2D(FramebufferTarget target, FramebufferAttachment attachment, TextureTarget textarget, int texture, int level)
        {
            // The texture must already have storage at the given level for the framebuffer to be
            // complete; glCheckFramebufferStatus reports whether it is.
            GL.FramebufferTexture2D((OpenTK.Graphics.OpenGL.FramebufferTarget)target, attachment, textarget, texture, level);
            CheckError();
        }

        public static void glFramebufferRenderbuffer(FramebufferTarget target, FramebufferAttachment attachment, RenderbufferTarget renderbuffertarget, int renderbuffer)
        {
            GL.FramebufferRenderbuffer((OpenTK.Graphics.OpenGL.FramebufferTarget)target, attachment, renderbuffertarget, renderbuffer);
            CheckError();
        }

        public static void glUseProgram(int program)
        {
            GL.UseProgram(program);
            CheckError();
        }

        public static void glBindAttribLocation(int program, int index, string name)
        {
            GL.BindAttribLocation(program, index, name);
            CheckError();
        }

        public static int glGetAttribLocation(int program, string name)
        {
            // Same before-the-call check as glCheckFramebufferStatus. GL returns -1 when the name
            // is not an active attribute of the linked program, and that value is returned, not
            // thrown.
            CheckError();
            return GL.GetAttribLocation(program, name);
        }

        public static int glGetUniformLocation(int program, string name)
        {
            // GL returns -1 for a uniform that does not exist or that the linker dropped. Uniform
            // calls with location -1 are silently ignored by GL, so a missing uniform does not
            // throw.
            CheckError();
            return GL.GetUniformLocation(program, name);
        }

        public static void glUniform1i(int location, int value)
        {
            // Sets the value in the program made current by glUseProgram. With no program in use,
            // GL raises an error and CheckError throws.
            GL.Uniform1(location, value);
            CheckError();
        }

        public static void glUniform2i(int location, Uno.Int2 value)
        {
            GL.Uniform2(location, value.X, value.Y);
            CheckError();
        }

        public static void glUniform3i(int location, Uno.Int3 value)
        {
            GL.Uniform3(location, value.X, value.Y, value.Z);
            CheckError();
        }

        public static void glUniform4i(int location, Uno.Int4 value)
        {
            GL.Uniform4(location, value.X, value.Y, value.Z, value.W);
            CheckError();
        }

        public static void glUniform1f(int location, float value)
        {
            GL.Uniform1(location, value);
            CheckError();
        }

        public static void glUniform2f(int location, Uno.Float2 value)
        {
            GL.Uniform2(location, value.X, value.Y);
            CheckError();
        }

        public static void glUniform3f(int location, Uno.Float3 value)
        {
            GL.Uniform3(location, value.X, value.Y, value.Z);
            CheckError();
        }

        public static void glUniform4f(int location, Uno.Float4 value)
        {
            GL.Uniform4(location, value.X, value.Y, value.Z, value.W);
            CheckError();
        }

        public static void glUniformMatrix3f(int location, bool transpose, Uno.Float3x3 value)
        {
            // ref value.M11 hands GL the address of the first field of this copy. GL then reads
            // nine floats from there, which relies on M11 through M33 lying next to each other in
            // row order.
            GL.UniformMatrix3(location, 1, transpose, ref value.M11);
            CheckError();
        }

        public static void glUniformMatrix4f(int location, bool transpose, Uno.Float4x4 value)
        {
            // Elements 0-3 are M11-M14. With transpose false, GL reads these 16 floats column by
            // column, so M11-M14 become the first column; with transpose true they become the
            // first row.
            float[] array =
            {
                value.M11, value.M12, value.M13, value.M14,
                value.M21, value.M22, value.M23, value.M24,
                value.M31, value.M32, value.M33, value.M34,
                value.M41, value.M42, value.M43, value.M44,
            };
            GL.UniformMatrix4(location, 1, transpose, array);
            CheckError();
        }

        public static void glUniform1iv(int location, int[] value)
        {
            // The count is the array length, one int per element; an empty array passes count 0.
            GL.Uniform1(location, value.Length, value);
            CheckError();
        }

        public static unsafe void glUniform2iv(int location, Uno.Int2[] value)
        {
            // value[0] of an empty array would throw, so the call is skipped and only the
            // pending-error check runs.
            if (value.Length > 0)
            {
                fixed (int* ptr = &value[0].X)
                {
                    // The count is in vectors, not ints: three Int2 values send six ints from the
                    // pinned array. This relies on X and Y of each element lying next to each
                    // other.
                    GL.Uniform2(location, value.Length, ptr);
                }
            }
            CheckError();
        }

        public static unsafe void glUniform3iv(int location, Uno.Int3[] value)
        {
            if (value.Length > 0)
            {
                fixed (int* ptr = &value[0].X)
                {
                    GL.Uniform3(location, value.Length, ptr);
                }
            }
            CheckError();
        }

        public static unsafe void glUniform4iv(int location, Uno.Int4[] value)
        {
            if (value.Length > 0)
            {
                fixed (int* ptr = &value[0].X)
                {
                    GL.Uniform4(location, value.Length, ptr);
                }
            }
            CheckError();
        }

        public static void glUniform1fv(int location, float[] value)
        {
            GL.Uniform1(location, value.Length, value);
            CheckError();
        }

        public static unsafe void glUniform2fv(int location, Uno.Float2[] value)
        {
            if (value.Length > 0)
            {
                fixed (float* ptr = &value[0].X)
                {
                    // As in glUniform2iv, the count is the number of Float2 values; the pointer
                    // walks the array's floats in X, Y order.
                    GL.Uniform2(location, value.Length, ptr);
                }
            }
            CheckError();
        }

        public static unsafe void glUniform3fv(int location, Uno.Float3[] value)
        {
            if (value.Length > 0)
            {
                fixed (float* ptr = &value[0].X)
                {
                    GL.Uniform3(location, value.Length, ptr);
                }
            }
            CheckError();
        }

        public static unsafe void glUniform4fv(int location, Uno.Float4[] value)
        {
            if (value.Length > 0)
            {
                fixed (float* ptr = &value[0].X)
                {
                    GL.Uniform4(location, value.Length, ptr);
                }
            }
            CheckError();
        }

        public static void glUniformMatrix3fv(int location, bool transpose, Uno.Float3x3[] value)
        {
            // GL reads nine floats per matrix from value[0].M11 onward, so two matrices give it
            // eighteen contiguous floats.
            if (value.Length > 0)
                GL.UniformMatrix3(location, value.Length, transpose, ref value[0].M11);
            CheckError();
        }

        public static void glUniformMatrix4fv(int location, bool transpose, Uno.Float4x4[] value)
        {
            // Matrix i fills indices i*16 through i*16+15, one row after another; for i = 2 that
            // is indices 32 to 47.
            var array = new float[value.Length * 16];
            for (var i = 0; i < value.Length; i++)
            {
                array[(i * 16)    ] = value[i].M11;
                array[(i * 16) + 1] = value[i].M12;
                array[(i * 16) + 2] = value[i].M13;
                array[(i * 16) + 3] = value[i].M14;
                array[(i * 16) + 4] = value[i].M21;
                array[(i * 16) + 5] = value[i].M22;
                array[(i * 16) + 6] = value[i].M23;
                array[(i * 16) + 7] = value[i].M24;
                array[(i * 16) + 8] = value[i].M31;
                array[(i * 16) + 9] = value[i].M32;
                array[(i * 16) + 10] = value[i].M33;
                array[(i * 16) + 11] = value[i].M34;
                array[(i * 16) + 12] = value[i].M41;
                array[(i * 16) + 13] = value[i].M42;
                array[(i * 16) + 14] = value[i].M43;
                array[(i * 16) + 15] = value[i].M44;
            }
            // An empty input gives a zero-length array and skips the call.
            if (value.Length > 0)
                GL.UniformMatrix4(location, value.Length, transpose, array);
            CheckError();
        }

        public static void glEnableVertexAttribArray(int index)
        {
            GL.EnableVertexAttribArray(index);
            CheckError();
        }

        public static void glDisableVertexAttribArray(int index)
        {
            GL.DisableVertexAttribArray(index);
            CheckError();
        }

        public static void glVertexAttribPointer(int index, int size, DataType type, bool normalized, int stride, int offset)
        {
            // With a buffer bound to the array target, GL reads offset as a byte offset into that
            // buffer. Stride 0 means elements of size components packed tightly.
            GL.VertexAttribPointer(index, size, (OpenTK.Graphics.OpenGL.VertexAttribPointerType)type, normalized, stride, offset);
            CheckError();
        }

        public static void glDrawArrays(DrawMode mode, int first, int count)
        {
            GL.DrawArrays((OpenTK.Graphics.OpenGL.BeginMode)mode, first, count);
            CheckError();
        }

        public static void glDrawElements(DrawMode mode, int count, IndexType type, int offset)
        {
            // offset is a byte offset into the bound element array buffer; with UnsignedShort
            // indices, starting at index 10 means offset 20.
            GL.DrawElements((OpenTK.Graphics.OpenGL.BeginMode)mode, count, (OpenTK.Graphics.OpenGL.DrawElementsType)type, offset);
            CheckError();
        }

        public static int glCreateBuffer()
        {
            int buffer;
                GL.GenBuffers(1, out buffer);
            CheckError();
            return buffer;
        }

        public static void glDeleteBuffer(int buffer)
        {
            GL.DeleteBuffers(1, ref buffer);
            CheckError();
        }

        public static void glBindBuffer(BufferTarget target, int buffer)
        {
            GL.BindBuffer(target, buffer);
            CheckError();
        }

        public static void glBufferData(BufferTarget target, int size, BufferUsage usage)
        {
            // Null data reserves size bytes with undefined contents, for example 1024 bytes for
            // size 1024, which glBufferSubData can fill later.
            GL.BufferData(target, (IntPtr)size, IntPtr.Zero, (OpenTK.Graphics.OpenGL.BufferUsageHint)usage);
            CheckError();
        }

        public static void glBufferData(BufferTarget target, Uno.Buffer data, BufferUsage usage)
        {
            unsafe
            {
                System.Runtime.InteropServices.GCHandle hnd;
                // The size comes from the buffer's own byte count. The pin covers only this call.
                GL.BufferData(target, (IntPtr)data.SizeInBytes, Uno.BufferAccessor.PinPtr(data, out hnd), (OpenTK.Graphics.OpenGL.BufferUsageHint)usage);
                hnd.Free();
            }
            CheckError();
        }

        public static void glBufferSubData(BufferTarget target, int offset, Uno.Buffer data)
        {
            unsafe
            {
                System.Runtime.InteropServices.GCHandle hnd;
                // The range, offset plus the data's size, must fit in the storage made by
                // glBufferData, or GL raises an error and CheckError throws. For example, a
                // 100-byte buffer takes 40 bytes at offset 60 but not at offset 61.
                GL.BufferSubData(target, (IntPtr)offset, (IntPtr)data.SizeInBytes, Uno.BufferAccessor.PinPtr(data, out hnd));
                hnd.Free();
            }
            CheckError();
        }

        public static void glEnable(EnableCap cap)
        {
            GL.Enable(cap);
            CheckError();
        }

        public static void glDisable(EnableCap cap)
        {
            GL.Disable(cap);
            CheckError();
        }

        public static void glBlendFunc(BlendingFactor src, BlendingFactor dst)
        {
            // OpenTK splits source and destination factors into two enums, so the same
            // BlendingFactor is cast to each by number.
            GL.BlendFunc((OpenTK.Graphics.OpenGL.BlendingFactorSrc)src, (OpenTK.Graphics.OpenGL.BlendingFactorDest)dst);
            CheckError();
        }

        public static void glBlendFuncSeparate(BlendingFactor srcRGB, BlendingFactor dstRGB, BlendingFactor srcAlpha, BlendingFactor dstAlpha)
        {
            GL.BlendFuncSeparate((OpenTK.Graphics.OpenGL.BlendingFactorSrc)srcRGB, (OpenTK.Graphics.OpenGL.BlendingFactorDest)dstRGB, (OpenTK.Graphics.OpenGL.BlendingFactorSrc)srcAlpha, (OpenTK.Graphics.OpenGL.BlendingFactorDest)dstAlpha);
            CheckError();
        }

        public static void glBlendEquation(BlendEquation mode)
        {
            GL.BlendEquation((OpenTK.Graphics.OpenGL.BlendEquationMode)mode);
            CheckError();
        }

        public static void glBlendEquationSeparate(BlendEquation modeRGB, BlendEquation modeAlpha)
        {
            GL.BlendEquationSeparate((OpenTK.Graphics.OpenGL.BlendEquationMode)modeRGB, (OpenTK.Graphics.OpenGL.BlendEquationMode)modeAlpha);
            CheckError();
        }

        public static void glCullFace(CullFaceMode mode)
        {
            GL.CullFace(mode);
            CheckError();
        }

        public static void glFrontFace(FrontFaceDirection mode)
        {
            GL.FrontFace(mode);
            CheckError();
        }

        public static void glLineWidth(float width)
        {
            GL.LineWidth(width);
            CheckError();
        }

        public static void glPointSize(float size)
        {
            GL.PointSize(size);
            CheckError();
        }

        public static void glPolygonOffset(float factor, float units)
        {
            GL.PolygonOffset(factor, units);
            CheckError();
        }

        public static void glDepthFunc(DepthFunction depthFunc)
        {
            GL.DepthFunc(depthFunc);
            CheckError();
        }

        public static void glDepthRange(float zNear, float zFar)
        {
            GL.DepthRange(zNear, zFar);
            CheckError();
        }

        public static void glScissor(int x, int y, int width, int height)
        {
            GL.Scissor(x, y, width, height);
            CheckError();
        }

        public static void glViewport(int x, int y, int width, int height)
        {
            GL.Viewport(x, y, width, height);
            CheckError();
        }

        public static int uglCompileShader(ShaderType target, string source)
        {
            // Each GL step before the status query is checked, so a failure throws at the step
            // that raised it.
            int shader = GL.CreateShader((OpenTK.Graphics.OpenGL.ShaderType)target);
            GL.ShaderSource(shader, source);
            CheckError();
            GL.CompileShader(shader);
            CheckError();

            int status;
            GL.GetShader(shader, ShaderParameter.CompileStatus, out status);
            CheckError();
            // GL reports a successful compile as status 1.
            if (status != 1)
            {
                var info = GL.GetShaderInfoLog(shader);
                CheckError();
                GL.DeleteShader(shader);
                // The shader is deleted before throwing. The source is reformatted for the message
                // by breaking lines at braces and semicolons, so "void main(){a=1;}" becomes the
                // lines "void main()", "{", "a=1;", "", "}".
                throw new Exception("Error compiling '" + target + "':\n\n" + info + "\n\nSource:\n\n" + source.Replace("{", "\n{\n").Replace(";", ";\n").Replace("}", "\n}\n"));
            }

            return shader;
        }

        public static int uglLinkProgram(int vertexShader, int pixelShader)
        {
            // The shaders stay attached and are not deleted here; Program.Create keeps all three
            // names in its Handles map.
            int program = GL.CreateProgram();
            CheckError();
            GL.AttachShader(program, vertexShader);
            CheckError();
            GL.AttachShader(program, pixelShader);
            CheckError();
            GL.LinkProgram(program);
            CheckError();
            int status;
            GL.GetProgram(program, ProgramParameter.LinkStatus, out status);
            CheckError();
            if (status != 1)
            {
                var info = GL.GetProgramInfoLog(program);
                CheckError();
                // Only the program is deleted on failure; both shaders stay with the caller.
                GL.DeleteProgram(program);
                throw new Exception("Error linking shader program:\n\n" + info);
            }
            return program;
        }
    }
}
