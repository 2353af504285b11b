/*
 * Builds a Level for a level number from a ContentManager and exposes LastLevel.
 */
namespace AlienSuperMegaBlaster
{
  using Microsoft.Xna.Framework.Content;

  public interface IFleetFactory
  {
    Level Generate(int level, ContentManager content, bool randomSelectNotFound);
    int LastLevel { get; }
  }
}
