/*
 * Keeps the rebindable key assignments in static fields and detects fresh presses on the keyboard
 * and the first gamepad. Update stores the current keyboard and gamepad states as a snapshot, and
 * KeyPressed and ButtonPressed compare that snapshot with a fresh read. A press therefore counts
 * only on the change from up to down. For that to work, Update has to run after a frame's press
 * checks, not before them.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

#endregion

namespace MyLoveIsAcrossTheGap
{
    static class InputHelper
    {
        /// <summary>
        /// Defaults; the Set methods below change five of these, while the arrow and pause keys
        /// have no setter.
        /// </summary>
        static Keys jumpKey = Keys.Z;
        static Keys resetScreenKey = Keys.C;
        static Keys modeKey = Keys.X;
        static Keys switchLeftKey = Keys.A;
        static Keys switchRightKey = Keys.S;
        static Keys upKey = Keys.Up;
        static Keys downKey = Keys.Down;
        static Keys leftKey = Keys.Left;
        static Keys rightKey = Keys.Right;
        static Keys pauseKey = Keys.Escape;

        /// <summary>
        /// Snapshots from the last Update, holding default values until Update first runs.
        /// </summary>
        static GamePadState previousGamePadState;
        static KeyboardState previousKeyboardState;

        public static Keys JumpKey
        {
            get { return jumpKey; }
        }

        public static Keys ResetScreenKey
        {
            get { return resetScreenKey; }
        }

        public static Keys ModeKey
        {
            get { return modeKey; }
        }
        public static Keys SwitchLeftKey
        {
            get { return switchLeftKey; }
        }

        public static Keys SwitchRightKey
        {
            get { return switchRightKey; }
        }

        public static Keys UpKey
        {
            get { return upKey; }
        }

        public static Keys DownKey
        {
            get { return downKey; }
        }

        public static Keys LeftKey
        {
            get { return leftKey; }
        }

        public static Keys RightKey
        {
            get { return rightKey; }
        }

        public static Keys PauseKey
        {
            get { return pauseKey; }
        }

        public static void Update()
        {
            previousGamePadState = GamePad.GetState(PlayerIndex.One);
            previousKeyboardState = Keyboard.GetState();
        }

        public static bool ButtonPressed(Buttons button)
        {
            // True only if the button was up at the last Update and is down now; it stays true
            // while held until Update refreshes the snapshot.
            return (previousGamePadState.IsButtonUp(button) &&
                GamePad.GetState(PlayerIndex.One).IsButtonDown(button));
        }

        public static bool KeyPressed(Keys key)
        {
            // Same test for keys, e.g. once Update has run while Z is held, KeyPressed(Z) is false
            // until Z is released and pressed again.
            return (previousKeyboardState.IsKeyUp(key) && Keyboard.GetState().IsKeyDown(key));
        }

        /// <summary>
        /// Giving a key already used by another binding leaves both functions on that key.
        /// </summary>
        public static void SetJumpKey(Keys key) 
        {
            jumpKey = key;
        }

        public static void SetModeKey(Keys key)
        {
            modeKey = key;
        }

        public static void SetResetKey(Keys key)
        {
            resetScreenKey = key;
        }
        public static void SetSwitchLeftKey(Keys key)
        {
            switchLeftKey = key;
        }

        public static void SetSwitchRightKey(Keys key)
        {
            switchRightKey = key;
        }
    }
}
