namespace AlienSuperMegaBlaster.Menus
{
    using Microsoft.Xna.Framework;

    /// <summary>
	/// Component to show a "Press enter" message at the bottom of the screen
	/// </summary>
    public class PressContinueMenuComponent : PressReturnMenuComponent
    {
        public PressContinueMenuComponent(Game game)
            : base(game)
        {
            // Runs after the base constructor, so the new text is in place before the first Update
            // measures it.
            pressKeyToReturn = "Press (A) to continue";
        }

        protected override bool CheckForPress()
        {
            if (ASMBInputHelper.MenuContinue())
            {
                return true;
            }

            return false;
        }


    }
}
