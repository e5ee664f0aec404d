using UnityEngine;

/// <summary>
/// Serializable lets Unity show and save these fields in the inspector.
/// </summary>
[System.Serializable]
public class Potion
{
    public float fRegen; //How often to update the player's HP/TP
    public int iTimer; //How long does the effect last for
    public int iCost; //How much does this item cost
    public int iLimit; //How many of these can a player have in their inventory at one time
    public int iCount; //How many of these does the player currently have
}
