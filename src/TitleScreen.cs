/*
 * Shows the opening screen: the background image if it loaded, otherwise centered welcome text.
 * Update polls the keyboard each frame, quitting the game on Escape and raising ScreenEvent on
 * Enter so the owner can switch screens.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Arroguella
{
    public class TitleScreen : Screen
    {
        protected SpriteFont Font;

        public TitleScreen(
            ContentManager contentMgr,
            EventHandler theScreenEvent,
            GraphicsDevice graphicsDevice,
            Arroguella arroguella)
            : base(theScreenEvent, graphicsDevice, arroguella)
        {
            // A load exception is swallowed, so whichever asset did not load stays null; if the
            // font loads but the image does not, Draw falls back to the text.
            try
            {
                Font = contentMgr.Load<SpriteFont>("DefaultSpriteFont");
                Background = contentMgr.Load<Texture2D>("Arroguella Title Screen");
            }
            catch
            {
            }
        }

        public override void Update(GameTime theTime)
        {
            KeyboardState keyboardState = Keyboard.GetState(PlayerOne);
            if (keyboardState.IsKeyDown(Keys.Escape))
            {
                Arroguella.Exit();
            }
            
            // Keys are read as held state, so Enter raises ScreenEvent on each update while it
            // stays down.
            if (keyboardState.IsKeyDown(Keys.Enter))
            {
                ScreenEvent(this, new EventArgs());
            }
            
            base.Update(theTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            DrawBackground(spriteBatch);

            // Draw some text denoting the empty screen
            if ((Font != null) && (Background == null))
            {
                string output = "Welcome to Arroguella!\nPress ENTER to continue...";
                Vector2 size = Font.MeasureString(output);
                
                // Determine upper/left-hand position of text placement
                float x = TitleSafeArea.Center.X - (size.X / 2);
                // Subtracting half the measured size, which covers both lines of the text, centers
                // it: a center of (640, 360) and a size of 300 by 40 give a top-left corner of
                // (490, 340).
                float y = TitleSafeArea.Center.Y - (size.Y / 2);
                var position = new Vector2(x, y);
                
                // Draw string to batch
                spriteBatch.DrawString(Font, output, position, Color.DarkGreen);
            }
            
            base.Draw(spriteBatch);
        }
    }
}
