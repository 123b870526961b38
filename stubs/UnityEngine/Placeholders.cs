// Stand-in for the Unity engine: art and sound placeholders (Sprite, Texture, Texture2D,
// Material, Shader, Renderer, SkinnedMeshRenderer, ParticleSystem, AudioClip, AudioSource,
// CanvasGroup). Nothing is drawn or heard; they keep what was set and asked of them.
// Serialized data uses Unity's field names (m_Xxx).
using System;

namespace UnityEngine
{
	public sealed class Sprite : Object { }

	public class Texture : Object { }

	public sealed class Texture2D : Texture { }

	public sealed class Shader : Object { }

	public class Material : Object
	{
		[SerializeField]
		private Texture m_MainTexture;

		[SerializeField]
		private Shader m_Shader;

		public Material() { }

		/// <summary>A copy of another material, named as Unity names instances.</summary>
		public Material(Material source)
		{
			name = source.name + " (Instance)";
			m_MainTexture = source.m_MainTexture;
			m_Shader = source.m_Shader;
		}

		public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }

		public Shader shader { get => m_Shader; set => m_Shader = value; }
	}

	public class Renderer : Component
	{
		[SerializeField]
		private Material[] m_Materials = new Material[0];

		[NonSerialized]
		private bool ownsMaterials;

		/// <summary>This renderer's own copies of its materials, made on first use as in Unity.</summary>
		public Material[] materials
		{
			get
			{
				if (!ownsMaterials)
				{
					ownsMaterials = true;
					for (int i = 0; i < m_Materials.Length; i++)
					{
						m_Materials[i] = m_Materials[i] ? new Material(m_Materials[i]) : null;
					}
				}
				return m_Materials;
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public sealed class ParticleSystem : Component
	{
		[field: NonSerialized]
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public sealed class AudioClip : Object
	{
		[SerializeField]
		private float m_Length;

		/// <summary>Seconds; a blank clip lasts 0 seconds unless its asset says otherwise.</summary>
		public float length => m_Length;
	}

	/// <summary>Plays nothing: a clip counts as playing until its length has passed (or until stopped, when it loops).</summary>
	public class AudioSource : Behaviour
	{
		[SerializeField]
		private AudioClip m_Clip;

		[SerializeField]
		private float m_Volume = 1f;

		[SerializeField]
		private float m_Pitch = 1f;

		[SerializeField]
		private bool m_Loop;

		[NonSerialized]
		private bool playing;
		[NonSerialized]
		private bool paused;
		[NonSerialized]
		private float playedBefore;
		[NonSerialized]
		private float startTime;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public float volume { get => m_Volume; set => m_Volume = value; }
		public float pitch { get => m_Pitch; set => m_Pitch = value; }
		public bool loop { get => m_Loop; set => m_Loop = value; }

		public bool isPlaying => playing && !paused && (m_Loop || Played < (m_Clip ? m_Clip.length : 0f));

		private float Played => playedBefore + (paused ? 0f : Time.time - startTime);

		public void Play()
		{
			playing = true;
			paused = false;
			playedBefore = 0f;
			startTime = Time.time;
		}

		public void Stop() => playing = paused = false;

		public void Pause()
		{
			if (playing && !paused)
			{
				playedBefore = Played;
				paused = true;
			}
		}

		public void UnPause()
		{
			if (paused)
			{
				paused = false;
				startTime = Time.time;
			}
		}
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField]
		private float m_Alpha = 1f;

		public float alpha { get => m_Alpha; set => m_Alpha = value; }
	}
}
