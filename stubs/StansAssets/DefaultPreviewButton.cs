// Stand-in for Stan's Assets' DefaultPreviewButton: an event dispatcher whose click (OnClick) dispatches "click".
using UnityEngine;

public class DefaultPreviewButton : UnionAssets.FLE.EventDispatcher
{
	void OnClick() { dispatch("click"); }
}
