using System;

namespace Uno.Platform
{
    /// <summary>
    /// The application's window. The host does the work through Impl and reports input through the
    /// On* methods, which raise the matching events.
    /// </summary>
    public sealed class Window
    {
        /// <summary>What the host provides for its window.</summary>
        public interface IWindowImpl
        {
            Int2 Size { get; set; }
            bool Fullscreen { get; set; }
            PointerCursor Cursor { get; set; }
            string Title { get; set; }
            void Close();
        }

        Int2 _size;

        public IWindowImpl Impl { get; set; }

        public event EventHandler Resize;
        public event EventHandler<PointerEventArgs> PointerDown;
        public event EventHandler<PointerEventArgs> PointerUp;
        public event EventHandler<PointerEventArgs> PointerMove;
        public event EventHandler<PointerEventArgs> PointerWheel;
        public event EventHandler<KeyEventArgs> KeyDown;
        public event EventHandler<KeyEventArgs> KeyUp;

        /// <summary>
        /// Raises Resize only when the value changes, so a host that answers Resize by setting its
        /// own size, which reports back here, does not loop.
        /// </summary>
        public Int2 Size
        {
            get { return _size; }
            set
            {
                if (value.X == _size.X && value.Y == _size.Y)
                    return;
                _size = value;
                if (Resize != null)
                    Resize(this, EventArgs.Empty);
            }
        }

        public string Title
        {
            get { return Impl.Title; }
            set { Impl.Title = value; }
        }

        public bool Fullscreen
        {
            get { return Impl.Fullscreen; }
            set { Impl.Fullscreen = value; }
        }

        public PointerCursor Cursor
        {
            get { return Impl.Cursor; }
            set { Impl.Cursor = value; }
        }

        public void Close()
        {
            Impl.Close();
        }

        public void OnPointerDown(PointerEventArgs args) { Raise(PointerDown, args); }
        public void OnPointerUp(PointerEventArgs args) { Raise(PointerUp, args); }
        public void OnPointerMove(PointerEventArgs args) { Raise(PointerMove, args); }
        public void OnPointerWheel(PointerEventArgs args) { Raise(PointerWheel, args); }
        public void OnKeyDown(KeyEventArgs args) { Raise(KeyDown, args); }
        public void OnKeyUp(KeyEventArgs args) { Raise(KeyUp, args); }

        void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
                handler(this, args);
        }
    }
}
