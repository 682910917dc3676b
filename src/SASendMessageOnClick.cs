/*
 * On click, calls MethodName on Reciver via SendMessage; a missing method is ignored.
 */
using UnityEngine;

public class SASendMessageOnClick : SAOnClickAction   {
	
	public GameObject Reciver;
	public string MethodName;


	protected override void OnClick() {
		Reciver.SendMessage(MethodName, SendMessageOptions.DontRequireReceiver);
	}
	
}
