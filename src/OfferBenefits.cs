/*
 * Draws a sales screen: the game title via MenuTitle, a yellow "Buy It Today" line in the large
 * font and a green list of full-game features. Positions are worked out once in LoadContent from
 * the title's position and the large font's line spacing. Draw then uses them each frame inside
 * one sprite batch, stacking list lines one Font.LineSpacing apart.
 */
using System.Collections.Generic;
using AlienSuperMegaBlaster.Menus;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class OfferBenefits : ASMBGameComponent
    {
        MenuTitle menuTitle;
        private SpriteFont fontLarge;
        private List<string> linesMessages;
        private Vector2 linesMessagesPosition;
        private Vector2 title2Position;
        private string title2Message = "Buy It Today";
        public OfferBenefits(Game game)
            : base(game)
        {
            menuTitle = new MenuTitle("Alien Super Mega Blaster", game);
            linesMessages = new List<string>();
            linesMessages.Add("* Unlimited Play");
            linesMessages.Add("* Over 100 hand crafted levels");
            linesMessages.Add("* More Alien types to blast");
            linesMessages.Add("* High Score Table");
        }

        protected override void LoadContent()
        {
            fontLarge = Game.Content.Load<SpriteFont>("FontLarge");

            menuTitle.LoadContent();
            // The subtitle sits fontLarge.LineSpacing − 40 below the title's Y, and the list
            // starts at x 50, LineSpacing − 15 below that. For example, with the title at Y 50 and
            // a spacing of 60, the subtitle is at Y 70 and the list at Y 115.
            title2Position = new Vector2(menuTitle.Position.X, menuTitle.Position.Y + fontLarge.LineSpacing - 40);
            linesMessagesPosition = new Vector2(50, title2Position.Y + fontLarge.LineSpacing - 15);

            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();
            SpriteBatch.DrawString(fontLarge, title2Message, title2Position, Color.Yellow);
            menuTitle.Draw(SpriteBatch);
            for (int i = 0; i < linesMessages.Count; i++)
            {
                SpriteBatch.DrawString(Font, linesMessages[i], linesMessagesPosition + new Vector2(0, i * Font.LineSpacing), Color.LightGreen);
            }

            SpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
