using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Kraken.Xna.Input
{
    public enum KInputEventType
    {
        MouseMove
    }

    [Flags]
    public enum KShiftState
    {
        Shift = 1,
        Ctrl = 2,
        Alt = 4
    }

    public class KKeyboardEventArgs : EventArgs
    {
        public Keys Key { get; set; }
        public KShiftState ShiftState { get; set; }
    }

    public class KMouseEventArgs : EventArgs
    {
        /// <summary>The mouse position now.</summary>
        public Vector2 EndPos { get; set; }
        /// <summary>Where in the object the drag grabbed it: press point less Position.</summary>
        public Vector2 Offset { get; set; }
        /// <summary>The object being dragged, else null.</summary>
        public IKInputObject DragObject { get; set; }
    }
}
