/*
 * Keeps a bounded, colored log of text lines and draws it with the newest line at the bottom of
 * the panel rectangle. Every public message method goes through AddMessage, which keeps a text
 * queue and a color queue in step, so entry i of one is drawn in entry i of the other. Initialize
 * must run before any message or Draw call, because it creates both queues.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Arroguella
{
    public class MessagePanel: ScreenPanel
    {
        public static Color DefaultMessageColor = Color.Gainsboro;
        public static Color SystemMessageColor = Color.Gray;
        public static Color ErrorMessageColor = Color.Red;
        
        /// <summary>
        /// When a new line arrives at this count, the oldest line and its color are dropped first,
        /// so no more than 64 are kept, even if fewer fit on screen.
        /// </summary>
        private const int MAX_MESSAGES = 64;

        private Queue<string> messages;
        private Queue<Color> messageColors;
        
        public MessagePanel(Game game): base(game)
        {
        }

        public void Initialize(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
            SetSizeAndShape(0, 0, 30, 10);
            BackgroundColor = Color.Black;
            messages = new Queue<string>();
            messageColors = new Queue<Color>();
            
            base.Initialize();
        }
        
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        
        public override void Draw(SpriteBatch spriteBatch)
        {
            DrawBackgroundColor(spriteBatch);
            
            // The first line starts 5 pixels in from the left and one line plus 5 pixels above the
            // bottom; with a height of 180 and a line spacing of 20, it lands at Y+155, and older
            // lines go to Y+135, Y+115 and so on.
            var pos = new Vector2(SizeAndShape.X + 5, SizeAndShape.Y + SizeAndShape.Height - Font.LineSpacing - 5);
            for (int i = messages.Count-1; i >= 0; i--)
            {
                // In that example, lines from Y+155 up to Y+15 are drawn, eight in all; older
                // entries stay stored but unseen.
                if (pos.Y < SizeAndShape.Y)
                {
                    break;
                }
                
                string msg = messages.ElementAt(i);
                Color color = messageColors.ElementAt(i);
                DrawMessage(msg, color, pos, spriteBatch);
                pos.Y -= Font.LineSpacing;
            }
        }

        private void DrawMessage(string msg, Color color, Vector2 position, SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(Font, msg, position, color);
        }
        
        public void SystemMessage(string msg)
        {
            AddMessage("[SYSTEM] " + msg, SystemMessageColor);
        }
        
        public void Message(string msg, Color color)
        {
            AddMessage(msg, color);
        }
        
        public void Message(string msg)
        {
            AddMessage(msg, DefaultMessageColor);
        }
        
        public void ErrorMessage(string msg)
        {
            AddMessage("[ERROR] " + msg, ErrorMessageColor);
        }
        
        private void AddMessage(string msg, Color color)
        {
            // Null or empty text is ignored before either queue changes, so their counts stay
            // equal.
            if (string.IsNullOrEmpty(msg))
            {
                return;
            }
            
            Debug.Assert(messages.Count == messageColors.Count);
            
            if (messages.Count == MAX_MESSAGES)
            {
                messages.Dequeue();
                Debug.Assert(messages.Count == (MAX_MESSAGES-1));
            }

            if (messageColors.Count == MAX_MESSAGES)
            {
                messageColors.Dequeue();
                Debug.Assert(messageColors.Count == (MAX_MESSAGES-1));
            }
            
            messages.Enqueue(msg);
            messageColors.Enqueue(color);
        }
    }
}
