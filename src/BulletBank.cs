/*
 * A fixed-size pool of alien bullets for one alien type. Load fills every slot with an inactive
 * bullet carrying that type's texture, a random spin and a random starting velocity. GetBullet
 * revives a free slot, Update moves live bullets and retires those that leave the screen
 * vertically, and the Check methods test pixel collisions against an alien or the player. The
 * bankActive flag is raised by the first GetBullet and cleared by Reset, and it lets GetCount and
 * Draw skip the array while the bank is idle. Load must run before Reset, Update or Draw, because
 * slots stay null until then.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class BulletBank
    {
        private readonly Game
            game;

        private readonly Random random;

        private Bullet[]
            bulletsOne;

        private bool
            bankActive;

        private int
            maxBulletsPerBank;

        public BulletBank(int maxBulletsPerBank, Game game)
        {
            this.maxBulletsPerBank = maxBulletsPerBank;
            this.game = game;
            bulletsOne = new Bullet[maxBulletsPerBank];
            random = new Random();
        }

        /// <summary>
        /// Scans every slot without stopping early and returns true if any active Alien-type bullet
        /// overlaps the player ship's pixels.
        /// </summary>
        public bool CheckPlayerHitBank(PlayerComponent player)
        {
            bool hitFound = false;
            if (GetCount() > 0)
            {
                foreach (Bullet bullet in bulletsOne)
                {
                    if (bullet.Active
                        && bullet.BulletType == BulletType.Alien
                        && Sprite.IntersectPixels(bullet, player.PlayerShip))
                    {
                        hitFound = true;
                    }
                }
            }
            return hitFound;
        }

        public void Reset()
        {
            for (int index = 0; index < maxBulletsPerBank; index++)
            {
                bulletsOne[index].Active = false;
            }
            bankActive = false;
        }

        /// <summary>
        /// Returns the first active bullet in slot order whose pixels overlap the alien, or null.
        /// Unlike the player check, it does not filter by bullet type.
        /// </summary>
        public Bullet CheckBank(Alien alien)
        {
            Bullet hitBullet = null;
            if (GetCount() > 0)
            {
                foreach (Bullet bullet in bulletsOne)
                {
                    if (bullet.Active && Sprite.IntersectPixels(bullet, alien))
                    {
                        hitBullet = bullet;
                        break;
                    }
                }
            }
            return hitBullet;
        }

        public Bullet GetBullet()
        {
            bankActive = true;
            Bullet returnBullet = null;
            // The scan starts at a random slot from 0 to 4 and does not wrap. The lowest slots are
            // therefore skipped on some calls, and null is returned when no free slot lies at or
            // after the start.
            var startPoint = random.Next(5);
            for (int index = startPoint; index < bulletsOne.Length; index++)
            {
                if (!bulletsOne[index].Active)
                {
                    returnBullet = bulletsOne[index];
                    returnBullet.Reserect(BulletType.Alien);
                    break;
                }
            }
            return returnBullet;
        }

        public int GetCount()
        {
            return GetCount(bulletsOne);
        }

        /// <summary>
        /// Returns 1 as soon as one active bullet is found and 0 otherwise, so it tells whether the
        /// bank is in use rather than how many bullets are live. It is 0 before the first GetBullet
        /// and after Reset.
        /// </summary>
        private int GetCount(Bullet[] bullets)
        {
            if (!bankActive)
            {
                return 0;
            }
            int count = 0;
            for (int index = 0; index < bullets.Length; index++)
            {
                if (bullets[index].Active)
                {
                    count = 1;
                    break;
                }
            }
            return count;
        }

        public void Update(GameTime gameTime)
        {
            for (int index = 0; index < bulletsOne.Length; index++)
            {
                if (bulletsOne[index].Active)
                {
                    bulletsOne[index].Update(gameTime);
                    // Bullets above -10 or below 490 on the Y axis are retired so their slot can
                    // be reused; horizontal position is not checked.
                    if (bulletsOne[index].Position.Y < -10 ||
                        bulletsOne[index].Position.Y > 490)
                    {
                        bulletsOne[index].Active = false;
                    }
                }
            }
        }

        public void Load(AlienType alienType)
        {
            LoadAlien(bulletsOne, alienType);
        }

        private void LoadAlien(Bullet[] bullets, AlienType alienType)
        {
            for (int index = 0; index < maxBulletsPerBank; index++)
            {
                var bullet = new Bullet(BulletType.Alien);
                // Every slot loads the texture named after the alien type, and callers later
                // choose a cell of that image through Source.
                bullet.Texture = game.Content.Load<Texture2D>(alienType.ToString());
                switch (alienType)
                {
                    case AlienType.Small1:
                    case AlienType.Large1:
                        // Small1 and Large1 spin at a rate in [-0.01, 0.01) per ms, drift sideways
                        // in [-0.025, 0.025) and start falling slowly at .01.
                        bullet.RoateRate = ((float) (random.NextDouble()*2 - 1))/100f;
                        bullet.InitVelocity = new Vector2((float) ((random.NextDouble() - .5)/20), .01f);
                        break;
                    case AlienType.Large2:
                        // Large2 spins faster, drifts up to 1/6 either way and starts moving
                        // upward at up to .25, which gravity reverses within 500 ms.
                        bullet.RoateRate = ((float) (random.NextDouble()*2 - 1))/50f;
                        bullet.InitVelocity = new Vector2((float) ((random.NextDouble() - .5)/3),
                                                          (float) random.NextDouble()*-.25f);
                        break;
                    case AlienType.Small2:
                        bullet.RoateRate = ((float) (random.NextDouble()*2 - 1))/100f;
                        // Small2 gets a sideways speed in [-0.5, 0.5) and no vertical start, so
                        // gravity alone makes it fall.
                        bullet.InitVelocity = new Vector2((float)(random.NextDouble() - .5), 0);
                        break;
                }
                // Loaded bullets start inactive and become live only through GetBullet.
                bullet.Active = false;
                bullets[index] = bullet;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (GetCount() > 0)
            {
                for (int index = 0; index < maxBulletsPerBank; index++)
                {
                    bulletsOne[index].Draw(gameTime, spriteBatch);
                }
            }
        }
    }
}
