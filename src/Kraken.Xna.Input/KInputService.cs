/*
 * Polls the keyboard and mouse on each Update and compares each state with the previous one, kept
 * in _lastKeyboard and _lastMouse, so only changes raise anything. Newly pressed keys raise
 * KeyDown, and mouse moves call the MouseMove handlers registered through BindEvent. The enabled
 * gamepad components in Components are updated first. A left press over a bound object records
 * drag data that is handed to the handlers; objects are never moved here.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Kraken.Xna.Input
{
    /// <summary>
    /// Turns keyboard and mouse changes into events, and updates the enabled gamepad components.
    /// </summary>
    public class KInputService : GameComponent
    {
        private class Binding
        {
            public IKInputObject Object;
            public KInputEventType Type;
            public EventHandler Handler;
        }

        private readonly List<Binding> _bindings = new List<Binding>();
        /// <summary>
        /// The first UpdateKeyboard call treats every key already down as newly pressed, and the
        /// mouse starts released at (0,0).
        /// </summary>
        private KeyboardState _lastKeyboard;
        private MouseState _lastMouse;
        private IKInputObject _dragObject;
        private Vector2 _dragOffset;

        public KInputService(Game game)
            : base(game)
        {
            Components = new Dictionary<string, GameComponent>();
            Components["player1"] = new KGamePadComponent(game, PlayerIndex.One);
            Components["player2"] = new KGamePadComponent(game, PlayerIndex.Two);
            Components["player3"] = new KGamePadComponent(game, PlayerIndex.Three);
            Components["player4"] = new KGamePadComponent(game, PlayerIndex.Four);
        }

        public Dictionary<string, GameComponent> Components { get; private set; }

        public event EventHandler KeyDown;

        public static bool IsAlpha(Keys key)
        {
            return key >= Keys.A && key <= Keys.Z;
        }

        public void BindEvent(IKInputObject inputObject, KInputEventType type, EventHandler handler)
        {
            _bindings.Add(new Binding { Object = inputObject, Type = type, Handler = handler });
        }

        public override void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components.Values)
                if (component.Enabled)
                    component.Update(gameTime);

            UpdateKeyboard(Keyboard.GetState());
            UpdateMouse(Mouse.GetState());
            base.Update(gameTime);
        }

        /// <summary>Raises KeyDown once for each key that went down since the last state.</summary>
        public void UpdateKeyboard(KeyboardState state)
        {
            // A key on either side sets its flag, and the modifier keys also appear in
            // GetPressedKeys and raise KeyDown themselves.
            KShiftState shiftState =
                (state.IsKeyDown(Keys.LeftShift) || state.IsKeyDown(Keys.RightShift) ? KShiftState.Shift : 0)
                | (state.IsKeyDown(Keys.LeftControl) || state.IsKeyDown(Keys.RightControl) ? KShiftState.Ctrl : 0)
                | (state.IsKeyDown(Keys.LeftAlt) || state.IsKeyDown(Keys.RightAlt) ? KShiftState.Alt : 0);

            // Only keys that were up in the previous state fire, so a key held across calls fires
            // once.
            foreach (Keys key in state.GetPressedKeys())
                if (_lastKeyboard.IsKeyUp(key) && KeyDown != null)
                    KeyDown(this, new KKeyboardEventArgs { Key = key, ShiftState = shiftState });

            _lastKeyboard = state;
        }

        /// <summary>
        /// A left press on a visible, input-enabled bound object starts its drag and release ends
        /// it; a move raises MouseMove for each bound object under the mouse or being dragged.
        /// </summary>
        public void UpdateMouse(MouseState state)
        {
            Vector2 point = new Vector2(state.X, state.Y);

            // Only a released-to-pressed edge starts a drag, so holding the button never grabs
            // again, and the drag ends on any state with the button released.
            if (state.LeftButton == ButtonState.Pressed && _lastMouse.LeftButton == ButtonState.Released)
            {
                // The first binding in registration order whose object qualifies wins, whatever
                // its Type.
                foreach (Binding binding in _bindings)
                {
                    IKInputObject o = binding.Object;
                    if (o.Visible && o.InputEnabled && Contains(o, point))
                    {
                        _dragObject = o;
                        // Example: a press at (30,40) on an object at (0,0) gives (30,40), and
                        // EndPos minus this offset keeps the grab point under the cursor.
                        _dragOffset = point - new Vector2(o.Position.X, o.Position.Y);
                        break;
                    }
                }
            }
            else if (state.LeftButton == ButtonState.Released)
                _dragObject = null;

            // Fires only on movement, not on button changes alone, and the dragged object gets
            // events even when the cursor is off its area.
            if (state.X != _lastMouse.X || state.Y != _lastMouse.Y)
                foreach (Binding binding in _bindings)
                    if (binding.Type == KInputEventType.MouseMove && (binding.Object == _dragObject || Contains(binding.Object, point)))
                        binding.Handler(binding.Object, new KMouseEventArgs { EndPos = point, Offset = _dragOffset, DragObject = _dragObject });

            _lastMouse = state;
        }

        // Where the object is on screen: its Position with its Rectangle's size, as it is drawn.
        private static bool Contains(IKInputObject o, Vector2 point)
        {
            // Position is truncated to int and the rectangle's own X and Y are ignored. The right
            // and bottom edges fall outside, so a width of 100 at 0 covers x from 0 to 99.
            return new Rectangle((int)o.Position.X, (int)o.Position.Y, o.Rectangle.Width, o.Rectangle.Height).Contains(point);
        }
    }
}
