/*
 * Base for the volume sliders. It resolves the SoundService before base initialization and plays a
 * sound on activation and on each slider step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    public class SoundServiceMenutItem : SliderMenuItem<float>
    {
        protected SoundService soundService;
        public SoundServiceMenutItem(string name, Game game, SpriteFont font)
            : base(name, game, font)
        {
            
        }

        public override void Initialize()
        {
            soundService = Game.Services.Resolve<SoundService>();
            base.Initialize();
        }


        public override void DoActivate()
        {
            // On activation this sound plays before the base steps the index and before subclasses
            // set the new multiplier.
            soundService.AlienDeath(AlienType.Large2);
            base.DoActivate();
        }

        protected override void SliderLeft()
        {
            // Subclasses set their multiplier before calling this, so the sound plays after the
            // multiplier has been updated.
            soundService.PlayerLazer();
            base.SliderLeft();
        }

        protected override void SliderRight()
        {
            soundService.PlayerLazer();
            base.SliderRight();
        }
    }
}
