/*
 * Random screenshot slideshow. LoadContent loads whichever level screenshots exist on disk, and
 * every 3.5 seconds Update picks a random one and rebuilds a two-ring border around the
 * Destination that subclasses supply. Draw paints the cyan and navy rings and then the slide.
 * OfferSlideShowComponent fixes that box at 360×220.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace AlienSuperMegaBlaster
{
    public abstract class ScreenShotSlideShowComponent : ASMBGameComponent
    {
        private Random random = new Random();

        private int currentSlide;
        private Rectangle innerBorder;
        private Rectangle outerBorder;

        private Texture2D pixel;
        private List<Texture2D> slides;

        private float switchSlideRate = 3500f;
        private float switchSlideTimer;

        public ScreenShotSlideShowComponent(Game game)
            : base(game)
        { }

        public abstract Rectangle Destination { get; }

        protected override void LoadContent()
        {
            slides = new List<Texture2D>();
            // Probes the files slideshow\level_00 through level_99 and loads only those that exist
            // as .xnb under the content root beside the executable. Gaps in the numbering are
            // allowed.
            for (int i = 0; i < 100; i++)
            {
                // Content.Load takes the name without an extension, while the existence check
                // needs the full .xnb path.
                string relativePath = @"slideshow\level_" + i.ToString("D2");
                string fileName = Path.Combine(AppContext.BaseDirectory, Game.Content.RootDirectory, "slideshow", "level_" + i.ToString("D2") + ".xnb");
                if (File.Exists(fileName))
                {
                    Texture2D texture = Game.Content.Load<Texture2D>(relativePath);
                    slides.Add(texture);
                }
            }
            pixel = Game.Content.Load<Texture2D>("Pixel");

            // Random.Next(n) returns 0 to n − 1, and 0 when n is 0.
            currentSlide = random.Next(slides.Count);

            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            // The timer starts at 0, so the first Update already goes below zero and sets the
            // borders and a slide. Until then the borders are empty rectangles.
            switchSlideTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (switchSlideTimer < 0)
            {
                // Borders are only rebuilt on a switch. For the offer box (420, 85, 360, 220) the
                // outer ring is (416, 81, 368, 228) and the inner is (418, 83, 364, 224), leaving
                // 2-pixel cyan and navy bands around the slide.
                outerBorder = new Rectangle(Destination.X - 4, Destination.Y - 4, Destination.Width + 8, Destination.Height + 8);
                innerBorder = new Rectangle(Destination.X - 2, Destination.Y - 2, Destination.Width + 4, Destination.Height + 4);
                switchSlideTimer = switchSlideRate;
                // The same slide can be picked twice in a row.
                currentSlide = random.Next(slides.Count);
                if (slides.Count <= currentSlide)
                {
                    currentSlide = 0;
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();

            SpriteBatch.Draw(pixel, outerBorder, Color.Cyan);
            SpriteBatch.Draw(pixel, innerBorder, Color.Navy);
            SpriteBatch.Draw(slides[currentSlide], Destination, Color.White);

            SpriteBatch.End();

            base.Draw(gameTime);
        }
    }

    class OfferSlideShowComponent : ScreenShotSlideShowComponent
    {
        public OfferSlideShowComponent(Game game) : base(game)
        {
        }
        Rectangle destination = new Rectangle(420, 85, 360, 220);
        public override Rectangle Destination
        {
            get
            {
               return destination;
            }
        }
    }


}
