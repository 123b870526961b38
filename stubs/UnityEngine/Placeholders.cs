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
	}

	public sealed class AudioClip : Object
	{
		[SerializeField]
		private float m_Length;

		/// <summary>Seconds; a blank clip lasts 0 seconds unless its asset says otherwise.</summary>
		public float length => m_Length;
	}

	/// <summary>Plays nothing.</summary>
	public class AudioSource : Behaviour
	{
		[SerializeField]
		private AudioClip m_Clip;

		[SerializeField]
		private float m_Volume = 1f;

		[SerializeField]
		private bool m_Loop;

		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public float volume { get => m_Volume; set => m_Volume = value; }
		public bool loop { get => m_Loop; set => m_Loop = value; }

		public void Play() { }

		public void Stop() { }

		public void Pause() { }

		public void UnPause() { }
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField]
		private float m_Alpha = 1f;

		public float alpha { get => m_Alpha; set => m_Alpha = value; }
	}
}
