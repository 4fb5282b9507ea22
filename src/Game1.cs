using Microsoft.Xna.Framework;

namespace MyLoveIsAcrossTheGap
{
    /// <summary>
    /// Holds the current screen, hands Update and Draw on to it and acts on the state it returns.
    /// </summary>
    class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        Screen screen;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            screen = new KeyBindingScreen(this);
        }

        protected override void Update(GameTime gameTime)
        {
            GameState state = screen.Update(gameTime);
            InputHelper.Update();
            // This program holds only the key-binding screen, so leaving it ends the game.
            if (state != GameState.None)
            {
                Exit();
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            screen.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
