using System;

namespace Uno.Platform
{
    /// <summary>
    /// Numbered as Windows Forms numbers its keys, so that the host can pass a key it does not
    /// map through by number.
    /// </summary>
    public enum Keys
    {
        Backspace = 8,
        Tab = 9,
        Enter = 13,
        ShiftKey = 16,
        ControlKey = 17,
        AltKey = 18,
        Break = 19,
        CapsLock = 20,
        Escape = 27,
        Space = 32,
        PageUp = 33,
        PageDown = 34,
        End = 35,
        Home = 36,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        Insert = 45,
        Delete = 46,
        A = 65,
        D = 68,
        S = 83,
        W = 87,
        OSKey = 91,
        NumPad0 = 96, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        F1 = 112, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
    }

    public enum PointerButtons
    {
        None,
        Left,
        Middle,
        Right,
    }

    public enum PointerCursor
    {
        Default,
        None,
        Arrow,
        SizeEW,
        SizeNESW,
        SizeNS,
        SizeNWSE,
        SizeSENW,
        SizeSN,
        SizeSWNE,
        SizeWE,
    }

    public class KeyEventArgs : EventArgs
    {
        public KeyEventArgs(Keys keyCode)
        {
            KeyCode = keyCode;
        }

        public Keys KeyCode { get; private set; }
    }

    /// <summary>A pointer event at a position in window pixels, from the top left.</summary>
    public class PointerEventArgs : EventArgs
    {
        public PointerEventArgs(PointerButtons button, Float2 position, Keys modifiers)
        {
            Button = button;
            Position = position;
            Modifiers = modifiers;
        }

        public PointerButtons Button { get; private set; }
        public Float2 Position { get; private set; }
        public Keys Modifiers { get; private set; }
    }
}
