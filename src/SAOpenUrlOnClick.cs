/*
 * Opens the url field through Application.OpenURL on each click.
 */
using UnityEngine;

public class SAOpenUrlOnClick : SAOnClickAction   {

	public string url;

	protected override void OnClick() {
		Application.OpenURL(url);
	}
}
