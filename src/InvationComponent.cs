/*
 * Runs the alien fleet for the current level. Each Update advances every row through Level.Update.
 * Once no aliens are active and no alien bullets are in flight, it clears bullets, advances
 * LevelComponent and builds the next fleet from the injected IFleetFactory. In trial mode the run
 * stops at a level cap and switches to the purchase offer instead. LevelComponent and
 * BulletsComponent come from Game.Services in Initialize, so both must be registered before this
 * component initializes.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AlienSuperMegaBlaster
{
    public class InvationComponent :ASMBGameComponent
    {
        private Texture2D pixel;
        private readonly IFleetFactory fleetFactory;
        private Level alienRows;
        private List<Alien> emptyList;
        private BulletsComponent bulletsComponent;
        private LevelComponent levelComponent;
        public int LastLevel
        {
            get
            {
                return fleetFactory.LastLevel;
            }
        }

        public InvationComponent(Game game, IFleetFactory fleetFactory)
            :base(game)
        {
            this.fleetFactory = fleetFactory;
            this.emptyList = new List<Alien>();
        }

        public override void Initialize()
        {
            levelComponent = Game.Services.Resolve<LevelComponent>();
            bulletsComponent = Game.Services.Resolve<BulletsComponent>();

            base.Initialize();
        }

        public Level Level
        {
            get 
            {
                return alienRows;
            }
        }

        protected override void LoadContent()
        {
            base.LoadContent();

            // An empty Level reports zero active aliens, so until a fleet is generated, Update
            // treats it as cleared as soon as no alien bullets remain.
            alienRows = new Level();
            
            this.pixel = Game.Content.Load<Texture2D>("Pixel");
        }

        private void GenerateInvation(GameTime gameTime)
        {
            // Replaces the whole fleet for the level number LevelComponent holds at this moment,
            // so that number must already be set, as Update and both reset methods do before
            // calling here.
            alienRows = fleetFactory.Generate(levelComponent.Level, Game.Content, true);
            // Level.Update already ran on the old rows this frame, so the new rows get one update
            // here before Draw shows them.
            foreach (var line in alienRows)
            {
                line.Update(gameTime);
            }
        }
              
        public override void Update(GameTime gameTime)
        {
            var activeCount = alienRows.Update(gameTime);
                
            if (bulletsComponent.AlienBulletCount == 0 && activeCount == 0)
            {
                bulletsComponent.Reset();
                levelComponent.NextLevel();
            
                //begin invation
                if (!Guide.IsTrialMode || (Guide.IsTrialMode && levelComponent.Level < 10))
                {
                    GenerateInvation(gameTime);
                }
                else
                {
                    var offerComponent = Game.Services.Resolve<OfferComponent>();
                    // Declining the offer leads back to the start screen.
                    offerComponent.GameStateOnNo = GameStates.StartGame;
                    GameStateService.NextState(GameStates.OfferPurchase);
                }

                GC.Collect();
            }
                
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
            alienRows.Draw(SpriteBatch, gameTime);
            SpriteBatch.End();
           
            base.Draw(gameTime);
        }

        public void ResetLevel(GameTime gameTime)
        {
            levelComponent.Reset();
            GenerateInvation(gameTime);
        }

        public void ResetLevelFromCheckpoint(GameTime gameTime, int checkPoint)
        {
            levelComponent.Reset();
            levelComponent.Level = checkPoint;
            GenerateInvation(gameTime);
        }
    } 
}
