/*
 * Holds prestige tuning values: a coin maximum, a gem count defaulting to 10 and a modifier
 * defaulting to 1.
 */
using UnityEngine;

public class Prestige : GameMaster 
{
    public double maxCoins;
    public int numberOfGems = 10;
    public float modifier = 1f;
}
