/*
 * Base for rectangular panels drawn inside a screen: each holds a rectangle and a fill color, and
 * it borrows the game's font and pixel texture for drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Arroguella
{
    public class ScreenPanel: GameComponent
    {
        internal Arroguella Arroguella;
        internal GraphicsDevice GraphicsDevice;
        

        internal SpriteFont Font
        {
            get { return Arroguella.Font; }
        }
        
        internal Rectangle SizeAndShape { get; private set; }
        public Color BackgroundColor { get; set; }

        public ScreenPanel(Game game): base(game)
        {
            // The as-cast yields null when the game is not an Arroguella, and Font and
            // DrawRectangle would then throw, so a panel needs the Arroguella game instance.
            Arroguella = game as Arroguella;
        }
        
        public override void Initialize()
        {
            base.Initialize();
            
        }
        
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            
        }
        
        /// <summary>
        /// A plain virtual method rather than a framework draw hook, so a panel is drawn only when
        /// its owner calls it while a SpriteBatch is open.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            
        }
        
        internal void DrawRectangle(Rectangle coords, Color color, SpriteBatch spriteBatch)
        {
            // The game's white pixel, tinted by color.
            spriteBatch.Draw(Arroguella.Pixel, coords, color);
        }
        
        internal void DrawBackgroundColor(SpriteBatch spriteBatch)
        {
            DrawRectangle(SizeAndShape, BackgroundColor, spriteBatch);
        }
        
        public void SetSizeAndShape(int x, int y, int width, int height)
        {
            SizeAndShape = new Rectangle(x, y, width, height);
        }
    }
}
