namespace AlienSuperMegaBlaster.Menus
{
    using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

    /// <summary>
	/// Represents a title for a menu
	/// </summary>
	public class MenuTitle
	{
		private SpriteFont font;
		private readonly string title;
		private readonly Game game;
		private Vector2 position;

        /// <summary>
        /// Initializes a new instance of the MenuTitle class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="game">The game.</param>
        public MenuTitle(string title, Game game)
            : base()
        {
            this.title = title;
            this.game = game;
        }

        /// <summary>
		/// Load the content
		/// </summary>
		public void LoadContent()
		{
			this.font = game.Content.Load<SpriteFont>("FontLarge");
			// Centred on an 800-wide screen, 5 pixels above the top edge. Load must run before
			// Draw or Position are used.
			this.position = new Vector2(400 - (font.MeasureString(title).X) / 2, -5);        
		}

		/// <summary>
		/// Get the position
		/// </summary>
		public Vector2 Position
		{
			get
			{
				return this.position;
			}
		}

		/// <summary>
		/// Draw the title
		/// </summary>
		/// <param name="spriteBatch">The sprite batch</param>
		public void Draw(SpriteBatch spriteBatch)
		{
			spriteBatch.DrawString(this.font, this.title, this.position, Color.Yellow);
		}
	}
}
