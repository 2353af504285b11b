using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AlienSuperMegaBlaster;
using AlienSuperMegaBlaster.Input;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ArcadeGame.Tests
{
    /// <summary>
    /// The real Game1 with all its registered components, driven frame by frame under Xvfb. Keys
    /// reach InputHelper.Update through MonoGame's keyboard, as they do in play.
    /// </summary>
    public sealed class TestGame : Game1
    {
        private static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);
        private TimeSpan total;

        private static readonly List<TestGame> kept = new List<TestGame>();
        private readonly bool onThisThread = ClaimUiThread();
        private readonly bool ownsSaveFolder;

        /// <summary>
        /// MonoGame runs graphics work on the thread it first saw; xunit may run each test on
        /// another thread, so the test's thread becomes that thread (field initialisers run before
        /// the game's constructor).
        /// </summary>
        private static bool ClaimUiThread()
        {
            var threading = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.Threading");
            threading.GetField("_mainThreadId", BindingFlags.NonPublic | BindingFlags.Static)
                     .SetValue(null, Environment.CurrentManagedThreadId);
            return true;
        }

        public TestGame(bool bought = false, string gamertag = null, string saveFolder = null)
        {
            ownsSaveFolder = saveFolder == null;
            SaveFolder = saveFolder ?? NewSaveFolder();
            SharedSaveDevice.RootDirectory = SaveFolder;
            Guide.IsTrialMode = !bought;
            SignedInGamer.SignedInGamers.SignIn(PlayerIndex.One, null);
            if (gamertag != null)
                new SignedInGamer(PlayerIndex.One, gamertag, true, true, Picture());
            ASMBInputHelper.ActivePlayingPlayer = PlayerIndex.One;
            InputHelper.PrimaryPlayerIndex = PlayerIndex.One;
            InputHelper.KeyboardState = InputHelper.LastKeyboardState = new KeyboardState();
            Press();
            kept.Add(this);
            RunOneFrame();
        }

        public string SaveFolder { get; private set; }

        /// <summary>A fresh folder for the storage device, not yet created.</summary>
        public static string NewSaveFolder()
        {
            return Path.Combine(Path.GetTempPath(), "arcade-tests-" + Guid.NewGuid().ToString("N"));
        }

        public T Get<T>()
        {
            return Services.Resolve<T>();
        }

        public GameStates State
        {
            get { return Get<GameStateService>().CurrentState; }
        }

        private static byte[] Picture()
        {
            return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "src", "Content", "Pixel.png"));
        }

        /// <summary>Holds these keys down from the next frame on; no keys releases them all.</summary>
        public void Press(params Keys[] keys)
        {
            setKeys.Invoke(null, new object[] { keys.ToList() });
        }

        /// <summary>Runs frames of 17 ms, or of the given length, for the given time, drawing each one.</summary>
        public void Run(int milliseconds, int frame = 17)
        {
            for (var elapsed = 0; elapsed < milliseconds; elapsed += frame)
            {
                var gameTime = new GameTime(total, TimeSpan.FromMilliseconds(frame));
                total += gameTime.ElapsedGameTime;
                Update(gameTime);
                Draw(gameTime);
            }
        }

        /// <summary>Presses and releases a key, one frame each, then runs the given time.</summary>
        public void Tap(Keys key, int thenMilliseconds = 17, int frame = 17)
        {
            Press(key);
            Run(frame, frame);
            Press();
            Run(thenMilliseconds, frame);
        }

        /// <summary>From the splash to the main menu, as a player does it.</summary>
        public void ToMenu()
        {
            Run(600);
            Tap(Keys.Enter, 800);
        }

        /// <summary>From the main menu into play with New Game.</summary>
        public void NewGame()
        {
            ToMenu();
            Tap(Keys.Enter, 17);
        }

        /// <summary>Reads a private field of one of the game's objects.</summary>
        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public int ActiveShots
        {
            get { return ((Bullet[])Field(Get<BulletsComponent>(), "bullets")).Count(b => b.Active); }
        }

        /// <summary>Bursts an alien of the given type centred at the ship, as a chain would.</summary>
        public void ShrapnelOnShip(AlienType type = AlienType.Small1)
        {
            var ship = Get<PlayerComponent>().PlayerShip;
            var alien = new Alien { AlienType = type, Texture = Content.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(type.ToString()) };
            alien.Position = ship.Position - new Vector2(10, 10);
            Get<BulletsComponent>().FireShapnel(alien, new Bullet(BulletType.Alien) { RootBullet = new Bullet(BulletType.Player) });
        }

        /// <summary>
        /// Leaves the window, its graphics and OpenAL to the process (the game stays referenced so
        /// nothing of it is finalised): SDL hangs at times when it is shut down and started again
        /// in one process, so only the save folder goes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (ownsSaveFolder && Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }
    }
}
