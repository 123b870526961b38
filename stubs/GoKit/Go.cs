// Replacement for the GoKit tween library: the tween engine. Go.to starts a tween; a hidden
// DontDestroyOnLoad GameObject with this component advances every tween each frame by
// Time.deltaTime.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts and kills tweens and runs them from its Update.
/// </summary>
public class Go : MonoBehaviour
{
    private static Go instance;

    private readonly List<GoTween> tweens = new List<GoTween>();

    private static Go Instance
    {
        get
        {
            if (!instance)
            {
                GameObject runner = new GameObject("GoKit");
                runner.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(runner);
                instance = runner.AddComponent<Go>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Starts a tween of target's properties (as the config says) over duration seconds.
    /// </summary>
    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        GoTween tween = new GoTween(target, duration, config);
        Instance.tweens.Add(tween);
        return tween;
    }

    /// <summary>
    /// Destroys every running tween of target, leaving its properties where they are.
    /// </summary>
    public static void killAllTweensWithTarget(object target)
    {
        if (instance)
        {
            foreach (GoTween tween in instance.tweens.FindAll(t => t.target == target))
            {
                tween.destroy();
            }
        }
    }

    internal static void remove(GoTween tween)
    {
        if (instance)
        {
            instance.tweens.Remove(tween);
        }
    }

    private void Update()
    {
        foreach (GoTween tween in tweens.ToArray())
        {
            tween.update(Time.deltaTime);
        }
    }
}
