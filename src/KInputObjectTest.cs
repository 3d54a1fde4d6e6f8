/*
 * Supplies a minimal draggable object for the input service: plain properties for focus, input
 * enabling, visibility, position and bounds, plus a texture for drawing. Each property simply
 * stores and returns its backing field with no checks.
 */
using Kraken.Xna.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace kInput_tutorial02
{
    public class KInputObjectTest : IKInputObject
    {
        public KInputObjectTest()
        {
            HasFocus = false;
            InputEnabled = true;
            Visible = true;
            Position = Vector3.Zero;
            // Rectangle.Empty has zero width and height, so the object has no size until a caller
            // assigns one, as Game1 does in LoadContent.
            Rectangle = Rectangle.Empty;
        }

        #region IKInputObject Members

        private bool _hasFocus;
        public bool HasFocus
        {
            get { return _hasFocus; }
            set { _hasFocus = value; }
        }

        private bool _inputEnabled;
        public bool InputEnabled
        {
            get { return _inputEnabled; }
            set { _inputEnabled = value; }
        }

        /// <summary>
        /// X and Y give the drawn top-left corner; a drag in Game1 keeps Z unchanged.
        /// </summary>
        private Vector3 _position;
        public Vector3 Position
        {
            get { return _position; }
            set { _position = value; }
        }

        private Rectangle _rectangle;
        public Rectangle Rectangle
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }

        private bool _visible;
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        #endregion


        /// <summary>
        /// Not part of IKInputObject; it stays null until assigned, and Game1 loads it before
        /// drawing.
        /// </summary>
        private Texture2D _texture;
        public Texture2D Texture
        {
            get { return _texture; }
            set { _texture = value; }
        }
    }
}
