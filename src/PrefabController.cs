/*
 * Keeps the shared mana count; DecrementCurrentMana subtracts with no lower bound, so 100 minus 5
 * gives 95.
 */
namespace Assets.Scripts.Core.InternalControllers
{
    public static class PrefabController
    {
        public static int CurrentMana;

        public static void DecrementCurrentMana(int mana)
        {
            CurrentMana = CurrentMana - mana;
        }
    }
}
