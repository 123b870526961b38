/*
 * Turns Unity touch input into events and per-object messages. A coroutine created in the
 * constructor calls UpdateTouch every frame, which hands each touch to ProcessTouch. ProcessTouch
 * raycasts from the main camera to find the object under the finger. The touches dictionary
 * remembers, per finger id, the object last under that finger, so moves can raise exit and enter
 * pairs and ends can name the last object. In single-touch mode the same dictionary decides which
 * finger is followed, and Pause and DoReset clear it.
 */
using elbeRo.Extensions;
using elbeRo.General;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Input
{
	public class TouchManager : IPausable, IReset
	{
		protected General.Coroutine updateCoroutine = null;

        public event Action<Touch> OnTouchBegin = null;
        public event Action<Touch> OnTouchMoved = null;
        public event Action<Touch> OnTouchEnded = null;

        public event Action<Touch, GameObject> OnTouchColliderExit = null;
        public event Action<Touch, GameObject> OnTouchColliderEnter = null;
        public event Action<Touch, GameObject> OnTouchColliderEnded = null;
        public event Action<Touch, GameObject> OnTouchColliderBegin = null;
        public event Action<Touch, GameObject> OnTouchColliderMove = null;

        /// <summary>
        /// Maps finger id to the object under it, or null when over nothing. An entry is added on
        /// Began, even over empty space, and removed only on Ended or Canceled, or when Pause or
        /// DoReset clear the map.
        /// </summary>
        protected Dictionary<int, GameObject> touches = new Dictionary<int, GameObject>();

		/// <summary>
		/// The default LayerMask has value 0. A manager built without an argument therefore
		/// raycasts against no layers, every touch resolves to a null object, and only the plain
		/// touch events fire.
		/// </summary>
		public TouchManager(LayerMask layerMask = new LayerMask())
		{
			LayerMask = layerMask;
			updateCoroutine = General.Coroutine.Create(Update(), true, null);

            NotifyCollider = true;
            AllowMultiTouch = false;
        }

		~TouchManager()
		{
			if (updateCoroutine != null)
			{
				updateCoroutine.KillCoroutine();
				updateCoroutine = null;
			}
			touches.Clear();
		}

        public bool IsPaused { get; private set; }
        public LayerMask LayerMask { get; set; }

        public bool NotifyCollider { get; set; }
        public bool AllowMultiTouch { get; set; }

		/// <summary>
		/// Casts through all colliders in LayerMask along the screen ray and keeps the hit that
		/// ClosestHit selects. The rigidbody's object is preferred, so a touch on a child collider
		/// reports the object that owns the body. Logs an error and returns null when there is no
		/// main camera.
		/// </summary>
		protected virtual GameObject GetGameObject(Vector2 screenPosition)
		{
			if (!Camera.main)
			{
				Debug.LogError("Camera has been destroyed or is not set, touch input will not be recognized");
			}
			else
			{
				var ray = Camera.main.ScreenPointToRay(screenPosition);
				RaycastHit[] hits = Physics.RaycastAll(ray, Mathf.Infinity, LayerMask.value);
				if (hits.Length > 0)
				{
					var hit = hits.ClosestHit();
					if (hit.rigidbody)
					{
						return hit.rigidbody.gameObject;
					}
					return hit.collider.gameObject;
				}
			}
			return null;
		}

		protected System.Collections.IEnumerator Update()
		{
			while (true)
			{
				UpdateTouch();
				yield return null;
			}
		}

		/// <summary>
		/// In single-touch mode a touch is handled only when no finger is tracked or it is the
		/// tracked finger. Example: finger 0 begins and is stored; finger 1 then begins while
		/// finger 0 is held. The map has one entry and no key 1, so finger 1 is ignored until
		/// finger 0 ends. When two fingers begin in the same frame, the first in the array wins.
		/// </summary>
		public void UpdateTouch()
		{
			Touch[] inputTouches = InputHelper.Touches;
			var length = inputTouches.Length;
			for (int i = 0; i < length; ++i)
			{
				Touch touch = inputTouches[i];
				if (!AllowMultiTouch)
				{
					if (touches.Count == 0 || touches.ContainsKey(touch.fingerId))
					{
						ProcessTouch(touch);
					}
				}
				else
				{
					ProcessTouch(touch);
				}
			}
		}

        public void ProcessTouch(Touch touch)
        {
            // Began always records the finger, even with a null object, so a touch on empty space
            // still claims single-touch mode.
            if (touch.phase == TouchPhase.Began)
            {
                var newGameObject = GetGameObject(touch.position);
                touches[touch.fingerId] = newGameObject;

                if (OnTouchBegin != null)
                {
                    OnTouchBegin(touch);
                }
                if (newGameObject && OnTouchColliderBegin != null)
                {
                    OnTouchColliderBegin(touch, newGameObject);
                }
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                // This stays null for a finger with no entry, for example after Pause or DoReset
                // cleared the map while the finger stayed down. Its first move then acts like
                // entering from nothing.
                GameObject currentTouchGameObject;
                touches.TryGetValue(touch.fingerId, out currentTouchGameObject);
                var newGameObject = GetGameObject(touch.position);

                // Destroyed Unity objects compare false, so an object destroyed since the last
                // frame gets no exit. Moving onto nothing raises exit. Moving onto a different
                // object raises exit for the old one, if any, and then enter for the new one.
                // Staying on the same object raises neither.
                if (!newGameObject && currentTouchGameObject)
                {
                    if (NotifyCollider)
                    {
                        currentTouchGameObject.gameObject.SendMessage("OnTouchExit", touch, SendMessageOptions.DontRequireReceiver);
                    }
                    if (OnTouchColliderExit != null)
                    {
                        OnTouchColliderExit(touch, currentTouchGameObject);
                    }
                }
                else if (newGameObject && newGameObject != currentTouchGameObject)
                {
                    if (currentTouchGameObject)
                    {
                        if (NotifyCollider)
                        {
                            currentTouchGameObject.gameObject.SendMessage("OnTouchExit", touch, SendMessageOptions.DontRequireReceiver);
                        }
                        if (OnTouchColliderExit != null)
                        {
                            OnTouchColliderExit(touch, currentTouchGameObject);
                        }
					}

					if (NotifyCollider)
                    {
						newGameObject.gameObject.SendMessage("OnTouchEnter", touch, SendMessageOptions.DontRequireReceiver);
                    }
                    if (OnTouchColliderEnter != null)
                    {
                        OnTouchColliderEnter(touch, newGameObject);
                    }
                }

                // Stored after the exit and enter checks, so those comparisons see the previous
                // frame's object.
                touches[touch.fingerId] = newGameObject;
                if (newGameObject)
                {
                    if (NotifyCollider)
                    {
                        newGameObject.gameObject.SendMessage("OnTouchMove", touch, SendMessageOptions.DontRequireReceiver);
                    }
                    if (OnTouchColliderMove != null)
                    {
                        OnTouchColliderMove(touch, newGameObject);
                    }
                }

                // Raised on every move, even over nothing, after the collider callbacks.
                // Stationary touches match no branch and raise nothing.
                if (OnTouchMoved != null)
                {
                    OnTouchMoved(touch);
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // Ending sends the OnTouchExit message and raises OnTouchColliderEnded.
                // OnTouchEnded fires even for fingers that were never tracked.
                GameObject gameObject;
                if (touches.TryGetValue(touch.fingerId, out gameObject))
                {
                    if (gameObject)
                    {
                        if (NotifyCollider)
                        {
                            gameObject.gameObject.SendMessage("OnTouchExit", touch, SendMessageOptions.DontRequireReceiver);
                        }
                        if (OnTouchColliderEnded != null)
                        {
                            OnTouchColliderEnded(touch, gameObject);
                        }
                    }

                    touches.Remove(touch.fingerId);
                }

                if (OnTouchEnded != null)
                {
                    OnTouchEnded(touch);
                }
            }
        }

        /// <summary>
        /// Clearing here keeps fingers lifted during the pause from blocking single-touch mode
        /// after Continue. Returns false when already paused.
        /// </summary>
        public bool Pause()
        {
            if (IsPaused == false)
            {
                touches.Clear();

                IsPaused = true;
                updateCoroutine.Pause();
                return true;
            }
            return false;
        }

        public bool Continue()
        {
            if (IsPaused == true)
            {
                updateCoroutine.Continue();
                IsPaused = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resumes and clears whatever the current pause state is.
        /// </summary>
        public void DoReset()
        {
            updateCoroutine.Continue();
            IsPaused = false;
            touches.Clear();
        }
    }
}
