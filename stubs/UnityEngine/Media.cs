// Stand-in for the Unity engine (not Unity itself): rendering, text, audio and animation kept as
// data only. Nothing is drawn or heard; the host's `show` prints this state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 256, height = 256;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			colors = new Dictionary<string, Color>(source.colors);
		}
		/// <summary>
		/// The property name is ignored and only the main texture offset changes, whereas Unity
		/// sets the named property's offset.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) => mainTextureOffset = offset;
		/// <summary>An unset colour reads as transparent black.</summary>
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : new Color(0, 0, 0, 0);
		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>Each renderer has its own material; Instantiate copies it.</summary>
		public Material material = new Material();
	}
	public class TrailRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, isPlaying;
		/// <summary>
		/// isPlaying stays true once set here, while in Unity it goes back to false when a clip
		/// that does not loop ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length;
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationState
	{
		public string name;
		public float time, length;
		public WrapMode wrapMode;
	}

	/// <summary>Clips by name; Play and CrossFade mark the clip that plays.</summary>
	public class Animation : Component
	{
		public List<AnimationState> states = new List<AnimationState>();
		public string playing;

		public void AddClip(AnimationClip clip, string newName) => states.Add(new AnimationState { name = newName, length = clip.length });
		public AnimationState this[string clipName] => states.Find(s => s.name == clipName);
		public bool Play(string clipName) => Play(clipName, PlayMode.StopSameLayer);
		public bool Play(string clipName, PlayMode mode)
		{
			if (this[clipName] == null) return false;
			playing = clipName;
			return true;
		}
		/// <summary>
		/// The fade length and mode are ignored and the clip switches at once, with none of Unity's
		/// blending.
		/// </summary>
		public void CrossFade(string clipName, float fadeLength, PlayMode mode) => Play(clipName, mode);
	}
}
