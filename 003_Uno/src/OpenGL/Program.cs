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
        /// then compiles again and overwrites the dead entry.
        /// </summary>
        private static readonly Dictionary<string, WeakReference> Programs;

        static Program()
        {
            Programs = new Dictionary<string, WeakReference>();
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
            // The key holds only the two sources. A cache hit therefore returns locations computed
            // from the first caller's names and attrCount.
            var key = vs + ":" + fs;
            if (Programs.TryGetValue(key, out result) && result.IsAlive)
                return (Program)result.Target;

            var vertexShader = Entrypoints.uglCompileShader(ShaderType.VertexShader, vs);
            var fragmentShader = Entrypoints.uglCompileShader(ShaderType.FragmentShader, fs);
            var program = Entrypoints.uglLinkProgram(vertexShader, fragmentShader);

            var p = new Program(vertexShader, fragmentShader, program, attrCount, attributeAndUniformNames)
            {
                PSSource = fs,
                VSSource = vs,
            };
            Programs[key] = new WeakReference(p);
            return p;
        }
    }
}
