/*
 * Parses level text through FileFleetFactory.ParseStream and checks the levels, rows and aliens it
 * builds, and how it fails. Each level opens with #number and closes with a lone dash. Each row
 * line holds R, a two-digit row number, an alignment letter, a colon and alien codes that end in
 * semicolons.
 */
using System;
using System.IO;
using System.Linq;
using AlienSuperMegaBlaster;
using Xunit;

namespace ArcadeGame.Tests
{
    public class LevelFileTests
    {
        private static System.Collections.Generic.List<LevelData> Parse(string text)
        {
            return new FileFleetFactory().ParseStream("test", new StringReader(text), false, 0);
        }

        [Fact]
        public void GoodLevelGivesRowsAtTheirHeightWithAlignmentAndAliens()
        {
            var levels = Parse("#3\nR02L:S2;G1;\nR05C:K1;H1;D3;L1;\n-\n#4\nR01R:S1;\n-\n");

            Assert.Equal(new[] { 3, 4 }, levels.Select(l => l.Level));
            var rows = levels[0].RowTemplates;
            // Y is 40 per row number, so 02 gives 80 and 05 gives 200. A code's digit repeats it,
            // so S2 gives two Small1 and D3 gives three Small2.
            Assert.Equal(new[] { 80, 200 }, rows.Select(r => r.Y));
            Assert.Equal(AlienRowAlign.Left, rows[0].Align);
            Assert.Equal(AlienRowAlign.Center, rows[1].Align);
            Assert.Equal(AlienRowAlign.Right, levels[1].RowTemplates[0].Align);
            Assert.Equal(new[] { AlienType.Small1, AlienType.Small1, AlienType.SmallSpacer }, rows[0].Aliens);
            Assert.Equal(new[] { AlienType.Large2, AlienType.LargeSpacer, AlienType.Small2, AlienType.Small2, AlienType.Small2, AlienType.Large1 }, rows[1].Aliens);
        }

        [Fact]
        public void LevelWithoutClosingDashIsDropped()
        {
            // A level without its closing dash is left out without error.
            Assert.Equal(new[] { 0 }, Parse("#0\nR01C:S1;\n-\n#1\nR01C:S1;\n").Select(l => l.Level));
        }

        [Theory]
        [InlineData("#0\nR01C:S1;\nR01L:D1;\n-\n", "Duplicate rows")]
        [InlineData("#0\nR01X:S1;\n-\n", "row alignment")]
        [InlineData("#0\nR01C:Q1;\n-\n", "alien type")]
        [InlineData("#0\nR01C:S1;\n\n-\n", "Error in level file")]
        public void FaultyLevelThrows(string text, string message)
        {
            // A blank line inside a level gives the general error message.
            var e = Assert.Throws<Exception>(() => Parse(text));
            Assert.Contains(message, e.Message);
        }

        [Fact]
        public void RowBeforeAnyLevelHeaderThrows()
        {
            // A row with no # header before it throws NullReferenceException instead of a message.
            Assert.Throws<NullReferenceException>(() => Parse("R01C:S1;\n-\n"));
        }
    }
}
