/*
 * Callbacks through which a behaviour reacts to each GameEvent raised by GameEventController.
 */
namespace Assets.Scripts.Core.EventController.Base
{
    public interface IPauseable
    {
        void OnPauseGame();
        void OnLoseGame();
        void OnWinGame();
        void OnPlayGame();
    }
}
