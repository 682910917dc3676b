// Stand-in for Stan's Assets' PreviewScreenUtil: getObjectBounds gives the screen-space rectangle around the
// object's renderers, each taken as a box of its world position and lossyScale, seen through the main camera.
using UnityEngine;

public static class PreviewScreenUtil
{
	public static Rect getObjectBounds(GameObject obj)
	{
		Camera cam = Camera.main;
		float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
		if (cam != null)
			foreach (Renderer r in obj.GetComponentsInChildren<Renderer>())
				for (int corner = 0; corner < 8; corner++)
				{
					Vector3 local = new Vector3((corner & 1) == 0 ? -0.5f : 0.5f, (corner & 2) == 0 ? -0.5f : 0.5f, (corner & 4) == 0 ? -0.5f : 0.5f);
					Vector3 p = cam.WorldToScreenPoint(r.transform.TransformPoint(local));
					if (p.z <= 0) continue;
					minX = System.Math.Min(minX, p.x);
					minY = System.Math.Min(minY, p.y);
					maxX = System.Math.Max(maxX, p.x);
					maxY = System.Math.Max(maxY, p.y);
				}
		if (minX > maxX) return new Rect(0, 0, 0, 0);
		return new Rect(minX, minY, maxX - minX, maxY - minY);
	}
}
