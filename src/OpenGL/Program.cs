using System;
using System.Collections.Generic;

namespace OpenGL
{
    /// <summary>
    /// Wraps a linked GL program together with the looked-up locations of its attributes and
    /// uniforms.
    /// </summary>
    public class Program
    {
        private readonly int _vs;
        private readonly int _fs;
        public readonly int GLHandle;
        public string VSSource;
        public string PSSource;
        public int[] AttributeAndUniformLocations;
        /// <summary>
        /// Weak references let an unused Program be collected. A later Create with the same sources
        /// then deletes the dead entry's GL program and shaders, kept in Handles, compiles again
        /// and overwrites the dead entry.
        /// </summary>
        private static readonly Dictionary<string, WeakReference> Programs;
        private static readonly Dictionary<string, int[]> Handles;

        static Program()
        {
            Programs = new Dictionary<string, WeakReference>();
            Handles = new Dictionary<string, int[]>();
        }

        private Program( int vs, int fs, int prog, int attrCount, string[] attributeAndUniformNames )
        {
            _vs = vs;
            _fs = fs;
            GLHandle = prog;

            // Names before attrCount are attributes and the rest are uniforms. For example,
            // attrCount 2 with {pos, uv, mvp} gives two attribute locations and then one uniform
            // location. Inactive names give -1.
            AttributeAndUniformLocations = new int[attributeAndUniformNames.Length];
            for (int i = 0; i < attributeAndUniformNames.Length; i++)
                if( i >= attrCount )
                    AttributeAndUniformLocations[i] = OpenTK.Graphics.OpenGL.GL.GetUniformLocation(GLHandle, attributeAndUniformNames[i]);
                else
                    AttributeAndUniformLocations[i] = OpenTK.Graphics.OpenGL.GL.GetAttribLocation(GLHandle, attributeAndUniformNames[i]);
        }


        public static Program Create(string vs, string fs, int attrCount, string[] attributeAndUniformNames)
        {
            WeakReference result;
            Program cached;
            // The key holds only the two sources. A cache hit therefore returns locations computed
            // from the first caller's names and attrCount. The target is read once, so a collection
            // after the check cannot make it null.
            var key = vs + ":" + fs;
            if (Programs.TryGetValue(key, out result) && (cached = (Program)result.Target) != null)
                return cached;
            int[] dead;
            if (Handles.TryGetValue(key, out dead))
            {
                OpenTK.Graphics.OpenGL.GL.DeleteProgram(dead[0]);
                OpenTK.Graphics.OpenGL.GL.DeleteShader(dead[1]);
                OpenTK.Graphics.OpenGL.GL.DeleteShader(dead[2]);
                Handles.Remove(key);
            }

            var vertexShader = Entrypoints.uglCompileShader(ShaderType.VertexShader, vs);
            var fragmentShader = Entrypoints.uglCompileShader(ShaderType.FragmentShader, fs);
            var program = Entrypoints.uglLinkProgram(vertexShader, fragmentShader);

            var p = new Program(vertexShader, fragmentShader, program, attrCount, attributeAndUniformNames)
            {
                PSSource = fs,
                VSSource = vs,
            };
            Programs[key] = new WeakReference(p);
            Handles[key] = new[] { program, vertexShader, fragmentShader };
            return p;
        }
    }
}
