/*
 * Shows the high-score screen: a title over rank, player, level, score and date columns. Each time
 * the component is switched on, it reloads the saved scores from SaveDataService and rebuilds all
 * five HighScoreColumn objects. It passes its HighScoreIndex to each column, so the same row is
 * highlighted across the table. Text columns go through StringData, which ignores any format and
 * returns its stored text, so player names and preformatted dates fit the IFormattable column
 * type.
 */
using System;
using System.Globalization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class HighScoreComponent : ASMBGameComponent
    {
        /// <summary>
        /// Y position shared by every column heading, so rows line up across columns.
        /// </summary>
        private const int tableStart = 90;

        private HighScoreData highScoreData;
        private Menus.MenuTitle title;
        private SaveDataService saveDataService;

        private HighScoreColumn<int> rankColumn;
        private HighScoreColumn<StringData> playerNameColumn;
        private HighScoreColumn<int> levelColumn;
        private HighScoreColumn<int> scoreColumn;
        private HighScoreColumn<StringData> dateColumn;

        /// <summary>
        /// Copied into the columns only when the component is enabled, so it must be set before the
        /// state switch that enables it.
        /// </summary>
        public int HighScoreIndex; //-1 means loaded from main menu and not highlighted

        public HighScoreComponent(Game game) : base(game)
        {
            title = new Menus.MenuTitle("High Scores", game);
        }

        protected override void LoadContent()
        {
            title.LoadContent();
            base.LoadContent();
        }

        public override void Initialize()
        {
            // Must run before the component is first enabled, because the enabled handler uses
            // this service.
            saveDataService = Game.Services.Resolve<SaveDataService>();
            base.Initialize();
        }

        protected override void OnEnabledChanged(object sender, EventArgs args)
        {
            // All the work happens on switching on; switching off keeps the last table.
            if (Enabled)
            {
                highScoreData = saveDataService.LoadHighScoreData();

                // Rank is always 1 to 10, whatever the loaded arrays hold. The empty heading
                // leaves the rank column untitled.
                var rank = new[] {1, 2, 3, 4, 5, 6, 7, 8, 9, 10};
                rankColumn = new HighScoreColumn<int>(string.Empty, new Vector2(80f, tableStart), Font,
                                                      rank, "D");
                rankColumn.HighScoreIndex = HighScoreIndex;
                rankColumn.Initialize();

                StringData[] playerName = GetStringData(highScoreData.PlayerName);
                playerNameColumn = new HighScoreColumn<StringData>("Player", new Vector2(130f, tableStart), Font,
                                                                   playerName, string.Empty);
                playerNameColumn.HighScoreIndex = HighScoreIndex;
                playerNameColumn.Initialize();


                levelColumn = new HighScoreColumn<int>("Level", new Vector2(350f, tableStart), Font,
                                                       highScoreData.Level, "D2");
                levelColumn.HighScoreIndex = HighScoreIndex;
                levelColumn.Initialize();

                // D7 pads scores to seven digits, so 4520 becomes 0004520; D2 above turns level 3
                // into 03.
                scoreColumn = new HighScoreColumn<int>("Score", new Vector2(450f, tableStart), Font,
                                                       highScoreData.Score, "D7");
                scoreColumn.HighScoreIndex = HighScoreIndex;
                scoreColumn.Initialize();

                StringData[] date = GetDatePlayed(highScoreData.Date);
                // StringData ignores the format string passed here, because GetDatePlayed has
                // already formatted the dates.
                dateColumn = new HighScoreColumn<StringData>("Date", new Vector2(600f, tableStart), Font, date,
                                                             "dd MMM yyyy");
                dateColumn.HighScoreIndex = HighScoreIndex;
                dateColumn.Initialize();
            }

            base.OnEnabledChanged(sender, args);
        }

        /// <summary>
        /// Turns each date into fixed text with an invariant-culture day, abbreviated month and
        /// four-digit year, so the display does not depend on the machine's locale.
        /// </summary>
        private StringData[] GetDatePlayed(DateTime[] dates)
        {
            var rv = new StringData[dates.Length];

            for (int i = 0; i < dates.Length; i++)
            {
                rv[i] = new StringData(dates[i].ToString("dd MMM yyyy", CultureInfo.InvariantCulture));
            }
            return rv;
        }

        private StringData[] GetStringData(string[] strings)
        {
            var rv = new StringData[strings.Length];

            for (int i = 0; i < strings.Length; i++)
            {
                rv[i] = new StringData(strings[i]);
            }
            return rv;
        }

        public override void Draw(GameTime gameTime)
        {
            // Uses the columns built by the enabled handler, so the component has to have been
            // enabled at least once before it is drawn.
            SpriteBatch.Begin();

            title.Draw(SpriteBatch);
            rankColumn.Draw(SpriteBatch);
            playerNameColumn.Draw(SpriteBatch);
            levelColumn.Draw(SpriteBatch);
            scoreColumn.Draw(SpriteBatch);
            dateColumn.Draw(SpriteBatch);

            SpriteBatch.End();

            base.Draw(gameTime);
        }
    }

    /// <summary>
    /// Wraps plain text so it can be stored in a HighScoreColumn, whose element type must be
    /// IFormattable.
    /// </summary>
    internal class StringData : IFormattable
    {
        private readonly string text;

        public StringData(string text)
        {
            this.text = text;
        }

        #region IFormattable Members

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return text;
        }

        #endregion
    }
}
