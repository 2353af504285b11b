namespace AlienSuperMegaBlaster
{
  using AlienSuperMegaBlaster.Input;
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Content;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.Input;

  public class SplashScreen : ASMBGameComponent
  {
    private const string logoText = "renvenex games";
    private const string pressStartText = "Press 'Start'";

    private bool first = true;
    private SpriteFont font;
    private SpriteFont fontLarge;
    private bool isShowingStoreage;
    private Vector2 positionLogo;
    private Vector2 positionPressStart;
    private float showPressStartTimer = 500;
    private SoundService soundService;

    public SplashScreen(Game game)
      : base(game)
    {
    }

    public override void Initialize()
    {
      soundService = Game.Services.Resolve<SoundService>();
      base.Initialize();
    }

    protected override void LoadContent()
    {
      font = Game.Content.Load<SpriteFont>("Font");
      fontLarge = Game.Content.Load<SpriteFont>("FontLarge");

      positionLogo = new Vector2(
      GraphicsDevice.Viewport.Width / 2 - fontLarge.MeasureString(logoText).X / 2,
      GraphicsDevice.Viewport.Height / 2);

      positionPressStart = new Vector2(
      GraphicsDevice.Viewport.Width / 2 - font.MeasureString(pressStartText).X / 2,
      GraphicsDevice.Viewport.Height / 2 + 100);

      base.LoadContent();
    }

    public override void Update(GameTime gameTime)
    {
      if (first)
      {
#if WINDOWS
        soundService.StartMusic();
#endif
        first = false;
      }

      if (showPressStartTimer > 0)
      {
        showPressStartTimer -= gameTime.ElapsedGameTime.Milliseconds;
      }
      else
      {
        CheckPressStartOrA(PlayerIndex.One);
        CheckPressStartOrA(PlayerIndex.Two);
        CheckPressStartOrA(PlayerIndex.Three);
        CheckPressStartOrA(PlayerIndex.Four);
      }

      base.Update(gameTime);
    }

    private bool CheckPressStartOrA(PlayerIndex playerIndex)
    {
      if (!isShowingStoreage)
      {
        if (InputHelper.IsNewButtonPress(playerIndex, Buttons.Start) || InputHelper.IsNewButtonPress(playerIndex, Buttons.A)
            || (playerIndex == PlayerIndex.One && InputHelper.IsNewKeyPress(Keys.Enter)))
        {
          isShowingStoreage = true;
          InputHelper.PrimaryPlayerIndex = playerIndex;
          SaveDataService saveDataService = Game.Services.Resolve<SaveDataService>();
          saveDataService.EasyStorageSetUp();
          return true;
        }
      }
      return false;
    }

    public override void Draw(GameTime gameTime)
    {
      GraphicsDevice.Clear(Color.Black);

      SpriteBatch.Begin();

      SpriteBatch.DrawString(fontLarge, logoText, positionLogo, Color.White);
      if (showPressStartTimer <= 0)
        SpriteBatch.DrawString(font, pressStartText, positionPressStart, Color.Yellow);

      SpriteBatch.End();
      base.Draw(gameTime);
    }
  }
}
