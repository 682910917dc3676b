/*
 * Scales the object so its width is XMaxSize percent of screen width, in Awake and, unless
 * calulateStartOnly is set, every FixedUpdate.
 */
using UnityEngine;


public class XScaleModifayer : MonoBehaviour {

	public float XMaxSize=10;
	public bool scaleDownOnly = false;
	public bool calulateStartOnly = false;
	
	void  Awake ()
	{
		Calculate ();
	}
	
	void  FixedUpdate ()
	{
		if (!calulateStartOnly) {
			Calculate ();
		}
	}
	
	public void  Calculate ()
	{
		Rect r = PreviewScreenUtil.getObjectBounds(this.gameObject);
		

		// E.g. a width of 1000 and XMaxSize 10 give 100; a measured width of 50 then gives scale
		// 2, doubling localScale.
		float targetSize= Screen.width/100f*XMaxSize;
		
		if (r.width<targetSize && scaleDownOnly) {
			return;		
		}		
		
		float scale = targetSize/r.width;
		transform.localScale=transform.localScale * scale;
	}
}
