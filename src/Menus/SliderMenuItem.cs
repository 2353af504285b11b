/*
 * Generic slider menu item holding an ordered list of key/value settings and a selected index that
 * wraps at both ends. The index is stepped by left/right option events or by activation. A
 * cooldown counted down in Update gates every step, so held input moves it at most once per 250
 * ms. Subclasses react in SliderLeft/SliderRight, which run after the index has moved.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    public class SliderMenuItem<T> : MenuItem
    {
        public SliderMenuItem(string name, Game game, SpriteFont font) : base(name, game, font)
        {
            SliderSettings = new List<KeyValuePair<int, T>>();

            OptionLeft += SliderMenuItem_OptionLeft;
            OptionRight += SliderMenuItem_OptionRight;
            // This is set on the field, so the wrap in SelectedValue does not run. With the
            // 11-entry lists the volume items add, 10 is the last entry.
            selectedValue = 10;
        }

        public override void DoActivate()
        {
            if (CanChangeSelectedValue)
            {
                // Activation steps right with the same wrap, so repeated presses cycle through
                // every setting and back to the first.
                SelectedValue += 1;
                ResetTimer();
                base.DoActivate();
            }
        }

        private void SliderMenuItem_OptionRight(object sender, System.EventArgs e)
        {
            if (CanChangeSelectedValue)
            {
                SelectedValue += 1;
                // Runs after the index has moved, so overrides see the new setting.
                SliderRight();
                ResetTimer();
            }
        }

        protected virtual void SliderRight()
        {
            ResetTimer();
        }

        private void SliderMenuItem_OptionLeft(object sender, System.EventArgs e)
        {
            if (CanChangeSelectedValue)
            {
                SelectedValue -= 1;
                SliderLeft();
                ResetTimer();
            }
        }

        protected virtual void SliderLeft()
        {
            ResetTimer();
        }

        
        public List<KeyValuePair<int, T>> SliderSettings { get; set; }

        private int selectedValue;

        public int SelectedValue
        {
            get
            {
                return selectedValue;
            }
            set
            {
                selectedValue = value;
                // Wrap rule: below 0 goes to the last index, and past the last goes to 0. With 11
                // settings, 11 becomes 0 and −1 becomes 10.
                if (SelectedValue < 0)
                {
                    SelectedValue = SliderSettings.Count - 1;
                }
                else if (SelectedValue > SliderSettings.Count - 1)
                {
                    SelectedValue = 0;
                }
            }
        }

        /// <summary>
        /// Milliseconds until the next step is allowed. It starts full, so no step is possible in
        /// the first 250 ms.
        /// </summary>
        private float sliderChangeTimer = 250;
        private float sliderChangeRate = 250;
        protected void ResetTimer()
        {
            sliderChangeTimer = sliderChangeRate;
        }

        private bool canChangeSelectedValue;
        protected bool CanChangeSelectedValue
        {
            get
            {
                return canChangeSelectedValue;
            }
        }

        public override void Update(GameTime time, int row)
        {
            // A change is allowed once the timer has run down to zero or below.
            if (sliderChangeTimer > 0)
            {
                sliderChangeTimer -= time.ElapsedGameTime.Milliseconds;
            }
            if (sliderChangeTimer <= 0)
            {
                // The flag is only refreshed here, so step and activation checks use the value
                // from the latest Update.
                canChangeSelectedValue = true;
            }
            else
            {
                canChangeSelectedValue = false;
            }
            base.Update(time, row);
        }

        private Texture2D pixel;
        public override void LoadContent()
        {
            pixel = Game.Content.Load<Texture2D>("Pixel");
            base.LoadContent();
        }

        public override void Draw(SpriteBatch batch, int row)
        {
            if (pixel == null)
            {
                LoadContent();
            }

            Vector2 position = GetMenuItemPosition(row, font.LineSpacing);
            for (int i = 0; i < SliderSettings.Count; i++)
            {
                // Boxes are 28 px wide at a 30 px pitch starting from x 450, so index 3 starts at
                // x 540.
                Rectangle rectangle = new Rectangle(450 + (i * 30), (int)position.Y + 2, 28, font.LineSpacing - 2);

                Color color = Color.Cyan;

                // Index 0 turns red when it is selected, the selected box is lime green, boxes
                // past it are gray and boxes before it are cyan. At index 4, boxes 0–3 are cyan
                // and 5–10 are gray.
                if (i == 0 && SelectedValue == 0)
                {
                    color = Color.Red;
                }
                else if (i == SelectedValue)
                {
                    color = Color.LimeGreen;
                }
                else if (i > SelectedValue)
                {
                    color = Color.Gray;
                }

                batch.Draw(pixel, rectangle, color);
            }
            base.Draw(batch, row);
        }

    }
}
