/*
 * Plain per-enemy stat fields on a Unity component, with no behaviour of their own.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float Health;
    public float Damage;
    // Downward speed is negative.
    public float ConstantDownSpeed;
    public int Money;
    public float Armor;
}
