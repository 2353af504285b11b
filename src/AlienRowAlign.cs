/*
 * Names three horizontal alignments, Left, Right and Center, for an alien row.
 */
namespace AlienSuperMegaBlaster
{
  public enum AlienRowAlign { Left, Right, Center };
}
