// Stand-in for NGUI's example ChatManager: the participants take turns saying a line through their HUD text.
using System.Collections.Generic;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
	public static ChatManager instance;
	public string[] lines = { "Hello!", "Fine weather today.", "Long live the king!" };
	public float interval = 2;
	List<ChatParticipant> participants = new List<ChatParticipant>();
	float waited;
	int turn;

	void Awake() { instance = this; }

	void OnDestroy() { if (instance == this) instance = null; }

	public void AddParticipant(ChatParticipant participant) { participants.Add(participant); }

	void Update()
	{
		waited += Time.deltaTime;
		if (waited < interval) return;
		waited = 0;
		participants.RemoveAll(p => p == null);
		if (participants.Count == 0 || lines.Length == 0) return;
		ChatParticipant speaker = participants[turn % participants.Count];
		if (speaker.hudText != null) speaker.hudText.Add(lines[turn % lines.Length], Color.white, interval);
		turn++;
	}
}
