/*
 * Broadcasts a game-state event to the behaviours on active scene objects. It collects every
 * MonoBehaviour found, keeps those implementing IPauseable, and calls the interface method
 * matching the event on each.
 */
using System.Linq;
using UnityEngine;
using Assets.Scripts.Core.EventController.Base;
using Assets.Scripts.Core.EventController.Events;

namespace Assets.Scripts.Core.EventController
{
    public static class GameEventController
    {
        // Hands the event to every IPauseable behaviour in the scene.
        public static void Raise(GameEvent gameEvent)
        {
            // The behaviours are gathered into an array before the loop, so any created by a
            // handler are not called for this event.
            foreach (IPauseable pauseable in Object.FindObjectsOfType<MonoBehaviour>().OfType<IPauseable>())
            {
                // A value outside the four named members calls nothing.
                switch (gameEvent)
                {
                    case GameEvent.PauseGame: pauseable.OnPauseGame(); break;
                    case GameEvent.LoseGame: pauseable.OnLoseGame(); break;
                    case GameEvent.WinGame: pauseable.OnWinGame(); break;
                    case GameEvent.PlayGame: pauseable.OnPlayGame(); break;
                }
            }
        }
    }
}
