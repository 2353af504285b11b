/*
 * Lists the states the game moves between, from splash screen through play to exit.
 */
namespace AlienSuperMegaBlaster
{
  public enum GameStates
  {
    SplashScreen,
    StartGame,
    SelectStartLevel,
    Playing,
    GameOver,
    OfferPurchase,
    Exiting,
    Exit,
    ThankYou,
    HighScoreEndGame,
    Options,
    Credits,
    HighScoreMenu,
  }
}
