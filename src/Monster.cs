/*
 * Monster actor whose per-frame update simply defers to the base Actor behaviour.
 */
using Microsoft.Xna.Framework;

namespace Arroguella
{
    public class Monster : Actor
    {
        public Monster(Arroguella game) : base(game) { }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
