/*
 * Base for menu screens: subclasses fill Items in AddMenuItems and supply a MenuRoot. Each Update
 * marks the item at currentItem as selected and updates every item. After a short delay following
 * enable, it turns menu input into selection moves, left and right options, or activation of the
 * selected item. Moving up and down skips disabled items and wraps around the ends, and a rate
 * timer limits how often the selection can move.
 */
namespace AlienSuperMegaBlaster.Menus
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Input;

    public abstract class MenuItemsBaseComponent : ASMBGameComponent
    {
        /// <summary>
        /// Milliseconds left before menu input is read after the component is enabled;
        /// OnEnabledChanged resets it to enableMenuRate.
        /// </summary>
        private float enableMenuTimer = 500.0f;
        private float enableMenuRate = 500.0f;
        /// <summary>
        /// Milliseconds left before the selection may move again; reset to selectMenuItemChangeRate
        /// after each move.
        /// </summary>
        private float selectMenuItemChangeTimer = 250.0f;
        private float selectMenuItemChangeRate = 250.0f;
        private int currentItem = 0;
        private List<MenuItem> items;
        protected SpriteFont fontMenu;
        private SoundService soundService;

        /// <summary>
        /// Initializes a new instance of the MenuItemsBaseComponent class.
        /// </summary>
        /// <param name="game">The game.</param>
        public MenuItemsBaseComponent(Game game)
            : base(game)
        {
            this.PlayerSelectMenuItem = false;
            this.items = new List<MenuItem>();
        }

        public List<MenuItem> Items
        {
            get
            {
                return items;
            }
        }

        /// <summary>
        /// Called when graphics resources need to be loaded.
        /// Override this method to load any component-specific graphics resources.
        /// </summary>
        protected override void LoadContent()
        {
            this.fontMenu = Game.Content.Load<SpriteFont>("FontMenu");

            for (var i = 0; i < Items.Count; i++)
            {
                items[i].LoadContent();
            }

            base.LoadContent();
        }

        public MenuItem SelectedItem
        {
            get
            {
                // Returns null for an empty menu; otherwise the Select methods keep currentItem in
                // range.
                if (Items.Count > 0)
                {
                    return Items[currentItem];
                }

                return null;
            }
        }
        
        /// <summary>
        /// Called when the value of enabled has changed
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="args">The event args</param>
        protected override void OnEnabledChanged(object sender, EventArgs args)
        {
            if (Enabled)
            {
                // Each time the menu is enabled, input is ignored for another 500 ms, though items
                // still update and draw.
                enableMenuTimer = enableMenuRate;
            }

            base.OnEnabledChanged(sender, args);
        }

        /// <summary>
        /// Initializes the component ready for running.
        /// </summary>
        public override void Initialize()
        {
            soundService = Game.Services.Resolve<SoundService>();

            base.Initialize();
            // AddMenuItems runs after base initialization, and each item receives MenuRoot before
            // its own Initialize.
            this.AddMenuItems();
            for (var i = 0; i < Items.Count; i++)
            {
                items[i].MenuRoot = MenuRoot;
                items[i].Initialize();
            }
        }

        public abstract void AddMenuItems();

        public void SelectFirst()
        {
            // Starting at -1 makes the first step land on index 0, then the loop moves forward
            // past disabled items. It needs at least one item that is not disabled, since the loop
            // stops only on such an item.
            this.currentItem = -1;
            do
            {
                currentItem = (currentItem + 1) % Items.Count;
            } while (SelectedItem.IsDisabled); 
        }

        public void SelectNext()
        {
            if (Items.Count > 0)
            {
                do
                {
                    // Wraps with modulo: with 4 items, index 3 steps to 0.
                    currentItem = (currentItem + 1) % Items.Count;
                } while (SelectedItem.IsDisabled);
            }
        }

        public void SelectPrevious()
        {
            if (Items.Count > 0)
            {
               do
               {
                   currentItem--;
                   // Wraps from the first item back to the last.
                   if (currentItem < 0)
                   {
                       currentItem = Items.Count - 1;
                   }
               } while (SelectedItem.IsDisabled);
            }
        }

        /// <summary>
        /// The base position of the menu
        /// </summary>
        protected abstract Vector2 MenuRoot
        {
            get;
        }

        /// <summary>
        /// Updates the component every frame.
        /// </summary>
        /// <param name="gameTime">Frame elapsed time.</param>
        public override void Update(GameTime gameTime)
        {
            //Verify which item is seleceted
            for (var i = 0; i < Items.Count; i++)
            {
                MenuItem item = Items[i];
                
                // Selection flags are set before each item's Update, so the item sees its state
                // for this frame.
                if (i == currentItem)
                {
                    item.IsSelected = true;
                }
                else
                {
                    item.IsSelected = false;
                }

                //update the item since we know whats selected now
                item.Update(gameTime, i);
            }

            
            if (enableMenuTimer > 0.0f)
            {
                // Subtracts the Milliseconds part of the frame time; at about 16 ms a frame, the
                // 500 ms delay lasts roughly 32 frames.
                enableMenuTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }
            else
            {
                if (selectMenuItemChangeTimer > 0.0f)
                {
                    selectMenuItemChangeTimer -= gameTime.ElapsedGameTime.Milliseconds;
                }

                //now to update based on options
				if (selectMenuItemChangeTimer <= 0.0f)
				{
                    // Up and down are read only when the move timer has run out. If both are
                    // pressed in the same frame, the selection moves back and then forward.
                    if(ASMBInputHelper.MenuUp())
                    {
                        SelectPrevious();
                        soundService.PlayKeyPress();
                        selectMenuItemChangeTimer = selectMenuItemChangeRate;
                    }

					if (ASMBInputHelper.MenuDown())
					{
						SelectNext();
                        soundService.PlayKeyPress();
						selectMenuItemChangeTimer = selectMenuItemChangeRate;
					}
				}

				// Left and right are read on every frame past the enable delay, without the move
				// timer.
				if (ASMBInputHelper.MenuLeft())
				{
					SelectedItem.PerformOptionLeft();
				}

				if (ASMBInputHelper.MenuRight())
				{
					SelectedItem.PerformOptionRight();
				}

                // Items with PlayerSelectEnabled listen for the player select input instead of the
                // normal select input.
                if (SelectedItem.PlayerSelectEnabled)
                {
                    if (ASMBInputHelper.PlayerSelectSelected())
                    {
                        SelectedItem.PerformPlayerSelectActivate();
                    }
                }
                else
                {
                    if (ASMBInputHelper.MenuSelected())
                    {
                        SelectedItem.PerformActivate();
                    }
                }
            }            

            base.Update(gameTime);
        }

        public bool PlayerSelectMenuItem { get; set; }

        /// <summary>
        /// Called when the component is drawn
        /// </summary>
        /// <param name="gameTime">The game time</param>
        public override void Draw(GameTime gameTime)
        {
            // Items draw in list order inside one sprite batch, each given its index.
            SpriteBatch.Begin();
            for (var i = 0; i < Items.Count; i++)
            {
                MenuItem item = Items[i];
                item.Draw(SpriteBatch, i);
            }

            SpriteBatch.End();
        }
    }
}
