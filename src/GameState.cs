/*
 * Describes one game state together with the components meant to be visible and enabled in it; the
 * lists are created here and can be filled but not replaced.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace AlienSuperMegaBlaster
{
    public class GameState
    {
        private readonly GameStates gameState;

        public GameState(GameStates gameState)
        {
            this.gameState = gameState;
            this.Visible = new List<DrawableGameComponent>();
            this.Enabled = new List<DrawableGameComponent>();
        }

        public GameStates State { get { return gameState; } }

        public List<DrawableGameComponent> Visible { get; private set; }

        public List<DrawableGameComponent> Enabled { get; private set; }
    }
}
