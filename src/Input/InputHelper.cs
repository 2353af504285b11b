namespace AlienSuperMegaBlaster.Input
{
    using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Input;

    /// <summary>
	/// A helper class for working with input.
	/// </summary>
	public static class InputHelper
	{
		// The current state of gamepad controller 1, 2, 3 and 4
		public static GamePadState GamePadState1;
		/// <summary>
		/// Each field holds the snapshot taken by the most recent Update call; all reads during a
		/// frame see the same state, however many times they query it.
		/// </summary>
		public static GamePadState GamePadState2;
		public static GamePadState GamePadState3;
		public static GamePadState GamePadState4;

		public static KeyboardState KeyboardState;

		// The last state of gamepad controller 1, 2, 3 and 4
		public static GamePadState LastGamePadState1;
		/// <summary>
		/// Each Last field holds the previous frame's snapshot, so comparing it with the current
		/// one detects a change from up to down.
		/// </summary>
		public static GamePadState LastGamePadState2;
		public static GamePadState LastGamePadState3;
		public static GamePadState LastGamePadState4;

		public static KeyboardState LastKeyboardState;

		/// <summary>
		/// Sets the vibration for the primary player.
		/// </summary>
		/// <param name="leftMotor">Vibration strength of the left motor on the gamepad.</param>
		/// <param name="rightMotor">Vibration strength of the right motor on the gamepad.</param>
		public static void SetVibration(float leftMotor, float rightMotor)
		{
			// Uses PrimaryPlayerIndex, so changing that field redirects every overload that takes
			// no player index.
			SetVibration(PrimaryPlayerIndex, leftMotor, rightMotor);
		}


		/// <summary>
		/// Sets the vibration for the player at the given index.
		/// </summary>
		/// <param name="playerIndex">Player index.</param>
		/// <param name="leftMotor">Vibration strength of the left motor on the gamepad.</param>
		/// <param name="rightMotor">Vibration strength of the right motor on the gamepad.</param>
		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
			// XNA clamps motor strengths to the range 0 to 1; vibration keeps running until
			// another call changes it.
			GamePad.SetVibration(playerIndex, leftMotor, rightMotor);
		}


		/// <summary>
		/// Turns off vibration for the primary player.
		/// </summary>
		public static void OffVirbation()
		{
			OffVirbation(PrimaryPlayerIndex);
		}


		/// <summary>
		/// Turns off vibration for a player at the given index.
		/// </summary>
		/// <param name="playerIndex">Player index.</param>
		public static void OffVirbation(PlayerIndex playerIndex)
		{
			// Both motors must be set to zero explicitly, because vibration persists after the
			// call that started it.
			GamePad.SetVibration(playerIndex, 0.0f, 0.0f);
		}


	
		/// <summary>
		/// Updates the state of the input.
		/// </summary>
		public static void Update()
		{
			// Update the last states
			LastGamePadState1 = GamePadState1;
			// The previous states must be copied before the current ones are overwritten;
			// reversing the order would make Last equal current, and every "new press" check would
			// return false.
			LastGamePadState2 = GamePadState2;
			LastGamePadState3 = GamePadState3;
			LastGamePadState4 = GamePadState4;
			LastKeyboardState = KeyboardState;

			// Update the current states
			GamePadState1 = GamePad.GetState(PlayerIndex.One);
			GamePadState2 = GamePad.GetState(PlayerIndex.Two);
			GamePadState3 = GamePad.GetState(PlayerIndex.Three);
			GamePadState4 = GamePad.GetState(PlayerIndex.Four);

			KeyboardState = Keyboard.GetState();
		}


		/// <summary>
		/// Checks if the button of the primary player was just pressed downwards.
		/// </summary>
		/// <param name="button">Requested button.</param>
		/// <returns>True if was pressed downwards newly, otherwise False.</returns>
		public static bool IsNewButtonPress(Buttons button)
		{
			// Only gamepads are checked here; keyboard presses are reported separately by
			// IsNewKeyPress.
			return IsNewButtonPress(PrimaryPlayerIndex, button);
		} 


		/// <summary>
		/// Checks if the button just pressed by the given player in transition from an upward position to a downward position, in a gamepad or keyboard.
		/// </summary>
		/// <param name="index">Requested Player gamepad/keyboard.</param>
		/// <param name="button">Requested button.</param>
		/// <returns>True if is pressed down, otherwise False.</returns>
		public static bool IsNewButtonPress(PlayerIndex index, Buttons button)
		{
			switch (index)
			{
				case PlayerIndex.One:
					// True only on the first frame the button is down; holding it gives false on
					// later frames. Before the first Update both states are default, so nothing
					// reads as pressed.
					return GamePadState1.IsButtonDown(button) && LastGamePadState1.IsButtonUp(button);
				case PlayerIndex.Two:
					return GamePadState2.IsButtonDown(button) && LastGamePadState2.IsButtonUp(button);
				case PlayerIndex.Three:
					return GamePadState3.IsButtonDown(button) && LastGamePadState3.IsButtonUp(button);
				case PlayerIndex.Four:
					return GamePadState4.IsButtonDown(button) && LastGamePadState4.IsButtonUp(button);
			}

			// Reached only for a PlayerIndex value outside One to Four.
			return false;
		}


        public static bool IsNewKeyPress(Microsoft.Xna.Framework.Input.Keys key)
        {
            // This is the keyboard equivalent of IsNewButtonPress, with the same once-per-press
            // rule.
            return KeyboardState.IsKeyDown(key) && LastKeyboardState.IsKeyUp(key);            
        }

		/// <summary>
		/// Checks if the thumbstick of the primary player just passed a given threshold on a given axis.
		/// </summary>
		/// <param name="thumbstick">The thumbstick to check.</param>
		/// <param name="axis">The axis to check.</param>
		/// <param name="threshold">The threshold to use for the test.</param>
		/// <returns>True if threshold is passed, otherwise False.</returns>
		public static bool DidThumbstickPassThreshold(Thumbstick thumbstick, ThumbstickAxis axis, float threshold)
		{
			// This is the edge-triggered check, true only on the frame the threshold is crossed.
			// IsThumbstickPassThreshold instead reports the level, true for as long as the stick
			// stays past the threshold.
			return DidThumbstickPassThreshold(PrimaryPlayerIndex, thumbstick, axis, threshold);
		}  


		/// <summary>
		/// Checks if the thumbstick of the given player is past a given threshold on a given axis.
		/// </summary>
		/// <param name="index">Requested gamepad.</param>
		/// <param name="thumbstick">The thumbstick to check.</param>
		/// <param name="axis">The axis to check.</param>
		/// <param name="threshold">The threshold to use for the test.</param>
		/// <returns>True if threshold is passed, otherwise False.</returns>
		public static bool IsThumbstickPassThreshold(PlayerIndex index, Thumbstick thumbstick, ThumbstickAxis axis, float threshold)
		{
			// Stays at zero for an unknown index, so the method then returns false for any nonzero
			// threshold.
			Vector2 thumbstickPosition = Vector2.Zero;
			if (thumbstick == Thumbstick.Left)
			{
				switch (index)
				{
					case PlayerIndex.One:
						thumbstickPosition = GamePadState1.ThumbSticks.Left;
						break;
					case PlayerIndex.Two:
						thumbstickPosition = GamePadState2.ThumbSticks.Left;
						break;
					case PlayerIndex.Three:
						thumbstickPosition = GamePadState3.ThumbSticks.Left;
						break;
					case PlayerIndex.Four:
						thumbstickPosition = GamePadState4.ThumbSticks.Left;
						break;
				}
			}
			else
			{
				switch (index)
				{
					case PlayerIndex.One:
						thumbstickPosition = GamePadState1.ThumbSticks.Right;
						break;
					case PlayerIndex.Two:
						thumbstickPosition = GamePadState2.ThumbSticks.Right;
						break;
					case PlayerIndex.Three:
						thumbstickPosition = GamePadState3.ThumbSticks.Right;
						break;
					case PlayerIndex.Four:
						thumbstickPosition = GamePadState4.ThumbSticks.Right;
						break;
				}
			}

			float thumbstickValue = 0.0f;
			if (axis == ThumbstickAxis.X)
			{
				thumbstickValue = thumbstickPosition.X;
			}
			else
			{
				thumbstickValue = thumbstickPosition.Y;
			}


			// The sign of threshold picks the direction. For example, -0.5 means the stick is
			// below -0.5, and 0.5 means above 0.5. A threshold of exactly 0 tests for a value
			// strictly greater than 0.
			if (threshold < 0.0f)
			{
				return thumbstickValue < threshold;
			}
			else
			{
				return thumbstickValue > threshold;
			}
		}  


		/// <summary>
		/// Checks if the thumbstick a given player just passed a given threshold on a given axis
		/// </summary>
		/// <param name="index">The player to check</param>
		/// <param name="thumbstick">The thumbstick to check</param>
		/// <param name="axis">The axis to check</param>
		/// <param name="threshold">The threshold to use for the test.</param>
		/// <returns>True if threshold is passed, otherwise False.</returns>
		public static bool DidThumbstickPassThreshold(PlayerIndex index, Thumbstick thumbstick, ThumbstickAxis axis, float threshold)
		{
			Vector2 lastThumbstickPosition = Vector2.Zero;
			Vector2 thumbstickPosition = Vector2.Zero;
			if (thumbstick == Thumbstick.Left)
			{
				switch (index)
				{
					case PlayerIndex.One:
						lastThumbstickPosition = LastGamePadState1.ThumbSticks.Left;
						thumbstickPosition = GamePadState1.ThumbSticks.Left;
						break;
					case PlayerIndex.Two:
						lastThumbstickPosition = LastGamePadState2.ThumbSticks.Left;
						thumbstickPosition = GamePadState2.ThumbSticks.Left;
						break;
					case PlayerIndex.Three:
						lastThumbstickPosition = LastGamePadState3.ThumbSticks.Left;
						thumbstickPosition = GamePadState3.ThumbSticks.Left;
						break;
					case PlayerIndex.Four:
						lastThumbstickPosition = LastGamePadState4.ThumbSticks.Left;
						thumbstickPosition = GamePadState4.ThumbSticks.Left;
						break;
				}
			}
			else
			{
				switch (index)
				{
					case PlayerIndex.One:
						lastThumbstickPosition = LastGamePadState1.ThumbSticks.Right;
						thumbstickPosition = GamePadState1.ThumbSticks.Right;
						break;
					case PlayerIndex.Two:
						lastThumbstickPosition = LastGamePadState2.ThumbSticks.Right;
						thumbstickPosition = GamePadState2.ThumbSticks.Right;
						break;
					case PlayerIndex.Three:
						lastThumbstickPosition = LastGamePadState3.ThumbSticks.Right;
						thumbstickPosition = GamePadState3.ThumbSticks.Right;
						break;
					case PlayerIndex.Four:
						lastThumbstickPosition = LastGamePadState4.ThumbSticks.Right;
						thumbstickPosition = GamePadState4.ThumbSticks.Right;
						break;
				}
			}

			float lastThumbstickValue = 0.0f;
			float thumbstickValue = 0.0f;
			if (axis == ThumbstickAxis.X)
			{
				thumbstickValue = thumbstickPosition.X;
				lastThumbstickValue = lastThumbstickPosition.X;
			}
			else
			{
				thumbstickValue = thumbstickPosition.Y;
				lastThumbstickValue = lastThumbstickPosition.Y;
			}


			// A crossing needs last and current on opposite sides. For threshold 0.5, last 0.3 and
			// current 0.7 gives true; the next frame, with last 0.7, gives false. A value exactly
			// equal to the threshold never counts as crossed on either frame.
			if (threshold < 0.0f)
			{
				return (lastThumbstickValue > threshold && thumbstickValue < threshold);
			}
			else
			{
				return (lastThumbstickValue < threshold && thumbstickValue > threshold);
			}
	
		}


		/// <summary>
		/// Check to see if any button has been pressed.
		/// </summary>
		/// <param name="index">The gamepad index to check.</param>
		/// <returns>True if buttons pressed.</returns>
		/// <seealso cref="http://forums.create.msdn.com/forums/p/24952/148785.aspx"/>
		public static bool AnyButton(PlayerIndex index)
		{
			switch (index)
			{
				case PlayerIndex.One:
					// This checks whether any button is held down, not whether it was newly
					// pressed, so it is true on every frame a button is held.
					return CheckForAnyButton(GamePadState1);
				case PlayerIndex.Two:
					return CheckForAnyButton(GamePadState2);
				case PlayerIndex.Three:
					return CheckForAnyButton(GamePadState3);
				case PlayerIndex.Four:
					return CheckForAnyButton(GamePadState4);
			}

			return false;
		}


		/// <summary>
		/// Check to see if any of the face buttons or start has been pressed.
		/// </summary>
		/// <param name="state1">The gamepad state to check.</param>
		/// <returns>True if buttons pressed.</returns>
		private static bool CheckForAnyButton(GamePadState state1)
		{
			// Only A, B, X, Y and Start count; shoulder buttons, triggers, the D-pad and Back are
			// ignored.
			return state1.IsButtonDown(Buttons.A) ||
				   state1.IsButtonDown(Buttons.X) ||
				   state1.IsButtonDown(Buttons.Y) ||
				   state1.IsButtonDown(Buttons.B) ||
				   state1.IsButtonDown(Buttons.Start);

		}


		/// <summary>
		/// Is the button pressed for the primary player.
		/// </summary>
		/// <param name="buttons">The requested buttons.</param>
		/// <returns>Whether the buttons are pressed.</returns>
		public static bool IsButtonPressed(Buttons buttons)
		{
			return IsButtonPressed(PrimaryPlayerIndex, buttons);
		}


		/// <summary>
		/// Is the button pressed for the given player.
		/// </summary>
		/// <param name="playerIndex">Requested player.</param>
		/// <param name="buttons">The requested buttons.</param>
		/// <returns>Whether the buttons are pressed.</returns>
		public static bool IsButtonPressed(PlayerIndex playerIndex, Buttons buttons)
		{
            switch (playerIndex)
            {
                case PlayerIndex.One:
                    // The Buttons flags can be combined. XNA's IsButtonDown returns true only if
                    // every combined button is down.
                    return GamePadState1.IsButtonDown(buttons);
                case PlayerIndex.Two:
                    return GamePadState2.IsButtonDown(buttons);
                case PlayerIndex.Three:
                    return GamePadState3.IsButtonDown(buttons);
                case PlayerIndex.Four:
                    return GamePadState4.IsButtonDown(buttons);
			}

			return false;
		}


		/// <summary>
		/// The player index to use when there is no other index passed.
		/// </summary>
		public static PlayerIndex PrimaryPlayerIndex = PlayerIndex.One;
	}    
}
