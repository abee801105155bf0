/*
 * Plays a clip chosen by name through one AudioSource. The first clip with a matching name plays
 * once, and an unknown name plays nothing.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer Instance;

	public AudioSource Source;
	public AudioClip[] Clips;

	void Awake()
	{
		Instance = this;
	}

	public void Play(string clipName, float volume)
	{
		for (int i = 0; i < Clips.Length; i++)
		{
			if (Clips[i].name == clipName)
			{
				Source.PlayOneShot(Clips[i], volume);
				return;
			}
		}
	}
}
