namespace Uno
{
    public struct Int2
    {
        public int X, Y;

        public Int2(int x, int y)
        {
            X = x;
            Y = y;
        }

        public static Int2 operator /(Int2 a, int b) { return new Int2(a.X / b, a.Y / b); }
    }

    public struct Int3
    {
        public int X, Y, Z;
    }

    public struct Int4
    {
        public int X, Y, Z, W;
    }

    /// A rectangle of whole pixels, Top down to Bottom.
    public struct Recti
    {
        public int Left, Top, Right, Bottom;

        public Recti(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// Setting it keeps Left and Top and moves Right and Bottom.
        public Int2 Size
        {
            get { return new Int2(Right - Left, Bottom - Top); }
            set
            {
                Right = Left + value.X;
                Bottom = Top + value.Y;
            }
        }
    }
}
