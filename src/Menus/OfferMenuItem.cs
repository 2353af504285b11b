/*
 * Menu entry that opens the purchase offer. It first sets the offer's GameStateOnNo to StartGame,
 * so declining returns to StartGame, and then switches to OfferPurchase.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    class OfferMenuItem : MenuItem
    {
        private OfferComponent offerComponent;
        
        public OfferMenuItem(string name, Game game, SpriteFont font) : base(name, game, font)
        {
            PlayerSelectEnabled = true;
        }

        public override void Initialize()
        {
            offerComponent = Game.Services.Resolve<OfferComponent>();
            base.Initialize();
        }

        public override void DoActivate()
        {
            offerComponent.GameStateOnNo = GameStates.StartGame;
            GameStateService.NextState(GameStates.OfferPurchase);
            base.DoActivate();
        }
    }
}
