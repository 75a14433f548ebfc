// Stand-in for the Unity engine (not the engine): animation clips that only keep time; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class AnimationState
	{
		public float speed = 1;
		internal float time;
		internal float length;
		public float normalizedTime { get { return time / length; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }

		public AnimationState this[string name] { get { return states[name]; } }

		// Starts the clip unless it is the one still playing.
		public bool Play(string animation)
		{
			AnimationState state = states[animation];
			if (state != playing) {
				playing = state;
				state.time = 0;
			}
			return true;
		}

		internal void Advance(float deltaTime)
		{
			if (playing != null) {
				playing.time += deltaTime * playing.speed;
				if (playing.time >= playing.length) {
					playing = null;
				}
			}
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			base.CopyFrom(source, map);
			foreach (var pair in ((Animation)source).states) {
				states[pair.Key] = new AnimationState { length = pair.Value.length };
			}
		}
	}
}
