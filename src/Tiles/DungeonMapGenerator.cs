/*
 * Builds a dungeon level on a shared tile map by first walling every tile, then making up to 24
 * attempts at randomly placed rectangular rooms, keeping only those that do not intersect a room
 * already kept. Each kept room is carved open and joined to the previously kept room by an
 * L-shaped tunnel one to three tiles wide, so the rooms form a chain in placement order. The first
 * kept room's center gets the player start and up stairs, and the last kept room's center gets the
 * down stairs. Carving only clears the blocking flag and repaints wall-colored tiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Arroguella.Entities;

namespace Arroguella.Tiles
{
    /// <summary>
    /// Room rectangles are Vector4 values of (west column, north row, width, height) in tiles, and
    /// TileMap keys are Vector2(column, row); every carved index must exist in TileMap or the
    /// dictionary lookup throws.
    /// </summary>
    public class DungeonMapGenerator : MapGenerator
    {
        const int MAX_ROOM_SIZE = 16;
        const int MIN_ROOM_SIZE = 5;
        /// <summary>
        /// This is the number of placement attempts, not a guaranteed room count.
        /// </summary>
        const int MAX_ROOMS = 24;

        // using these instead of constants for now because TileEngine has reference to a game obj that deals w/Solarized colors
        Color WallColor = TileEngine.WallColor;
        Color FloorColor = TileEngine.FloorColor;

        /// <summary>
        /// The room list must exist before MakeMap runs, because it is read for overlap checks,
        /// chaining and the final stairs.
        /// </summary>
        public DungeonMapGenerator(Dictionary<Vector2, Tile> tileMap, Guid seed) : base(tileMap, seed)
        {
            rooms = new List<Vector4>();
        }

        public override void MakeMap()
        {
            // Walling everything first means any tile not carved below stays a wall.
            BlockAll();

            for (int i = 0; i < MAX_ROOMS; i++)
            {
                //  create a room at random spot in map
                //      The X,Y param of the rectangle is the corner of the room.
                //      The Z param is width
                //      The W param is height
                int width = MapGenerator.RandomInt(MIN_ROOM_SIZE, MAX_ROOM_SIZE);
                int height = MapGenerator.RandomInt(MIN_ROOM_SIZE, MAX_ROOM_SIZE);
                // Subtracting the width keeps the room's columns inside the map; the row bound on
                // the next line does the same for height.
                int west = MapGenerator.RandomInt(0, NumberOfTileColumns - width - 1);    // so we don't go off east edge
                int north = MapGenerator.RandomInt(0, NumberOfTileRows - height - 1);   // so we don't go off south edge
                Vector4 room = new Vector4(west, north, width, height);

                // is there overlap w/other rooms in this shifted position?
                bool foundOverlap = false;          // set this to false. gets 'true' if found
                // On the first attempt the list is empty, so that room is always kept, which
                // guarantees at least one room for the down stairs at the end.
                foreach (Vector4 otherRoom in rooms)
                {
                    if (Intersects(room, otherRoom)) { 
                        foundOverlap = true; 
                        break; 
                    }
                }

                // Overlapping rooms are discarded without a retry, so the final count ranges from
                // 1 up to MAX_ROOMS.
                if (foundOverlap == false)
                {
                    CarveOutRoom(room);

                    // connect this room with the last room (unless this is the first room)
                    Vector2 newFloorTileIndex = CenterOf(room);
                    // numberOfRooms still counts only earlier rooms here, because this room is
                    // added at the end of the block.
                    if (numberOfRooms == 0)
                    {
                        Tile startTile = TileMap[newFloorTileIndex];
                        startTile.IsPlayerOccupied = true;
                        startTile.PlayerStart = true;
                        startTile.AddEnvironmentalEntity(UpStairs.CreateStairs());
                    }
                    else
                    {
                        Vector2 oldFloorTileIndex = CenterOf(rooms[numberOfRooms-1]); // the previous room

                        // get a random number from 1 to 5
                        // 1 is horz then vert route
                        // 2 is vert then horz route
                        // 3 thru 5 we go w/ wider options of each
                        int joinType = RandomInt(1, 5);
                        // Tunnels run from the previous center to the new center, with the corner
                        // at (new X, old Y).
                        switch (joinType)
                        {
                            // Example: old center (10,5) and new center (20,12) carve row 5 across
                            // columns 10–20, then column 20 down rows 5–12.
                            case 1:
                                Vector3 horzTunnel1 = new Vector3(oldFloorTileIndex.X, newFloorTileIndex.X, oldFloorTileIndex.Y);
                                CarveHorizontalTunnel(horzTunnel1);

                                Vector3 vertTunnel1 = new Vector3(oldFloorTileIndex.Y, newFloorTileIndex.Y, newFloorTileIndex.X);
                                CarveVerticalTunnel(vertTunnel1);
                                break;
                            // These are the same two segments as case 1, carved in the opposite
                            // order.
                            case 2:
                                Vector3 vertTunnel2 = new Vector3(oldFloorTileIndex.Y, newFloorTileIndex.Y, newFloorTileIndex.X);
                                CarveVerticalTunnel(vertTunnel2);

                                Vector3 horzTunnel2 = new Vector3(oldFloorTileIndex.X, newFloorTileIndex.X, oldFloorTileIndex.Y);
                                CarveHorizontalTunnel(horzTunnel2);
                                break;
                            // Two tiles wide: rows oldY and oldY-1 horizontally, and columns newX
                            // and newX+1 vertically.
                            case 3:
                                Vector3 horzTunnel3 = new Vector3(oldFloorTileIndex.X, newFloorTileIndex.X, oldFloorTileIndex.Y);
                                CarveHorizontalTunnel(horzTunnel3);

                                horzTunnel3 = new Vector3(oldFloorTileIndex.X, newFloorTileIndex.X, oldFloorTileIndex.Y - 1);
                                CarveHorizontalTunnel(horzTunnel3);

                                Vector3 vertTunnel3 = new Vector3(oldFloorTileIndex.Y, newFloorTileIndex.Y, newFloorTileIndex.X);
                                CarveVerticalTunnel(vertTunnel3);

                                vertTunnel3 = new Vector3(oldFloorTileIndex.Y, newFloorTileIndex.Y, newFloorTileIndex.X + 1);
                                CarveVerticalTunnel(vertTunnel3);
                                break;
                            // Two tiles wide on the other side: columns newX and newX-1, then rows
                            // oldY and oldY+1.
                            case 4:
                                Vector3 vertTunnel4 = new Vector3(oldFloorTileIndex.Y, newFloorTileIndex.Y, newFloorTileIndex.X);
                                CarveVerticalTunnel(vertTunnel4);

                                vertTunnel4 = new Vector3(oldFloorTileIndex.Y, newFloorTileIndex.Y, newFloorTileIndex.X - 1);
                                CarveVerticalTunnel(vertTunnel4);

                                Vector3 horzTunnel4 = new Vector3(oldFloorTileIndex.X, newFloorTileIndex.X, oldFloorTileIndex.Y);
                                CarveHorizontalTunnel(horzTunnel4);

                                horzTunnel4 = new Vector3(oldFloorTileIndex.X, newFloorTileIndex.X, oldFloorTileIndex.Y + 1);
                                CarveHorizontalTunnel(horzTunnel4);
                                break;
                            // Three tiles wide: rows oldY-1 through oldY+1, and columns newX-1
                            // through newX+1.
                            case 5:
                                Vector3 horzTunnel5 = new Vector3(oldFloorTileIndex.X, newFloorTileIndex.X, oldFloorTileIndex.Y);
                                CarveHorizontalTunnel(horzTunnel5);

                                horzTunnel5 = new Vector3(oldFloorTileIndex.X, newFloorTileIndex.X, oldFloorTileIndex.Y - 1);
                                CarveHorizontalTunnel(horzTunnel5);

                                horzTunnel5 = new Vector3(oldFloorTileIndex.X, newFloorTileIndex.X, oldFloorTileIndex.Y + 1);
                                CarveHorizontalTunnel(horzTunnel5);

                                Vector3 vertTunnel5 = new Vector3(oldFloorTileIndex.Y, newFloorTileIndex.Y, newFloorTileIndex.X);
                                CarveVerticalTunnel(vertTunnel5);

                                vertTunnel5 = new Vector3(oldFloorTileIndex.Y, newFloorTileIndex.Y, newFloorTileIndex.X + 1);
                                CarveVerticalTunnel(vertTunnel5);

                                vertTunnel5 = new Vector3(oldFloorTileIndex.Y, newFloorTileIndex.Y, newFloorTileIndex.X - 1);
                                CarveVerticalTunnel(vertTunnel5);
                                break;
                        }
                    }

                    // The room is added only after tunnelling, so rooms[numberOfRooms-1] above
                    // refers to the previous room, not this one.
                    rooms.Add(room);
                }
            }

            // place down stairs in last room
            Vector2 endPoint = CenterOf(rooms[rooms.Count-1]);
            Tile endTile = TileMap[endPoint];
            endTile.AddEnvironmentalEntity(DownStairs.CreateStairs());

            Console.WriteLine("Generated " + numberOfRooms + " rooms.");
        }

        /// <summary>
        /// Resets every tile in the map to a blocking wall, whatever state it had before.
        /// </summary>
        internal override void BlockAll()
        {
            foreach (Tile t in TileMap.Values)
            {
                t.IsBlocking = true;
                t.Color = WallColor;
            }
        }

        /// <summary>
        /// The first row and column are skipped, and the loop stops before X+Width, so the room
        /// (10,4,5,6) opens columns 11–14 and rows 5–9.
        /// </summary>
        internal override void CarveOutRoom(Vector4 roomRectangle)
        {
            int X = (int) roomRectangle.X;  // the upper left corner of room
            int Y = (int) roomRectangle.Y;
            int Width = (int)roomRectangle.Z;
            int Height = (int)roomRectangle.W;

            for (int i = X + 1; i < X + Width; i++)  // for every column in the room but the first
            {
                for (int j = Y + 1; j < Y + Height; j++)  // for every row but the first
                {
                    Vector2 index = new Vector2(i, j);
                    Tile t = TileMap[index];
                    t.IsBlocking = false;
                    // Only wall-colored tiles are repainted, so a tile already given another color
                    // keeps it, and carving the same tile twice changes nothing further.
                    if (t.Color == WallColor) { t.Color = FloorColor; }
                }
            }
        }

        /// <summary>
        /// Here X and Y are the two end columns in either order and Z is the row; (12,4,7) opens
        /// columns 4 through 12 on row 7, both ends included.
        /// </summary>
        internal void CarveHorizontalTunnel(Vector3 tunnel)
        {
            int leftX;
            int rightX;

            // The ends are swapped if needed so the loop always counts upward.
            if (tunnel.X >= tunnel.Y)
            {
                leftX = (int)tunnel.Y;    // Y
                rightX = (int)tunnel.X;   // X
            }
            else
            {
                leftX = (int)tunnel.X;    // X
                rightX = (int)tunnel.Y;   // Y
            }
            int constY = (int)tunnel.Z;      // Z

            for (int i = leftX; i <= rightX; i++)  // for every column in the tunnel
            {
                Vector2 index = new Vector2(i, constY);
                Tile t = TileMap[index];
                t.IsBlocking = false;
                if (t.Color == WallColor) { t.Color = FloorColor; }
            }
        }

        /// <summary>
        /// Mirrors the horizontal tunnel, with X and Y as end rows and Z as the fixed column.
        /// </summary>
        internal void CarveVerticalTunnel(Vector3 tunnel)
        {
            int topY;
            int bottomY;

            if (tunnel.X >= tunnel.Y)
            {
                topY = (int)tunnel.Y;    // Y
                bottomY = (int)tunnel.X;   // X
            }
            else
            {
                topY = (int)tunnel.X;      // X
                bottomY = (int)tunnel.Y;     // Y
            }
            int constX = (int)tunnel.Z;     // Z

            for (int i = topY; i <= bottomY; i++)  // for every row in the tunnel
            {
                Vector2 index = new Vector2(constX, i);
                Tile t = TileMap[index];
                t.IsBlocking = false;
                if (t.Color == WallColor) { t.Color = FloorColor; }
            }
        }

        /// <summary>
        /// Rooms kept so far, in placement order, which defines the chain of tunnels.
        /// </summary>
        List<Vector4> rooms { get; set; }
        int numberOfRooms { get { return rooms.Count; } }
    }
}
