/*
 * Calls library components directly on objects built by hand after StandIn.Reset, with no scene
 * loaded. It covers touch routing, 2×2 matrices, Rect3D copying, footstep effects, wobble and
 * shake loops, and camera aiming. Private serialized fields are filled by reflection before the
 * owning object is activated.
 */
using System.Collections.Generic;
using elbeRo.General;
using elbeRo.Input;
using elbeRo.Math;
using Explorers.Extensions;
using Explorers.GameLogic.Dinosaurs;
using UnityEngine;
using Xunit;

namespace Explorers.Tests
{
    /// <summary>Job 20: library pieces that no flow starts, called directly.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// TouchManager reaches these methods by their message names. Log is static and shared by
        /// every probe, so each test clears it first.
        /// </summary>
        public class TouchProbe : MonoBehaviour
        {
            public static readonly List<string> Log = new List<string>();

            private void OnTouchEnter(Touch touch) => Log.Add(name + " enter");

            private void OnTouchMove(Touch touch) => Log.Add(name + " move");

            private void OnTouchExit(Touch touch) => Log.Add(name + " exit");
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelled field fails here with a
        /// NullReferenceException.
        /// </summary>
        private static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

        private static GameObject Box(string name, Vector3 position, Vector3 size, int layer)
        {
            var go = new GameObject(name) { layer = layer };
            go.transform.position = position;
            go.AddComponent<BoxCollider>().size = size;
            return go;
        }

        /// <summary>
        /// The touch point is a world x at depth 10 mapped through the main camera to a 1920×1080
        /// pixel position. One frame then runs per touch.
        /// </summary>
        private static void Touch(TouchPhase phase, float worldX)
        {
            Vector3 viewport = UnityEngine.Camera.main.WorldToViewportPoint(new Vector3(worldX, 0f, 10f));
            StandIn.AddTouch(new Touch { fingerId = 0, phase = phase, position = new Vector2(viewport.x * 1920f, viewport.y * 1080f) });
            StandIn.Frame();
        }

        [Fact]
        public void TouchManager_SendsBeginEnterMoveExitEndedInOrder_OnItsLayersOnly()
        {
            StandIn.Reset();
            new GameObject("Camera").AddComponent<UnityEngine.Camera>();
            Box("A", new Vector3(-3f, 0f, 10f), Vector3.one * 2f, 8).AddComponent<TouchProbe>();
            Box("B", new Vector3(3f, 0f, 10f), Vector3.one * 2f, 8).AddComponent<TouchProbe>();
            Box("Other", new Vector3(9f, 0f, 10f), Vector3.one * 2f, 0).AddComponent<TouchProbe>();
            TouchProbe.Log.Clear();
            // The mask 1 << 8 covers only layer 8, so Other on layer 0 never appears in the log.
            var manager = new TouchManager(1 << 8);
            manager.OnTouchColliderBegin += (touch, go) => TouchProbe.Log.Add(go.name + " begin");
            manager.OnTouchColliderEnded += (touch, go) => TouchProbe.Log.Add(go.name + " ended");

            Touch(TouchPhase.Began, -3f);
            Touch(TouchPhase.Moved, -3f);
            Touch(TouchPhase.Moved, 3f);
            Touch(TouchPhase.Moved, 9f);
            Touch(TouchPhase.Ended, 9f);
            Touch(TouchPhase.Began, 3f);
            Touch(TouchPhase.Ended, 3f);

            // Ending over Other sends no ended event. A touch that begins and ends on B logs B
            // begin, then B exit, then B ended.
            Assert.Equal(new[] { "A begin", "A move", "A exit", "B enter", "B move", "B exit", "B begin", "B exit", "B ended" }, TouchProbe.Log);
        }

        [Fact]
        public void TouchManager_TracksTouchesAgainAfterPauseThenReset()
        {
            StandIn.Reset();
            new GameObject("Camera").AddComponent<UnityEngine.Camera>();
            Box("A", new Vector3(-3f, 0f, 10f), Vector3.one * 2f, 8).AddComponent<TouchProbe>();
            TouchProbe.Log.Clear();
            var manager = new TouchManager(1 << 8);
            manager.OnTouchColliderBegin += (touch, go) => TouchProbe.Log.Add(go.name + " begin");

            manager.Pause();
            // DoReset must clear the pause, so the following touch again yields begin and exit.
            manager.DoReset();
            Touch(TouchPhase.Began, -3f);
            Touch(TouchPhase.Ended, -3f);

            Assert.False(manager.IsPaused);
            Assert.Equal(new[] { "A begin", "A exit" }, TouchProbe.Log);
        }

        [Fact]
        public void Matrix2x2_RotatesInvertsAndMultiplies()
        {
            var rotation = new Matrix2x2(Mathf.PI / 2f);
            // Unity's == on Vector2 allows a small tolerance. A quarter turn maps (1, 0) to (0,
            // 1), and multiplying by the inverse equals MulT.
            Assert.True(rotation.Mul(new Vector2(1f, 0f)) == new Vector2(0f, 1f));
            Assert.Equal(Mathf.PI / 2f, rotation.angle, 5);
            Assert.True(rotation.Invert().Mul(new Vector2(0f, 1f)) == rotation.MulT(new Vector2(0f, 1f)));

            var matrix = new Matrix2x2(new Vector2(2f, 1f), new Vector2(1f, 3f));
            // Traced: 2·3 − 1·1 = 5. The product with the inverse then leaves (4, −7) unchanged.
            Assert.Equal(5f, matrix.GetDeterminant());
            Matrix2x2 product = matrix.Mul(matrix.Invert());
            Assert.True(product.Mul(new Vector2(4f, -7f)) == new Vector2(4f, -7f));
        }

        [Fact]
        public void Rect3D_HoldsCopiesOfItsRectAndRotation()
        {
            var rect = new Rect(1f, 2f, 3f, 4f);
            var rect3D = new Rect3D(rect, Quaternion.Euler(0f, 90f, 0f));
            // Rect is a struct, so changing the local copy cannot reach the value held by rect3D.
            rect.x = 5f;
            Assert.Equal(new Rect(1f, 2f, 3f, 4f), rect3D.rect);
            Assert.Equal(Quaternion.Euler(0f, 90f, 0f), rect3D.rotation);
        }

        [Fact]
        public void Footsteps_PlayTheGroundsEffectOnceWhenAFootLands()
        {
            StandIn.Reset();
            // The ground sits on layer 9, and the mapping's mask 1 << 9 matches it. Its top face
            // is at y = 0.1, where the foot starts.
            Box("Ground", Vector3.zero, new Vector3(10f, 0.2f, 10f), 9);
            var dust = new GameObject("Dust");
            var dinosaur = new GameObject("Dinosaur");
            // The object stays inactive until the private fields are set.
            dinosaur.SetActive(false);
            Transform foot = new GameObject("Foot").transform;
            foot.SetParent(dinosaur.transform, false);
            foot.position = new Vector3(0f, 0.1f, 0f);
            Footsteps footsteps = dinosaur.AddComponent<Footsteps>();
            Set(footsteps, "feet", new List<Transform> { foot });
            Set(footsteps, "footstepTriggerHeight", 0.2f);
            Set(footsteps, "effectMappings", new[] { new FootstepMapping { layermask = 1 << 9, particleEffect = dust } });
            dinosaur.SetActive(true);

            // A foot that starts down spawns nothing. Only lifting it to y = 2 and lowering it
            // again spawns one dust child at the foot.
            StandIn.Frame();
            Assert.Equal(0, foot.childCount);
            foot.position = new Vector3(0f, 2f, 0f);
            StandIn.Frame();
            foot.position = new Vector3(0f, 0.1f, 0f);
            StandIn.Frame();
            StandIn.Frame();
            Assert.Equal(1, foot.childCount);
            Assert.True(foot.GetChild(0).position == foot.position);
        }

        [Fact]
        public void WobbleAndShakeLoopsRepeatUntilKilledThenRewind_CameraRigAndPointsAim()
        {
            StandIn.Reset();
            Transform wobbler = new GameObject("Wobbler").transform;
            Transform shaker = new GameObject("Shaker").transform;
            // Both loops must have moved their transforms after 1.5 seconds. Killing them must
            // return them exactly to scale one and zero rotation.
            elbeRo.General.Coroutine wobble = wobbler.WobbleLoop(Vector3.one, 1f, new MinMaxFloat(0f, 0f));
            elbeRo.General.Coroutine shake = shaker.ShakeLoop(Vector3.one * 10f, 1f, GoShakeType.Eulers, new MinMaxFloat(0f, 0f));
            StandIn.RunSeconds(1.5f);
            Assert.True(wobbler.localScale != Vector3.one);
            Assert.True(shaker.eulerAngles != Vector3.zero);
            wobble.KillCoroutine();
            shake.KillCoroutine();
            Assert.True(wobbler.localScale == Vector3.one);
            Assert.True(shaker.eulerAngles == Vector3.zero);

            var target = new GameObject("Target");
            // The target at (0, 0, 10) plus the offset (0, 10, 0) gives the aim point (0, 10, 10).
            // Seen from the origin, that is the expected forward direction.
            target.transform.position = new Vector3(0f, 0f, 10f);
            var rig = new GameObject("Rig");
            rig.SetActive(false);
            CameraPoint point = new GameObject("CloseUp").AddComponent<CameraPoint>();
            point.transform.SetParent(rig.transform, false);
            Set(point, "target", target.transform);
            Set(point, "targetOffset", new Vector3(0f, 10f, 0f));
            CameraRig cameraRig = rig.AddComponent<CameraRig>();
            Set(cameraRig, "cameras", new[] { point });
            Set(cameraRig, "rigDirection", Vector3.right);
            rig.SetActive(true);
            StandIn.Frame();

            // One frame after activation, the rig must face its rigDirection and find its point by
            // object name.
            Assert.True(rig.transform.forward == Vector3.right);
            Assert.Same(point, cameraRig.FindCameraByName("CloseUp"));
            Assert.True(point.transform.forward == new Vector3(0f, 10f, 10f).normalized);
        }
    }
}
