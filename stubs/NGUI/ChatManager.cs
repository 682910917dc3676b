// Stand-in for NGUI's example ChatManager: the instance that participants add themselves to.
using System.Collections.Generic;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
	public static ChatManager instance;
	List<ChatParticipant> participants = new List<ChatParticipant>();

	void Awake() { instance = this; }

	void OnDestroy() { if (instance == this) instance = null; }

	public void AddParticipant(ChatParticipant participant) { participants.Add(participant); }
}
