/*
 * Subclasses' OnClick runs on clicks of a DefaultPreviewButton on the same object, hooked once in
 * Awake.
 */
using UnityEngine;


public abstract class SAOnClickAction : MonoBehaviour  {
	   
	   protected abstract void OnClick();
	   
		// Use this for initialization
		void Awake () {

			DefaultPreviewButton button  = GetComponent<DefaultPreviewButton>();
			if(button != null) {
					button.addEventListener("click", new UnionAssets.FLE.EventHandlerFunction(OnClick));
			} 
		}

}
