/*
 * Sets up a 1280×720 window, registers every game component and service, and runs the frame loop.
 * The constructor registers components before the window size is applied. Initialize then puts the
 * state service into the splash-screen state. Update reads input first, then updates components in
 * its own loop; while the Guide overlay is open, only gamer services advance. In the splash state
 * the screen is drawn straight to the window; every other state is drawn into an 800×480 play
 * area, centred over a full-window background.
 */
using System.Linq;
using AlienSuperMegaBlaster.Input;
using AlienSuperMegaBlaster.Menus;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AlienSuperMegaBlaster {
    public class Game1 : Game {
        protected static Point BackBufferSize = new Point(1280, 720);
        private readonly Rectangle backGroundDestination = new Rectangle(0, 0, BackBufferSize.X, BackBufferSize.Y);
        /// <summary>
        /// Top-left corner that centres the 800×480 play area: (1280 − 800) / 2 = 240 and (720 −
        /// 480) / 2 = 120.
        /// </summary>
        private readonly Vector2 drawPlayScreen = new Vector2((BackBufferSize.X - 800) / 2.0f, (BackBufferSize.Y - 480) / 2.0f);
        private int levelStart = -1;
        private Texture2D backGroundTexture;
        private RenderTarget2D defaultTarget;
        private GraphicsDeviceManager graphics;
        private GameStateService gss;
        private RenderTarget2D renderTarget;
        private SpriteBatch spriteBatch;

        public Game1() {
            Guide.SimulateTrialMode = false;
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            RegisterComponents();
            graphics.PreferredBackBufferWidth = BackBufferSize.X;
            graphics.PreferredBackBufferHeight = BackBufferSize.Y;
            graphics.GraphicsProfile = GraphicsProfile.Reach;
            graphics.ApplyChanges();
        }

        public static GamerServicesComponent GamerServices { get; private set; }


        protected override void Initialize() {
            // base.Initialize initializes only the components already registered, so the gamer
            // services component added after it needs its Initialize called by hand.
            base.Initialize();
            spriteBatch = new SpriteBatch(GraphicsDevice);
            GamerServices = new GamerServicesComponent(this);
            Components.Add(GamerServices);
            GamerServices.Initialize();
            // The state service moves to the splash screen only after every component has been
            // initialized.
            gss.NextState(GameStates.SplashScreen);
        }


        protected override void LoadContent() {
            // This size must match the 800 and 480 used for drawPlayScreen, or the play area is no
            // longer centred.
            renderTarget = new RenderTarget2D(GraphicsDevice, 800, 480);
            backGroundTexture = Content.Load<Texture2D>("Background");
        }


        protected override void UnloadContent() {}


        protected override void Update(GameTime gameTime) {
            // Input is refreshed before any component runs, so all of them read the same state
            // this frame.
            InputHelper.Update();
            // While the Guide overlay is open, only gamer services advance and every other
            // component is left as it was.
            if (Guide.IsVisible) {
                GamerServices.Update(gameTime);
                return;
            }

            // The loop below sorts components by UpdateOrder; OrderBy is stable, so components
            // with equal UpdateOrder keep their order in Components. The sorted list is built
            // before any component runs.
            GamerServices.Update(gameTime);
            // Updates components as XNA does: a component enabled earlier in this frame is updated
            // in it too, and one disabled earlier is skipped (MonoGame's base.Update does neither).
            foreach (var component in Components.OfType<IUpdateable>().OrderBy(c => c.UpdateOrder).ToList())
                if (component.Enabled)
                    component.Update(gameTime);
        }


        protected override void Draw(GameTime gameTime) {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // The splash screen is drawn directly to the window at full size, with no background
            // and no play-area target.
            if (gss.CurrentState == GameStates.SplashScreen) {
                base.Draw(gameTime);
            }
            else {
                // Components draw into the 800×480 target, and the yellow clear shows wherever
                // they leave pixels untouched.
                GraphicsDevice.SetRenderTarget(renderTarget);
                GraphicsDevice.Clear(Color.Yellow);
                base.Draw(gameTime);
                // The window must be the target again before the play-area target can be drawn,
                // since a render target cannot be drawn into itself.
                GraphicsDevice.SetRenderTarget(null);

                spriteBatch.Begin();
                // The background is stretched over the whole window and flipped vertically.
                spriteBatch.Draw(backGroundTexture, backGroundDestination, null, Color.White, 0f, Vector2.Zero, SpriteEffects.FlipVertically, 1.0f);
                // Drawn after the background so the play area lies on top of it, at (240, 120).
                spriteBatch.Draw(renderTarget, drawPlayScreen, Color.White);
                spriteBatch.End();
            }
        }


        private void RegisterComponents() {
            // One fleet factory is loaded once and handed to both the invasion and level-select
            // components, so they share the same fleet data.
            var fleetFactory = new FileFleetFactory();
            fleetFactory.Load();

            // The state service is kept in a field because Initialize and Draw use it directly.
            gss = new GameStateService(this);
            this.Register(gss);
            this.Register(new BackgroundComponent(this));
            this.Register(new StartPlayingMenuComponent(this));
            this.Register(new PlayingComponent(this));
            this.Register(new PlayerComponent(this));
            this.Register(new InvationComponent(this, fleetFactory));
            this.Register(new BulletsComponent(this));
            this.Register(new GameOverComponent(this));
            this.Register(new ScoreComponent(this));
            this.Register(new ShieldComponent(this));
            this.Register(new SoundService(this));
            this.Register(new SplashScreen(this));
            this.Register(new LevelComponent(this));
            this.Register(new DoYouWantToQuitComponent(this));
            this.Register(new PauseComponent(this));
            this.Register(new OfferComponent(this));
            this.Register(new OfferSlideShowComponent(this));
            this.Register(new OfferBenefits(this));
            this.Register(new ThanksComponent(this));
            this.Register(new ExitComponent(this));
            this.Register(new PlayerShrapnelComponent(this));
            this.Register(new SaveDataService(this));
            this.Register(new HighScoreComponent(this));
            this.Register(new SelectLevelComponent(this, fleetFactory));
            this.Register(new OptionsMenuItemsComponent(this));
            this.Register(new PressReturnMenuComponent(this));
            this.Register(new CreditsComponent(this));
            this.Register(new GameOverPressContinueMenuComponent(this));
            this.Register(new PressContinueMenuComponent(this));
            this.Register(new CheckPointReachedComponent(this));
            this.Register(new RumbleService(this));
            this.Register(new GamerTagIconComponent(this));
        }
    }
}
