/*
 * Values a screen's Update returns, such as KeyBindingScreen returning TitleScreen.
 */
namespace MyLoveIsAcrossTheGap
{
    public enum GameState
    {
        ExitingGame,
        None,
        Started,
        LogoSplash,
        TitleScreen,
        PlayGame,
        KeyBindings,
        Credits        
    }
}
