/*
 * Grants and displays player shields. Update raises PlayerComponent.ShieldCount each time the
 * score passes a rising threshold or S is newly pressed, and Draw paints one yellow icon per
 * shield after a "Shields:" label. The seven slots added in LoadContent both place the icons and
 * cap the count, so no shield is added before LoadContent runs.
 */
namespace AlienSuperMegaBlaster
{
  using System.Collections.Generic;
  using AlienSuperMegaBlaster.Input;
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Graphics;
  using Microsoft.Xna.Framework.Input;

  public class ShieldComponent : ASMBGameComponent
  {
    private Vector2 shieldMessagePosition = new Vector2(340, 3);
    /// <summary>
    /// Score gap between awarded shields; after a reset they come at 2500, 5000, 7500 and so on.
    /// </summary>
    private const int shieldIncrmentRate = 2500;
    private List<Vector2> shieldPositions;
    private int nextInc = 500;
    private Texture2D shield;
    private string shieldMessage = "Shields:";
    private PlayerComponent playerComponent;
    private ScoreComponent scoreComponent;
    private SoundService soundService;

    public ShieldComponent(Game game)
      : base(game)
    {
      shieldPositions = new List<Vector2>();
    }

    public override void Initialize()
    {
      soundService = Game.Services.Resolve<SoundService>();
      scoreComponent = Game.Services.Resolve<ScoreComponent>();
      playerComponent = Game.Services.Resolve<PlayerComponent>();
      base.Initialize();
    }

    protected override void LoadContent()
    {
      shield = Game.Content.Load<Texture2D>("PlayerSheild");

      base.LoadContent();

      shieldPositions.Add(new Vector2(430, 5));
      shieldPositions.Add(new Vector2(450, 5));
      shieldPositions.Add(new Vector2(470, 5));
      shieldPositions.Add(new Vector2(490, 5));
      shieldPositions.Add(new Vector2(510, 5));
      shieldPositions.Add(new Vector2(530, 5));
      shieldPositions.Add(new Vector2(550, 5));
    }

    public override void Update(GameTime gameTime)
    {
      if (InputHelper.IsNewKeyPress(Keys.S) && playerComponent.ShieldCount < shieldPositions.Count)
      {
        playerComponent.ShieldCount += 1;
      }

      // A score under 50 counts as a new game, so the threshold drops back to the first step.
      if (scoreComponent.Score < 50)
      {
        nextInc = shieldIncrmentRate;
      }

      // At most one shield is granted per frame: a score of 5100 with threshold 2500 grants one
      // and moves the threshold to 5000, and the next frame grants another. At the cap the
      // threshold does not advance.
      if (scoreComponent.Score > nextInc && playerComponent.ShieldCount < shieldPositions.Count)
      {
        soundService.AddShield();
        playerComponent.ShieldCount += 1;
        nextInc += shieldIncrmentRate;
      }

      base.Update(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
      SpriteBatch.Begin();
      SpriteBatch.DrawString(Font, shieldMessage, shieldMessagePosition, Color.White);

      for (int i = 0; i < playerComponent.ShieldCount; i++)
      {
        SpriteBatch.Draw(shield, shieldPositions[i], null, Color.Yellow, 0, Vector2.Zero, 0.75f, SpriteEffects.None, 0);
      }

      SpriteBatch.End();
      base.Draw(gameTime);
    }
  }
}
