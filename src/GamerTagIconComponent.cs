/*
 * Shows the active player's gamer picture in a framed square. Each frame, Update compares the
 * stored gamertag with the active player's and loads a new picture when a signed-in player's tag
 * differs. GetGamerPicture also picks the position from the current game state and recomputes the
 * frame rectangles, which Draw then paints.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class GamerTagIconComponent : ASMBGameComponent
    {
        private string gamerTag = string.Empty;
        private Rectangle framePosition;
        private Rectangle innerFramePosition;
        private Texture2D picture;
        private Rectangle picturePosition;
        /// <summary>
        /// Texture stretched over the frame rectangles.
        /// </summary>
        private Texture2D pixel;
        private Vector2 position;

        public GamerTagIconComponent(Game game) : base(game)
        {
        }

        public Vector2 Position
        {
            get { return position; } set { position = value; }
        }

        protected override void LoadContent()
        {
            pixel = Game.Content.Load<Texture2D>("Pixel");
            base.LoadContent();
        }

        /// <summary>
        /// Nests three squares from Position: a 72-pixel cyan frame, a 68-pixel black one inset by
        /// 2 and the 64-pixel picture inset by 4, leaving a two-pixel border of each colour.
        /// </summary>
        private void CalcRectangles()
        {
            int size = 64;
            framePosition = new Rectangle((int)Position.X, (int)Position.Y, size + 8, size + 8);
            innerFramePosition = new Rectangle((int)(Position.X + 2), (int)(Position.Y + 2), size + 4, size + 4);
            picturePosition = new Rectangle((int)(Position.X + 4), (int)(Position.Y + 4), size, size);
        }
        
        public override void Update(GameTime gameTime)
        {
            // The picture is reloaded only when the gamertag changes and the player is signed in;
            // otherwise a change clears it and the stored tag, so the same player signing back in
            // reloads the picture.
            if (!gamerTag.Equals(ASMBInputHelper.ActivePlayingPlayer.GamerTag()) && ASMBInputHelper.ActivePlayingPlayer.IsSignedIn())
            {
                GetGamerPicture();
            }
            else if (!gamerTag.Equals(ASMBInputHelper.ActivePlayingPlayer.GamerTag()))
            {
                picture = null;
                gamerTag = string.Empty;
            }
            base.Update(gameTime);
        }

        private void GetGamerPicture()
        {
            // Indexed by the active player; Update only calls this when IsSignedIn holds for that
            // player.
            var gamer = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ASMBInputHelper.ActivePlayingPlayer];
            gamerTag = gamer.Gamertag;
            if (picture != null)
            {
                // The previous texture is disposed before it is replaced.
                picture.Dispose();
            }
            using (var stream = gamer.GetProfile().GetGamerPicture())
            {
                picture = Texture2D.FromStream(this.GraphicsDevice, stream);
            }
            // Position is chosen only when a picture loads, so a later state change does not move
            // the icon, and any Position set from outside is overwritten here; during
            // OfferPurchase it sits at (0, 408), giving the frame (0, 408, 72, 72).
            if (this.GameStateService.CurrentState != GameStates.OfferPurchase)
            {
                position = Vector2.Zero;
                CalcRectangles();
            }
            else
            {
                position = new Vector2(0, 408);
                CalcRectangles();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (picture != null)
            {
                SpriteBatch.Begin();
                SpriteBatch.Draw(pixel, framePosition, Color.Cyan);
                SpriteBatch.Draw(pixel, innerFramePosition, Color.Black);
                SpriteBatch.Draw(picture, picturePosition, Color.White);
                SpriteBatch.End();
            }
        }
    }
}
