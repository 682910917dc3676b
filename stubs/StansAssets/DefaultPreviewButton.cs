// Stand-in for Stan's Assets' DefaultPreviewButton: an event dispatcher whose click (Click, raised by the player)
// dispatches "click". Not NGUI's OnClick message: that would also reach its actions' own OnClick directly.
using UnityEngine;

public class DefaultPreviewButton : UnionAssets.FLE.EventDispatcher
{
	public void Click() { dispatch("click"); }
}
