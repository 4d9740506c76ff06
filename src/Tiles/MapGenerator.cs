/*
 * Base for map generators that fill a dictionary keyed by tile coordinates. MakeMap, BlockAll and
 * CarveOutRoom are empty hooks for derived classes to override. The base supplies a seeded random
 * source and geometry helpers that treat a Vector4 as a room: X and Y give the top-left corner, Z
 * and W the width and height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Arroguella.Tiles
{
    public class MapGenerator
    {
        internal Dictionary<Vector2, Tile> TileMap { get; set; }

        internal int NumberOfTileColumns
        {
            get
            {
                // Returns the highest X key, which is a column index rather than a count: columns
                // 0 to 29 give 29, and an empty map gives -1.
                int numberOfTileColumns = -1;
                foreach( Vector2 location in TileMap.Keys )
                {
                    if( location.X > numberOfTileColumns )
                    {
                        numberOfTileColumns = (int) location.X;
                    }
                }
                return numberOfTileColumns;
            }
        }

        internal int NumberOfTileRows
        {
            get
            {
                // Like the column property, this gives the highest Y index, or -1 for an empty
                // map.
                int numberOfTileRows = -1;
                foreach( Vector2 location in TileMap.Keys )
                {
                    if( location.Y > numberOfTileRows )
                    {
                        numberOfTileRows = (int) location.Y;
                    }
                }
                return numberOfTileRows;
            }
        }

        internal Vector2 CenterOfTileMap
        {
            get
            {
                // Halves the highest indexes, so columns 0 to 29 and rows 0 to 9 give (14, 4).
                int x = NumberOfTileColumns / 2;
                int y = NumberOfTileRows / 2;

                return new Vector2( x, y );
            }
        }

        private static Random random;

        public MapGenerator( Dictionary<Vector2, Tile> tileMap, Guid seed )
        {
            TileMap = tileMap ?? new Dictionary<Vector2, Tile>();
            // The Random is static, so all generators share it, and each new instance reseeds it
            // from the Guid's hash. The same seed therefore repeats the same sequence.
            random = new Random( seed.GetHashCode() );
        }

        public virtual void MakeMap()
        {
        }

        internal virtual void BlockAll()
        {
        }

        internal virtual void CarveOutRoom( Vector4 roomRectangle )
        {
        }

        internal Vector2 CenterOf( Vector4 room )
        {
            // X Y W H
            int left = (int) room.X;
            int top = (int) room.Y;
            int width = (int) room.Z;
            int height = (int) room.W;

            // Center = top left + half the width and height
            int centerX = left + width / 2;
            int centerY = top + height / 2;

            System.Diagnostics.Debug.Assert( centerX >= left && centerX <= left + width );
            System.Diagnostics.Debug.Assert( centerY >= top && centerY <= top + height );

            return new Vector2( centerX, centerY );
        }

        internal bool Intersects( Vector4 a, Vector4 b )
        {
            // Components are truncated to ints before the test, and XNA's Rectangle.Intersects
            // does not count rectangles that only share an edge as intersecting.
            Rectangle rectA = new Rectangle( (int) a.X, (int) a.Y, (int) a.Z, (int) a.W );
            Rectangle rectB = new Rectangle( (int) b.X, (int) b.Y, (int) b.Z, (int) b.W );

            return rectA.Intersects( rectB );
        }

        internal static int RandomInt( int min, int max )
        {
            // max is made inclusive because Random.Next excludes its upper bound, so RandomInt(1,
            // 6) returns 1 through 6.
            return random.Next( min, max + 1 );
        }
    }
}
