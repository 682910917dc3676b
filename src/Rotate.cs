using UnityEngine;

public class Rotate : MonoBehaviour {
	public Vector3 axis;
	public float rate;

	// Update is called once per frame
	void Update () {
		transform.Rotate (axis * Time.deltaTime * rate);
	}
}
