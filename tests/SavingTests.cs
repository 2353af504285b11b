/*
 * Exercises SaveDataService's high-score table and per-player checkpoints in a fresh save folder
 * for each test. A third test writes a truncated XML file into the folder first. The folder is
 * deleted in a finally block, because the TestGame was given that folder and does not delete it
 * itself.
 */
using System.IO;
using AlienSuperMegaBlaster;
using Microsoft.Xna.Framework;
using Xunit;

namespace ArcadeGame.Tests
{
    /// <summary>High-score table and checkpoint rules of SaveDataService over its save folder.</summary>
    public class SavingTests
    {
        [Fact]
        public void ATieRanksBelowAndANewEntryShiftsTheTableDroppingTheLast()
        {
            using (var game = new TestGame())
            {
                game.ToMenu();
                var save = game.Get<SaveDataService>();
                // A zero score does not rank, so the result is -1.
                Assert.Equal(-1, save.CheckHighScore(0, PlayerIndex.One));
                for (var score = 10; score <= 100; score += 10)
                    Assert.Equal(0, save.SaveHighScoreData(score, PlayerIndex.One, 2, 0));
                // An equal score ranks below the one already stored, so 100 gets rank 1, not 0.
                Assert.Equal(1, save.CheckHighScore(100, PlayerIndex.One));

                // 95 goes in at rank 1, and 10 falls off the ten-entry table. The stored level is
                // one above the value passed in, so 6 is recorded as 7.
                Assert.Equal(1, save.SaveHighScoreData(95, PlayerIndex.Two, 6, 0));
                var table = save.LoadHighScoreData();
                Assert.Equal(new[] { 100, 95, 90, 80, 70, 60, 50, 40, 30, 20 }, table.Score);
                Assert.Equal("Player Two", table.PlayerName[1]);
                Assert.Equal(7, table.Level[1]);
            }
        }

        [Fact]
        public void ACheckpointIsOnlyEverRaised()
        {
            using (var game = new TestGame())
            {
                game.ToMenu();
                var save = game.Get<SaveDataService>();
                save.SaveCheckpointData(PlayerIndex.One, 5);
                save.SaveCheckpointData(PlayerIndex.One, 3);
                // A lower checkpoint, 3, leaves the stored 5 unchanged. A higher one passed with a
                // score, 10, raises it.
                Assert.Equal(5, save.GetCheckPoint(PlayerIndex.One));
                save.SaveHighScoreData(10, PlayerIndex.One, 9, 10);
                Assert.Equal(10, save.GetCheckPoint(PlayerIndex.One));
                Assert.Equal(0, save.GetCheckPoint(PlayerIndex.Two));

                for (var i = 0; i < 25; i++)
                    save.HighScoreData.PlayerCheckPointReached[i] = "Other " + i + ";5";
                Assert.Equal(0, save.SaveHighScoreData(20, PlayerIndex.Three, 4, 5));
            }
        }

        [Fact]
        public void ADamagedFileFallsBackToTheDefaultTable()
        {
            var folder = TestGame.NewSaveFolder();
            Directory.CreateDirectory(Path.Combine(folder, "ASMBHighScoreContainer"));
            // The file stops part way through an element, so it cannot be read as XML.
            File.WriteAllText(Path.Combine(folder, "ASMBHighScoreContainer", "ASMBHighScore.xml"), "<HighScoreData><Score>");
            try
            {
                using (var game = new TestGame(saveFolder: folder))
                {
                    game.ToMenu();
                    var table = game.Get<SaveDataService>().LoadHighScoreData();
                    // The unreadable file gives way to the default table of ten zero scores.
                    Assert.Equal(new int[10], table.Score);
                    Assert.Equal("Nova", table.PlayerName[9]);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
