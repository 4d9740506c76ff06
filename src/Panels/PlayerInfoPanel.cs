/*
 * Screen panel placed through SetSizeAndShape(0, 0, 300, 10) with a blue background. Its draw pass
 * paints only that background color, and it exposes the game screen's current player for reading.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Arroguella.Panels
{
    public class PlayerInfoPanel : ScreenPanel
    {
        public PlayerInfoPanel(Game game) : base(game) { }

        public override void Initialize()
        {
            SetSizeAndShape(0, 0, 300, 10);
            BackgroundColor = Color.Blue;
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            DrawBackgroundColor(spriteBatch);
        }

        internal Player Player { get { return this.Arroguella.GameScreen.Player; } }
    }
}
