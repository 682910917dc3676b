/*
 * Spawns floating HUD text over world objects. Each public Add method passes one of the prefab
 * transforms to AddHudText, which clones it under hudPosition and attaches a UIFollowTarget set up
 * with the target and both cameras.
 */
using UnityEngine;

public class HudTextUI : UIMaster {
	public Transform scoreHudText;
	public Transform gemHudText;
	public Transform kingHudText;
	public Transform villagerHudText;
	public Transform soldierHudText;
	public Transform hudPosition;
	public UISprite coinSprite;
	public Color xpColor;
	public Camera uiCamera;
	public Camera gameCamera;
	
	public GameObject AddCoinText(Transform target) {
		return AddHudText(target, scoreHudText);
	}
	
	public GameObject AddGemText(Transform target) {
		return AddHudText(target, gemHudText);
	}
	
	public GameObject AddKingText(Transform target) {
		return AddHudText(target, kingHudText);
	}
	
	public GameObject AddVillagerText(Transform target) {
		return AddHudText(target, villagerHudText);
	}

	public GameObject AddSoldierText(Transform target) {
		return AddHudText(target, soldierHudText);
	}
	
	public GameObject AddHudText(Transform target, Transform hudText) {
		Transform text = Instantiate(hudText);
		// Setting parent keeps the world scale, so the local scale is reset afterwards to make the
		// clone's local scale 1 under hudPosition.
		text.parent = hudPosition;
		text.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		text.localPosition = target.position;
		text.gameObject.AddComponent<UIFollowTarget>().target = target;
		text.gameObject.GetComponent<UIFollowTarget>().uiCamera = uiCamera;
		text.gameObject.GetComponent<UIFollowTarget>().gameCamera = gameCamera;
		text.gameObject.GetComponent<UIFollowTarget>().disableIfInvisible = true;
		
		// The caller receives the clone's GameObject; King takes its HUDText component from it.
		return text.gameObject;
	}
}
