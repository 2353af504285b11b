/*
 * Checks Sprite.IntersectPixels against two textures: a loaded square and a generated texture
 * whose left half is opaque. Each case places two sprites a few pixels apart, so that one
 * placement overlaps and the other does not. The second test changes the source rectangle, the
 * rotation and the scale one at a time.
 */
using AlienSuperMegaBlaster;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace ArcadeGame.Tests
{
    /// <summary>Sprite.IntersectPixels, the pixel-exact hit test of every shot and piece.</summary>
    public class PixelTests
    {
        /// <summary>A texture whose left half is opaque and right half transparent.</summary>
        private static Texture2D HalfTexture(GraphicsDevice device, int width, int height)
        {
            var texture = new Texture2D(device, width, height);
            var data = new Color[width * height];
            // For width 40, i % 40 is the column, so on every row columns 0 to 19 are white and
            // columns 20 to 39 are transparent.
            for (var i = 0; i < data.Length; i++)
                data[i] = i % width < width / 2 ? Color.White : Color.Transparent;
            texture.SetData(data);
            return texture;
        }

        private static Sprite At(Texture2D texture, float x, float y, Rectangle source = default(Rectangle), float rotation = 0, float scale = 1)
        {
            var sprite = new Sprite { Texture = texture, Position = new Vector2(x, y), Source = source, Rotation = rotation, Scale = scale };
            // The bounds are computed only after Position, Source, Rotation and Scale are all set,
            // so they reflect all four.
            sprite.CalculateBoundingRectangles();
            return sprite;
        }

        [Fact]
        public void OpaquePixelsTouchingHitAndOthersDoNot()
        {
            using (var game = new TestGame())
            {
                var square = game.Content.Load<Texture2D>("Small1");
                var half = HalfTexture(game.GraphicsDevice, 40, 40);
                // The two placements differ by only two pixels along x, which puts the edge of the
                // hit test between them.
                Assert.True(Sprite.IntersectPixels(At(square, 100, 100), At(square, 139, 100)));
                Assert.False(Sprite.IntersectPixels(At(square, 100, 100), At(square, 141, 100)));
                // Only the opaque half of the generated texture counts, so the square at 115 is
                // expected to touch it and the square at 121 is not.
                Assert.True(Sprite.IntersectPixels(At(half, 100, 100), At(square, 115, 100)));
                Assert.False(Sprite.IntersectPixels(At(half, 100, 100), At(square, 121, 100)));
            }
        }

        [Fact]
        public void SourceRotationAndScaleAreHonoured()
        {
            using (var game = new TestGame())
            {
                var square = game.Content.Load<Texture2D>("Small1");
                var half = HalfTexture(game.GraphicsDevice, 40, 40);
                var clear = new Rectangle(20, 0, 20, 40);
                var solid = new Rectangle(0, 0, 20, 40);
                // The clear source takes only the transparent columns 20 to 39, so nothing is hit
                // even at the same position.
                Assert.False(Sprite.IntersectPixels(At(half, 100, 100, clear), At(square, 100, 100)));
                Assert.True(Sprite.IntersectPixels(At(half, 100, 100, solid), At(square, 125, 100)));

                var bar = new Rectangle(0, 0, 40, 2);
                // The 40 by 2 bar lying flat misses the 4-pixel dot 18 pixels below it. Turned by
                // PiOver2, it is expected to reach the dot.
                Assert.False(Sprite.IntersectPixels(At(square, 100, 100, bar), At(square, 100, 118, new Rectangle(0, 0, 4, 4))));
                Assert.True(Sprite.IntersectPixels(At(square, 100, 100, bar, MathHelper.PiOver2), At(square, 100, 118, new Rectangle(0, 0, 4, 4))));

                var dot = new Rectangle(0, 0, 4, 4);
                Assert.False(Sprite.IntersectPixels(At(square, 100, 100, dot), At(square, 110, 100, dot)));
                // Scale 5 makes the 4-pixel dot 20 pixels across, which bridges the 10-pixel gap
                // the unscaled pair leaves.
                Assert.True(Sprite.IntersectPixels(At(square, 100, 100, dot, 0, 5), At(square, 110, 100, dot)));
            }
        }
    }
}
