/*
 * Drives the show room scene through GameHarness and checks how it pages across three toyset
 * clones. It covers paging with the forward and back buttons, paging by swipe, a tap on a toyset
 * that sets its Play animator trigger, and the exit that leaves the menu and shows the HUD. Each
 * test starts the scene fresh and advances one second of frames after every input. That lets the
 * manager's index, the camera position and the button offsets settle before the asserts.
 */
using System.Linq;
using Explorers.GameLogic.ShowRoom;
using Explorers.ShowRoom;
using UnityEngine;
using Xunit;

namespace Explorers.Tests
{
    public class ShowRoomTests
    {
        /// <summary>
        /// Reads the local x, so the asserts compare offsets relative to the button's parent rather
        /// than world coordinates.
        /// </summary>
        private static float ButtonX(string name) => StandIn.Find(name).transform.localPosition.x;

        /// <summary>
        /// Each tap is followed by one second of frames, so a paging step can finish before the
        /// next tap or assert.
        /// </summary>
        private static void Page(string button, int times)
        {
            for (int i = 0; i < times; i++)
            {
                StandIn.Tap(button);
                GameHarness.Frames(1f);
            }
        }

        [Fact]
        public void ToysetsInListOrder_PagedWithEndButtonsHidden_TapPlays_ExitLoadsMainWithHud()
        {
            GameHarness.Start("ShowRoom");
            GameHarness.Frames(1f);
            ShowRoomToyset[] toysets = ShowRoomManager.Instance.GetComponentsInChildren<ShowRoomToyset>();
            Assert.Equal(new[] { "Toyset_Jungle(Clone)", "Toyset_Volcano(Clone)", "Toyset_Lagoon(Clone)" }, toysets.Select(t => t.name));
            Assert.Equal(new[] { -20f, 0f, 20f }, toysets.Select(t => t.transform.position.x));
            Assert.Equal(toysets[0].Camera.transform.position, ShowRoomCameraController.Instance.transform.position);
            // At index 0 the back button sits at -1060 and forward at 860. At the last index the
            // pair flips to 1060 and -860, a 200 unit shift of whichever button has no toyset
            // beyond it.
            Assert.Equal((860f, -1060f), (ButtonX("ForwardButton"), ButtonX("BackButton")));

            // Three forward taps over three toysets stop at index 2. The third tap finds no next
            // toyset, so the index clamps rather than wraps to 0.
            Page("ForwardButton", 3);
            Assert.Equal(2, ShowRoomManager.Instance.CurrentToySetIndex);
            Assert.Equal(toysets[2].Camera.transform.position, ShowRoomCameraController.Instance.transform.position);
            Assert.Equal((1060f, -860f), (ButtonX("ForwardButton"), ButtonX("BackButton")));

            Page("BackButton", 3);
            Assert.Equal(0, ShowRoomManager.Instance.CurrentToySetIndex);
            Assert.Equal((860f, -1060f), (ButtonX("ForwardButton"), ButtonX("BackButton")));

            StandIn.Tap("Toyset_Volcano(Clone)");
            Assert.Contains("SetTrigger Play", toysets[1].GetComponent<Animator>().StandInLog);

            StandIn.Tap("ExitButton");
            GameHarness.Frames(2f);
            // Two seconds of frames cover the scene change; afterwards the Shutter child under
            // ShutterMask is expected to be inactive.
            Assert.Null(StandIn.Find("ShowroomMenu"));
            Assert.NotNull(StandIn.Find("HUD"));
            Assert.False(StandIn.Find("ShutterMask").transform.Find("Shutter").gameObject.activeSelf);
        }

        [Fact]
        public void SwipesPageThroughToysets()
        {
            GameHarness.Start("ShowRoom");
            GameHarness.Frames(1f);
            for (int i = 0; i < 3; i++)
            {
                // A leftward drag of 300 pages forward, since three such swipes end on index 2
                // just like three forward taps.
                StandIn.Swipe(new Vector2(500f, 500f), new Vector2(-300f, 0f));
                GameHarness.Frames(1f);
            }
            Assert.Equal(2, ShowRoomManager.Instance.CurrentToySetIndex);
            Assert.Equal(1060f, ButtonX("ForwardButton"));

            // A rightward drag pages back one step, and the forward button returns to 860 once the
            // last index is left.
            StandIn.Swipe(new Vector2(500f, 500f), new Vector2(300f, 0f));
            GameHarness.Frames(1f);
            Assert.Equal(1, ShowRoomManager.Instance.CurrentToySetIndex);
            Assert.Equal(860f, ButtonX("ForwardButton"));
        }
    }
}
