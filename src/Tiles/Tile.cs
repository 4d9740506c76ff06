using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Arroguella.Entities;

namespace Arroguella.Tiles
{
    /// <summary>
    /// One square of the map: where it lies on screen, whether it blocks, its colour, how much
    /// light falls on it, and the environmental entities, such as stairs, that lie on it.
    /// </summary>
    public class Tile
    {
        /// <summary>
        /// One tile in pixels.
        /// </summary>
        public static Vector2 Size = new Vector2( 16, 16 );

        public Tile( Rectangle boundaries )
        {
            Boundaries = boundaries;
            EnvironmentalEntities = new List<Entity>();
        }

        public Rectangle Boundaries { get; private set; }

        public bool IsBlocking { get; set; }

        public Color Color { get; set; }

        public bool IsPlayerOccupied { get; set; }

        public bool PlayerStart { get; set; }

        /// <summary>
        /// 0 is dark, 1 fully lit. Set by TileEngine.LightCircle.
        /// </summary>
        public float Light { get; set; }

        internal List<Entity> EnvironmentalEntities { get; private set; }

        public void AddEnvironmentalEntity( Entity entity )
        {
            EnvironmentalEntities.Add( entity );
        }

        /// <summary>
        /// The rectangle in its colour as lit, then the symbol of each visible entity on it, scaled
        /// to the tile, unless the player stands here and is drawn over it.
        /// </summary>
        internal void Draw( SpriteBatch spriteBatch, Texture2D pixel, SpriteFont font )
        {
            spriteBatch.Draw( pixel, Boundaries, new Color( Color.ToVector3() * Light ) );
            if( IsPlayerOccupied )
            {
                return;
            }

            foreach( Entity entity in EnvironmentalEntities )
            {
                if( entity.IsVisible )
                {
                    string symbol = entity.Symbol.ToString();
                    Vector2 dimensions = font.MeasureString( symbol );
                    float scale = Math.Min( Boundaries.Width / dimensions.X, Boundaries.Height / dimensions.Y );
                    Vector2 origin = new Vector2( Boundaries.X + ( Boundaries.Width - dimensions.X * scale ) / 2,
                                                  Boundaries.Y + ( Boundaries.Height - dimensions.Y * scale ) / 2 );
                    spriteBatch.DrawString( font, symbol, origin, entity.Color, 0f, Vector2.Zero, scale, SpriteEffects.None, 0f );
                }
            }
        }
    }
}
