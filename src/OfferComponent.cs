/*
 * Trial-mode purchase prompt: a full-screen black backdrop with a two-line appeal, a red warning
 * when the active player cannot buy, and a button line offering to unlock or sign in, or to leave
 * with B. Update waits 500 ms after the screen is shown before reading input, builds the texts and
 * their centered positions, and routes answers to YesSelected or NoSelected. Once the game is no
 * longer in trial mode it moves to ThankYou. The caller sets the state used on No through
 * GameStateOnNo.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class OfferComponent : ASMBGameComponent
    {
        private string buttonDisplayMessage;

        private string buttonSignInMessage = "Press (X) to Sign In to XBox Live or (B) {0}";
        private string buttonSignInNoPurchaseAllowedMessage = "Press (X) to Sign In with a different account or (B) {0}";
        private string buttonUnlockMessage = "Press (A) to Unlock the Full Game or (B) {0}";
        private Vector2 buttonPosition = -Vector2.One;
        private Color color;

        private string continueGameButtonMessage = "to Continue.";
        /// <summary>
        /// Delay in ms after becoming visible before the button line is drawn and input is read.
        /// </summary>
        private float displayOptionsRate = 500;
        private float displayOptionsTimer = 500;
        private Rectangle destination;
        private string exitGameButtonMessage = "to Exit.";

        private SpriteFont fontMedium;
        private Texture2D pixel;

        private string questionMessageOne = "Help find a cure for Duchenne Muscular Dystrophy.";
        private string questionMessageTwo = "All proceeds will be donated to Action Duchenne.";
        private Vector2 questionPositionOne = -Vector2.One;
        private Vector2 questionPositionTwo = -Vector2.One;
        /// <summary>
        /// Starts true and is set again by ShowSignIn; while it is true, Update rebuilds the texts
        /// and positions.
        /// </summary>
        private bool refreshButtons = true;

        private string signInDisplayMessage;
        private string signInMessage = "You must sign in to XBox Live to make a purchase";
        private string signInNoPurchaseAllowedMessage = "Account not allowed to purchase content";
        private Vector2 signInPosition = Vector2.Zero;

        public OfferComponent(Game game)
            : base(game)
        { }

        /// <summary>
        /// Settable from outside but readable only here, by NoSelected and by the choice of button
        /// wording.
        /// </summary>
        public GameStates GameStateOnNo { private get; set; }
        public bool UseLargeFont { get; set; }

        public void NoSelected()
        {
            // Exiting maps to the Exit state; any other value is switched to directly.
            if (GameStateOnNo == GameStates.Exiting)
            {
                GameStateService.NextState(GameStates.Exit);
                return;
            }
            GameStateService.NextState(GameStateOnNo);
        }

        public void YesSelected()
        {
            // Buying needs a Live sign-in and the content-purchase privilege. If either is
            // missing, the sign-in guide is shown instead, matching the "different account" and
            // "sign in" prompts.
            if (ASMBInputHelper.ActivePlayingPlayer.IsSignedInToLive())
            {
                if (ASMBInputHelper.ActivePlayingPlayer.CanBuyGame())
                {
                    Guide.ShowMarketplace(ASMBInputHelper.ActivePlayingPlayer);
                }
                else
                {
                    ShowSignIn();
                }
            }
            else
            {
                ShowSignIn();
            }
        }

        private void ShowSignIn()
        {
            // Opens a one-pane sign-in guide that is not limited to online profiles, and makes
            // Update rebuild the texts for the new sign-in state.
            Guide.ShowSignIn(1, false);
            refreshButtons = true;
        }

        protected override void LoadContent()
        {
            // The backdrop covers the whole viewport with the one-pixel texture stretched in Draw.
            destination = new Rectangle(0, 0, Game.GraphicsDevice.Viewport.Width, Game.GraphicsDevice.Viewport.Height);
            color = Color.Black;
            pixel = Game.Content.Load<Texture2D>("Pixel");
            fontMedium = Game.Content.Load<SpriteFont>("FontMedium");
            base.LoadContent();
        }

        protected override void OnVisibleChanged(object sender, System.EventArgs args)
        {
            if (Visible)
            {
                // Restarting the delay each time the screen is shown keeps input and the button
                // line off for the first 500 ms.
                displayOptionsTimer = displayOptionsRate;
            }
            base.OnVisibleChanged(sender, args);
        }

        public override void Update(GameTime gameTime)
        {
            // Counts down even outside trial mode; only whether the timer is below zero is used.
            displayOptionsTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (Guide.IsTrialMode)
            {
                if (displayOptionsTimer < 0)
                {

                    if (ASMBInputHelper.OfferYesSelected())
                    {
                        YesSelected();
                    }
                    else if (ASMBInputHelper.OfferNoSelected())
                    {
                        NoSelected();
                    }
                }
                if (refreshButtons)
                {
                    string closeGameWord = string.Empty;
                    if (GameStateOnNo == GameStates.Exit)
                    {
                        closeGameWord = exitGameButtonMessage;
                    }
                    else
                    {
                        closeGameWord = continueGameButtonMessage;
                    }
                    // Three cases: a player who can buy gets the unlock prompt and no warning, one
                    // on Live without the privilege gets the different-account prompt, and one off
                    // Live gets the sign-in prompt.
                    if (ASMBInputHelper.ActivePlayingPlayer.CanBuyGame())
                    {
                        signInDisplayMessage = string.Empty;
                        buttonDisplayMessage = string.Format(buttonUnlockMessage, closeGameWord);
                    }
                    else
                    {
                        if (ASMBInputHelper.ActivePlayingPlayer.IsSignedInToLive())
                        {
                            signInDisplayMessage = signInNoPurchaseAllowedMessage;
                            buttonDisplayMessage = string.Format(buttonSignInNoPurchaseAllowedMessage, closeGameWord);
                        }
                        else
                        {
                            signInDisplayMessage = signInMessage;
                            buttonDisplayMessage = string.Format(buttonSignInMessage, closeGameWord);
                        }
                    }
                    // Each line is centered about x 400 by subtracting half its measured width.
                    // Vertically, with a Font.LineSpacing of 20, line one sits at 365, line two at
                    // 400, the warning at 420 and the buttons at 440.
                    questionPositionOne = new Vector2(400 - (fontMedium.MeasureString(questionMessageOne).X / 2), 465 - (Font.LineSpacing * 5));
                    questionPositionTwo = new Vector2(400 - (Font.MeasureString(questionMessageTwo).X / 2), 480 - (Font.LineSpacing * 4));
                    signInPosition = new Vector2(400 - (Font.MeasureString(signInDisplayMessage).X / 2), questionPositionTwo.Y + Font.LineSpacing);
                    buttonPosition = new Vector2(400 - (Font.MeasureString(buttonDisplayMessage).X / 2), questionPositionTwo.Y + (Font.LineSpacing * 2));
                    
                    
                }
            }
            else
            {
                // Outside trial mode the offer gives way to the ThankYou state.
                GameStateService.NextState(GameStates.ThankYou);
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();
            SpriteBatch.Draw(pixel, destination, color);
            SpriteBatch.DrawString(fontMedium, questionMessageOne, questionPositionOne, Color.Cyan);
            SpriteBatch.DrawString(Font, questionMessageTwo, questionPositionTwo, Color.Cyan);
            // The warning shows only when the player cannot buy, and the button line only after
            // the delay.
            if (!ASMBInputHelper.ActivePlayingPlayer.CanBuyGame())
            {
                SpriteBatch.DrawString(Font, signInDisplayMessage, signInPosition, Color.Red);
            }
            if (displayOptionsTimer < 0)
            {
                SpriteBatch.DrawString(Font, buttonDisplayMessage, buttonPosition, Color.White);
            }
            SpriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
