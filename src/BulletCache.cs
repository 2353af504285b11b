/*
 * Holds one BulletBank per alien type and passes each call on to them. LoadContent loads each bank
 * with its type, and GetBullet routes a request to the bank for the given type. Update, Draw and
 * Reset reach all four banks in turn. The hit checks query the banks in fixed order A to D and
 * stop at the first result.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class BulletCache
    {
        private readonly BulletBank
            bulletsA,
            bulletsB,
            bulletsC,
            bulletsD;

        public BulletCache(Game game)
        {
            // The banks for the two small types hold 250 bullets each; the two large types get
            // 350.
            var maxBulletsForSmallBanks = 250;
            bulletsA = new BulletBank(maxBulletsForSmallBanks, game);
            bulletsB = new BulletBank(maxBulletsForSmallBanks, game);
            bulletsC = new BulletBank(350, game);
            bulletsD = new BulletBank(350, game);
        }

        public void LoadContent()
        {
            bulletsA.Load(AlienType.Small1);
            bulletsB.Load(AlienType.Small2);
            bulletsC.Load(AlienType.Large1);
            bulletsD.Load(AlienType.Large2);
        }

        /// <summary>
        /// Yields the first non-zero bank count. Because BulletBank.GetCount returns only 0 or 1,
        /// the result is 1 when any bank is in use with a live bullet and 0 otherwise.
        /// </summary>
        public int ActiveBulletCount()
        {
            int bulletCount = bulletsA.GetCount();
            if (bulletCount == 0)
            {
                bulletCount = bulletsB.GetCount();
            }
            if (bulletCount == 0)
            {
                bulletCount = bulletsC.GetCount();
            }
            if (bulletCount == 0)
            {
                bulletCount = bulletsD.GetCount();
            }
            return bulletCount;
        }

        public Bullet GetPlayerBullet(AlienType alienType)
        {
            return null;
        }

        /// <summary>
        /// Each of the four alien types maps to its own bank, and the result is whatever that bank
        /// returns, including null when it has no free slot from its random starting point.
        /// </summary>
        public Bullet GetBullet(AlienType alienType)
        {
            BulletBank bulletBank = null;
            switch (alienType)
            {
                case AlienType.Small1:
                    bulletBank = bulletsA;
                    break;
                case AlienType.Small2:
                    bulletBank = bulletsB;
                    break;
                case AlienType.Large1:
                    bulletBank = bulletsC;
                    break;
                case AlienType.Large2:
                    bulletBank = bulletsD;
                    break;
            }
            return bulletBank.GetBullet();
        }

        private void UpdateBullets(GameTime gameTime)
        {
            bulletsA.Update(gameTime);
            bulletsB.Update(gameTime);
            bulletsC.Update(gameTime);
            bulletsD.Update(gameTime);
        }

        public void Reset()
        {
            bulletsA.Reset();
            bulletsB.Reset();
            bulletsC.Reset();
            bulletsD.Reset();
        }

        public void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {
            bulletsA.Draw(gameTime, spriteBatch);
            bulletsB.Draw(gameTime, spriteBatch);
            bulletsC.Draw(gameTime, spriteBatch);
            bulletsD.Draw(gameTime, spriteBatch);
        }

        public void Update(GameTime time)
        {
            UpdateBullets(time);
        }

        /// <summary>
        /// Banks are checked in fixed order and the first hit wins, so an alien overlapped by
        /// bullets from two banks is credited to the earlier bank's bullet.
        /// </summary>
        public Bullet CheckForHit(Alien alien)
        {
            Bullet hittingBullet = bulletsA.CheckBank(alien);
            if (hittingBullet == null)
            {
                hittingBullet = bulletsB.CheckBank(alien);
            }
            if (hittingBullet == null)
            {
                hittingBullet = bulletsC.CheckBank(alien);
            }
            if (hittingBullet == null)
            {
                hittingBullet = bulletsD.CheckBank(alien);
            }
            return hittingBullet;
        }

        /// <summary>
        /// Later banks are consulted only while no hit has been found.
        /// </summary>
        public bool CheckForPlayerHit(PlayerComponent component)
        {
            bool hit = bulletsA.CheckPlayerHitBank(component);
            if (!hit)
            {
                hit = bulletsB.CheckPlayerHitBank(component);
            }
            if (!hit)
            {
                hit = bulletsC.CheckPlayerHitBank(component);
            }
            if (!hit)
            {
                hit = bulletsD.CheckPlayerHitBank(component);
            }
            return hit;
        }
    }
}
