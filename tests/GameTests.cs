/*
 * Runs the real Game1 for one frame, then feeds hand-built keyboard and mouse states straight to
 * KInputService. It reads Game1's private fields by reflection to check content loading, typing
 * into the buffer, IsAlpha and dragging.
 */
using System;
using System.Linq;
using System.Reflection;
using Kraken.Xna.Input;
using kInput_tutorial02;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static Microsoft.Xna.Framework.Input.ButtonState;

// One class, so that xunit runs these one at a time: MonoGame holds one Game at a time.
public class GameTests
{
    static T Field<T>(Game1 game, string name)
    {
        // GetField returns null for an unknown name, so a renamed field fails with
        // NullReferenceException.
        return (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
    }

    // Starts Game1 as Program does, runs one frame and hands over the service it added.
    static void WithGame(Action<Game1, KInputService> job)
    {
        using (Game1 game = new Game1())
        {
            // Runs Initialize and LoadContent before the job sees any field.
            game.RunOneFrame();
            // Single fails unless exactly one KInputService was added.
            job(game, game.Components.OfType<KInputService>().Single());
        }
    }

    static MouseState Mouse(int x, int y, ButtonState left)
    {
        // The middle, right and extra buttons are passed as 0, which is Released.
        return new MouseState(x, y, 0, left, 0, 0, 0, 0);
    }

    [Fact]
    public void StartLoadsContentAndSizesTheObject()
    {
        WithGame((game, input) =>
        {
            KInputObjectTest o = Field<KInputObjectTest>(game, "inputObject");
            Assert.NotNull(Field<SpriteFont>(game, "font"));
            Assert.NotNull(o.Texture);
            Assert.Equal(new Rectangle(0, 0, 100, 100), o.Rectangle);
        });
    }

    [Fact]
    public void TypingAddsLettersOnceAndBackspaceTakesThemOff()
    {
        WithGame((game, input) =>
        {
            input.UpdateKeyboard(new KeyboardState(Keys.LeftShift, Keys.H));
            input.UpdateKeyboard(new KeyboardState(Keys.I));
            input.UpdateKeyboard(new KeyboardState(Keys.I));
            input.UpdateKeyboard(new KeyboardState(Keys.D1));
            input.UpdateKeyboard(new KeyboardState(Keys.RightShift, Keys.LeftControl, Keys.A));
            Assert.Equal("Hia", Field<string>(game, "buffer"));

            input.UpdateKeyboard(new KeyboardState(Keys.Back));
            Assert.Equal("Hi", Field<string>(game, "buffer"));
            // The empty state releases Back so each press is new, and the third press on an empty
            // buffer leaves it empty.
            for (int i = 0; i < 3; i++)
            {
                input.UpdateKeyboard(new KeyboardState());
                input.UpdateKeyboard(new KeyboardState(Keys.Back));
            }
            Assert.Equal("", Field<string>(game, "buffer"));
        });
    }

    [Fact]
    public void IsAlphaHoldsForAToZOnly()
    {
        Assert.True(KInputService.IsAlpha(Keys.A) && KInputService.IsAlpha(Keys.Z));
        Assert.False(KInputService.IsAlpha(Keys.D9) || KInputService.IsAlpha(Keys.LeftWindows));
    }

    [Fact]
    public void DragCarriesTheObjectWithTheGrabPointUnderTheCursor()
    {
        WithGame((game, input) =>
        {
            KInputObjectTest o = Field<KInputObjectTest>(game, "inputObject");
            input.UpdateMouse(Mouse(30, 40, Released));
            input.UpdateMouse(Mouse(60, 60, Released));
            Assert.Equal(Vector3.Zero, o.Position);

            // A press beside the object, or on it while its input is off, drags nothing.
            input.UpdateMouse(Mouse(150, 40, Pressed));
            // The button is still pressed, so there is no new press edge and no drag, though the
            // cursor is now over the object.
            input.UpdateMouse(Mouse(50, 50, Pressed));
            o.InputEnabled = false;
            input.UpdateMouse(Mouse(50, 50, Released));
            input.UpdateMouse(Mouse(50, 50, Pressed));
            input.UpdateMouse(Mouse(80, 80, Pressed));
            Assert.Equal(Vector3.Zero, o.Position);

            o.InputEnabled = true;
            input.UpdateMouse(Mouse(30, 40, Released));
            // The grab offset is (30,40), so moving to (200,150) puts the object at (170,110).
            input.UpdateMouse(Mouse(30, 40, Pressed));
            input.UpdateMouse(Mouse(200, 150, Pressed));
            Assert.Equal(new Vector3(170, 110, 0), o.Position);

            input.UpdateMouse(Mouse(200, 150, Released));
            // (220,170) lies within the object's area, yet with the drag cleared the object stays
            // at (170,110).
            input.UpdateMouse(Mouse(220, 170, Released));
            Assert.Equal(new Vector3(170, 110, 0), o.Position);
        });
    }
}
