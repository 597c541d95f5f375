/*
 * Holds the mana label and the no-miss flag. Awake publishes the instance through the static
 * singleton.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.InternalControllers
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager singleton;

        // True until a shell misses.
        public bool AchivmentNoMissSpells = true;
        public Text ManaText;

        void Awake()
        {
            singleton = this;
        }

        public void UpdateMana()
        {
            // No space after the colon, so 95 gives "Mana:95"; ManaText must be assigned before
            // this is called.
            ManaText.text = "Mana:" + PrefabController.CurrentMana;
        }
    }
}
