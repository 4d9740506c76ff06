using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;
using System.Diagnostics;

#region MESSAGEPANEL
/*
 * MessagePanel
 * A class derived from ScreenPanel to render
 * messages from a Queue.
 * 
 */
#endregion MESSAGEPANEL
namespace Arroguella.Panels
{

    /// <summary>
    /// Keeps at most MAX_MESSAGES colored lines. The i-th message and the i-th color belong
    /// together, so the two queues must always change in step.
    /// </summary>
    public class MessagePanel : ScreenPanel
    {
        public static Color DefaultMessageColor = Color.Gainsboro;
        public static Color SystemMessageColor = Color.Gray;
        public static Color ErrorMessageColor = Color.Red;

        private const int MAX_MESSAGES = 64;
        private Queue<string> messages;
        private Queue<Color> messageColors;

        public MessagePanel( Game game )
            : base( game )
        {

        }

        /// <summary>
        /// messages and messageColors are created here, so calling AddMessage or Draw before
        /// Initialize throws.
        /// </summary>
        public override void Initialize()
        {
            SetSizeAndShape( 0, 0, 30, 10 );
            BackgroundColor = Color.Black;
            messages = new Queue<string>();
            messageColors = new Queue<Color>();
            base.Initialize();
        }

        public override void Update( GameTime gameTime )
        {
            base.Update( gameTime );
        }

        public override void Draw( SpriteBatch spriteBatch )
        {
            DrawBackgroundColor( spriteBatch );
            // Drawing starts at the bottom line with a 5-pixel inset and works upward, so the
            // newest message sits at the bottom.
            Vector2 pos = new Vector2( SizeAndShape.X + 5, SizeAndShape.Y + SizeAndShape.Height - Font.LineSpacing - 5 );
            // Iterate from last message to first message
            for( int i = messages.Count - 1; i >= 0; i-- )
            {
                // Stops once a line would begin above the panel, so older messages that do not fit
                // are skipped. The line straddling the top edge can still draw partly outside.
                if( pos.Y < SizeAndShape.Y ) break;
                // ElementAt on a Queue walks from the front, so each lookup costs O(i), and a full
                // 64-line panel costs O(n²) per frame.
                string msg = messages.ElementAt( i );
                Color messageColor = messageColors.ElementAt( i );
                DrawMessage( msg, messageColor, pos, spriteBatch );
                pos.Y -= Font.LineSpacing;
            }
        }

        private void DrawMessage( string msg, Color color, Vector2 position, SpriteBatch spriteBatch )
        {
            spriteBatch.DrawString( Font, msg, position, color );
        }

        #region MESSAGEQUEUE
        #region System Messages
        /*
        * SystemMessage( string msg )
        * Adds a new system message to the queue
        * with the gray color.
        */
        #endregion System Messages
        public void SystemMessage( string msg )
        {
            AddMessage( "[SYSTEM] " + msg, SystemMessageColor );
        }
        #region Message( string msg, Color color )
        /*
         * Message( string msg , Color color )
         * Adds a new message to the queue with the specified color.
         */
        #endregion Message( string msg, Color color )
        public void Message( string msg, Color color )
        {
            AddMessage( msg, color );
        }
        #region Message( string msg )
        /*
         * Overload of Message that uses the default color
         */
        #endregion Message( string msg )
        public void Message( string msg )
        {
            AddMessage( msg, DefaultMessageColor );
        }
        #region ErrorMessage( string msg )
        /*
         * ErrorMessage( string msg )
         * Provides us with a method to add a message to the queue 
         * that is shown in red
         */
        #endregion ErrorMessage( string msg )
        public void ErrorMessage( string msg )
        {
            AddMessage( "[ERROR] " + msg, ErrorMessageColor );
        }

        private void AddMessage( string msg, Color color )
        {
            // Null or empty text is ignored. System and error messages always carry a prefix, so
            // they never hit this check.
            if( string.IsNullOrEmpty( msg ) )
            {
                return;
            }

            Debug.Assert( messages.Count == messageColors.Count );

            if( messages.Count == MAX_MESSAGES )
            {
                // Keep the queue at a fixed size by removing
                // the oldest message before adding a new one.

                messages.Dequeue();
                Debug.Assert( messages.Count == MAX_MESSAGES - 1 );
            }

            // Both queues are trimmed separately but under the same condition, so they stay the
            // same length. With 64 messages, adding one drops the oldest of each, leaving 64.
            if( messageColors.Count == MAX_MESSAGES )
            {
                messageColors.Dequeue();
                Debug.Assert( messageColors.Count == MAX_MESSAGES - 1 );
            }

            messages.Enqueue( msg );
            messageColors.Enqueue( color );
        }
        #endregion MESSAGEQUEUE
    }
}
