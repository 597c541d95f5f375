/*
 * Holds one shell's mana cost, damage values and area-effect parameters, plus per-level increments
 * for them. Upgrade adds each increment to its matching stat once per level, so repeated calls
 * stack.
 */
using UnityEngine;

public class ShellSettings : MonoBehaviour
{

    /// <summary>
    /// Mana taken from the current pool when ShellController fires this shell; a cancelled short
    /// drag costs nothing.
    /// </summary>
    [Header("Mana for shell")]
    public int Mana = 5;
    [Space(10)]

    public float MoneyForUpgrade = 100;
    [Header("Shell basic parametrs")]
    public float Damage = 1;
    public float FireDamage = 0;
    public float FreezeDamage=0;
    public float PoisonDamage=0;
    public float LightDamage=0;
    [Header("Shell settings")]
    [Space(10)]
    public float TimeForRestore = 5;

    /// <summary>
    /// Range only limits the inspector slider to 0–5; Upgrade can still push the value past 5 at
    /// runtime.
    /// </summary>
    [Range(0,5)]
    [Space(10)]
    [Header("Freeze")]
    public float FreezeAreaSize=0;
    public float FreezeAreaDuration = 0;

    [Space(10)]
    [Header("Damage area")]
    [Range(0, 5)]
    public float DamageAreaSize = 0;
    public float DamageAreaValue = 0;


    [Space(10)]
    [Header("Poison area")]
    [Range(0, 5)]
    public float PoisonAreaSize = 0;
    public float PoisonAreaDamage = 0;
    public float PoisonAreaDuration = 0;
    public float PoisonAreaSlowly = 0;

    [Header("Light setting")]
    [Space(10)]
    public int LightMinionsDamageCount = 0;
    public float LightMinionDamagePercent = 0;



    [Space(20)]
    [Header("Upgrade settings")]
    [Space(10)]
    [Header("Upgrade time restoration")]
    [Space(10)]
    public float UpgradeTimeForRestore = 0;
    [Header("Upgrade damage")]
    [Space(10)]
    public float UpgradeDamage = 1;
    public float UpgradeFireDamage = 0;
    public float UpgradeFreezeDamage = 0;
    public float UpgradePoisonDamage = 0;
    public float UpgradeLightDamage = 0;

    [Header("Upgrade freeze")]
    [Space(10)]
    public float UpgradeFreezeAreaSize = 0;
    public float UpgradeFreezeAreaDuration = 0;

    [Space(10)]
    [Header("Upgrade damage area size")]
    public float UpgradeDamageAreaSize = 0;
    public float UpgradeDamageAreaValue = 0;


    [Header("Upgrade poison")]
    [Space(10)]
    public float UpgradePoisonAreaSize = 0;
    public float UpgradePoisonAreaDamage = 0;
    public float UpgradePoisonAreaDuration = 0;
    public float UpgradePoisonAreaSlowly = 0;

    [Space(10)]
    [Header("Upgrade light setting")]
    public int UpgradeLightMinionsDamageCount = 0;
    public float UpgradeLightMinionDamagePercent = 0;

    /// <summary>
    /// Applies level steps on top of the current values, not the defaults: Damage 1 with
    /// UpgradeDamage 1 becomes 3 after Upgrade(2), and a second Upgrade(2) makes it 5. A zero or
    /// negative level changes nothing.
    /// </summary>
    public void Upgrade(int level)
    {
        for (int i = 0; i < level; i++)
        {
            // Every stat follows the same pattern, so int counts and float values alike grow
            // linearly with the level.
            TimeForRestore = TimeForRestore + UpgradeTimeForRestore;
            Damage = Damage + UpgradeDamage;
            FireDamage = FireDamage + UpgradeFireDamage;
            FreezeDamage = FreezeDamage + UpgradeFreezeDamage;
            PoisonDamage = PoisonDamage + UpgradePoisonDamage;
            LightDamage = LightDamage + UpgradeLightDamage;
            FreezeAreaSize = FreezeAreaSize + UpgradeFreezeAreaSize;
            FreezeAreaDuration = FreezeAreaDuration + UpgradeFreezeAreaDuration ;
            DamageAreaSize = DamageAreaSize + UpgradeDamageAreaSize ;
            DamageAreaValue = DamageAreaValue + UpgradeDamageAreaValue;
            PoisonAreaSize = PoisonAreaSize + UpgradePoisonAreaSize;
            PoisonAreaDamage = PoisonAreaDamage + UpgradePoisonAreaDamage;
            PoisonAreaDuration = PoisonAreaDuration + UpgradePoisonAreaDuration;
            PoisonAreaSlowly = PoisonAreaSlowly + UpgradePoisonAreaSlowly;
            LightMinionsDamageCount = LightMinionsDamageCount + UpgradeLightMinionsDamageCount;
            LightMinionDamagePercent = LightMinionDamagePercent + UpgradeLightMinionDamagePercent;
        }
    }
}
