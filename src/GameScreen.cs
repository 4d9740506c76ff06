using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Arroguella
{
    /// <summary>
    /// Main play screen: map on top, message log along the bottom, player at the center; Escape
    /// raises ScreenEvent.
    /// </summary>
    public class GameScreen : Screen
    {
        protected Player Player;
        protected MessagePanel MessagePanel;
        protected GameMap GameMap;
        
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
            
            // Despite the name this is the panel's height, taken from the bottom of the safe area.
            int messagePanelWidth = 180;
            MessagePanel.SetSizeAndShape(
                TitleSafeArea.Left, TitleSafeArea.Bottom - messagePanelWidth,
                TitleSafeArea.Width, messagePanelWidth
            );
            
            MessagePanel.Message("Welcome to Arroguella!", Color.DarkGreen);
            MessagePanel.Message("This is just a development preview.", Color.ForestGreen);
            MessagePanel.Message("You can't do much except sit back and admire my work!", Color.RoyalBlue);
            MessagePanel.Message("Hit ESC to go back to the main menu. Hit ESC again to quit.", Color.MediumPurple);
            
            GameMap = new GameMap(arroguella);
            GameMap.Initialize(GraphicsDevice);
            
            // The map fills the safe area above the message panel, so the two never overlap.
            int mapHeight = TitleSafeArea.Height - messagePanelWidth;
            GameMap.SetSizeAndShape(
                TitleSafeArea.Left, TitleSafeArea.Top,
                TitleSafeArea.Width, mapHeight
            );
            
            Player = new Player();
            // The player starts at the center of the whole safe area, not of the map region.
            var position = new Vector2(
                TitleSafeArea.X + (TitleSafeArea.Width / 2), 
                TitleSafeArea.Y + (TitleSafeArea.Height / 2)
            );
            Player.Initialize(arroguella.Font, position);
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
            
            base.Update(theTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Draw order sets layering: background, then map, then log, then player on top.
            DrawBackground(spriteBatch);
            GameMap.Draw(spriteBatch);
            MessagePanel.Draw(spriteBatch);
            Player.Draw(spriteBatch);
            base.Draw(spriteBatch);
        }
    }
}
