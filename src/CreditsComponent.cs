/*
 * Draws the credits screen: the menu title, then rows pairing a cyan heading with white detail
 * text, and the assembly version in the bottom-left corner. The row text is fixed at construction,
 * and the version is read once in LoadContent.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using AlienSuperMegaBlaster.Menus;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class CreditsComponent : ASMBGameComponent
    {
        private readonly MenuTitle
            title;

        private readonly List<string>
            rowHeading,
            rowDetails;

        private Vector2
            versionPosition;

        private string
            versionText;

        public CreditsComponent(Game game)
            : base(game)
        {
            title = new MenuTitle("Credits", game);
            // Headings and details are paired by index, so both lists must keep the same length.
            // The blank heading lets a detail line continue the row above it without a label.
            rowHeading = new List<string>
                             {
                                 "Code/Design:",
                                 "Web Site:",
                                 "Imagineer:",
                                 "Consultants:",
                                 "Sound Effects/Music:",
                                 "Testing:",
                                 "",
                                 "Special Thanks:",
                             };
            rowDetails = new List<string>
                             {
                                 "Alex 'Pixelwright' Sample",
                                 "http://asmb.example",
                                 "Robin 'The Blaster Kid' Sample",
                                 "Pat, Kim and Lee",
                                 "Chris Example",
                                 "TesterOne, Play Crew, tester3,",
                                 "TesterFour and TesterFive",
                                 "HelperOne and Jordan Placeholder"
                             };
        }

        protected override void LoadContent()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] version = assembly.FullName.Split(new[] {','});
            // Assembly.FullName has the form name, Version=..., Culture=..., PublicKeyToken=...,
            // so the second comma-separated piece is the version part, including its leading
            // space.
            versionText = version[1];
            title.LoadContent();
            base.LoadContent();
            // Sits one line plus 10 pixels above the bottom of a 480-high screen.
            versionPosition = new Vector2(0, 480 - Font.LineSpacing-10);

        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();
            title.Draw(SpriteBatch);
            for (int index = 0; index < rowHeading.Count; index++)
            {
                // Rows start at y 100 and step by the font's line spacing plus 6 pixels; headings
                // sit at x 130 and details at x 380.
                SpriteBatch.DrawString(Font, rowHeading[index],
                                       new Vector2(130, 100 + index*(6 + Font.LineSpacing)), Color.Cyan);
                SpriteBatch.DrawString(Font, rowDetails[index],
                                       new Vector2(380, 100 + index*(6 + Font.LineSpacing)), Color.White);
            }
            SpriteBatch.DrawString(Font, versionText, versionPosition, Color.DarkSlateBlue);

            SpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
