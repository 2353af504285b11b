/*
 * Breaks the player's ship image into pieces that fly apart when the ship is destroyed.
 * LoadContent cuts the texture into a 3×3 grid and makes 15 copies of the grid. It gives each
 * piece a random spin and a launch velocity. FirePlayerShrapnel starts every piece at the ship's
 * position. Update and Draw pass each piece on to the bullet code.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster {
    public class PlayerShrapnelComponent : ASMBGameComponent {
        private readonly Random random = new Random();
        /// <summary>
        /// 15 copies of a 3×3 grid give 135 pieces in all.
        /// </summary>
        private int tileSetCopies = 15;
        /// <summary>
        /// This stays 0 until LoadContent runs, so before then Update and Draw loop over nothing.
        /// </summary>
        private int maxBank;
        private Bullet[] shrapnel;
        private Point shrapnelCount = new Point(3, 3);
        private Vector2 sourceSize;
        private Vector2[] velocity;

        public PlayerShrapnelComponent(Game game)
            : base(game) {}


        protected override void LoadContent() {
            var texture = Game.Content.Load<Texture2D>("PlayerShip");
            // Integer division: a 100×64 texture gives 33×21 tiles, and the leftover pixels at the
            // right and bottom edges are never shown.
            sourceSize = new Vector2(texture.Width / shrapnelCount.X, texture.Height / shrapnelCount.Y);
            maxBank = tileSetCopies * shrapnelCount.Y * shrapnelCount.X;
            shrapnel = new Bullet[maxBank];
            velocity = new Vector2[maxBank];

            var index = 0;
            for (var k = 0; k < tileSetCopies; k++) {
                for (var i = 0; i < shrapnelCount.Y; i++) {
                    for (var j = 0; j < shrapnelCount.X; j++) {
                        var bullet = new Bullet(BulletType.PlayerShrapnel);
                        bullet.Color = Color.White;
                        bullet.Texture = texture;
                        bullet.Source = new Rectangle((int)(j * sourceSize.X), (int)(i * sourceSize.Y), (int)sourceSize.X, (int)sourceSize.Y);
                        // Spin lies between −0.02 and just under 0.02.
                        bullet.RoateRate = (float)(random.NextDouble() * 2.0 - 1.0) / 50f;
                        shrapnel[index] = bullet;
                        // Horizontal speed lies between about −0.17 and 0.17, and vertical speed
                        // between 0 and −1.75. These values are drawn once at load and reused by
                        // every explosion.
                        velocity[index] = new Vector2((float)((random.NextDouble() - 0.5) / 3), (float)random.NextDouble() * -1.75f);
                        index++;
                    }
                }
            }

            base.LoadContent();
        }


        public void FirePlayerShrapnel(Sprite playerShip) {
            for (var i = 0; i < maxBank; i++) {
                var bullet = shrapnel[i];
                bullet.Active = true;
                // Every piece starts at the same point, so the spread comes only from the stored
                // velocities.
                bullet.Position = playerShip.Position;
                bullet.Velocity = velocity[i];
            }
        }


        public override void Draw(GameTime gameTime) {
            SpriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

            for (var i = 0; i < maxBank; i++) {
                shrapnel[i].Draw(gameTime, SpriteBatch);
            }

            SpriteBatch.End();
            base.Draw(gameTime);
        }


        public override void Update(GameTime gameTime) {
            for (var i = 0; i < maxBank; i++) {
                shrapnel[i].Update(gameTime);
            }

            base.Update(gameTime);
        }
    }
}
