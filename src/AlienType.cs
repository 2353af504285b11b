/*
 * Seven alien kinds: two small, one medium, two large and two spacers.
 */
namespace AlienSuperMegaBlaster
{
  public enum AlienType
  {
    Small1,
    Small2,
    Medium1,
    Large1,
    Large2,
    SmallSpacer,
    LargeSpacer
  };
}
