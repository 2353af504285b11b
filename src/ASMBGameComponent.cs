/*
 * Shared base for the game's drawable components: it creates a sprite batch on the game's graphics
 * device, resolves the game state service from the game's services, and loads the font named
 * "Font" for subclasses to use.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class ASMBGameComponent : DrawableGameComponent
    {
        protected GameStateService GameStateService;
        protected SpriteBatch SpriteBatch;
        protected SpriteFont Font;

        /// <summary>
        /// Starts false in the constructor; no code in this class reads it.
        /// </summary>
        public bool AlwaysEnabled { get; set; }

        public ASMBGameComponent(Game game)
            : base(game)
        {
            AlwaysEnabled = false;
        }

        public override void Initialize()
        {
            base.Initialize();

            SpriteBatch = new SpriteBatch(Game.GraphicsDevice);

            GameStateService = Game.Services.Resolve<GameStateService>();
        }

        protected override void LoadContent()
        {
            Font = Game.Content.Load<SpriteFont>("Font");

            base.LoadContent();
        }
    }
}
