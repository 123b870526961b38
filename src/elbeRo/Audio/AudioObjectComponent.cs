using UnityEngine;

namespace elbeRo.Audio
{
	#region Class: AudioObjectComponent

	/// <summary>
	/// One playing sound, made by <see cref="AudioManager"/>. It plays the clips of its
	/// <see cref="AudioObject"/> on its AudioSource as the loop type says, follows its target
	/// Transform, and goes back to the manager's pool when it ends or is stopped.
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class AudioObjectComponent : MonoBehaviour
	{
		private AudioSource source = null;
		private AudioObject audioObject = null;
		private Transform target = null;
		private bool followsTarget = false;
		private int clipIndex = -1;
		private float clipTimeLeft = 0.0f;

		public AudioObject AudioObject
		{
			get { return audioObject; }
		}

		public Transform Target
		{
			get { return target; }
		}

		public bool IsPaused { get; private set; }

		public bool IsPlaying { get; private set; }

		#region Methods

		/// <summary>
		/// Starts the sound; with a target it follows that Transform and stops when the target is
		/// destroyed.
		/// </summary>
		internal void Play(AudioObject audioObject, Transform target)
		{
			this.audioObject = audioObject;
			this.target = target;
			followsTarget = target != null;
			source = GetComponent<AudioSource>();
			IsPaused = false;
			IsPlaying = true;
			FollowTarget();
			UpdateVolume();
			PlayClip(audioObject.PickClipIndex());
		}

		public void Stop()
		{
			if (!IsPlaying)
			{
				return;
			}
			IsPlaying = false;
			IsPaused = false;
			source.Stop();
			AudioManager.Release(this);
		}

		public void Pause()
		{
			if (IsPlaying && !IsPaused)
			{
				IsPaused = true;
				source.Pause();
			}
		}

		public void Continue()
		{
			if (IsPlaying && IsPaused)
			{
				IsPaused = false;
				source.UnPause();
			}
		}

		/// <summary>
		/// Applies the asset volume times the category volume of the manager.
		/// </summary>
		internal void UpdateVolume()
		{
			source.volume = audioObject.Volume * AudioManager.GetCategoryVolume(audioObject.CategoryId);
		}

		private void PlayClip(int index)
		{
			if (index < 0)
			{
				Stop();
				return;
			}
			clipIndex = index;
			AudioClip clip = audioObject.GetClip(index);
			source.clip = clip;
			source.loop = audioObject.LoopType == LoopType.Clip;
			source.Play();
			clipTimeLeft = clip ? clip.length : 0.0f;
		}

		/// <summary>
		/// The clip after the current one by the loop type, or -1 when the sound ends.
		/// </summary>
		private int GetNextClipIndex()
		{
			int last = audioObject.ClipCount - 1;
			switch (audioObject.LoopType)
			{
				case LoopType.Clip:
					return clipIndex;
				case LoopType.Sequence:
					return clipIndex < last ? clipIndex + 1 : 0;
				case LoopType.SequenceLoopLast:
					return Mathf.Min(clipIndex + 1, last);
				case LoopType.SequenceRandomOrder:
					return Random.Range(0, last + 1);
				case LoopType.SequenceOnce:
					return clipIndex < last ? clipIndex + 1 : -1;
				default:
					return -1;
			}
		}

		private void FollowTarget()
		{
			if (target)
			{
				transform.position = target.position;
			}
		}

		#endregion

		#region Unity Messages

		private void Update()
		{
			if (!IsPlaying)
			{
				return;
			}
			if (followsTarget && !target)
			{
				Stop();
				return;
			}
			FollowTarget();

			// A looping clip plays on by itself; the other loop types move on when the clip ends.
			if (IsPaused || audioObject.LoopType == LoopType.Clip)
			{
				return;
			}
			clipTimeLeft -= Time.deltaTime;
			if (clipTimeLeft <= 0.0f)
			{
				PlayClip(GetNextClipIndex());
			}
		}

		#endregion
	}

	#endregion
}
