namespace AlienSuperMegaBlaster.Input
{
  /// <summary>
  /// Specifies the two thumbsticks on the extended gamepad
  /// </summary>
  public enum Thumbstick
  {
    /// <summary>
    /// Specifies the left thumb stick.
    /// </summary>
    Left,

    /// <summary>
    /// Specifies the right thumb stick.
    /// </summary>
    Right,
  }
}
