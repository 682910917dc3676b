/*
 * Spins its object each frame by three per-axis speeds, in degrees per second, scaled by frame
 * time.
 */
using UnityEngine;

public class RotateThis : GameMaster
{
    public float rotateSpeedx = 100f;
    public float rotateSpeedy = 100f;
    public float rotateSpeedz = 100f;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(rotateSpeedx, rotateSpeedy, rotateSpeedz) * Time.deltaTime);
    }
}
