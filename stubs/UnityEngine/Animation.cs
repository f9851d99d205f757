/*
 * Plain stand-in for Unity's legacy Animation: clips carry only events, a clip lasts until its
 * latest event, and a playing state sends each event it passes to the object's components.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { return states[name]; }
		}

		public bool isPlaying
		{
			get { return states.Values.Any(s => s.playing); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
		}

		// Stops the other states, as the default play mode does; a stopped state starts from its start.
		public void Play(string animation)
		{
			foreach (AnimationState state in states.Values)
			{
				if (state != states[animation])
				{
					state.Stop();
				}
			}
			states[animation].playing = true;
		}

		internal void Advance(float seconds)
		{
			foreach (AnimationState state in states.Values.Where(s => s.playing).ToArray())
			{
				float from = state.time;
				state.time += seconds * state.speed;
				foreach (AnimationEvent e in state.clip.events.ToArray())
				{
					if (state.speed > 0 ? e.time > from && e.time <= state.time : state.speed < 0 && e.time < from && e.time >= state.time)
					{
						SendMessage(e.functionName, e.intParameter);
					}
				}
				if (state.speed > 0 && state.time >= state.clip.length || state.speed < 0 && state.time <= 0)
				{
					state.Stop();
				}
			}
		}
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		internal float time;
		public float speed = 1;

		public float normalizedTime
		{
			get { return clip.length == 0 ? 0 : time / clip.length; }
			set { time = value * clip.length; }
		}

		internal void Stop()
		{
			playing = false;
			time = 0;
		}
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

		public float length
		{
			get { return events.Count == 0 ? 0 : events.Max(e => e.time); }
		}

		public void AddEvent(AnimationEvent evt)
		{
			events.Add(evt);
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public int intParameter;
	}
}
