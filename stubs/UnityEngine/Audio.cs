// Stand-in for the Unity engine (not the engine): there is no sound device, so an AudioSource prints the name
// of each clip that it starts and keeps the clip's time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float fTimeLeft;

		public bool isPlaying { get { return fTimeLeft > 0; } }

		public void Play()
		{
			Console.WriteLine("play: " + clip.name + (loop ? " (loop)" : ""));
			fTimeLeft = loop ? float.PositiveInfinity : clip.length;
		}

		public void Stop() { fTimeLeft = 0; }

		public void PlayOneShot(AudioClip shot) { Console.WriteLine("play: " + shot.name); }

		internal void Advance(float seconds) { fTimeLeft -= seconds; }

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			clip = (AudioClip)CopyValue(((AudioSource)source).clip, map);
			loop = ((AudioSource)source).loop;
		}
	}
}
