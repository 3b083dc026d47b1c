using UnityEngine;

/// <summary>
/// Plays the game's sounds by name through the AudioSource on its object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioManager : Singleton<AudioManager>
{
	private const int DotSoundCount = 10;

	public AudioClip[] clips;

	private AudioSource source;

	protected override void SingletonAwake()
	{
		source = GetComponent<AudioSource>();
	}

	public void PlaySound(string name)
	{
		foreach (AudioClip clip in clips)
		{
			if (clip.name == name)
			{
				source.PlayOneShot(clip);
				return;
			}
		}
	}

	/// <summary>
	/// The sound of a chain of dotCount dots ("Dot 1" to "Dot 10", longer chains keep the last),
	/// or the square sound.
	/// </summary>
	public void PlayDotSound(int dotCount, bool squareFormed)
	{
		if (squareFormed)
		{
			PlaySound("Square");
		}
		else
		{
			PlaySound("Dot " + Mathf.Clamp(dotCount, 1, DotSoundCount));
		}
	}
}
