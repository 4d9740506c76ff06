using Microsoft.Xna.Framework;

namespace Arroguella.Entities
{
    /// <summary>
    /// Stairs that lead up a level, shown as '&lt;'.
    /// </summary>
    public class UpStairs : Stairs
    {
        public UpStairs()
            : base( "Up Stairs", '<', Color.Gold, Direction.Up )
        {
        }

        public static UpStairs CreateStairs()
        {
            return new UpStairs();
        }
    }
}
