/*
 * Builds the main menu and draws its title with control hints beneath the items. It supplies six
 * items and a root position to the inherited menu logic. Each Update sets High Scores and Buy Now
 * from Guide.IsTrialMode, so a change of trial state shows on the next frame.
 */
namespace AlienSuperMegaBlaster
{
  using System;
  using AlienSuperMegaBlaster.Menus;
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Content;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.GamerServices;
  using Microsoft.Xna.Framework.Input;

  public class StartPlayingMenuComponent : MenuItemsBaseComponent
  {
    private static readonly Vector2 menuRoot = new Vector2(100, 100);
    private SpriteFont fontLarge;
    private int alignX = 100;
    private MenuTitle gameTitle;
    private string moveMessage = "Use the Left Stick or DPad to control the ship.";
    private string fireMessage = "Use (A) to fire and (X) to activate shields.";
    private bool updateCalled;
    private HighScoreMenuItem highScoreMenuItem;
    private OfferMenuItem offerMenuItem;

    public StartPlayingMenuComponent(Game game)
      : base(game)
    {
      gameTitle = new MenuTitle("Alien Super Mega Blaster", game);
    }

    /// <summary>
    /// The high score and offer items are also kept in fields so Update can toggle them; Update
    /// dereferences both, so this must have run first.
    /// </summary>
    public override void AddMenuItems()
    {
      Items.Add(new NewGameMenuItem("New Game", Game, fontMenu));
      Items.Add(new OptionsMenuItem("Options", Game, fontMenu));
      highScoreMenuItem = new HighScoreMenuItem("High Scores", Game, fontMenu);
      Items.Add(highScoreMenuItem);
      Items.Add(new CreditsMenuItem("Credits", Game, fontMenu));
      Items.Add(new DoYouWantToQuitMenuItem("Exit to XBox Dashboard", Game, fontMenu));
      offerMenuItem = new OfferMenuItem("Buy Now !!!", Game, fontMenu);
      Items.Add(offerMenuItem);
    }

    protected override Vector2 MenuRoot
    {
      get { return menuRoot; }
    }

    protected override void OnEnabledChanged(object sender, EventArgs args)
    {
      if (Enabled)
      {
        // Only re-enabling straight after the ThankYou state moves the selection back to the first
        // item.
        if (GameStateService.PreviousState == GameStates.ThankYou)
        {
          SelectFirst();
        }
      }

      base.OnEnabledChanged(sender, args);
    }

    protected override void LoadContent()
    {
      fontLarge = Game.Content.Load<SpriteFont>("FontLarge");
      gameTitle.LoadContent();
      base.LoadContent();
    }

    public override void Update(GameTime gameTime)
    {
      // Trial mode disables High Scores and enables Buy Now; full mode does the reverse and also
      // hides Buy Now.
      if (Guide.IsTrialMode)
      {
        highScoreMenuItem.IsDisabled = true;
        offerMenuItem.IsDisabled = false;
      }
      else
      {
        highScoreMenuItem.IsDisabled = false;
        offerMenuItem.IsDisabled = true;
        offerMenuItem.IsVisible = false;
      }

      updateCalled = true;
      base.Update(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
      // If Draw runs before any Update, Update is called once so the trial-mode flags are set
      // before the first frame is drawn.
      if (!updateCalled)
      {
        this.Update(gameTime);
      }
      SpriteBatch.Begin();
      gameTitle.Draw(SpriteBatch);

      // The hint lines sit at y 370 and one line spacing lower, with the footer fixed at 445, all
      // starting from the left margin alignX.
      SpriteBatch.DrawString(Font, moveMessage,
               new Vector2(alignX, 370), Color.LimeGreen);

      SpriteBatch.DrawString(Font, fireMessage,
          new Vector2(alignX, (370 + Font.LineSpacing)), Color.LimeGreen);

      SpriteBatch.DrawString(Font, "(c)2011 renvenex - http://asmb.example",
          new Vector2(alignX, 445), Color.SlateGray);
      SpriteBatch.End();
      base.Draw(gameTime);
    }
  }
}
