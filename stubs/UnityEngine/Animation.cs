// Stand-in for the Unity engine: the legacy Animation component, which remembers the clip it was told to play (nothing moves).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
		// The clip last played or cross-faded to, null when stopped.
		string playing;

		// One state for each clip name asked for, made on demand; each copy starts with its own.
		[NonSerialized]
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		// No clip has an empty name: asking for one gives null, as for a clip the model lacks.
		public AnimationState this[string name]
		{
			get
			{
				if (string.IsNullOrEmpty(name)) return null;
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					state = new AnimationState();
					states[name] = state;
				}
				return state;
			}
		}

		public bool Play(string animation)
		{
			if (this[animation] == null) return false;
			playing = animation;
			return true;
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public bool IsPlaying(string name)
		{
			return playing != null && playing == name;
		}

		public void Stop()
		{
			playing = null;
		}
	}

	// A clip's playback settings, kept as set.
	public sealed class AnimationState : TrackedReference
	{
		public int layer { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }

		// Clips are placeholders one second long.
		public float length { get { return 1f; } }

		readonly List<Transform> mixingTransforms = new List<Transform>();

		internal AnimationState()
		{
		}

		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }

		public void RemoveMixingTransform(Transform mix) { mixingTransforms.Remove(mix); }
	}

	// Base of engine-owned objects that are not Objects; converts to false when missing.
	public class TrackedReference
	{
		internal TrackedReference()
		{
		}

		public static implicit operator bool(TrackedReference exists)
		{
			return (object)exists != null;
		}
	}
}
