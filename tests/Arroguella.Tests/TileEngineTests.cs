/*
 * Builds maps from ten seeds and checks the grid's size, the stairs, that every open tile can be
 * reached from the start, and that a seed gives the same walls again. Then checks that LightCircle
 * lights a disc that fades outward, and that a new centre darkens the old one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arroguella.Entities;
using Arroguella.Tiles;
using Microsoft.Xna.Framework;
using Xunit;

namespace Arroguella.Tests
{
    public class TileEngineTests
    {
        private static TileEngine Generate(Guid seed)
        {
            // The game's map area: 1024x768 less the 180-pixel message log.
            var engine = new TileEngine(null, new Rectangle(0, 0, 1024, 588), seed);
            engine.Initialize();
            return engine;
        }

        private static List<Vector2> Walls(TileEngine engine)
        {
            // The dictionary's order is not fixed, so the wall coordinates are sorted by X then Y
            // before two maps are compared.
            return engine.TileMap.Where(tile => tile.Value.IsBlocking).Select(tile => tile.Key).OrderBy(key => key.X).ThenBy(key => key.Y).ToList();
        }

        [Fact]
        public void TheGeneratedMapIsOneDungeonFromTheUpStairsToTheDownStairs()
        {
            for (int i = 0; i < 10; i++)
            {
                // The seeds differ only in their first field.
                var seed = new Guid(i, 0, 0, new byte[8]);
                TileEngine engine = Generate(seed);
                // 1024 / 16 = 64 columns, and 588 / 16 = 36.75, which rounds down to 36 rows.
                Assert.Equal(64, engine.NumberOfTileColumns);
                Assert.Equal(36, engine.NumberOfTileRows);
                Assert.Equal(64 * 36, engine.TileMap.Count);

                Tile start = engine.TileMap[engine.PlayerStartPosition];
                Assert.False(start.IsBlocking);
                Assert.Contains(start.EnvironmentalEntities, entity => entity is UpStairs);
                Tile end = Assert.Single(engine.TileMap.Values, tile => tile.EnvironmentalEntities.Any(entity => entity is DownStairs));
                Assert.False(end.IsBlocking);

                // A flood fill from the start through the four neighbours of each tile.
                // reached.Add is false for a tile already found, so each open tile is queued once.
                var reached = new HashSet<Vector2> { engine.PlayerStartPosition };
                var next = new Queue<Vector2>(reached);
                while (next.Count > 0)
                {
                    Vector2 coords = next.Dequeue();
                    foreach (Vector2 step in new[] { Vector2.UnitX, -Vector2.UnitX, Vector2.UnitY, -Vector2.UnitY })
                    {
                        if (engine.TileMap.TryGetValue(coords + step, out Tile tile) && !tile.IsBlocking && reached.Add(coords + step))
                        {
                            next.Enqueue(coords + step);
                        }
                    }
                }
                // If every open tile is reached, no room or corridor is cut off from the up
                // stairs.
                Assert.Equal(engine.TileMap.Values.Count(tile => !tile.IsBlocking), reached.Count);

                // The same seed must carve the same walls.
                Assert.Equal(Walls(engine), Walls(Generate(seed)));
            }
        }

        [Fact]
        public void LightCircleLightsTheTilesWithinTheRadiusAndFollowsTheCentre()
        {
            TileEngine engine = Generate(Guid.Empty);
            Dictionary<Vector2, Tile> map = engine.TileMap;
            engine.LightCircle(new Vector2(10, 10), 5, 0.05f);
            Assert.Equal(1f, map[new Vector2(10, 10)].Light);
            // With intensity 0.05, the tile at distance 4 gets 1 - 0.2 = 0.8 and the one at
            // distance 2 gets 0.9, so light drops with distance.
            Assert.InRange(map[new Vector2(14, 10)].Light, 0.01f, map[new Vector2(12, 10)].Light - 0.01f);
            Assert.Equal(0f, map[new Vector2(10, 16)].Light);
            // (10, 16) is 6 away and (14, 14) is about 5.66 away. Both lie past the radius of 5.
            Assert.Equal(0f, map[new Vector2(14, 14)].Light);

            engine.LightCircle(new Vector2(30, 20), 5, 0.05f);
            // Every tile is set again on each call, so the old centre, about 22 tiles away, goes
            // dark.
            Assert.Equal(0f, map[new Vector2(10, 10)].Light);
            Assert.Equal(1f, map[new Vector2(30, 20)].Light);
        }
    }
}
