namespace AlienSuperMegaBlaster
{
  using System;
  using AlienSuperMegaBlaster.Input;
  using AlienSuperMegaBlaster.Menus;
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Content;
  using Microsoft.Xna.Framework.Graphics;

  public class SelectLevelComponent : ASMBGameComponent
  {
    private Level alienRows;
    private BulletsComponent bulletsComponent;
    private Vector2 changeStartLevelMessagePosition;
    private int checkPointLevel;
    private CheckPointReachedComponent checkPointComponent;
    public float changeSelectRate = 100;
    public float changeSelectTimer = 100;
    private string changeStartLevelMessage = "Left stick or DPad or (X) and (Y) to change start level.";
    private IFleetFactory fleetFactory;
    private SpriteFont fontMedium;
    private InvationComponent invationComponent;
    private PlayerComponent playerComponent;
    private SaveDataService saveDataService;
    private ScoreComponent scoreComponent;
    private Vector2 showPlayKeyMessagePosition;
    private string showPlayKeyMessage = "Press the (A) key to start or (B) to return.";
    private float showPlayKeyMessageRate = 1000;
    private float showPlayKeyMessageTimer = 1000;
    private SoundService soundService;
    private int startLevel = -99;
    private string startLevelDisplayMessage;
    private string startLevelDisplayText = "Start at Level: {0} (max {1})";
    private Vector2 startLevelDisplayMessagePosition;
    private MenuTitle title;

    public SelectLevelComponent(Game game, IFleetFactory fleetFactory)
      : base(game)
    {
      this.fleetFactory = fleetFactory;
      showPlayKeyMessagePosition = new Vector2(-1, -1);

      this.title = new MenuTitle("Select Start Level", game);
    }

    public string gamerTag = string.Empty;

    public override void Initialize()
    {
      checkPointComponent = this.Game.Services.Resolve<CheckPointReachedComponent>();
      bulletsComponent = this.Game.Services.Resolve<BulletsComponent>();
      playerComponent = this.Game.Services.Resolve<PlayerComponent>();
      scoreComponent = this.Game.Services.Resolve<ScoreComponent>();

      soundService = Game.Services.Resolve<SoundService>();
      invationComponent = Game.Services.Resolve<InvationComponent>();
      saveDataService = Game.Services.Resolve<SaveDataService>();

      base.Initialize();
    }

    protected override void LoadContent()
    {
      base.LoadContent();
      fontMedium = Game.Content.Load<SpriteFont>("FontMedium");
      title.LoadContent();

      startLevelDisplayMessagePosition = new Vector2((400) - fontMedium.MeasureString(startLevelDisplayText).X / 2, 380);

      showPlayKeyMessagePosition = new Vector2((400) - Font.MeasureString(showPlayKeyMessage).X / 2, 480 - Font.LineSpacing);
      changeStartLevelMessagePosition = new Vector2((400) - Font.MeasureString(changeStartLevelMessage).X / 2, 480 - (Font.LineSpacing * 2));
    }

    protected override void OnEnabledChanged(object sender, EventArgs args)
    {
      if (Enabled)
      {
        gamerTag = ASMBInputHelper.ActivePlayingPlayer.GamerTag();

        showPlayKeyMessageTimer = showPlayKeyMessageRate;

        checkPointLevel = saveDataService.GetCheckPoint(ASMBInputHelper.ActivePlayingPlayer);
        checkPointComponent.MaxCheckpointLevel = checkPointLevel;

        startLevel = checkPointLevel - 1;
        SetLevelDisplayMessage();
      }

      base.OnEnabledChanged(sender, args);
    }

    public override void Update(GameTime gameTime)
    {
      if (checkPointLevel == 0)
      {
        startLevel = 0;
        StartNew(gameTime);
      }

      if (!ASMBInputHelper.ActivePlayingPlayer.GamerTag().Equals(gamerTag))
      {
        gamerTag = ASMBInputHelper.ActivePlayingPlayer.GamerTag();

        if (!string.IsNullOrEmpty(gamerTag))
        {
          checkPointLevel = saveDataService.GetCheckPoint(ASMBInputHelper.ActivePlayingPlayer);
          checkPointComponent.MaxCheckpointLevel = checkPointLevel;
          startLevel = checkPointLevel - 1;
          SetLevelDisplayMessage();
        }
        else
        {
          startLevel = 0;
          StartPlaying(gameTime);
        }
      }

      if (showPlayKeyMessageTimer > 0)
      {
        showPlayKeyMessageTimer -= gameTime.ElapsedGameTime.Milliseconds;
      }
      else
      {
        if (changeSelectTimer >= 0)
        {
          changeSelectTimer -= gameTime.ElapsedGameTime.Milliseconds;
        }

        if (changeSelectTimer < 0 && ASMBInputHelper.SelectLevelLeft())
        {
          startLevel -= 1;
          if (startLevel < 0)
          {
            startLevel = 0;
          }
          else
          {
#if WINDOWS
            soundService.PlayKeyPress();
#endif
          }
          SetLevelDisplayMessage();
          changeSelectTimer = changeSelectRate;
        }

        if (changeSelectTimer < 0 && ASMBInputHelper.SelectLevelRight())
        {
          startLevel += 1;
          if (startLevel > (checkPointLevel - 1))
          {
            startLevel = checkPointLevel - 1;
          }
          else
          {
#if WINDOWS
            soundService.PlayKeyPress();
#endif
          }

          SetLevelDisplayMessage();
          changeSelectTimer = changeSelectRate;
        }
      }

      if (startLevel < 0)
      {
        startLevel = checkPointLevel - 1;
        SetLevelDisplayMessage();
      }

      if (showPlayKeyMessageTimer <= 0 && ASMBInputHelper.SelectLevelSelected())
      {
        // dump any collected gargage
        GC.Collect();
        StartPlaying(gameTime);
      }

      if (showPlayKeyMessageTimer <= 0 && ASMBInputHelper.MenuReturn())
      {
        GameStateService.NextState(GameStates.StartGame);
      }

      if (alienRows == null)
      {
        GenerateFleet(startLevel, gameTime);
      }

      base.Update(gameTime);
    }

    private void StartPlaying(GameTime gameTime)
    {
      soundService.PlayKeyPress();

      scoreComponent.ResetScore();
      bulletsComponent.Reset();
      playerComponent.StartPlay();

      invationComponent.ResetLevelFromCheckpoint(gameTime, startLevel);

      GameStateService.NextState(GameStates.Playing);
    }

    private void StartNew(GameTime gameTime)
    {
      scoreComponent.ResetScore();
      bulletsComponent.Reset();
      playerComponent.StartPlay();
      invationComponent.ResetLevel(gameTime);

      GameStateService.NextState(GameStates.Playing);
    }

    private void SetLevelDisplayMessage()
    {
      alienRows = null;
      startLevelDisplayMessage = string.Format(startLevelDisplayText, (startLevel + 1).ToString("D2"), checkPointLevel.ToString("D2"));
      }

    private void GenerateFleet(int selectedLevel, GameTime gameTime)
    {
      alienRows = fleetFactory.Generate(selectedLevel, Game.Content, true);
      alienRows.Update(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
      SpriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);

      alienRows.Draw(SpriteBatch, gameTime);
      title.Draw(SpriteBatch);

      SpriteBatch.DrawString(fontMedium, startLevelDisplayMessage, startLevelDisplayMessagePosition, Color.White);
      SpriteBatch.DrawString(Font, changeStartLevelMessage, changeStartLevelMessagePosition, Color.Cyan);

      if (showPlayKeyMessageTimer <= 0)
        SpriteBatch.DrawString(Font, showPlayKeyMessage, showPlayKeyMessagePosition, Color.White);

      SpriteBatch.End();

      base.Draw(gameTime);
    }
  }
}
