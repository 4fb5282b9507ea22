using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MyLoveIsAcrossTheGap
{
    /// <summary>
    /// Base of the game's screens: each updates itself, says which state comes next, and draws itself.
    /// </summary>
    abstract class Screen
    {
        protected SpriteBatch spriteBatch;

        public Screen(Game1 game)
        {
            spriteBatch = new SpriteBatch(game.GraphicsDevice);
        }

        /// <summary>
        /// Returns GameState.None to stay on this screen.
        /// </summary>
        public virtual GameState Update(GameTime gameTime)
        {
            return GameState.None;
        }

        public abstract void Draw(GameTime gameTime);
    }
}
