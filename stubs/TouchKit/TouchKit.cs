// Replacement for the TouchKit gesture library: the driver. Recognizers added here get the
// touches of every frame (UnityEngine.Input.touches) from a hidden DontDestroyOnLoad GameObject
// with this component.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Feeds the frame's touches to the added gesture recognizers.
/// </summary>
public class TouchKit : MonoBehaviour
{
    private static TouchKit instance;

    private readonly List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();

    public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
    {
        if (!instance)
        {
            GameObject driver = new GameObject("TouchKit");
            driver.hideFlags = HideFlags.HideInHierarchy;
            DontDestroyOnLoad(driver);
            instance = driver.AddComponent<TouchKit>();
        }
        instance.recognizers.Add(recognizer);
    }

    private void Update()
    {
        Touch[] touches = Input.touches;
        if (touches.Length == 0)
        {
            return;
        }

        foreach (TKAbstractGestureRecognizer recognizer in recognizers.ToArray())
        {
            recognizer.touchesUpdated(touches);
        }
    }
}
