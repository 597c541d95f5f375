/*
 * Names the four game-state events that GameEventController.Raise dispatches.
 */
namespace Assets.Scripts.Core.EventController.Events
{
    public enum GameEvent
    {
        PauseGame,
        LoseGame,
        WinGame,
        PlayGame
    }
}
