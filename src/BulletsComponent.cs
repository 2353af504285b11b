/*
 * Runs all projectiles: a pool of 30 player shots owned here and the per-alien-type bullet pools
 * in BulletCache. Each Update moves every bullet. Only in the Playing state does it then test
 * player and cache bullets against every live alien, and cache bullets against the player. An
 * alien that is hit bursts into shrapnel, one cache bullet per precomputed source rectangle cut
 * from its texture. A hit by shrapnel raises the Multiplier of the chain's root bullet before the
 * score is credited. Initialize must resolve the services and LoadContent must load the pools
 * before Update or Draw run.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class BulletsComponent : ASMBGameComponent
    {
        private readonly Bullet[]
            bullets;

        private readonly Random random;

        private InvationComponent invation;
        private PlayerComponent player;
        private Texture2D playerShot;
        private ScoreComponent scoreComponent;
        private SoundService soundService;
        private Rectangle
            playerShotSource;

        private Vector2
            playerShotDirection;

        private BulletCache bulletCache;

        private List<Rectangle>
            smallSource,
            largeSource;

        private RumbleService rumbleService;

        public BulletsComponent(Game game)
            : base(game)
        {
            // Thirty player shots are allocated once and reused. Setting Active to false keeps
            // them hidden and out of hit tests until Fire revives one.
            bullets = new Bullet[30];
            for (int index = 0; index < bullets.Length; index++)
            {
                bullets[index] = new Bullet(BulletType.Player) {Active = false};
            }
            random = new Random();
            bulletCache = new BulletCache(game);
        }

        /// <summary>
        /// Reports 1 while any alien bullet bank is in use with a live bullet and 0 otherwise, not
        /// a true count.
        /// </summary>
        public int AlienBulletCount
        {
            get { return bulletCache.ActiveBulletCount(); }
        }

        public override void Initialize()
        {
            // Both small types share one rectangle layout and both large types share another, so
            // one type per size is enough to build them.
            smallSource = CalcSourceRectangles(AlienType.Small1);
            largeSource = CalcSourceRectangles(AlienType.Large2);
            rumbleService = Game.Services.Resolve<RumbleService>();
            soundService = Game.Services.Resolve<SoundService>();
            invation = Game.Services.Resolve<InvationComponent>();
            player = Game.Services.Resolve<PlayerComponent>();
            scoreComponent = Game.Services.Resolve<ScoreComponent>();
            base.Initialize();
        }

        /// <summary>
        /// Splits a fixed texture size (40x40 for small aliens, 120x40 for large ones) into a grid
        /// of ShrapnelCount cells and returns the cells row by row. For example, a 40x40 texture
        /// with a 4 by 4 count gives sixteen 10x10 rectangles at offsets 0, 10, 20 and 30.
        /// </summary>
        private List<Rectangle> CalcSourceRectangles(AlienType alienType)
        {
            var alien = new Alien();
            alien.AlienType = alienType;
            Point textureSize;
            switch (alienType)
            {
                case AlienType.Small1:
                case AlienType.Small2:
                    textureSize = new Point(40, 40);
                    break;
                default:
                    textureSize = new Point(120, 40);
                    break;
            }
            var sourceRectangles = new List<Rectangle>();
            var sourceSizes = new Vector2(
                (textureSize.X/alien.ShrapnelCount.X),
                (textureSize.Y/alien.ShrapnelCount.Y));
            for (int y = 0; y < alien.ShrapnelCount.Y; y++)
            {
                for (int x = 0; x < alien.ShrapnelCount.X; x++)
                {
                    var source = new Rectangle((int) (x*sourceSizes.X),
                                               (int) (y*sourceSizes.Y),
                                               (int) sourceSizes.X,
                                               (int) sourceSizes.Y);
                    sourceRectangles.Add(source);
                }
            }
            return sourceRectangles;
        }

        protected override void LoadContent()
        {
            bulletCache.LoadContent();
            playerShot = Game.Content.Load<Texture2D>("PlayerShot");
            playerShotSource = new Rectangle(0, 0, playerShot.Width, playerShot.Height);
            // Player shots travel straight up at .24 per ms with no gravity, about 3.8 per 16 ms
            // frame.
            playerShotDirection = new Vector2(0, -.24f);
            for (int index = 0; index < bullets.Length; index++)
            {
                bullets[index].Texture = playerShot;
            }
            base.LoadContent();
        }

        /// <summary>
        /// Takes the first free player shot and resets it as a player bullet. RootBullet is cleared
        /// because a player shot starts a chain rather than joining one.
        /// </summary>
        public void Fire(Vector2 startPosition)
        {
            Bullet bullet = GetBullet(BulletType.Player);
            bullet.RootBullet = null;
            bullet.RoateRate = 0;
            bullet.Position = startPosition;
            bullet.Velocity = playerShotDirection;
            bullet.Source = playerShotSource;
            bullet.CalculateBoundingRectangles();
        }

        /// <summary>
        /// Chooses a shrapnel routine by alien type: Small2 and Large2 have their own, and every
        /// other type uses the basic one.
        /// </summary>
        public void FireShapnel(Alien alien, Bullet rootBullet)
        {
            switch (alien.AlienType)
            {
                case AlienType.Small2:

                    AAShrapnel(alien, rootBullet);
                    break;
                case AlienType.Large2:

                    UpShrapnel(alien, rootBullet);
                    break;
                default:
                    BasicShrapnel(alien, rootBullet);
                    break;
            }
        }

        private void UpShrapnel(Alien alien, Bullet rootBullet)
        {
            List<Rectangle> sourceSizes = GetSourceSizes(alien);
            for (int i = 0; i < sourceSizes.Count; i++)
            {
                // Pieces come from the bank for this alien's type, so they carry its texture, spin
                // and starting velocity.
                Bullet bullet = bulletCache.GetBullet(alien.AlienType);
                bullet.Source = sourceSizes[i];
                // Each piece starts where its cell sits in the alien image, so the alien breaks
                // apart in place.
                bullet.Position = new Vector2(sourceSizes[i].X + alien.Position.X, sourceSizes[i].Y + alien.Position.Y);
                // A piece from a player-shot kill becomes its own root. A piece from a shrapnel
                // kill inherits the hitting bullet's root, so every later hit in that chain raises
                // the same Multiplier.
                if (rootBullet.BulletType == BulletType.Player)
                {
                    bullet.RootBullet = bullet;
                }
                else
                {
                    bullet.RootBullet = rootBullet.RootBullet;
                }
                // Bounds are recomputed after Source and Position change, so pixel collision uses
                // this piece's cell.
                bullet.CalculateBoundingRectangles();
            }
        }

        private void AAShrapnel(Alien alien, Bullet rootBullet)
        {
            List<Rectangle> sourceSizes = GetSourceSizes(alien);
            for (int i = 0; i < sourceSizes.Count; i++)
            {
                Bullet bullet = bulletCache.GetBullet(alien.AlienType);
                bullet.Source = sourceSizes[i];
                bullet.Position = new Vector2(sourceSizes[i].X + alien.Position.X, sourceSizes[i].Y + alien.Position.Y);
                if (rootBullet.BulletType == BulletType.Player)
                {
                    bullet.RootBullet = bullet;
                }
                else
                {
                    bullet.RootBullet = rootBullet.RootBullet;
                }
                bullet.CalculateBoundingRectangles();
            }
        }

        private void BasicShrapnel(Alien alien, Bullet rootBullet)
        {
            List<Rectangle> sourceSizes = GetSourceSizes(alien);
            for (int i = 0; i < sourceSizes.Count; i++)
            {
                Bullet bullet = bulletCache.GetBullet(alien.AlienType);
                bullet.Source = sourceSizes[i];
                bullet.Position = new Vector2(sourceSizes[i].X + alien.Position.X, sourceSizes[i].Y + alien.Position.Y);
                if (rootBullet.BulletType == BulletType.Player)
                {
                    bullet.RootBullet = bullet;
                }
                else
                {
                    bullet.RootBullet = rootBullet.RootBullet;
                }
                bullet.CalculateBoundingRectangles();
            }
        }

        /// <summary>
        /// Small1 and Small2 use the small layout; every other type uses the large one.
        /// </summary>
        private List<Rectangle> GetSourceSizes(Alien alien)
        {
            List<Rectangle> sourceSizes;
            if (alien.AlienType == AlienType.Small1 || alien.AlienType == AlienType.Small2)
            {
                sourceSizes = smallSource;
            }
            else
            {
                sourceSizes = largeSource;
            }
            return sourceSizes;
        }

        public override void Update(GameTime gameTime)
        {
            UpdateBullets(gameTime);
            // Bullets keep moving in every state, but collisions are checked only while playing.
            if (GameStateService.CurrentState == GameStates.Playing)
            {
                CheckAliensForHits();
                CheckForPlayerHits();
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Returns the first inactive shot in index order, revived with the given type, or null
        /// when all 30 are live.
        /// </summary>
        private Bullet GetBullet(BulletType bulletType)
        {
            Bullet bullet = null;
            for (int index = 0; index < bullets.Length; index++)
            {
                if (!bullets[index].Active)
                {
                    bullet = bullets[index];
                    bullet.Reserect(bulletType);
                    break;
                }
            }
            return bullet;
        }

        private void CheckForPlayerHits()
        {
            // Rumble, sound and Hit run only for a living player whose shields are down.
            if (!player.ShieldsActived && player.IsAlive)
            {
                bool hit = bulletCache.CheckForPlayerHit(player);

                if (hit)
                {
                    rumbleService.PlayerDeath();
                    soundService.PlayerDeath();
                    player.Hit();
                }
            }
        }

        private void CheckAliensForHits()
        {
            foreach (AlienRow alienRow in invation.Level)
            {
                foreach (Alien alien in alienRow)
                {
                    // Only active aliens with NotSpacer set are tested.
                    if (alien.Active && alien.NotSpacer)
                    {
                        CheckForAlienHits(alien);
                    }
                }
            }
        }

        /// <summary>
        /// Player shots are checked before cache bullets, and only the first overlapping bullet
        /// counts.
        /// </summary>
        private void CheckForAlienHits(Alien alien)
        {
            Bullet hittingBullet = null;
            foreach (Bullet bullet in bullets)
            {
                if (bullet.Active && Sprite.IntersectPixels(bullet, alien))
                {
                    hittingBullet = bullet;
                    break;
                }
            }
            if (hittingBullet == null)
            {
                hittingBullet = bulletCache.CheckForHit(alien);
            }
            if (hittingBullet != null)
            {
                soundService.AlienDeath(alien.AlienType);
                // Shrapnel is fired before the hitting bullet is deactivated, because the new
                // pieces read its type and RootBullet.
                FireShapnel(alien, hittingBullet);
                hittingBullet.Active = false;
                alien.Active = false;
                // Only shrapnel hits grow a chain. Reserect sets the root's Multiplier to 1; it
                // becomes 2 after the first shrapnel kill, 3 after the next, and so on, and this
                // happens before the score reads the hitting bullet.
                if (hittingBullet.BulletType != BulletType.Player)
                {
                    hittingBullet.RootBullet.Multiplier += 1;
                }
                scoreComponent.IncrementScore(alien.AlienType, hittingBullet);
            }
        }

        private void UpdateBullets(GameTime gameTime)
        {
            bulletCache.Update(gameTime);
            for (int index = 0; index < bullets.Length; index++)
            {
                if (bullets[index].Active)
                {
                    bullets[index].Update(gameTime);
                    // Player shots outside Y -10 to 490 are freed for reuse, the same band the
                    // alien banks use.
                    if (bullets[index].Position.Y < -10 || bullets[index].Position.Y > 490)
                    {
                        bullets[index].Active = false;
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // One batch covers both player and alien bullets; BackToFront sorting orders sprites
            // by layer depth rather than by call order.
            SpriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
            foreach (Bullet bullet in bullets)
            {
                if (bullet.Active)
                {
                    bullet.Draw(gameTime, SpriteBatch);
                }
            }
            bulletCache.Draw(SpriteBatch,gameTime);
            SpriteBatch.End();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Returns every pool to inactive, which also clears the alien banks' in-use flags.
        /// </summary>
        public void Reset()
        {
            bulletCache.Reset();
            foreach (Bullet bullet in bullets)
            {
                bullet.Active = false;
            }
        }
    }
}
