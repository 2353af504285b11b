/*
 * Shortcuts for the game's service container: Resolve fetches and casts a service, and Register
 * adds it both as a component and as a service under T.
 */
using Microsoft.Xna.Framework;

namespace AlienSuperMegaBlaster
{
    public static class GameServiceContainerExtensions
    {
        public static T Resolve<T>(this GameServiceContainer gsc)
        {
            return (T)gsc.GetService(typeof(T));
        }

        public static void Register<T>(this Game game, T service)
        {
            game.Components.Add(service as IGameComponent);
            game.Services.AddService(typeof(T), service);
        }
    }
}
