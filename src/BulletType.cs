/*
 * Tells apart player bullets, alien bullets and player shrapnel.
 */
namespace AlienSuperMegaBlaster
{
  public enum BulletType
  {
    Player,
    Alien,
    PlayerShrapnel
  };
}
