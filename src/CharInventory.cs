/*
 * A plain counter of the energy drinks its object carries.
 */
using UnityEngine;

public class CharInventory : MonoBehaviour
{
    public int EnergyDrink;
}
