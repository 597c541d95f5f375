/*
 * Keeps one shell ready to aim. Whenever Update finds no current shell, it clones the special
 * prefab while special shells remain, or the normal one otherwise, at the spawner's position. It
 * then upgrades the clone to ShellLevel, marks it active and shows the circle. Clearing
 * CurrentShell is what gets a new shell on the next Update.
 */
using UnityEngine;

namespace Assets.Scripts.Core.InternalControllers
{
    public class ShellSpawner : MonoBehaviour
    {
        public static ShellSpawner Singleton;

        public GameObject ShellPrefab;
        public GameObject SpecialShellPrefab;
        public GameObject Circle;
        public int ShellLevel;
        public int CurrentSpecialShell;

        // The shell being aimed. The spawner provides the next one whenever this is null.
        public ShellController CurrentShell;

        void Awake()
        {
            Singleton = this;
        }

        void Update()
        {
            if (CurrentShell != null)
                return;
            // The count is only read here; a special shell is spent only through
            // DecrementCurrentSpecialShell.
            GameObject prefab = CurrentSpecialShell > 0 ? SpecialShellPrefab : ShellPrefab;
            GameObject shell = Instantiate(prefab, transform.position, Quaternion.identity);
            shell.GetComponent<ShellSettings>().Upgrade(ShellLevel);
            CurrentShell = shell.GetComponent<ShellController>();
            CurrentShell.CurrentShellActive = true;
            Circle.SetActive(true);
        }

        public void DecrementCurrentSpecialShell()
        {
            // Stops at zero, so extra calls leave the count at 0.
            if (CurrentSpecialShell > 0)
                CurrentSpecialShell--;
        }

        public void StopCircleRendered()
        {
            Circle.SetActive(false);
        }
    }
}
