namespace AlienSuperMegaBlaster.Input
{
  /// <summary>
  /// Specifies the axes on the thumb sticks.
  /// </summary>
  public enum ThumbstickAxis
  {
    /// <summary>
    /// Specifies the horizontal (left/right) axis.
    /// </summary>
    X,

    /// <summary>
    /// Specifies the vertical (up/down) axis.
    /// </summary>
    Y,
  }
}
