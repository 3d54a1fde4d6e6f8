/*
 * Keeps the latest GamePadState for the player fixed at construction by polling GamePad.GetState
 * on each Update. Until the first Update runs, State keeps its default value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Kraken.Xna.Input
{
    /// <summary>
    /// Reads one player's gamepad each update.
    /// </summary>
    public class KGamePadComponent : GameComponent
    {
        public KGamePadComponent(Game game, PlayerIndex playerIndex)
            : base(game)
        {
            PlayerIndex = playerIndex;
        }

        public PlayerIndex PlayerIndex { get; private set; }
        public GamePadState State { get; private set; }

        public override void Update(GameTime gameTime)
        {
            State = GamePad.GetState(PlayerIndex);
            base.Update(gameTime);
        }
    }
}
