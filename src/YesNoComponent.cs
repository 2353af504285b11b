/*
 * A modal yes/no overlay that subclasses fill in with their text, activation test and yes action.
 * While hidden, Update polls CheckForActivate; on activation the dialog shows itself and disables
 * every component enabled in the GameStateOnNo state. NoSelected later re-enables and shows those
 * components, then hides the dialog. Choices are ignored, and the button hint stays hidden, for
 * 500 ms after the dialog appears.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public abstract class YesNoComponent : ASMBGameComponent
    {
        private float displayOptionsRate = 500;
        private float displayOptionsTimer = 500;
        /// <summary>
        /// A value of -1 marks the positions as not yet measured; they are computed on the first
        /// visible Update.
        /// </summary>
        private Vector2 questionPosition = -Vector2.One;
        private Vector2 buttonPosition = -Vector2.One;
        private Color color;
        private Rectangle destination;
        private SpriteFont fontLarge;
        private Texture2D pixel;

        public abstract string ButtonsText { get; }

        public abstract string QuestionText { get; }

        public abstract void YesSelected();

        public abstract bool CheckForActivate();

        public GameStates GameStateOnNo { get; set; }

        public YesNoComponent(Game game)
            : base(game)
        {
            UseLargeFont = true;
        }

        public bool UseLargeFont { get; set; }

        /// <summary>
        /// Restores the state recorded in GameStateOnNo by re-enabling and re-showing its
        /// components, then hides the dialog.
        /// </summary>
        public virtual void NoSelected()
        {
            GameState stateToSet = GameStateService.Get(GameStateOnNo);
            foreach (var component in stateToSet.Enabled)
            {
                component.Enabled = true;
            }
            foreach (var component in stateToSet.Visible)
            {
                component.Visible = true;
            }
            Visible = false;
        }

        protected override void LoadContent()
        {
            destination = new Rectangle(0, 0, Game.GraphicsDevice.Viewport.Width, Game.GraphicsDevice.Viewport.Height);
            color = new Color(0, 0, 0, 160);
            pixel = Game.Content.Load<Texture2D>("Pixel");
            fontLarge = Game.Content.Load<SpriteFont>("FontLargeYesNo");
            base.LoadContent();
        }

        protected override void OnVisibleChanged(object sender, System.EventArgs args)
        {
            if (Visible)
            {
                // Each time the dialog becomes visible, the input delay restarts.
                displayOptionsTimer = displayOptionsRate;
            }
            base.OnVisibleChanged(sender,args);
        }

       public override void Update(GameTime gameTime)
        {
            displayOptionsTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (!Visible)
            {
                if (CheckForActivate())
                {
                    Visible = true;
                    // GameStateOnNo is read right after CheckForActivate, so a subclass must set
                    // it inside that call. The dialog itself is left enabled so it can still read
                    // input.
                    GameState stateDisabled = GameStateService.Get(GameStateOnNo);
                    foreach (var component in stateDisabled.Enabled)
                    {
                        if (component != this)
                        {
                            component.Enabled = false;
                        }
                    }
                }
            }
            else
            {
                if (displayOptionsTimer < 0)
                {
                    if (ASMBInputHelper.YesSelected())
                    {
                        YesSelected();
                    }
                    if (ASMBInputHelper.NoSelected())
                    {
                        NoSelected();
                    }
                }
                // Text is centred on an 800x480 screen; for example, a question 300 wide lands at
                // x 250. The button hint sits one large-font line below it.
                if (questionPosition.X <= 0)
                { 
                    SpriteFont currentFont;
                    if (UseLargeFont)
                    {
                        currentFont = fontLarge;
                    }
                    else
                    {
                        currentFont = Font;
                    }
                    questionPosition = new Vector2(400 - currentFont.MeasureString(QuestionText).X/2,
                                                   (480 - currentFont.LineSpacing)/2);
                    buttonPosition = new Vector2(400 - Font.MeasureString(ButtonsText).X/2, questionPosition.Y + fontLarge.LineSpacing);
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();
            // The Pixel texture is stretched over the whole viewport in black at alpha 160,
            // dimming the paused screen behind the text.
            SpriteBatch.Draw(pixel, destination, color);
            SpriteBatch.DrawString(UseLargeFont ? fontLarge : Font, QuestionText, questionPosition, Color.Yellow);
            if (displayOptionsTimer < 0)
            {
                SpriteBatch.DrawString(Font, ButtonsText, buttonPosition, Color.White);
            }
            SpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
