/*
 * Moves the show room camera to a CameraPoint over a given time, blending position and rotation
 * each frame, and then runs a completion callback. A new request kills the running move, whose
 * callback then never fires. A static event is raised each time the component is enabled.
 */
using Explorers.GameLogic.Dinosaurs;
using Explorers.ShowRoom;
using elbeRo.General;
using elbeRo.Singleton;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Explorers.ShowRoom
{
	/// <summary>
	/// Class for controlling the camera
	/// </summary>
	[AddComponentMenu("Explorers/ShowRoom/ShowRoom Camera Controller")]
	public sealed class ShowRoomCameraController : WeakMonoBehaviourSingleton<ShowRoomCameraController>
	{
		public static event Action OnCameraControllerActive = delegate { };

		private elbeRo.General.Coroutine moveCoroutine;

		protected override void OnEnable()
		{
			OnCameraControllerActive();
		}

		public void MoveToCameraPoint(CameraPoint cameraPoint, float time, Action onComplete)
		{
			if (moveCoroutine != null)
			{
				moveCoroutine.KillCoroutine();
			}

			this.moveCoroutine = elbeRo.General.Coroutine.Create(Move(cameraPoint, time, onComplete));
		}

		private IEnumerator Move(CameraPoint cameraPoint, float time, Action onComplete)
		{
			float elapsedTime = 0;

			Vector3 startPosition = transform.position;
			Quaternion startRotation = transform.rotation;

			// The blend factor is elapsedTime / time: with a time of 0.5 and 0.1 elapsed, the
			// camera sits 20% of the way from its start pose. A time of zero or less skips the
			// loop.
			while (elapsedTime < time)
			{
				transform.position = Vector3.Lerp(startPosition, cameraPoint.transform.position, elapsedTime / time);
				transform.rotation = Quaternion.Lerp(startRotation, cameraPoint.transform.rotation, elapsedTime / time);

				yield return new WaitForEndOfFrame();

				elapsedTime += Time.deltaTime;
			}

			// The loop stops with a factor short of 1, so the pose is set exactly here before
			// onComplete runs.
			transform.position = cameraPoint.transform.position;
			transform.rotation = cameraPoint.transform.rotation;

			onComplete();
		}
	}
}
