using UnityEngine;

public class LoadingUI : UIMaster {

	public Transform loadingText;
	AsyncOperation async;
	int progress = 0;

	// Use this for initialization
	void Start () {
		LoadLevel ();
	}

	void LoadLevel()
	{
		async = Application.LoadLevelAsync ("Main");
	}
	// Update is called once per frame
	void Update () {
		if (loadingText.gameObject.activeSelf)
			loadingText.gameObject.SetActive (false);
		else
			loadingText.gameObject.SetActive (true);
	}
}
