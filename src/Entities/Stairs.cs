/*
 * Base for stair entities: the constructor makes them visible, non-blocking environmental objects
 * and records whether the level change goes up, down or nowhere.
 */
using Microsoft.Xna.Framework;

namespace Arroguella.Entities
{
    public abstract class Stairs : Entity
    {
        public enum Direction {
            None, Up, Down
        }
        public Stairs( string name, char symbol, Color color, Direction direction )
            : base( name, symbol, color )
        {
            IsEnvironmental = true;
            IsVisible = true;
            IsBlocking = false;
            LevelDirection = direction;
        }

        public Direction LevelDirection { get; set; }
    }
}
