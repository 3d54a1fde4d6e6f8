/*
 * Runs a small demo window that echoes typed letters on screen and lets the user drag a sprite
 * with the mouse. The constructor creates the input service, disables its four player components,
 * binds a mouse-move handler to the test object and adds the service to the game components, so it
 * updates inside base.Update. Key presses edit a text buffer, drags move the object, and Draw
 * renders both each frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Kraken.Xna.Input;


namespace kInput_tutorial02
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        KInputService input;
        SpriteFont font;
        KInputObjectTest inputObject;

        /// <summary>
        /// Text typed so far; starting empty keeps Draw and the backspace check away from null.
        /// </summary>
        string buffer = "";
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            input = new KInputService(this);
            inputObject = new KInputObjectTest();


            // The four player components are looked up by name and disabled before the service is
            // added to Components.
            input.Components["player1"].Enabled = false;
            input.Components["player2"].Enabled = false;
            input.Components["player3"].Enabled = false;
            input.Components["player4"].Enabled = false;

            IsMouseVisible = true;

            input.BindEvent(inputObject, KInputEventType.MouseMove, inputObject_mouseMove);
            Components.Add(input);
        }

        public void inputObject_mouseMove(object Sender, EventArgs e)
        {
            KMouseEventArgs args = (KMouseEventArgs)e;
            // Moves the object only when it is the one being dragged, so plain mouse movement
            // leaves it in place.
            if (args.DragObject == Sender)
            {
                KInputObjectTest o = Sender as KInputObjectTest;
                // New top-left is the drag end minus the offset, with Z kept: EndPos (200,150) and
                // Offset (30,20) give (170,130).
                o.Position = new Vector3(args.EndPos - args.Offset, o.Position.Z);
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Subscribes after base.Initialize, once the game components, including the input
            // service, have been initialized.
            input.KeyDown += input_KeyDown;
        }


        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = Content.Load<SpriteFont>("SpriteFont1");

            inputObject.Texture = Content.Load<Texture2D>("GreenCircle");
            // Only Width and Height are used when drawing; placement comes from Position.
            inputObject.Rectangle = new Rectangle(0, 0, 100, 100);
        }


        void input_KeyDown(object sender, EventArgs e)
        {
            KKeyboardEventArgs args = (KKeyboardEventArgs)e;
            // Backspace trims one character only when there is one to trim; on an empty buffer it
            // falls through to the letter check.
            if(args.Key == Keys.Back && buffer != "")
            {
                buffer = buffer.Substring(0,buffer.Length-1);
            }
            else if (KInputService.IsAlpha(args.Key))
            {
                // The key name is the letter itself, so Keys.A adds "A" when ShiftState is exactly
                // Shift and "a" otherwise.
                if (args.ShiftState == KShiftState.Shift)
                    buffer += args.Key.ToString().ToUpper();
                else
                    buffer += args.Key.ToString().ToLower();
            }
        }


        protected override void UnloadContent()
        {
        }


        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();

            base.Update(gameTime);
        }


        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            spriteBatch.Begin();
            spriteBatch.DrawString(font, buffer, Vector2.Zero, Color.Red);

            // Drawn at Position truncated to whole pixels and sized by Rectangle, giving a 100 by
            // 100 sprite wherever it is dragged.
            if (inputObject.Visible)
                spriteBatch.Draw(inputObject.Texture, new Rectangle((int)inputObject.Position.X, (int)inputObject.Position.Y, inputObject.Rectangle.Width, inputObject.Rectangle.Height), Color.White);

            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
