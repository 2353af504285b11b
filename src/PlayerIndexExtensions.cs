/*
 * Sign-in queries for a controller index. Each looks up the SignedInGamer on that index and treats
 * a null entry as no profile. The checks narrow in turn: signed in at all, signed in to Live, and
 * signed in to Live with the content-purchase privilege.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace AlienSuperMegaBlaster
{
    public static class PlayerIndexExtensions
    {
        public static string GamerTag(this PlayerIndex player)
        {
            SignedInGamer gamer = SignedInGamer.SignedInGamers[player];
            if (gamer == null)
            {
                // No profile on this index gives an empty gamertag rather than null.
                return string.Empty;
            }
            return gamer.Gamertag;
        }

        public static bool IsSignedIn(this PlayerIndex player)
        {
            SignedInGamer gamer = SignedInGamer.SignedInGamers[player];
            if (gamer == null)
            {
                return false;
            }
            return true;
        }

        public static bool IsSignedInToLive(this PlayerIndex player)
        {
            SignedInGamer gamer = SignedInGamer.SignedInGamers[player];
            if (gamer == null)
            {
                return false;
            }
            if (gamer.IsSignedInToLive == false)
            {
                return false;
            }

            return true;
        }

        public static bool CanBuyGame(this PlayerIndex player)
        {
            SignedInGamer gamer = SignedInGamer.SignedInGamers[player];
            if (gamer == null)
            {
                return false;
            }
            if (gamer.IsSignedInToLive == false)
            {
                return false;
            }

            // Offline profiles are refused before the privilege is read.
            return gamer.Privileges.AllowPurchaseContent;
        }
    }
}
