/*
 * Checks GameMap and Player through their public members. The player steps only onto tiles that
 * exist and do not block, and the occupied flag moves with him. A pixel point finds its tile after
 * the map's offset is taken away. GetProperty gives the player's money in each unit.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace Arroguella.Tests
{
    public class GameMapTests
    {
        [Fact]
        public void ThePlayerMovesOntoOpenTilesOnlyAndTheOccupiedFlagGoesWithHim()
        {
            using (var game = new Arroguella())
            {
                var map = new GameMap(game, Guid.Empty);
                map.Initialize(0, 0, 1024, 588);
                Player player = map.Player;
                Vector2 start = player.Coords;

                // The start is a room's centre, with floor on each side.
                map.MovePlayerRight(1);
                Assert.Equal(start + Vector2.UnitX, player.Coords);
                Assert.True(map.GetPlayerTile().IsPlayerOccupied);
                Assert.False(map.TileEngine.TileMap[start].IsPlayerOccupied);

                // Turning the tile north of the player into a wall should stop the move up, and
                // leave him and his flag where they were.
                map.TileEngine.TileMap[player.Coords - Vector2.UnitY].IsBlocking = true;
                map.MovePlayerUp(1);
                Assert.Equal(start + Vector2.UnitX, player.Coords);
                Assert.True(map.GetPlayerTile().IsPlayerOccupied);

                // At the west edge, with nothing beyond it.
                Vector2 edge = new Vector2(0, 5);
                // The player is placed by hand on column 0, so his tile's flag is set to match
                // before the move is tried.
                player.Initialize(null, edge, map.SizeAndShape);
                map.GetPlayerTile().IsPlayerOccupied = true;
                map.MovePlayerLeft(1);
                Assert.Equal(edge, player.Coords);
                Assert.True(map.GetPlayerTile().IsPlayerOccupied);
            }
        }

        [Fact]
        public void GetTileAtPixelCoordinatesFindsTheTileUnderAPointInTheMapAndNoneOutside()
        {
            using (var game = new Arroguella())
            {
                var map = new GameMap(game, Guid.Empty);
                map.Initialize(8, 20, 1024, 588);
                // The map starts at (8, 20). The point (71, 52) gives tile ((71-8)/16, (52-20)/16)
                // = (3.9, 2), rounded down to (3, 2): the last pixel column on that tile's top
                // row.
                Assert.Same(map.TileEngine.TileMap[new Vector2(3, 2)], map.GetTileAtPixelCoordinates(8 + 16 * 3 + 15, 20 + 16 * 2));
                // x = 5 lies left of the map's x of 8, so the column is floor(-3/16) = -1 and no
                // tile has it.
                Assert.Null(map.GetTileAtPixelCoordinates(5, 30));
                // A height of 588 holds 36 whole rows, 0 to 35, so row 36 lies below the map.
                Assert.Null(map.GetTileAtPixelCoordinates(100, 20 + 16 * 36));
            }
        }

        [Theory]
        [InlineData("gp", "03.0GP")]
        [InlineData("Platinum", "00.3PP")]
        [InlineData("SILVER", "30.0SP")]
        [InlineData("cp", "300.0CP")]
        [InlineData("Wisdom", "")]
        public void GetPropertyGivesTheMoneyInEachUnitAndNothingForAnUnknownName(string name, string expected)
        {
            // With 3 in gold, the data shows the units run platinum 0.3, gold 3, silver 30 and
            // copper 300, with names matched in any case.
            var player = new Player { Money = 3.0f };
            Assert.Equal(expected, player.GetProperty(name));
        }
    }
}
