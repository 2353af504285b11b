/*
 * Player ship that moves left and right within MinX..MaxX, fires bullets with a cooldown, and
 * spends a limited number of shields that last two seconds and pulse in size. Update handles the
 * shield timer first, then shield activation, movement, firing and sprite positions. The sprites
 * exist only after LoadContent, and the services only after Initialize. StartPlay resets the
 * player for a new game, and Hit marks it dead, switches to GameOver and launches shrapnel from
 * the ship.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class PlayerComponent : ASMBGameComponent
    {
        private BulletsComponent bulletsComponent;

        /// <summary>
        /// Minimum milliseconds between shots.
        /// </summary>
        private float fireRate = 200;
        private float fireTimer;

        private GameStateService gameStateService;

        public Texture2D pixel;

        public Sprite PlayerShield;
        public Sprite PlayerShip;

        private PlayerShrapnelComponent playerShrapnelComponent;

        private float shieldPulseTimer;
        /// <summary>
        /// Pulse direction flips every 120 ms while the scale changes by 0.03 each Update. With 16
        /// ms frames the shield grows about 0.24 over eight frames and then shrinks.
        /// </summary>
        private float shieldPulseTimerDuration = 120;
        private bool shieldPulseBigger;

        private float shieldStartScale = 1.75f;


        private float shieldTimer;
        private float shieldTimerDuration = 2000;

        private SoundService soundService;


        private bool shieldsActived;

        /// <summary>
        /// Pixels per millisecond: a 16 ms frame moves the ship 6.4 px.
        /// </summary>
        private float Speed = .4f;
        public PlayerComponent(Game game)
            : base(game)
        {
            ShieldsActived = false;
            X = 400f;
            MinX = 20;
            MaxX = 780;
        }

        public bool ShieldsActived
        {
            get { return shieldsActived; }
            set
            {
                shieldsActived = value;
            }
        }

        public void ShieldOff()
        {
            soundService.DeActivateShield();
            // Setting shieldTimer to -1 makes the next UpdateShield turn the shield off; its own
            // DeActivateShield call then finds no cue left to stop.
            shieldTimer = -1;
        }

        public int MaxX { get; set; }
        public int MinX { get; set; }
        public float X { get; set; }
        public Rectangle Destination
        {
            get { return PlayerShip.Rectangle; }
        }

        public int ShieldCount { get; set; }

        public override void Initialize()
        {
            soundService = Game.Services.Resolve<SoundService>();
            gameStateService = Game.Services.Resolve<GameStateService>();
            bulletsComponent = Game.Services.Resolve<BulletsComponent>();
            playerShrapnelComponent = Game.Services.Resolve<PlayerShrapnelComponent>();


            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Expiry is checked before activation, so a shield ending this frame can be replaced
            // in the same frame if charges remain.
            UpdateShield(gameTime);
            if (ShieldCount > 0 && !ShieldsActived && ASMBInputHelper.PlayerActivateShield())
            {
                ShieldCount -= 1;
                soundService.ActivateShield();
                ShieldsActived = true;
                shieldTimer = shieldTimerDuration;
                shieldPulseBigger = true;
                shieldPulseTimer = shieldPulseTimerDuration;
                PlayerShield.Scale = shieldStartScale;
            }
            if (ASMBInputHelper.PlayerLeft() != 0)
            {
                // Holding both directions cancels out, and the clamp below keeps X within the
                // bounds.
                X -= gameTime.ElapsedGameTime.Milliseconds * Speed;
            }
            if (ASMBInputHelper.PlayerRight() != 0)
            {
                X += gameTime.ElapsedGameTime.Milliseconds * Speed;
            }
            if (X < MinX)
            {
                X = MinX;
            }
            if (X > MaxX)
            {
                X = MaxX;
            }

            // No shot fires while a shield is up, and the cooldown keeps counting down meanwhile.
            // Once ready, the timer waits below zero until the next shot. StartPlay's 1000 ms
            // value delays the first shot by one second.
            if (fireTimer < 0 && !ShieldsActived)
            {
                if (ASMBInputHelper.PlayerFire())
                {
                    soundService.PlayerLazer();
                    // Bullets start from the ship's current X at the fixed row y 440, the same row
                    // the ship is drawn at.
                    bulletsComponent.Fire(new Vector2(X, 440));
                    fireTimer = fireRate;
                }
            }
            else
            {
                fireTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }

            PlayerShip.Position = new Vector2(X, 440);
            PlayerShip.Update(gameTime);

            PlayerShield.Position = new Vector2(X, 440);
            PlayerShield.Update(gameTime);

            base.Update(gameTime);
        }

        private void UpdateShield(GameTime gameTime)
        {
            if (ShieldsActived)
            {
                // The shield lasts 2000 ms from activation, or ends on the next Update after
                // ShieldOff.
                shieldTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (shieldTimer < 0)
                {
                    ShieldsActived = false;
                    soundService.DeActivateShield();
                }
            }

            if (ShieldsActived)
            {
                shieldPulseTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (shieldPulseTimer < 0)
                {
                    shieldPulseTimer = shieldPulseTimerDuration;
                    if (shieldPulseBigger)
                    {
                        shieldPulseBigger = false;
                    }
                    else
                    {
                        shieldPulseBigger = true;
                    }
                }

                if (shieldPulseBigger)
                {
                    PlayerShield.Scale += .03f;
                }
                else
                {
                    PlayerShield.Scale -= .03f;
                }
            }
        }

        protected override void LoadContent()
        {
            pixel = Game.Content.Load<Texture2D>("Pixel");

            PlayerShip = new Sprite();
            PlayerShip.Color = Color.Cyan;
            PlayerShip.Texture = Game.Content.Load<Texture2D>("PlayerShip");

            PlayerShield = new Sprite();
            PlayerShield.Texture = Game.Content.Load<Texture2D>("PlayerSheild");
            PlayerShield.Scale = shieldStartScale;
            PlayerShield.Color = Color.Yellow;

            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            // Sprites are sorted by layer depth rather than by draw order.
            SpriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

            PlayerShip.Draw(gameTime, SpriteBatch);

            if (ShieldsActived)
            PlayerShield.Draw(gameTime, SpriteBatch);
            SpriteBatch.End();

            base.Draw(gameTime);
        }

        public void Hit()
        {
            IsAlive = false;
            gameStateService.NextState(GameStates.GameOver);
            // Shrapnel is launched from the ship sprite at its last position.
            playerShrapnelComponent.FirePlayerShrapnel(PlayerShip);
        }

        public bool IsAlive { get; set; }

        public void StartPlay()
        {
            // New-game state: the first shot is delayed 1000 ms, the player has three shields, and
            // the ship is centered at X 400.
            fireTimer = 1000;
            IsAlive = true;
            ShieldsActived = false;
            ShieldCount = 3;
            X = 400;
        }
    }
}
