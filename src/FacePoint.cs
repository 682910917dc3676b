/*
 * Turns this object every frame to face a fixed world-space point.
 */
using UnityEngine;

public class FacePoint : MonoBehaviour
{
    /*Variables*/
    public Vector3 pointToLookAt;

    private void Update()
    {
        this.transform.LookAt(pointToLookAt);
    }

}
