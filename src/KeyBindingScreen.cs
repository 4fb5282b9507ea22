/*
 * Lets the player rebind five of InputHelper's keys through a vertical menu of six entries. Update
 * finds a newly pressed key by comparing the keyboard with the pressedKeys snapshot from the
 * previous call. Tab moves the highlight and Escape returns TitleScreen. Any other key is written
 * to the highlighted binding, and then the highlight advances. On the last entry, Save and Exit,
 * any key other than Tab returns TitleScreen. Draw lists the entries with their current key names
 * and shows the selected one in orange.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace MyLoveIsAcrossTheGap
{
    class KeyBindingScreen : Screen
    {
        /// <summary>
        /// Keys held at the previous Update or at construction, which NewlyPressedKey compares
        /// against.
        /// </summary>
        private Keys[] pressedKeys;
        /// <summary>
        /// Highlighted entry, 0 to 5: entries 0-4 are the five bindings and 5 is Save and Exit.
        /// </summary>
        private int selectedOption = 0;
        private SpriteFont font;

        public KeyBindingScreen(Game1 game) : base(game)
        {
            font = game.Content.Load<SpriteFont>("Fonts/SmallCourier");
            // Taking the snapshot here means a key still held from the previous screen blocks
            // detection until it is released, instead of being bound.
            pressedKeys = Keyboard.GetState().GetPressedKeys();
        }

        public override GameState Update(GameTime gameTime)
        {
            Keys? key = NewlyPressedKey();
            if (key != null)
            {
                if (key == Keys.Tab)
                {
                    NextOption();
                    // Refreshing before the early return matters; otherwise a held Tab would look
                    // new again next frame and skip entries.
                    pressedKeys = Keyboard.GetState().GetPressedKeys();
                    return base.Update(gameTime);
                }

                if (key == Keys.Escape)
                {
                    // Leaves at once; bindings already changed on this visit stay changed.
                    return GameState.TitleScreen;
                }

                // The highlighted entry decides which binding receives the key, and each binding
                // case advances, so five presses in a row bind all five.
                switch (selectedOption)
                {
                    case 0:
                        InputHelper.SetJumpKey((Keys)key);
                        NextOption();
                        break;
                    case 1:
                        InputHelper.SetModeKey((Keys)key);
                        NextOption();
                        break;
                    case 2:
                        InputHelper.SetResetKey((Keys)key);
                        NextOption();
                        break;
                    case 3:
                        InputHelper.SetSwitchLeftKey((Keys)key);
                        NextOption();
                        break;
                    case 4:
                       InputHelper.SetSwitchRightKey((Keys)key);
                        NextOption();
                        break;
                    default:
                        return GameState.TitleScreen;
                }
            }
            // Refreshed every call so the next call compares against this frame's keys.
            pressedKeys = Keyboard.GetState().GetPressedKeys();
            return base.Update(gameTime);
        }

        private void NextOption() 
        {
            // Wraps over six entries, e.g. from Save and Exit, (5 + 1) % 6 = 0 goes back to Jump.
            selectedOption = (selectedOption + 1) % 6;
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.GraphicsDevice.Clear(Color.White);

            spriteBatch.Begin();
            DrawShadowedString(spriteBatch, font, "Press tab to switch between functions and press any key to bind it.", new Vector2(100, 200), Color.White);
            // Every entry gets the same base position; DrawShadowedStringSelection offsets it by
            // the option index to stack them.
            DrawShadowedStringSelection(spriteBatch, font, "Jump/Place Piece: " + InputHelper.JumpKey, new Vector2(100, 300), 0);
            DrawShadowedStringSelection(spriteBatch, font, "Toggle Edit/Play Mode: " + InputHelper.ModeKey, new Vector2(100, 300), 1);
            DrawShadowedStringSelection(spriteBatch, font, "Reset Level: " + InputHelper.ResetScreenKey, new Vector2(100, 300), 2);
            DrawShadowedStringSelection(spriteBatch, font, "Previous Inventory: " + InputHelper.SwitchLeftKey, new Vector2(100, 300), 3);
            DrawShadowedStringSelection(spriteBatch, font, "Next Inventory " + InputHelper.SwitchRightKey, new Vector2(100, 300), 4);
            DrawShadowedStringSelection(spriteBatch, font, "Save and Exit", new Vector2(100, 300), 5);
            spriteBatch.End();
        }


        private void DrawShadowedStringSelection(SpriteBatch spriteBatch, SpriteFont font, string value, Vector2 position, int optionIndex)
        {
            // Offset is the measured height of "-" times the index, e.g. with a 20-pixel height
            // option 3 is drawn at y = 300 + 60.
            float dh = font.MeasureString("-").Y*optionIndex;
            Color color = Color.White;
            if(selectedOption.Equals(optionIndex))
                color = Color.Orange;
            DrawShadowedString(spriteBatch, font, value, new Vector2(position.X, position.Y + dh), color);
        }

        private void DrawShadowedString(SpriteBatch spriteBatch, SpriteFont font, string value, Vector2 position, Color color)
        {
            // The black shadow is drawn first, one pixel down and right, so the coloured text
            // drawn next sits on top.
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }

        private Keys? NewlyPressedKey()
        {
            if (pressedKeys != null)
            {
                Keys[] newPressKeys = Keyboard.GetState().GetPressedKeys();
                // A key is reported only when nothing was held last time, so a second key pressed
                // while another is held is ignored. With an empty snapshot the Contains test never
                // matches, and the first key of the new array is returned.
                if (pressedKeys.Length == 0 && newPressKeys.Length > 0)
                {
                    foreach (Keys key in newPressKeys)
                    {
                        if (!pressedKeys.Contains(key))
                        {
                            return key;
                        }
                    }
                }
            }
            // Null means no new press, so Update only refreshes the snapshot.
            return null;
        }
    }
}
