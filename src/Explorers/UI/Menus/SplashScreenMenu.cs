using elbeRo.UI.Window;
using UnityEngine;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// This splash screen shows the device's activity indicator while it is enabled.
    /// </summary>
    [AddComponentMenu("Explorers/UI/Menus/UI: Splash Screen Menu")]
    public class SplashScreenMenu : SplashScreen
    {
        protected override void OnEnable()
        {
            // Started before the base enable runs and stopped in OnDisable, so the indicator spins
            // exactly while the splash is enabled.
            Handheld.StartActivityIndicator();
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            Handheld.StopActivityIndicator();
            base.OnDisable();
        }
    }
}
