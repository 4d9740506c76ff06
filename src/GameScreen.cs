using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Arroguella.Panels;

namespace Arroguella
{
    /// <summary>
    /// Main play screen: map on top, message log along the bottom, player info strip at the top
    /// left; the arrow keys move the player, Escape raises ScreenEvent.
    /// </summary>
    public class GameScreen : Screen
    {
        internal Player Player;
        protected MessagePanel MessagePanel;
        protected GameMap GameMap;
        protected PlayerInfoPanel PlayerInfoPanel;
        private KeyboardState previousKeyboardState;
        
        public GameScreen(
            ContentManager contentMgr,
            EventHandler theScreenEvent,
            GraphicsDevice graphicsDevice,
            Arroguella arroguella)
            : base(theScreenEvent, graphicsDevice, arroguella)
        {
            MessagePanel = new MessagePanel(arroguella);
            // Initialize sets a default 30x10 size, which is then replaced by the layout below.
            MessagePanel.Initialize(GraphicsDevice);
            
            // The panel's height, taken from the bottom of the safe area.
            int messagePanelHeight = 180;
            MessagePanel.SetSizeAndShape(
                TitleSafeArea.Left, TitleSafeArea.Bottom - messagePanelHeight,
                TitleSafeArea.Width, messagePanelHeight
            );
            
            MessagePanel.Message("Welcome to Arroguella!", Color.DarkGreen);
            MessagePanel.Message("This is just a development preview.", Color.ForestGreen);
            MessagePanel.Message("You can't do much except sit back and admire my work!", Color.RoyalBlue);
            MessagePanel.Message("Hit ESC to go back to the main menu. Hit ESC again to quit.", Color.MediumPurple);
            
            GameMap = new GameMap(arroguella, Guid.NewGuid());
            // The map fills the safe area above the message panel, so the two never overlap.
            int mapHeight = TitleSafeArea.Height - messagePanelHeight;
            // This overload builds the TileEngine and the Player, who starts on the map's start tile.
            GameMap.Initialize(
                TitleSafeArea.Left, TitleSafeArea.Top,
                TitleSafeArea.Width, mapHeight
            );
            Player = GameMap.Player;

            PlayerInfoPanel = new PlayerInfoPanel(arroguella);
            PlayerInfoPanel.Initialize();
        }

        public override void Update(GameTime theTime)
        {
            KeyboardState keyboardState = Keyboard.GetState(PlayerOne);
            if (keyboardState.IsKeyDown(Keys.Escape))
            {
                // Fires each frame while Escape is held.
                ScreenEvent(this, new EventArgs());
            }
            
            if (keyboardState.IsKeyDown(Keys.Space))
            {
                // Adds a line every frame the key is down, so a held key fills the log quickly.
                MessagePanel.SystemMessage("The time is " + DateTime.Now + ".");
            }

            // One tile per press: a held key does not move the player again.
            if (IsNewPress(keyboardState, Keys.Left)) GameMap.MovePlayerLeft(1);
            if (IsNewPress(keyboardState, Keys.Right)) GameMap.MovePlayerRight(1);
            if (IsNewPress(keyboardState, Keys.Up)) GameMap.MovePlayerUp(1);
            if (IsNewPress(keyboardState, Keys.Down)) GameMap.MovePlayerDown(1);
            previousKeyboardState = keyboardState;

            GameMap.Update(theTime);
            base.Update(theTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Draw order sets layering: background, then map with the player, then log, then the
            // info strip on top.
            DrawBackground(spriteBatch);
            GameMap.Draw(spriteBatch);
            MessagePanel.Draw(spriteBatch);
            PlayerInfoPanel.Draw(spriteBatch);
            base.Draw(spriteBatch);
        }

        private bool IsNewPress(KeyboardState keyboardState, Keys key)
        {
            return keyboardState.IsKeyDown(key) && previousKeyboardState.IsKeyUp(key);
        }
    }
}
