namespace AlienSuperMegaBlaster.Menus
{
    using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;

    /// <summary>
	/// Exit menu item to show the do you want to quit message.
	/// </summary>
	public class DoYouWantToQuitMenuItem : MenuItem
	{
        private DoYouWantToQuitComponent doYouWantToQuit;

        /// <summary>
        /// Initializes a new instance of the DoYouWantToQuitMenuItem class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="game">The game.</param>
        /// <param name="font">The font.</param>
        public DoYouWantToQuitMenuItem(string title, Game game, SpriteFont font)
            : base(title, game, font)
        {
        }


        public override void Initialize()
        {
            // Resolved in Initialize, so DoActivate must not run before Initialize has.
            doYouWantToQuit = Game.Services.Resolve<DoYouWantToQuitComponent>();
            base.Initialize();
        }

		public override void DoActivate()
		{
			// This is set before the state change, so choosing "No" on the quit prompt returns to
			// StartGame instead of a stale state.
			doYouWantToQuit.GameStateOnNo = GameStates.StartGame;
            this.GameStateService.NextState(GameStates.Exiting);

			base.DoActivate();
		}
	}
}
