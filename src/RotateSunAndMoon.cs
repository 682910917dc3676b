/*
 * Spins its object about Y at seven degrees per second.
 */
using UnityEngine;

public class RotateSunAndMoon : GameMaster
{
    void Update()
    {
        transform.Rotate(new Vector3(0, 7, 0) * Time.deltaTime);
    }
}
