/*
 * Runs a real Game1 one frame at a time and feeds it keys through MonoGame's internal keyboard
 * state, so its key binding screen and InputHelper respond as they would in play. Each test starts
 * from known bindings, runs frames with chosen keys held, and reads the private current screen by
 * reflection. Tap holds a key for one frame and then releases it, so the next key counts as newly
 * pressed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using MyLoveIsAcrossTheGap;
using Xunit;

/// <summary>
/// Drives a real Game1 frame by frame, with the keyboard fed through MonoGame's own keyboard state.
/// </summary>
public class GameTests : IDisposable
{
    readonly Game1 game = new Game1();
    bool exited;

    public GameTests()
    {
        InputHelper.SetJumpKey(Keys.Z);
        InputHelper.SetModeKey(Keys.X);
        InputHelper.SetResetKey(Keys.C);
        InputHelper.SetSwitchLeftKey(Keys.A);
        InputHelper.SetSwitchRightKey(Keys.S);
        // Without a fixed time step, each RunOneFrame call runs exactly one update.
        game.IsFixedTimeStep = false;
        // Lets tests see whether a frame ended the game, because Exit is only requested and is not
        // awaited.
        game.Exiting += (sender, args) => exited = true;
    }

    public void Dispose()
    {
        game.Dispose();
    }

    Screen CurrentScreen
    {
        // Reads Game1's private field, so renaming that field breaks every test that uses this
        // property.
        get { return (Screen)typeof(Game1).GetField("screen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game); }
    }

    static void Hold(params Keys[] keys)
    {
        // Calls MonoGame's non-public static Keyboard.SetKeys, so the next keyboard state read
        // sees exactly these keys.
        typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { new List<Keys>(keys) });
    }

    /// <summary>Runs one frame with these keys held.</summary>
    void Frame(params Keys[] keys)
    {
        Hold(keys);
        game.RunOneFrame();
    }

    void Tap(Keys key)
    {
        Frame(key);
        Frame();
    }

    [Fact]
    public void StartsOnTheKeyBindingScreenAndDrawsIt()
    {
        // Runs the first frame so that Game1 creates its first screen before the assertion.
        Frame();
        Assert.IsType<KeyBindingScreen>(CurrentScreen);

        // Draws into an 800 by 480 offscreen target and reads the pixels back, so that drawn
        // colours can be checked.
        RenderTarget2D target = new RenderTarget2D(game.GraphicsDevice, 800, 480);
        game.GraphicsDevice.SetRenderTarget(target);
        CurrentScreen.Draw(new GameTime());
        game.GraphicsDevice.SetRenderTarget(null);
        Color[] pixels = new Color[800 * 480];
        target.GetData(pixels);
        Assert.Contains(Color.Orange, pixels);
        Assert.Contains(Color.White, pixels);
    }

    [Fact]
    public void TabMovesToTheNextOptionAndWrapsAfterSaveAndExit()
    {
        Frame();
        // A Tab held over two frames moves once.
        Frame(Keys.Tab);
        Frame(Keys.Tab);
        Frame();
        // Q binds Mode rather than Jump, which shows the held Tab moved the selection only one
        // step.
        Tap(Keys.Q);
        Assert.Equal(Keys.Z, InputHelper.JumpKey);
        Assert.Equal(Keys.Q, InputHelper.ModeKey);

        // From Reset Level: Previous, Next, Save and Exit, then back to Jump.
        for (int i = 0; i < 4; i++)
        {
            Tap(Keys.Tab);
        }
        Tap(Keys.W);
        Assert.Equal(Keys.W, InputHelper.JumpKey);
        // Reset is still C, so the fifth Tab wrapped the selection back to Jump.
        Assert.Equal(Keys.C, InputHelper.ResetScreenKey);
    }

    [Fact]
    public void NewKeysBindTheActionsInOrder()
    {
        Keys[] keys = { Keys.Q, Keys.W, Keys.E, Keys.R, Keys.T };
        Frame();
        foreach (Keys key in keys)
        {
            Tap(key);
        }
        Assert.Equal(keys, new[] { InputHelper.JumpKey,
            InputHelper.ModeKey, InputHelper.ResetScreenKey, InputHelper.SwitchLeftKey, InputHelper.SwitchRightKey });
        Assert.False(exited);
    }

    [Fact]
    public void HeldKeysBindNothing()
    {
        // Enter is held as the screen opens, then W is pressed beside it.
        Frame(Keys.Enter);
        Frame(Keys.Enter, Keys.W);
        Frame();
        Assert.Equal(Keys.Z, InputHelper.JumpKey);

        Frame(Keys.Q);
        // W goes down while Q is still held, and Mode stays X, so a key pressed beside a held one
        // binds nothing.
        Frame(Keys.Q, Keys.W);
        Frame();
        Assert.Equal(Keys.Q, InputHelper.JumpKey);
        Assert.Equal(Keys.X, InputHelper.ModeKey);
    }

    [Theory]
    [InlineData(0, Keys.Escape)]
    [InlineData(5, Keys.Q)]
    public void LeavingReturnsTitleScreenAndEndsTheGame(int tabs, Keys key)
    {
        Frame();
        for (int i = 0; i < tabs; i++)
        {
            Tap(Keys.Tab);
        }
        Hold(key);
        Assert.Equal(GameState.TitleScreen, CurrentScreen.Update(new GameTime()));
        Assert.False(exited);
        game.RunOneFrame();
        Assert.True(exited);
        // The key that made the screen leave is not bound.
        Assert.Equal(Keys.Z, InputHelper.JumpKey);
    }

    [Fact]
    public void KeyPressedOnlyOnTheFrameTheKeyGoesDown()
    {
        Frame();
        Hold(Keys.Z);
        // The last frame held no keys, so Z is new in the current state and X is absent.
        Assert.True(InputHelper.KeyPressed(Keys.Z));
        Assert.False(InputHelper.KeyPressed(Keys.X));
        // Game1 records each frame's keys as "previous" for the next one.
        game.RunOneFrame();
        Assert.False(InputHelper.KeyPressed(Keys.Z));
    }
}
