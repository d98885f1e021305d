/*
 * Indexes child AudioSources by object name on Awake, the last one winning on duplicate names, and
 * plays one by name through the static instance. Unknown names are ignored, a negative volume
 * keeps the current volume, and restart false leaves a playing sound alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundEffects : MonoBehaviour
{
	public static SoundEffects script;

	private Dictionary<string, AudioSource> _sources = new Dictionary<string, AudioSource>();

	public void Awake()
	{
		script = this;
		foreach (AudioSource source in GetComponentsInChildren<AudioSource>())
		{
			_sources[source.name] = source;
		}
	}

	public void play(string name, float volume = -1f, bool restart = true, float pitch = 1f)
	{
		AudioSource source;
		if (!_sources.TryGetValue(name, out source) || (!restart && source.isPlaying))
		{
			return;
		}
		if (volume >= 0f)
		{
			source.volume = volume;
		}
		source.pitch = pitch;
		source.Play();
	}
}
