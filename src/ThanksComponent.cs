/*
 * Shows a centred thank-you message on an 800 by 480 layout, with a smaller support line directly
 * below it. The positions depend on font measurements, so Update computes them after LoadContent
 * has loaded the fonts, and Draw then uses them.
 */
namespace AlienSuperMegaBlaster
{
  using Microsoft.Xna.Framework;
  using Microsoft.Xna.Framework.Content;
  using Microsoft.Xna.Framework.Graphics;

  public class ThanksComponent : ASMBGameComponent
  {
    private SpriteFont fontSuper;
    private SpriteFont fontMedium;

    private string thanksMessage = "THANK YOU";
    private string supportMessage = "For supporting Action Duchenne.";
    private Vector2 thanksPosition;
    private Vector2 supportPosition;

    public ThanksComponent(Game game)
      : base(game)
    {
    }

    protected override void LoadContent()
    {
      fontSuper = Game.Content.Load<SpriteFont>("FontSuperLarge");
      fontMedium = Game.Content.Load<SpriteFont>("FontMedium");
      base.LoadContent();
    }

    public override void Update(GameTime gameTime)
    {
      // An X of 0 marks the positions as not yet computed. For a title measuring 400 by 100, the
      // position is (200, 190); the second line then starts one fontSuper line spacing lower.
      if (thanksPosition.X == 0)
      {
        var size = fontSuper.MeasureString(thanksMessage);
        thanksPosition = new Vector2((800 - size.X) / 2, (480 - size.Y) / 2);
        size = fontMedium.MeasureString(supportMessage);
        supportPosition = new Vector2((800 - size.X) / 2, thanksPosition.Y + fontSuper.LineSpacing);
      }

      base.Update(gameTime);
    }

    public override void Draw(GameTime gameTime)
    {
      SpriteBatch.Begin();
      SpriteBatch.DrawString(fontSuper, thanksMessage, thanksPosition, Color.Yellow);
      SpriteBatch.DrawString(fontMedium, supportMessage, supportPosition, Color.Cyan);
      SpriteBatch.End();

      base.Draw(gameTime);
    }
  }
}
