namespace AlienSuperMegaBlaster {
    internal static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        private static void Main(string[] args) {
            // Disposing the game releases the graphics device and content once Run returns.
            using (var game = new Game1()) {
                game.Run();
            }
        }
    }
}
