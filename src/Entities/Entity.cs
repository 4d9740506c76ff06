/*
 * Holds a map object's name, one-character symbol and color, plus visibility, blocking and
 * environmental flags, which stay false until someone sets them.
 */
using Microsoft.Xna.Framework;

namespace Arroguella.Entities
{
    public class Entity
    {
        public Entity( string name, char symbol, Color color )
        {
            Name = name;
            Symbol = symbol;
            Color = color;
        }

        public string Name { get; set; }

        public char Symbol { get; set; }

        public Color Color { get; set; }

        public bool IsVisible { get; set; }

        public bool IsBlocking { get; set; }

        public bool IsEnvironmental { get; set; }
    }
}
