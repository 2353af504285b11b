using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    /// <summary>
    /// A textured sprite drawn around its centre: Position is the centre of Source on screen, and
    /// Rotation and Scale turn and size it around that centre. An empty Source means the whole
    /// texture.
    /// </summary>
    public class Sprite
    {
        /// <summary>
        /// Pixel colours of each texture, read once, for the pixel-exact collision test.
        /// </summary>
        private static readonly Dictionary<Texture2D, Color[]> textureData = new Dictionary<Texture2D, Color[]>();

        private Matrix transform;

        public Sprite()
        {
            Color = Color.White;
            Scale = 1f;
        }

        public Texture2D Texture { get; set; }

        public Color Color { get; set; }

        public Vector2 Position { get; set; }

        public float Rotation { get; set; }

        public float Scale { get; set; }

        public Rectangle Source { get; set; }

        /// <summary>
        /// The screen bounds found by the last CalculateBoundingRectangles.
        /// </summary>
        public Rectangle Rectangle { get; private set; }

        private Rectangle SourceOrWhole
        {
            get { return Source.IsEmpty ? new Rectangle(0, 0, Texture.Width, Texture.Height) : Source; }
        }

        public void Update(GameTime gameTime)
        {
            CalculateBoundingRectangles();
        }

        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Rectangle source = SourceOrWhole;
            spriteBatch.Draw(Texture, Position, source, Color, Rotation,
                             new Vector2(source.Width / 2f, source.Height / 2f), Scale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Works out the sprite-to-screen transform and the screen rectangle around the turned and
        /// scaled source.
        /// </summary>
        public void CalculateBoundingRectangles()
        {
            Rectangle source = SourceOrWhole;
            transform = Matrix.CreateTranslation(-source.Width / 2f, -source.Height / 2f, 0)
                        * Matrix.CreateScale(Scale)
                        * Matrix.CreateRotationZ(Rotation)
                        * Matrix.CreateTranslation(Position.X, Position.Y, 0);

            Vector2 topLeft = Vector2.Transform(Vector2.Zero, transform);
            Vector2 topRight = Vector2.Transform(new Vector2(source.Width, 0), transform);
            Vector2 bottomLeft = Vector2.Transform(new Vector2(0, source.Height), transform);
            Vector2 bottomRight = Vector2.Transform(new Vector2(source.Width, source.Height), transform);
            Vector2 min = Vector2.Min(Vector2.Min(topLeft, topRight), Vector2.Min(bottomLeft, bottomRight));
            Vector2 max = Vector2.Max(Vector2.Max(topLeft, topRight), Vector2.Max(bottomLeft, bottomRight));
            Rectangle = new Rectangle((int)Math.Floor(min.X), (int)Math.Floor(min.Y),
                                      (int)Math.Ceiling(max.X - min.X), (int)Math.Ceiling(max.Y - min.Y));
        }

        private static Color[] GetTextureData(Texture2D texture)
        {
            Color[] data;
            if (!textureData.TryGetValue(texture, out data))
            {
                data = new Color[texture.Width * texture.Height];
                texture.GetData(data);
                textureData.Add(texture, data);
            }
            return data;
        }

        /// <summary>
        /// True when an opaque pixel of one sprite covers an opaque pixel of the other. The
        /// bounding rectangles are compared first; then every pixel of the sprite drawn at the
        /// smaller scale is carried into the other sprite's source.
        /// </summary>
        public static bool IntersectPixels(Sprite a, Sprite b)
        {
            if (!a.Rectangle.Intersects(b.Rectangle))
            {
                return false;
            }
            if (a.Scale > b.Scale)
            {
                Sprite swap = a;
                a = b;
                b = swap;
            }

            Rectangle sourceA = a.SourceOrWhole;
            Rectangle sourceB = b.SourceOrWhole;
            Color[] dataA = GetTextureData(a.Texture);
            Color[] dataB = GetTextureData(b.Texture);
            Matrix aToB = a.transform * Matrix.Invert(b.transform);

            for (int yA = 0; yA < sourceA.Height; yA++)
            {
                for (int xA = 0; xA < sourceA.Width; xA++)
                {
                    if (dataA[(sourceA.X + xA) + (sourceA.Y + yA) * a.Texture.Width].A == 0)
                    {
                        continue;
                    }
                    Vector2 positionInB = Vector2.Transform(new Vector2(xA + 0.5f, yA + 0.5f), aToB);
                    int xB = (int)Math.Floor(positionInB.X);
                    int yB = (int)Math.Floor(positionInB.Y);
                    if (xB >= 0 && xB < sourceB.Width && yB >= 0 && yB < sourceB.Height
                        && dataB[(sourceB.X + xB) + (sourceB.Y + yB) * b.Texture.Width].A != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
