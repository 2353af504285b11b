/*
 * Adds nothing to its base class; it only exists as a registered component.
 */
using Microsoft.Xna.Framework;

namespace AlienSuperMegaBlaster {
    public class PlayingComponent : ASMBGameComponent {
        public PlayingComponent(Game game)
            : base(game) {}
    }
}
