/*
 * A short-lived score pop-up whose colour and lifetime depend on the points it shows. It fades out
 * as its timer counts down from that lifetime.
 */
using Microsoft.Xna.Framework;

namespace AlienSuperMegaBlaster {
    public class ScoreFloater {
        private Color colorBase;
        private string display;
        private Vector2 position;
        private float timer;
        private float timerRate = 1000;

        public ScoreFloater() {
            Active = false;
        }


        public bool Active { get; set; }


        public void ReActivate(int increment, Vector2 position) {
            Active = true;
            // 20 points falls in the second band, dark goldenrod for 900 ms, while 100 points gets
            // white for 1200 ms.
            if (increment < 15) {
                timerRate = 750;
                colorBase = Color.DarkOrange;
            }
            else if (increment < 25) {
                timerRate = 900;
                colorBase = Color.DarkGoldenrod;
            }
            else if (increment < 50) {
                timerRate = 1000;
                colorBase = Color.Yellow;
            }
            else {
                timerRate = 1200;
                colorBase = Color.White;
            }

            timer = timerRate;
            display = increment.ToString();
            this.position = position;
        }


        public string Display {
            get { return display; }
        }


        public Vector2 Position {
            get { return position; }
        }


        public Color Color {
            get {
                // Alpha falls in step with the time left: 450 of 900 ms gives 255 × 0.5 = 127.
                var colorAlpha = (byte)(255 * (timer / timerRate));
                return new Color(colorBase.R, colorBase.G, colorBase.B, colorAlpha);
            }
        }


        public bool Update(GameTime gameTime) {
            // Whole milliseconds of the frame are taken off. Once the timer reaches zero the
            // floater turns inactive and true is returned.
            timer -= gameTime.ElapsedGameTime.Milliseconds;
            if (timer <= 0) {
                Active = false;
                return true;
            }

            return false;
        }
    }
}
