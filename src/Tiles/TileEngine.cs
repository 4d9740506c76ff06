using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Arroguella.Tiles
{
    /// <summary>
    /// Lays a grid of tiles over the map area, keyed by tile coordinates with (0,0) at the
    /// north-west corner, has DungeonMapGenerator carve it, and lights and draws it.
    /// </summary>
    public class TileEngine
    {
        // Solarized base01 and base02.
        public static Color WallColor = new Color( 88, 110, 117 );
        public static Color FloorColor = new Color( 7, 54, 66 );

        private Arroguella game;
        private Rectangle mapArea;
        private Guid seed;

        public TileEngine( Arroguella game, Rectangle mapArea, Guid seed )
        {
            this.game = game;
            this.mapArea = mapArea;
            this.seed = seed;
        }

        public Dictionary<Vector2, Tile> TileMap { get; private set; }

        public int NumberOfTileColumns { get; private set; }

        public int NumberOfTileRows { get; private set; }

        public Vector2 PlayerStartPosition { get; private set; }

        public void Initialize()
        {
            NumberOfTileColumns = (int) ( mapArea.Width / Tile.Size.X );
            NumberOfTileRows = (int) ( mapArea.Height / Tile.Size.Y );
            TileMap = new Dictionary<Vector2, Tile>();
            for( int x = 0; x < NumberOfTileColumns; x++ )
            {
                for( int y = 0; y < NumberOfTileRows; y++ )
                {
                    TileMap[new Vector2( x, y )] = new Tile( new Rectangle( mapArea.X + (int) ( x * Tile.Size.X ),
                                                                            mapArea.Y + (int) ( y * Tile.Size.Y ),
                                                                            (int) Tile.Size.X,
                                                                            (int) Tile.Size.Y ) );
                }
            }

            new DungeonMapGenerator( TileMap, seed ).MakeMap();
            PlayerStartPosition = TileMap.First( tile => tile.Value.PlayerStart ).Key;
        }

        public void Update( GameTime gameTime )
        {
        }

        /// <summary>
        /// Tiles within radius tiles of center are lit, each tile nearer by intensity brighter;
        /// the rest are dark.
        /// </summary>
        public void LightCircle( Vector2 center, int radius, float intensity )
        {
            foreach( KeyValuePair<Vector2, Tile> tile in TileMap )
            {
                float distance = Vector2.Distance( tile.Key, center );
                tile.Value.Light = distance <= radius ? 1f - intensity * distance : 0f;
            }
        }

        public void Draw( SpriteBatch spriteBatch )
        {
            foreach( Tile tile in TileMap.Values )
            {
                tile.Draw( spriteBatch, game.Pixel, game.Font );
            }
        }

        /// <summary>
        /// Rounds down, so a pixel left of or above the map gives a negative coordinate, which no
        /// tile has.
        /// </summary>
        public Vector2 ConvertPixelCoordinatesToTileCoordinates( int px, int py )
        {
            return new Vector2( (float) Math.Floor( ( px - mapArea.X ) / Tile.Size.X ),
                                (float) Math.Floor( ( py - mapArea.Y ) / Tile.Size.Y ) );
        }
    }
}
