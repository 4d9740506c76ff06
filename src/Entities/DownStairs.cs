using Microsoft.Xna.Framework;

namespace Arroguella.Entities
{
    /// <summary>
    /// Stairs that lead down a level, shown as '&gt;'.
    /// </summary>
    public class DownStairs : Stairs
    {
        public DownStairs()
            : base( "Down Stairs", '>', Color.Gold, Direction.Down )
        {
        }

        public static DownStairs CreateStairs()
        {
            return new DownStairs();
        }
    }
}
