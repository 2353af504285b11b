/*
 * Maps raw pad and keyboard state from InputHelper to game actions. In-play checks (move, fire,
 * shield, pause, quit while playing) read only the pad of ActivePlayingPlayer plus the keyboard,
 * while most menu checks accept any of the four pads. Movement and fire use key-down state and the
 * IsButtonPressed and IsThumbstickPassThreshold checks, while menu actions use IsNewKeyPress,
 * IsNewButtonPress and DidThumbstickPassThreshold. ActivePlayingPlayer is the shared state:
 * PlayerSelectSelected and SelectLevelSelected set it, and each player-specific check reads it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using AlienSuperMegaBlaster.Input;

namespace AlienSuperMegaBlaster
{
    public static class ASMBInputHelper
    {

        /// <summary>
        /// Pad whose input drives play; written only by SelectLevelSelected and
        /// PlayerSelectSelected, and until then holds the enum's zero value, PlayerIndex.One.
        /// </summary>
        public static PlayerIndex ActivePlayingPlayer { get; set; }

        /// <summary>
        /// Returns -1 while left is held on the stick (X past -0.5), the D-pad, or the Left or Z
        /// key, else 0. If a caller adds this to PlayerRight, holding both sides gives -1 + 1 = 0.
        /// </summary>
        public static double PlayerLeft()
        {
            if (InputHelper.IsThumbstickPassThreshold(ActivePlayingPlayer, Thumbstick.Left, ThumbstickAxis.X, -0.5f)
                || InputHelper.IsButtonPressed(ActivePlayingPlayer, Buttons.DPadLeft)
                || InputHelper.KeyboardState.IsKeyDown(Keys.Left)
                || InputHelper.KeyboardState.IsKeyDown(Keys.Z))
                return -1;
            else
                return 0;
        }

        /// <summary>
        /// Mirror of PlayerLeft: 1 for stick X past 0.5, D-pad right, or the Right or X key, else
        /// 0. Only whole values come back, never a stick fraction.
        /// </summary>
        public static double PlayerRight()
        {
            if (InputHelper.IsThumbstickPassThreshold(ActivePlayingPlayer, Thumbstick.Left, ThumbstickAxis.X, 0.5f)
                || InputHelper.IsButtonPressed(ActivePlayingPlayer, Buttons.DPadRight)
                || InputHelper.KeyboardState.IsKeyDown(Keys.Right)
                || InputHelper.KeyboardState.IsKeyDown(Keys.X))
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Tests held state rather than a new press, so it is true on each frame the active pad's A
        /// or either Control key is down; this method sets no rate of fire.
        /// </summary>
        public static bool PlayerFire()
        {
            if (InputHelper.IsButtonPressed(ActivePlayingPlayer, Buttons.A)
                || InputHelper.KeyboardState.IsKeyDown(Keys.LeftControl)
                || InputHelper.KeyboardState.IsKeyDown(Keys.RightControl))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Alt is also a confirm key in MenuSelected, SelectLevelSelected and PlayerSelectSelected,
        /// so one Alt press counts for each of these checked in the same frame.
        /// </summary>
        public static bool PlayerActivateShield()
        {
            // The keyboard needs a fresh Alt press and the pad a fresh press of button X.
            if (InputHelper.IsNewKeyPress(Keys.LeftAlt) ||
                InputHelper.IsNewKeyPress(Keys.RightAlt) ||
                InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.X))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Listens to all four pads and the keyboard regardless of ActivePlayingPlayer, so any pad
        /// can move through menus before a player is chosen; on the stick, a positive Y past 0.5 is
        /// up.
        /// </summary>
        public static bool MenuUp()
        {
            if (InputHelper.DidThumbstickPassThreshold(PlayerIndex.One, Thumbstick.Left, ThumbstickAxis.Y, 0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Two, Thumbstick.Left, ThumbstickAxis.Y, 0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Three, Thumbstick.Left, ThumbstickAxis.Y, 0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Four, Thumbstick.Left, ThumbstickAxis.Y, 0.5f)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.DPadUp)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.DPadUp)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.DPadUp)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.DPadUp)
                || InputHelper.IsNewKeyPress(Keys.Up)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Same as MenuUp with Y at -0.5, the downward direction, plus D-pad down and the Down key.
        /// </summary>
        public static bool MenuDown()
        {
            if (InputHelper.DidThumbstickPassThreshold(PlayerIndex.One, Thumbstick.Left, ThumbstickAxis.Y, -0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Two, Thumbstick.Left, ThumbstickAxis.Y, -0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Three, Thumbstick.Left, ThumbstickAxis.Y, -0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Four, Thumbstick.Left, ThumbstickAxis.Y, -0.5f)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.DPadDown)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.DPadDown)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.DPadDown)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.DPadDown)
                || InputHelper.IsNewKeyPress(Keys.Down)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Same pattern on the X axis at -0.5, plus D-pad left and the Left key on any pad or
        /// keyboard.
        /// </summary>
        public static bool MenuLeft()
        {
            if (InputHelper.DidThumbstickPassThreshold(PlayerIndex.One, Thumbstick.Left, ThumbstickAxis.X, -0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Two, Thumbstick.Left, ThumbstickAxis.X, -0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Three, Thumbstick.Left, ThumbstickAxis.X, -0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Four, Thumbstick.Left, ThumbstickAxis.X, -0.5f)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.DPadLeft)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.DPadLeft)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.DPadLeft)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.DPadLeft)
                || InputHelper.IsNewKeyPress(Keys.Left)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// X axis at 0.5, D-pad right on any of the four pads, or the Right key.
        /// </summary>
        public static bool MenuRight()
        {
            if (InputHelper.DidThumbstickPassThreshold(PlayerIndex.One, Thumbstick.Left, ThumbstickAxis.X, 0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Two, Thumbstick.Left, ThumbstickAxis.X, 0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Three, Thumbstick.Left, ThumbstickAxis.X, 0.5f)
                || InputHelper.DidThumbstickPassThreshold(PlayerIndex.Four, Thumbstick.Left, ThumbstickAxis.X, 0.5f)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.DPadRight)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.DPadRight)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.DPadRight)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.DPadRight)
                || InputHelper.IsNewKeyPress(Keys.Right)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Any pad's A or Start, or Enter or either Alt key, confirms; unlike the selection methods
        /// below it does not change ActivePlayingPlayer.
        /// </summary>
        public static bool MenuSelected()
        {
            if (InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.Start)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.Start)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.Start)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.Start)
                || InputHelper.IsNewKeyPress(Keys.Enter)
                || InputHelper.IsNewKeyPress(Keys.LeftAlt)
                || InputHelper.IsNewKeyPress(Keys.RightAlt)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// A keyboard confirm is checked first and hands control to InputHelper.PrimaryPlayerIndex;
        /// a pad confirm counts only from ActivePlayingPlayer and leaves it unchanged, so other
        /// pads cannot confirm here.
        /// </summary>
        public static bool SelectLevelSelected()
        {
            if (InputHelper.IsNewKeyPress(Keys.Enter)
                || InputHelper.IsNewKeyPress(Keys.LeftAlt)
                || InputHelper.IsNewKeyPress(Keys.RightAlt)
                )
            {
                ActivePlayingPlayer = InputHelper.PrimaryPlayerIndex;
                return true;
            }
            else if (InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.A)
                || InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.Start)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Checked in order keyboard, then pads One, Two, Three, Four; the first match sets
        /// ActivePlayingPlayer and returns. If pads Two and Four press A in the same frame, Two
        /// becomes the active player.
        /// </summary>
        public static bool PlayerSelectSelected()
        {
            if (InputHelper.IsNewKeyPress(Keys.Enter)
                || InputHelper.IsNewKeyPress(Keys.LeftAlt)
                || InputHelper.IsNewKeyPress(Keys.RightAlt)
                )
            {
                // A keyboard confirm still needs a pad index for the later player-specific checks,
                // so it takes whatever InputHelper reports as the primary player.
                ActivePlayingPlayer = InputHelper.PrimaryPlayerIndex;
                return true;
            }
            else if (InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.Start)
                )
            {
                ActivePlayingPlayer = PlayerIndex.One;
                return true;
            }
            else if (InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.Start)
                )
            {
                ActivePlayingPlayer = PlayerIndex.Two;
                return true;
            }
            else if (InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.Start)
                )
            {
                ActivePlayingPlayer = PlayerIndex.Three;
                return true;
            }
            else if (InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.Start)
                )
            {
                ActivePlayingPlayer = PlayerIndex.Four;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Back in menus is any pad's B or the Space key; Space also means continue in
        /// MenuContinue, so a screen testing both reacts to one Space press with both.
        /// </summary>
        public static bool MenuReturn()
        {
            if (InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.B)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.B)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.B)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.B)
                || InputHelper.IsNewKeyPress(Keys.Space)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Stepping through levels needs a stronger stick push, 0.75 rather than the 0.5 of
        /// MenuLeft, and only ActivePlayingPlayer's pad counts; X also steps left.
        /// </summary>
        public static bool SelectLevelLeft()
        {
            if (InputHelper.DidThumbstickPassThreshold(ActivePlayingPlayer, Thumbstick.Left, ThumbstickAxis.X, -0.75f)
                || InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.DPadLeft)
                || InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.X)
                || InputHelper.IsNewKeyPress(Keys.Left)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Right counterpart of SelectLevelLeft at 0.75, with Y as the extra pad button and the
        /// Right key.
        /// </summary>
        public static bool SelectLevelRight()
        {
            if (InputHelper.DidThumbstickPassThreshold(ActivePlayingPlayer, Thumbstick.Left, ThumbstickAxis.X, 0.75f)
                || InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.DPadRight)
                || InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.Y)
                || InputHelper.IsNewKeyPress(Keys.Right)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// During play only the active pad's Back counts; Q and Escape work from the keyboard.
        /// </summary>
        public static bool CheckForQuitPlaying()
        {
            if (InputHelper.IsNewKeyPress(Keys.Q)
                || InputHelper.IsNewKeyPress(Keys.Escape)
                || InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.Back)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Outside play the Back button of any of the four pads quits, as do Q and Escape.
        /// </summary>
        public static bool CheckForQuit()
        {
            if (InputHelper.IsNewKeyPress(Keys.Q)
                || InputHelper.IsNewKeyPress(Keys.Escape)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.Back)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.Back)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.Back)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.Back)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// The pad's yes button depends on CanBuyGame for the active player: A when it returns
        /// true, X when false; the Y key works either way, since &amp;&amp; binds tighter than ||
        /// here.
        /// </summary>
        public static bool OfferYesSelected()
        {
            // Read once up front so both pad branches test the same value.
            var canBuyGame = ActivePlayingPlayer.CanBuyGame();
            if (InputHelper.IsNewKeyPress(Keys.Y)
                || (canBuyGame && InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.A)
                || !canBuyGame && InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.X)))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Declining is not tied to the active player: any pad's B or the N key counts.
        /// </summary>
        public static bool OfferNoSelected()
        {
            if (InputHelper.IsNewKeyPress(Keys.N)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.B)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.B)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.B)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.B)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Accepts any pad's A or Space; unlike MenuSelected it ignores Start, Enter and Alt.
        /// </summary>
        public static bool MenuContinue()
        {
            if (InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.A)
                || InputHelper.IsNewKeyPress(Keys.Space)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// True only when Guide.IsTrialMode is false and the active player is signed in; either
        /// condition failing gives false.
        /// </summary>
        public static bool HighScoresEnabled()
        {
            if (!Guide.IsTrialMode && ActivePlayingPlayer.IsSignedIn())
                return true;
            else
                return false;
        }

        /// <summary>
        /// Plain yes for any pad's A or the Y key, without the CanBuyGame switch of
        /// OfferYesSelected.
        /// </summary>
        public static bool YesSelected()
        {
            if (InputHelper.IsNewKeyPress(Keys.Y)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.A)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.A)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Takes the same inputs as OfferNoSelected.
        /// </summary>
        public static bool NoSelected()
        {
            if (InputHelper.IsNewKeyPress(Keys.N)
                || InputHelper.IsNewButtonPress(PlayerIndex.One, Buttons.B)
                || InputHelper.IsNewButtonPress(PlayerIndex.Two, Buttons.B)
                || InputHelper.IsNewButtonPress(PlayerIndex.Three, Buttons.B)
                || InputHelper.IsNewButtonPress(PlayerIndex.Four, Buttons.B)
                )
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only ActivePlayingPlayer's Start pauses, so another pad's Start does nothing here; P
        /// pauses from the keyboard.
        /// </summary>
        public static bool Pause()
        {
            if (InputHelper.IsNewButtonPress(ActivePlayingPlayer, Buttons.Start)
                || InputHelper.IsNewKeyPress(Keys.P))
                return true;
            else
                return false;
        }
    }
}
