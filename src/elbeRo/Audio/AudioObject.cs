using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Audio
{
	#region Class: AudioObject

	/// <summary>
	/// A sound asset: its clips, volume and category, how a clip is picked on each play and how the
	/// sound repeats. Played with <see cref="AudioManager.Play(AudioObject, Transform)"/>.
	/// </summary>
	public class AudioObject : ScriptableObject
	{
		[SerializeField]
		private List<AudioClip> clips = new List<AudioClip>();

		[SerializeField, Range(0.0f, 1.0f)]
		private float volume = 1.0f;

		[SerializeField]
		private CategoryType category = CategoryType.Sfx;

		[SerializeField]
		private PickType pickType = PickType.Random;

		[SerializeField]
		private LoopType loopType = LoopType.None;

		[NonSerialized]
		private int lastPick = -1;

		public float Volume
		{
			get { return volume; }
		}

		/// <summary>
		/// The category id used by <see cref="AudioManager.DuckCategory"/>.
		/// </summary>
		public int CategoryId
		{
			get { return (int)category; }
		}

		public LoopType LoopType
		{
			get { return loopType; }
		}

		/// <summary>
		/// True when the sound repeats until it is stopped.
		/// </summary>
		public bool IsLooping
		{
			get { return loopType != LoopType.None && loopType != LoopType.SequenceOnce; }
		}

		public int ClipCount
		{
			get { return clips.Count; }
		}

		#region Methods

		public AudioClip GetClip(int index)
		{
			return clips[index];
		}

		/// <summary>
		/// The index of the clip a new play starts with: Disabled always takes the first clip,
		/// Sequence the next one and then stays on the last, LoopStartingWithFirst the next one and
		/// wraps to the first, Random any, RandomNotTwice any but the previous pick. -1 without clips.
		/// </summary>
		public int PickClipIndex()
		{
			int count = clips.Count;
			if (count == 0)
			{
				return -1;
			}

			switch (pickType)
			{
				case PickType.Sequence:
					lastPick = Mathf.Min(lastPick + 1, count - 1);
					break;
				case PickType.LoopStartingWithFirst:
					lastPick = (lastPick + 1) % count;
					break;
				case PickType.Random:
					lastPick = UnityEngine.Random.Range(0, count);
					break;
				case PickType.RandomNotTwice:
					if (count == 1 || lastPick < 0)
					{
						lastPick = UnityEngine.Random.Range(0, count);
					}
					else
					{
						// Drawn from the other clips: the offset skips the previous pick.
						lastPick = (lastPick + UnityEngine.Random.Range(1, count)) % count;
					}
					break;
				default:
					lastPick = 0;
					break;
			}
			return lastPick;
		}

		#endregion
	}

	#endregion
}
