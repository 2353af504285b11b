/*
 * A pooled projectile sprite that is reused rather than reallocated. The constructor or Reserect
 * resets its type, gravity, multiplier and velocity. While Active, Update advances velocity and
 * position per elapsed millisecond, and Draw skips inactive bullets. Color follows type and Active
 * through SetColor, which runs whenever Active is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class Bullet : Sprite
    {
        /// <summary>
        /// Added to the velocity once per elapsed millisecond for non-player bullets; a 16 ms frame
        /// adds .008 to the Y speed.
        /// </summary>
        public static readonly Vector2 gravityFixed = new Vector2(0, .0005f);
        private Vector2
            gravity;

        private bool
            active;

        private Vector2
            velocity;

        public Bullet(BulletType bulletType)
        {
            Init(bulletType);
        }

        public int Multiplier { get; set; }

        public Bullet RootBullet { get; set; }

        public BulletType BulletType { get; set; }

        public bool Active
        {
            get { return active; }
            set
            {
                active = value;
                SetColor();
            }
        }

        public Vector2 InitVelocity { get; set; }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public float RoateRate { get; set; }

        /// <summary>
        /// Called when a bullet is taken from a pool. Bounding rectangles are recomputed after Init
        /// so they match the bullet's current sprite state.
        /// </summary>
        public void Reserect(BulletType bulletType)
        {
            Init(bulletType);
            CalculateBoundingRectangles();
        }

        private void Init(BulletType bulletType)
        {
            // Player shots ignore gravity and fly in a straight line; every other type falls.
            if (bulletType == BulletType.Player)
            {
                gravity = Vector2.Zero;
            }
            else
            {
                gravity = gravityFixed;
            }
            BulletType = bulletType;
            Active = true;
            Multiplier = 1;
            // Each life starts from InitVelocity, so the randomised speed a bank assigned at load
            // is reused every time this bullet is revived.
            Velocity = InitVelocity;
            SetColor();
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (Active)
            {
                base.Draw(gameTime, spriteBatch);
            }
        }

        public void Update(GameTime gameTime)
        {
            if (Active)
            {
                // Speeds and spin are per millisecond, so movement scales with frame time. Falling
                // speed is capped at .3, which gravity reaches after 600 ms from rest.
                Velocity += (gravity*gameTime.ElapsedGameTime.Milliseconds);
                if (Velocity.Y > .3f)
                {
                    Velocity = new Vector2(Velocity.X, .3f);
                }
                Position += (Velocity*gameTime.ElapsedGameTime.Milliseconds);
                if (BulletType != BulletType.Player)
                {
                    Rotation += (RoateRate*gameTime.ElapsedGameTime.Milliseconds);
                }
                base.Update(gameTime);
            }
        }

        private void SetColor()
        {
            // Shrapnel stays white whether or not it is active; other types show red when active
            // and dark violet when not.
            if (BulletType == BulletType.PlayerShrapnel)
            {
                Color = Color.White;
                return;
            }
            if (Active)
            {
                Color = Color.Red;
            }
            else
            {
                Color = Color.DarkViolet;
            }
        }
    }
}
