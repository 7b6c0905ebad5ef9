// Stand-in for the tween plug-in's named tween event, written for this project's scripts.
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public string tweenName;
	public bool playing { get; private set; }

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>())
			if (e.tweenName == name) return e;
		return null;
	}

	public void Play()
	{
		playing = true;
	}
}
