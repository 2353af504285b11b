/*
 * Resolves LevelComponent and ScoreComponent from Game.Services during Initialize, so both must be
 * registered before it initializes. LogEndLevel takes a finished Level and a result string, and
 * Dispose passes straight through to the base component.
 */
using Microsoft.Xna.Framework;
using System.IO;
using System.IO.IsolatedStorage;

namespace AlienSuperMegaBlaster
{
    public class LevelDataLoggerComponent : ASMBGameComponent
    {
        /// <summary>
        /// sw is never assigned, so it stays null.
        /// </summary>
        private readonly StreamWriter sw;
        private ScoreComponent scoreComponent;
        private int lastScore;
        private InvationComponent invationComponent;
        private LevelComponent levelComponent;

        public LevelDataLoggerComponent(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            levelComponent = Game.Services.Resolve<LevelComponent>();
            scoreComponent = Game.Services.Resolve<ScoreComponent>();
            base.Initialize();
        }

        public void LogEndLevel(Level level, string result)
        { 
        
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
}
