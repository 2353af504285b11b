/*
 * Sound-effects volume slider built like the music slider, with eleven settings keyed 0 to 100 and
 * valued 0 to 1. The selected value is written to the sound service's effect multiplier on
 * Initialize, on activation and on each step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    public class SoundEffectsVolumeMenuItem : SoundServiceMenutItem
    {
        public SoundEffectsVolumeMenuItem(string name, Game game, SpriteFont font)
            : base(name, game, font)
        {
            for (int i = 0; i < 11; i++)
            {
                SliderSettings.Add(new System.Collections.Generic.KeyValuePair<int, float>(i * 10, i / 10f));
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            soundService.EffectVolumeMuliplier = SliderSettings[SelectedValue].Value;
        }

        protected override void SliderRight()
        {
            // The index has already moved when this runs, so the multiplier follows the new
            // setting; for example, stepping right from index 3 sets 0.4.
            soundService.EffectVolumeMuliplier = SliderSettings[SelectedValue].Value;
            base.SliderRight();
        }

        public override void DoActivate()
        {
            // The base call may step SelectedValue, so the multiplier is set after it.
            base.DoActivate();
            soundService.EffectVolumeMuliplier = SliderSettings[SelectedValue].Value;
        }

        protected override void SliderLeft()
        {
            soundService.EffectVolumeMuliplier = SliderSettings[SelectedValue].Value;
            base.SliderLeft();
        }
    }
}
