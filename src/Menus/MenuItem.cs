/*
 * Base class for a single menu entry. It holds the label and the selected, disabled and visible
 * flags, and draws the label at a position worked out in Update. The Perform methods raise the
 * Activate, OptionLeft and OptionRight events, and activation also calls the virtual DoActivate,
 * which subclasses override to act, for example through the GameStateService that Initialize
 * resolves. Update must run before Draw, since Draw uses the position stored by the last Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    public class MenuItem
    {
        private bool isDisabled;
        private string name;
        protected Game Game;
        protected SpriteFont font;

        private Vector2 menuPosition;
        private Vector2 menuRoot = Vector2.Zero;

        public MenuItem(string name, Game game, SpriteFont font)
        {
            this.font = font;
            this.name = name;
            Game = game;
            IsVisible = true;
            PlayerSelectEnabled = false;
        }

        public bool PlayerSelectEnabled { get; set; }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool IsDisabled
        {
            get { return isDisabled; }
            set { isDisabled = value; }
        }

        public bool IsVisible { get; set; }

        public virtual void LoadContent()
        {
        }

        public virtual void Initialize()
        {
            // Subclasses that call GameStateService in DoActivate depend on this running first.
            GameStateService = Game.Services.Resolve<GameStateService>();
        }

        protected GameStateService GameStateService { get; set; }
        public bool IsSelected { get; set; }

        public virtual string DisplayName()
        {
            return name;
        }

        public event EventHandler Activate;

        public event EventHandler OptionLeft;
        public event EventHandler OptionRight;

        public virtual void DoActivate()
        {
        }

        public void PerformOptionLeft()
        {
            // Raised with null event args; without a subscriber nothing happens.
            if (OptionLeft != null)
                OptionLeft(this, null);


        }

        public void PerformOptionRight()
        {
            if (OptionRight != null)
                OptionRight(this, null);

        }

        /// <summary>
        /// Behaves exactly like PerformActivate: subscribers are notified first, then DoActivate
        /// runs.
        /// </summary>
        public void PerformPlayerSelectActivate()
        {
            if (Activate != null)
            {
                Activate(this, null);
            }
            DoActivate();
        }

        public void PerformActivate()
        {
            if (Activate != null)
            {
                Activate(this, null);
            }
            DoActivate();
        }


        /// <summary>
        /// Draws at the position stored by the last Update, not at one computed from row.
        /// </summary>
        public virtual void Draw(SpriteBatch batch, int row)
        {
            if (IsVisible)
            {

                Color color = GetColor();

                batch.DrawString(font, DisplayName(), menuPosition, color);
            }
        }

        /// <summary>
        /// Offsets the root downward by row times GetHeight. For example, LineSpacing 20 gives a
        /// height of 22, so row 3 sits 66 pixels below the root.
        /// </summary>
        protected Vector2 GetMenuItemPosition(int row, float lineSpacing)
        {
            Vector2 position = menuRoot;
            position.Y += row*GetHeight();
            return position;
        }

        public Vector2 MenuRoot
        {
            get { return menuRoot; }
            set { menuRoot = value; }
        }

        /// <summary>
        /// Selected takes precedence over disabled, so a selected disabled item is still drawn
        /// yellow.
        /// </summary>
        protected Color GetColor()
        {
            Color rv = Color.WhiteSmoke;
            if (IsSelected)
                rv = Color.Yellow;
            else if (IsDisabled)
                rv = Color.DarkSlateGray;
            return rv;
        }

        public GameTime LastUpdateGameTime { get; private set; }

        public virtual void Update(GameTime time, int row)
        {
            menuPosition = GetMenuItemPosition(row, font.LineSpacing);

            LastUpdateGameTime = time;
        }

        private int GetLength()
        {
            return (int) (font.MeasureString(DisplayName()).X);
        }

        private int GetHeight()
        {
            // Adds a tenth of the line spacing as a gap between rows, with the cast truncating
            // toward zero.
            return (int) (font.LineSpacing*1.1);
        }
    }
}
