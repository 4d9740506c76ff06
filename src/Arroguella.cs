using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Arroguella
{
    /// <summary>
    /// The game: loads the font, builds the title and game screens, and hands Update and Draw on
    /// to the screen that is showing. The screens ask to change through their ScreenEvent.
    /// </summary>
    public class Arroguella : Game
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private TitleScreen titleScreen;
        private Screen currentScreen;
        // Both screens raise their event on every frame a key is held, so after a change the new
        // screen waits until all keys are up: one Escape leaves the game screen and does not quit.
        private bool screenChanged;

        internal SpriteFont Font { get; private set; }
        /// <summary>
        /// One white pixel, stretched and tinted by every screen, panel and tile that draws a
        /// filled rectangle.
        /// </summary>
        internal Texture2D Pixel { get; private set; }
        internal GameScreen GameScreen { get; private set; }
        internal Screen CurrentScreen { get { return currentScreen; } }

        public Arroguella()
        {
            graphics = new GraphicsDeviceManager(this);
            // The map is the window less the 180-pixel message log, and the dungeon generator
            // needs more than 17 tiles each way.
            graphics.PreferredBackBufferWidth = 1024;
            graphics.PreferredBackBufferHeight = 768;
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Content.Load<SpriteFont>("DefaultSpriteFont");
            Pixel = new Texture2D(GraphicsDevice, 1, 1);
            Pixel.SetData(new[] { Color.White });
            titleScreen = new TitleScreen(Content, TitleScreenEvent, GraphicsDevice, this);
            GameScreen = new GameScreen(Content, GameScreenEvent, GraphicsDevice, this);
            currentScreen = titleScreen;
        }

        internal void TitleScreenEvent(object sender, EventArgs e)
        {
            ChangeScreen(GameScreen);
        }

        internal void GameScreenEvent(object sender, EventArgs e)
        {
            ChangeScreen(titleScreen);
        }

        private void ChangeScreen(Screen screen)
        {
            currentScreen = screen;
            screenChanged = true;
        }

        protected override void Update(GameTime gameTime)
        {
            if (screenChanged)
            {
                screenChanged = Keyboard.GetState().GetPressedKeyCount() > 0;
            }
            else
            {
                currentScreen.Update(gameTime);
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin();
            currentScreen.Draw(spriteBatch);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
