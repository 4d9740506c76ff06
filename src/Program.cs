/*
 * Builds the game, runs its loop until it exits, then disposes it.
 */
namespace Arroguella
{
    public static class Program
    {
        public static void Main()
        {
            using (var game = new Arroguella())
            {
                game.Run();
            }
        }
    }
}
