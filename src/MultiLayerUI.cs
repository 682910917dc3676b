/*
 * Lets example UI toggles change EasyTouch's auto-select and auto-update settings and add or
 * remove physics layers 8, 9 and 10 from its 3D pick mask.
 */
using UnityEngine;

public class MultiLayerUI : MonoBehaviour {

	public void SetAutoSelect( bool value){
		EasyTouch.SetEnableAutoSelect( value);
	}
	
	public void SetAutoUpdate( bool value){
		EasyTouch.SetAutoUpdatePickedObject( value);
	}
	
	public void Layer1( bool value){
		
		LayerMask lm = EasyTouch.Get3DPickableLayer();
		if (value)
		{
			lm |= 1<<8;
		}
		else
		{
			// Inverting, OR-ing the bit and inverting again gives the old mask with this bit
			// cleared and every other bit kept: 0b1100000000 becomes 0b1000000000.
			lm = ~lm;
			lm= ~(lm |(1<<8));
		}
		
		EasyTouch.Set3DPickableLayer(lm);
	}
	
	public void Layer2( bool value){
		
		LayerMask lm = EasyTouch.Get3DPickableLayer();
		if (value)
		{
			lm |= 1<<9;
		}
		else
		{
			lm = ~lm;
			lm= ~(lm |(1<<9));
		}
		
		EasyTouch.Set3DPickableLayer(lm);
	}

	public void Layer3( bool value){
		
		LayerMask lm = EasyTouch.Get3DPickableLayer();
		if (value)
		{
			lm |= 1<<10;
		}
		else
		{
			lm = ~lm;
			lm= ~(lm |(1<<10));
		}
		
		EasyTouch.Set3DPickableLayer(lm);
	}

}
