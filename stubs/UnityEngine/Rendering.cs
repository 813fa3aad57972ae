// Stand-in for Unity's renderer, animator and audio components (UnityEngine). Nothing is drawn or
// heard: SpriteRenderer keeps its sprite and colour, Animator keeps its parameters (no clips, so no
// animation events) and answers IsName for a state that a bool or the last trigger names,
// AudioSource is playing from Play() for its clip's length on the simulated clock.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public int sortingOrder;
		public Material material = new Material();
		internal override Component CloneFor(GameObject g)
		{
			Renderer r = (Renderer)MemberwiseClone();
			r.material = new Material { color = material.color };
			return r;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public struct AnimatorStateInfo
	{
		internal Animator animator;
		public bool IsName(string name) => animator.bools.TryGetValue(name, out bool b) && b || animator.lastTrigger == name;
	}

	public class Animator : Behaviour
	{
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal Dictionary<string, float> floats = new Dictionary<string, float>();
		internal string lastTrigger;
		public RuntimeAnimatorController runtimeAnimatorController;
		public void SetBool(string n, bool v) => bools[n] = v;
		public bool GetBool(string n) => bools.TryGetValue(n, out bool v) && v;
		public void SetFloat(string n, float v) => floats[n] = v;
		public void SetTrigger(string n) => lastTrigger = n;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { animator = this };
		internal override Component CloneFor(GameObject g)
		{
			Animator a = (Animator)MemberwiseClone();
			a.bools = new Dictionary<string, bool>(bools);
			a.floats = new Dictionary<string, float>(floats);
			return a;
		}
	}

	public class AudioSource : Behaviour
	{
		float _volume = 1f, startedAt = float.NegativeInfinity, pausedLeft = -1f;
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
		public bool isPlaying => clip != null && enabled && pausedLeft < 0f && (loop && startedAt > float.NegativeInfinity || Time.time < startedAt + clip.length);
		public void Play() { startedAt = Time.time; pausedLeft = -1f; }
		public void PlayDelayed(float delay) { startedAt = Time.time + delay; pausedLeft = -1f; }
		public void Stop() { startedAt = float.NegativeInfinity; pausedLeft = -1f; }
		public void Pause() { if (isPlaying) pausedLeft = startedAt + clip.length - Time.time; }
	}
}
