namespace AlienSuperMegaBlaster.Menus
{
    using Microsoft.Xna.Framework;

    /// <summary>
	/// Component to show a "Press enter" message at the bottom of the screen
	/// </summary>
	public class PressReturnMenuComponent : ASMBGameComponent
	{
		/// <summary>
		/// The position the of the press-enter-key message
		/// </summary>
		private Vector2 pressKeyLocation = -Vector2.One;

		/// <summary>
		/// Protected so subclasses can change the text in their constructor. The position is
		/// measured on the first Update, so a change must come before that.
		/// </summary>
		protected string pressKeyToReturn = "Press (B) to return";
		private float showKeyMessageRate = 1500;
		/// <summary>
		/// The prompt is hidden and input is ignored for 1500 ms after the component is enabled, so
		/// a button press carried over from the previous screen does not skip it.
		/// </summary>
		private float showKeyMessageTimer = 1500;
        private SoundService soundService;

        /// <summary>
        /// Initializes a new instance of the PressReturnMenuComponent class.
        /// </summary>
        /// <param name="game">The game.</param>
        public PressReturnMenuComponent(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            soundService = Game.Services.Resolve<SoundService>();
            base.Initialize();
        }

        /// <summary>
		/// Called when the component is updated
		/// </summary>
		/// <param name="gameTime">The game time</param>
		public override void Update(GameTime gameTime)
		{
			// -Vector2.One means the position has not been computed yet; it is computed lazily
			// because Font may not be loaded earlier.
			if (pressKeyLocation.X < 0)
			{
				// Centred on an 800 by 480 screen, one line plus 10 pixels above the bottom.
				pressKeyLocation = new Vector2(400 - Font.MeasureString(pressKeyToReturn).X / 2, 
                    480 - Font.LineSpacing - 10);
			}

			if (showKeyMessageTimer > 0.0f)
			{
				// ElapsedGameTime.Milliseconds is only the millisecond part of the elapsed time,
				// so a frame of one second or longer subtracts less than its real length.
				showKeyMessageTimer -= gameTime.ElapsedGameTime.Milliseconds;
			}

            if (showKeyMessageTimer <= 0.0f && CheckForPress())
            {
                soundService.PlayKeyPress();
                OnPress();
            }
		}

        /// <summary>
        /// Called once the press has occurred.
        /// </summary>
        protected virtual void OnPress()
        {
            GameStateService.NextState(GameStates.StartGame);
        }

        protected virtual bool CheckForPress()
        {
            if (ASMBInputHelper.MenuReturn())
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Called when the value of enabled has changed
		/// </summary>
		/// <param name="sender">The object raising the event</param>
		/// <param name="args">The event args</param>
		protected override void OnEnabledChanged(object sender, System.EventArgs args)
		{
			if (Enabled)
			{
				// Re-arms the delay every time the screen is shown again.
				showKeyMessageTimer = showKeyMessageRate;
			}

			base.OnEnabledChanged(sender, args);
		}

		/// <summary>
		/// Called when the component is drawn
		/// </summary>
		/// <param name="gameTime">The game time</param>
		public override void Draw(GameTime gameTime)
		{
			SpriteBatch.Begin();

			if (showKeyMessageTimer <= 0.0f)
			{
				SpriteBatch.DrawString(Font, pressKeyToReturn, pressKeyLocation, Color.White);
			}

			SpriteBatch.End();
			base.Draw(gameTime);
		}       
	}
}
