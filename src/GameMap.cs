/*
 * Hosts the playable map panel. It builds a tile engine from the panel rectangle and seed, places
 * the player on the engine's start tile, and keeps each tile's IsPlayerOccupied flag in step with
 * the player's tile coordinates. Each move method runs the same steps: check the destination
 * exists and is not blocking, clear the old tile's flag, move the player, then set the new tile's
 * flag. TileEngine and Player exist only after the four-argument Initialize, and Update, Draw and
 * the tile lookups all depend on them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Arroguella.Tiles;
using System;
using Arroguella.Panels;

namespace Arroguella
{
    public class GameMap : Panels.ScreenPanel
    {
        public Player Player;
        public TileEngine TileEngine;
        internal Guid Seed { get; set; }

        public GameMap( Game game, Guid seed )
            : base( game )
        {
            Arroguella = game as Arroguella;
            Seed = seed;
        }

        public override void Initialize()
        {
            BackgroundColor = Color.DimGray;
            // A placeholder 30 by 10 rectangle; the four-argument overload replaces it with the
            // real one.
            SetSizeAndShape( 0, 0, 30, 10 );            
            base.Initialize();
        }

        public void Initialize( int x, int y, int width, int height )
        {
            BackgroundColor = Color.FromNonPremultiplied( 75, 75, 75, 255 );            
            SetSizeAndShape( x, y, width, height );
            // Created after SetSizeAndShape so the engine receives the final rectangle rather than
            // the placeholder.
            TileEngine = new TileEngine( Arroguella, SizeAndShape, Seed );
            TileEngine.Initialize();
            // InitializePlayer reads PlayerStartPosition and TileMap, so it must follow
            // TileEngine.Initialize.
            InitializePlayer();
            base.Initialize();
        }        
    
        private void InitializePlayer()
        {
            Player = new Player();

            Vector2 start = TileEngine.PlayerStartPosition;
            string msg = String.Format( "Player on Tile [{0}, {1}].\n", start.X, start.Y );
            Console.WriteLine( msg );

            Player.Initialize( Arroguella.Font, start, SizeAndShape );
            // Marks the start tile as occupied; from here on, only the move methods change this
            // flag.
            TileEngine.TileMap[start].IsPlayerOccupied = true;
        }

        public void MovePlayerLeft( int tiles )
        {
            if( CanTileBeMovedTo( -tiles, 0 ) )
            {
                // Cleared before MoveTiles changes Player.Coords; otherwise the flag would stay on
                // the tile left behind.
                TileEngine.TileMap[Player.Coords].IsPlayerOccupied = false;
                Player.MoveTiles( -tiles, 0 );
                TileEngine.TileMap[Player.Coords].IsPlayerOccupied = true;
            }
        }

        public void MovePlayerRight( int tiles )
        {
            if( CanTileBeMovedTo( tiles, 0 ) )
            {
                TileEngine.TileMap[Player.Coords].IsPlayerOccupied = false;
                Player.MoveTiles( tiles, 0 );
                TileEngine.TileMap[Player.Coords].IsPlayerOccupied = true;
            }
        }

        public void MovePlayerUp( int tiles )
        {
            if( CanTileBeMovedTo( 0, -tiles ) )
            {
                TileEngine.TileMap[Player.Coords].IsPlayerOccupied = false;
                Player.MoveTiles( 0, -tiles );
                TileEngine.TileMap[Player.Coords].IsPlayerOccupied = true;
            }
        }

        public void MovePlayerDown( int tiles )
        {
            if( CanTileBeMovedTo( 0, tiles ) )
            {
                TileEngine.TileMap[Player.Coords].IsPlayerOccupied = false;
                Player.MoveTiles( 0, tiles );
                TileEngine.TileMap[Player.Coords].IsPlayerOccupied = true;
            }
        }

        /// <summary>
        /// dx and dy are tile offsets. A destination missing from the tile map counts as
        /// impassable, so moves off the edge do nothing. For example, a player at (0, 3) calling
        /// MovePlayerLeft(1) asks for (-1, 3), which is absent, so the player stays put.
        /// </summary>
        private bool CanTileBeMovedTo( int dx, int dy )
        {
            Vector2 nextTileCoords = GetNextPlayerTileCoords( dx, dy );
            bool passable = TileEngine.TileMap.ContainsKey( nextTileCoords ) && !TileEngine.TileMap[nextTileCoords].IsBlocking;

            return passable;
        }        

        private Vector2 GetNextPlayerTileCoords( int dx, int dy )
        {
            return new Vector2( Player.Coords.X + dx, Player.Coords.Y + dy );
        }

        /// <summary>
        /// Indexes the dictionary directly, unlike GetTileAtCoordinates, so Player.Coords must be a
        /// key.
        /// </summary>
        public Tile GetPlayerTile()
        {
            return TileEngine.TileMap[Player.Coords];
        }

        public override void Update( GameTime gameTime )
        {
            TileEngine.Update( gameTime );
            Player.Update();
            base.Update( gameTime );
        }

        public override void Draw( SpriteBatch spriteBatch )
        {
            DrawBackgroundColor( spriteBatch );
            // Light is recomputed every frame around the player's current tile before the tiles
            // are drawn, and the player is drawn last so it sits on top.
            TileEngine.LightCircle( Player.Coords, Player.FovRadius, Player.LightIntensity );
            TileEngine.Draw( spriteBatch );
            Player.Draw( spriteBatch );
        }
        
        public Tile GetTileAtPixelCoordinates( int px, int py )
        {
            // The engine converts pixels to tile coordinates; a point that maps to no tile yields
            // null rather than an exception.
            Vector2 tileCoordinates = TileEngine.ConvertPixelCoordinatesToTileCoordinates( px, py );
            return GetTileAtCoordinates( tileCoordinates );
        }

        public Tile GetTileAtCoordinates( Vector2 tileCoordinates )
        {
            if( TileEngine.TileMap.ContainsKey( tileCoordinates ) )
            {
                return TileEngine.TileMap[tileCoordinates];
            }

            return null;
        }
    }    
}
