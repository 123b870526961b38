using System.Collections.Generic;
using elbeRo.Pooling;
using elbeRo.Singleton;
using UnityEngine;

namespace elbeRo.Audio
{
	#region Class: AudioManager

	/// <summary>
	/// Plays <see cref="AudioObject"/>s on pooled children that carry an AudioSource and an
	/// <see cref="AudioObjectComponent"/>, and keeps a volume factor per category. Play creates a
	/// manager when the scene has none.
	/// </summary>
	public class AudioManager : MonoBehaviourSingleton<AudioManager>
	{
		/// <summary>
		/// The category id of music, for <see cref="DuckCategory"/>.
		/// </summary>
		public static readonly int musicCategoryId = (int)CategoryType.Music;

		private readonly Dictionary<int, float> categoryVolumes = new Dictionary<int, float>();
		private readonly List<AudioObjectComponent> playing = new List<AudioObjectComponent>();
		private GameObject soundTemplate = null;

		#region Static Methods

		public static AudioObjectComponent Play(AudioObject audioObject)
		{
			return Play(audioObject, null);
		}

		/// <summary>
		/// Plays the sound, following parent when one is given. A looping sound that already plays
		/// for the same parent is not started again: that instance is returned. Null for a missing
		/// audio object.
		/// </summary>
		public static AudioObjectComponent Play(AudioObject audioObject, Transform parent)
		{
			if (!audioObject)
			{
				return null;
			}

			AudioManager manager = Instance ? Instance : new GameObject("AudioManager").AddComponent<AudioManager>();

			if (audioObject.IsLooping)
			{
				AudioObjectComponent running = manager.playing.Find(sound => sound.AudioObject == audioObject && sound.Target == parent);
				if (running)
				{
					return running;
				}
			}

			GameObject soundObject = GameObjectPool.Instantiate(manager.soundTemplate, manager.cachedTransform);
			soundObject.name = audioObject.name;
			soundObject.SetActive(true);

			AudioObjectComponent sound = soundObject.GetComponent<AudioObjectComponent>();
			manager.playing.Add(sound);
			sound.Play(audioObject, parent);
			return sound;
		}

		/// <summary>
		/// The volume factor of a category; 1 unless it was ducked.
		/// </summary>
		internal static float GetCategoryVolume(int categoryId)
		{
			float volume;
			return Instance && Instance.categoryVolumes.TryGetValue(categoryId, out volume) ? volume : 1.0f;
		}

		/// <summary>
		/// Called by a sound that has ended: it goes back to the pool.
		/// </summary>
		internal static void Release(AudioObjectComponent sound)
		{
			if (Instance)
			{
				Instance.playing.Remove(sound);
			}
			GameObjectPool.ReturnToPool(sound.gameObject);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sets the volume factor of a category (for example 0.5 for music while a dialog is open,
		/// 1 to restore it) and applies it to the sounds playing in it.
		/// </summary>
		public void DuckCategory(int categoryId, float volume)
		{
			categoryVolumes[categoryId] = volume;
			for (int i = 0; i < playing.Count; i++)
			{
				if (playing[i].AudioObject.CategoryId == categoryId)
				{
					playing[i].UpdateVolume();
				}
			}
		}

		protected override void OnAwake()
		{
			base.OnAwake();

			// The pooled sounds are copies of this inactive child.
			soundTemplate = new GameObject("Sound");
			soundTemplate.SetActive(false);
			soundTemplate.transform.parent = cachedTransform;
			soundTemplate.AddComponent<AudioSource>();
			soundTemplate.AddComponent<AudioObjectComponent>();
		}

		#endregion
	}

	#endregion
}
