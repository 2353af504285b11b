/*
 * Music volume slider with eleven settings, keyed 0 to 100 and valued 0 to 1 in steps of 0.1. The
 * selected value is written to the sound service's music multiplier on Initialize, on activation
 * and on each left or right step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    public class MusicVolumeMenuItem : SoundServiceMenutItem
    {
        public MusicVolumeMenuItem(string name, Game game, SpriteFont font) : base(name, game, font)
        {
            for (int i = 0; i < 11; i++)
            {
                // Entry i has key i*10 and value i/10, so index 7 is key 70 and multiplier 0.7.
                // The starting index 10 is full volume.
                SliderSettings.Add(new System.Collections.Generic.KeyValuePair<int,float>(i * 10, i / 10f));
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            soundService.MusicVolumeMultiplier = SliderSettings[SelectedValue].Value;
        }

        public override void DoActivate()
        {
            // The base call may move SelectedValue, so the multiplier is set after it.
            base.DoActivate();
            soundService.MusicVolumeMultiplier = SliderSettings[SelectedValue].Value;
        }

        protected override void SliderRight()
        {
            soundService.MusicVolumeMultiplier = SliderSettings[SelectedValue].Value;
            base.SliderRight();
        }

        protected override void SliderLeft()
        {
            soundService.MusicVolumeMultiplier = SliderSettings[SelectedValue].Value;
            base.SliderLeft();
        }
    }
}
