/*
 * Base for full-screen states: it stores the game, the graphics device and the callback a screen
 * raises to ask its owner for a change, and it supplies empty Update and Draw hooks for subclasses
 * to override. Its drawing helpers fill rectangles by tinting the game's Pixel texture.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Arroguella
{
    public class Screen
    {
        protected EventHandler ScreenEvent;
        protected Arroguella Arroguella;
        protected static PlayerIndex PlayerOne;
        internal GraphicsDevice GraphicsDevice;
        internal Color BackgroundColor = Color.Black;
        internal Texture2D Background { get; set; }

        /// <summary>
        /// Read from the current viewport on each access rather than cached, so layout follows the
        /// viewport.
        /// </summary>
        protected Rectangle TitleSafeArea
        {
            get { return GraphicsDevice.Viewport.TitleSafeArea; }
        }

        public Screen(EventHandler theScreenEvent, GraphicsDevice graphicsDevice, Arroguella arroguella)
        {
            Arroguella = arroguella;
            ScreenEvent = theScreenEvent;
            GraphicsDevice = graphicsDevice;
        }

        public virtual void Update(GameTime theTime) { }
        public virtual void Draw(SpriteBatch theBatch) { }

        internal void DrawRectangle(Rectangle coords, Color color, SpriteBatch spriteBatch)
        {
            // The game's white pixel, tinted by color.
            spriteBatch.Draw(Arroguella.Pixel, coords, color);
        }

        internal void DrawBackgroundColor(SpriteBatch spriteBatch)
        {
            DrawRectangle(GraphicsDevice.Viewport.TitleSafeArea, BackgroundColor, spriteBatch);
        }

        internal void DrawBackground(SpriteBatch spriteBatch)
        {
            DrawBackgroundColor(spriteBatch);
            
            if (Background != null)
            {
                // Drawn at the screen origin rather than the safe-area corner; White leaves the
                // texture's colors unchanged.
                spriteBatch.Draw(
                    Background,
                    Vector2.Zero,
                    Color.White
                );
            }
        }
    }
}
