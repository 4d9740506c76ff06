using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Globalization;

namespace Arroguella
{
    /// <summary>
    /// Player state. Coords is the tile position, and position and TileBoundaries are the matching
    /// pixel values, kept in step by Initialize and MoveTiles.
    /// </summary>
    public class Player
    {
        public int Level { get; set; }
        public int XP { get; set; }
        /// <summary>
        /// Grows linearly, so level 1 needs 1000 and level 5 needs 5000.
        /// </summary>
        public int XpForNextLevel { get { return Level * 1000; } }

        public int Strength { get; set; }
        public int Agility { get; set; }
        public int Intelligence { get; set; }
        public int MaxHealth { get; set; }
        public int CurrentHealth { get; set; }
        public int MaxMana { get; set; }
        public int CurrentMana { get; set; }
        /// <summary>
        /// Money is stored in GP. The other coin units are derived from it in GetProperty.
        /// </summary>
        public float Money { get; set; }

        public SpriteFont Font;

        // Where is the player character in the map?
        public Vector2 Coords;

        // What pixel coordinates (top-left) is the player character?
        private Vector2 position;

        // Pixel Coordinates for the player to reference for the boundaries of the map overall
        protected Rectangle MapArea;

        // Pixel Coordinates for the player's bounds in that tile
        public Rectangle TileBoundaries { get; set; }

        // Field of view radius, in tiles
        public int FovRadius { get; set; }

        // Light intensity used when lighting the field of view
        public float LightIntensity { get; set; }
        
        public Player()
        {

        }

        /// <summary>
        /// Initalizes the player.
        /// </summary>
        /// <param name="font">The SpriteFont to use when drawing the player.</param>
        /// <param name="tileCoords">The Coordinate of the Tile, with Coordinate (0,0) being in the north-west corner.</param>
        /// <param name="mapArea">The area of the map on screen. This allows us to offset any operations to the boundaries of the map area without having to use excess variables.</param>
        public void Initialize( SpriteFont font, Vector2 tileCoords, Rectangle mapArea )
        {
            // Save Font
            Font = font;

            // Set Color
            Color = Color.Gainsboro;

            // Set Level
            Level = 1;

            // Set placeholder stats
            Strength = 3;
            Agility = 3;
            Intelligence = 3;
            MaxHealth = 10;
            CurrentHealth = 10;
            MaxMana = 5;
            CurrentMana = 5;
            Money = 3.0f;

            // Save Boundaries and Dimensions of the Map -- Pixel Coordinates --
            MapArea = mapArea;

            // Set pixel coordinates
            position = new Vector2( MapArea.Left + ( tileCoords.X * Tiles.Tile.Size.X ), MapArea.Top + ( tileCoords.Y * Tiles.Tile.Size.Y ) );

            // Set tile coordinates
            Coords = tileCoords;

            // Set tile boundaries in pixel coordinates
            TileBoundaries = new Rectangle( MapArea.Left + (int) ( tileCoords.X * Tiles.Tile.Size.X ),
                                            MapArea.Top + (int) ( tileCoords.Y * Tiles.Tile.Size.Y ),
                                            (int) Tiles.Tile.Size.X,
                                            (int) Tiles.Tile.Size.Y );

            // Set default FOV and Light Level
            FovRadius = 5;
            LightIntensity = 0.05f;
        }

        public void Update()
        {
            
        }

        /// <summary>
        /// Only shifts the pixel values by whole tiles and does not check the map. GameMap checks
        /// passability before calling it.
        /// </summary>
        public void MoveTiles( int dx, int dy )
        {
            int pixelDistanceToMoveX = (int) ( dx * Tiles.Tile.Size.X );
            int pixelDistanceToMoveY = (int) ( dy * Tiles.Tile.Size.Y );

            position.X += pixelDistanceToMoveX;
            position.Y += pixelDistanceToMoveY;

            // dx is positive if the player should move right, negative if to move left, 0 if no change is needed
            Coords.X += dx;

            // dy is positive if the player should move down, negative if to move up, 0 if no change is needed
            Coords.Y += dy;

            // Reset the player's boundaries because her position has changed.
            TileBoundaries = new Rectangle( (int) position.X, (int) position.Y, (int) Tiles.Tile.Size.X, (int) Tiles.Tile.Size.Y );
        }

        public void Draw( SpriteBatch spriteBatch )
        {
            // The "@" glyph is scaled to fill its tile's boundaries.
            DrawString( spriteBatch, Font, "@", Color, TileBoundaries );
        }

        /// <summary>
        /// Same fit-and-center logic as ScreenPanel.DrawString. An empty text would give infinite
        /// or NaN scale.
        /// </summary>
        private void DrawString( SpriteBatch spriteBatch, SpriteFont font, string text, Color color, Rectangle boundaries )
        {
            // Measures the length and height of our string at a scale of 1x
            Vector2 dimensions = font.MeasureString( text );

            // As we aren't conveniently fitting our "scale" to the units
            // we're printing, we need to figure it out manually.
            // We find out what scale we can muliply our string length by
            // to fill the space of the boundaries.
            float ratioX = boundaries.Width / dimensions.X;
            float ratioY = boundaries.Height / dimensions.Y;

            // We take the lower of the two to guarantee we won't overflow the boundaries
            float scale = Math.Min( ratioX, ratioY );

            // Once we use the scale to find out how much space we'll actually be using,
            // we round it to the nearest whole pixel.
            int width = (int) Math.Round( dimensions.X * scale );
            int height = (int) Math.Round( dimensions.Y * scale );

            // I want to center the text in the middle of its boundaries, so that's based
            // on what we found out earlier. I'm putting it into a Vector2 so it'll have
            // its X and Y components for SpriteBatch.
            Vector2 origin = new Vector2();
            origin.X = ( boundaries.Width - width ) / 2 + boundaries.X;
            origin.Y = ( boundaries.Height - height ) / 2 + boundaries.Y;

            // These properties are required so we can tell SpriteBatch
            // about the scaling and positioning of our string.
            // We're not changing anything but the scale, so they do not matter.
            float rotation = 0f;
            Vector2 textOrigin = new Vector2( 0, 0 );
            float depth = 0f;
            SpriteEffects effects = SpriteEffects.None;

            // Draw our string to the SpriteBatch
            spriteBatch.DrawString( font, text, origin, color, rotation, textOrigin, scale, effects, depth );
        }

        /// <summary>
        /// Lookup ignores case. Unknown names are logged and return an empty string rather than
        /// throwing. A null name throws.
        /// </summary>
        public string GetProperty( string propertyName )
        {
            propertyName = propertyName.ToUpperInvariant();
            switch( propertyName )
            {
                case "LEVEL":
                    return Level.ToString();
                case "XP":
                    return XP.ToString();
                case "XPFORNEXTLEVEL":
                    return XpForNextLevel.ToString();
                case "STR":
                case "STRENGTH":
                    return Strength.ToString();
                case "AGI":
                case "AGILITY":
                    return Agility.ToString();
                case "INT":
                case "INTELLIGENCE":
                    return Intelligence.ToString();                
                case "MAXHP":
                case "MAXHEALTH":
                    return MaxHealth.ToString();
                case "HP":
                case "CURRENTHP":
                case "HEALTH":
                case "CURRENTHEALTH":
                    return CurrentHealth.ToString();
                case "MAXMANA":
                    return MaxMana.ToString();
                case "MANA":
                case "CURRENTMANA":
                    return CurrentMana.ToString();
                case "GP":
                case "GOLD":
                case "MONEY":
                    // "0,0.0" always shows at least two integer digits, so 3 gives "03.0GP" and
                    // 1234.5 gives "1,234.5GP".
                    return Money.ToString( "0,0.0", CultureInfo.InvariantCulture ) + "GP";
                case "PP":
                case "PLATINUM":
                    // 1 PP is 10 GP, so 3 GP shows as "00.3PP". 1 GP is 10 SP and 100 CP, so 3 GP
                    // shows as "30.0SP" and "300.0CP".
                    return ( Money / 10 ).ToString( "0,0.0", CultureInfo.InvariantCulture ) + "PP";
                case "SP":
                case "SILVER":
                    return ( Money * 10 ).ToString( "0,0.0", CultureInfo.InvariantCulture ) + "SP";
                case "CP":
                case "COPPER":
                    return ( Money * 100 ).ToString( "0,0.0", CultureInfo.InvariantCulture ) + "CP";
                default:
                    Console.WriteLine( "Unknown property requested from Player object: " + propertyName );
                    return string.Empty;
            }
        }

        public override string ToString()
        {
            // The placeholders are not in argument order: {9} and {10} take XP and XpForNextLevel,
            // which come last in the list.
            return string.Format( "Player, Level {0} XP: {9}/{10}. STR: {1} AGI: {2} INT: {3} HP: {4}/{5} Mana: {6}/{7} Gold: {8}", Level, Strength, Agility, Intelligence, CurrentHealth, MaxHealth, CurrentMana, MaxMana, GetProperty( "GP" ), XP, XpForNextLevel );
        }

        public Color Color { get; set; }
    }
}
