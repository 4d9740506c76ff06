using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Arroguella.Panels
{
    /// <summary>
    /// Base for on-screen panels. Font and GraphicsDevice come from the game, so the Game passed in
    /// must be an Arroguella, or Arroguella is null and those accessors throw.
    /// </summary>
    public class ScreenPanel : GameComponent
    {
        internal Rectangle SizeAndShape { get; private set; }
        public Color BackgroundColor { get; set; }

        internal Arroguella Arroguella;

        internal SpriteFont Font
        {
            get
            {
                return Arroguella.Font;
            }
        }

        internal GraphicsDevice GraphicsDevice
        {
            get
            {
                return Arroguella.GraphicsDevice;
            }
        }

        public ScreenPanel( Game game )
            : base( game )
        {
            Arroguella = game as Arroguella;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update( GameTime gameTime )
        {
            base.Update( gameTime );
        }

        public virtual void Draw( SpriteBatch spriteBatch )
        {
        }

        /// <summary>
        /// The game's white pixel, tinted by color.
        /// </summary>
        internal void DrawRectangle( Rectangle coords, Color color, SpriteBatch spriteBatch )
        {
            spriteBatch.Draw( Arroguella.Pixel, coords, color );
        }

        /// <summary>
        /// Scales text uniformly to fit inside boundaries and centers it. An empty string measures
        /// 0 wide, so the ratios become infinite or NaN.
        /// </summary>
        internal void DrawString( SpriteBatch spriteBatch, SpriteFont font, string text, Color color, Rectangle boundaries )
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
            // The offset is integer division, so an odd leftover pixel goes to the right and
            // bottom.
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
        /// SizeAndShape is the default empty rectangle until SetSizeAndShape is called, so nothing
        /// is drawn before then.
        /// </summary>
        internal void DrawBackgroundColor( SpriteBatch spriteBatch )
        {
            DrawRectangle( SizeAndShape, BackgroundColor, spriteBatch );
        }

        public void SetSizeAndShape( int x, int y, int width, int height )
        {
            SizeAndShape = new Rectangle( x, y, width, height );
        }
    }
}
