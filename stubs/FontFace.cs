// Stand-in for the engine's font loader (Uno.Content.Fonts FontFace), whose rasteriser is not in
// the tree: it keeps the font file's bytes.
namespace Uno.Content.Fonts
{
    public class FontFace
    {
        public FontFace(Buffer data)
        {
            Data = data;
        }

        public Buffer Data { get; private set; }
    }
}
