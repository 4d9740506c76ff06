/*
 * Base for full-screen states. It keeps the game, the graphics device and an event handler for
 * derived screens, and offers empty Update and Draw methods to override. Its backdrop fills the
 * viewport's title-safe area with BackgroundColor, then draws the Background texture on top when
 * one is set.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Arroguella.Screens
{
    public class Screen
    {
        /// <summary>
        /// Black unless a derived screen assigns another color.
        /// </summary>
        internal Color BackgroundColor = Color.Black;

        //Store the screen's event handler.
        protected EventHandler ScreenEvent;        

        //Store the game reference.
        protected Arroguella Arroguella;

        //Store a player index reference.
        protected static PlayerIndex PlayerOne;

        internal GraphicsDevice GraphicsDevice;
        internal Texture2D Background { get; set; }

        public Screen( EventHandler theScreenEvent, GraphicsDevice graphicsDevice, Arroguella arroguella )
        {
            Arroguella = arroguella;
            ScreenEvent = theScreenEvent;
            GraphicsDevice = graphicsDevice;
        }

        //Code for updating.
        public virtual void Update( GameTime theTime ) { }

        //Code for drawing.
        public virtual void Draw( SpriteBatch theBatch ) { }

        /// <summary>
        /// The game's white pixel, tinted by color.
        /// </summary>
        internal void DrawRectangle( Rectangle coords, Color color, SpriteBatch spriteBatch )
        {
            spriteBatch.Draw( Arroguella.Pixel, coords, color );
        }

        internal void DrawBackgroundColor( SpriteBatch spriteBatch )
        {
            // Fills only the title-safe area, which can be smaller than the full viewport.
            DrawRectangle( GraphicsDevice.Viewport.TitleSafeArea, BackgroundColor, spriteBatch );
        }

        internal void DrawBackground( SpriteBatch spriteBatch )
        {
            DrawBackgroundColor( spriteBatch );
            // The texture is optional; when present it is drawn untinted at the screen origin at
            // its own size.
            if( Background != null )
            {
                spriteBatch.Draw( Background, Vector2.Zero, Color.White );
            }
        }

        protected Rectangle TitleSafeArea
        {
            get
            {
                return GraphicsDevice.Viewport.TitleSafeArea;
            }
        }
    }
}
