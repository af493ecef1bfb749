/*
 * Shows every Renderer under this object while the first SmartARController found reports
 * recognition, and hides them after lostLimit consecutive unrecognised frames; Start picks the
 * controller and hides them first.
 */
using UnityEngine;

/// <summary>
/// When the target marker image is recognized, the child object becomes visible.
/// </summary>
public class TargetEffector : MonoBehaviour
{
    private SmartARController smartARController_;

    /// <summary>
    /// Consecutive unrecognised frames, reset on recognition.
    /// </summary>
    private int lostCount;

    public int lostLimit = 60; // (60fps / N) times/sec return to visibility = false

    private void Start()
    {
        SmartARController[] controllers = (SmartARController[])FindObjectsOfType(typeof(SmartARController));
        if (controllers != null && controllers.Length > 0)
        {
            smartARController_ = controllers[0];
            showOrHideChildrens(false);
        }
    }

    private void Update()
    {
        // Without a controller from Start, renderers never change.
        if (smartARController_ == null) return;

        if (!smartARController_.isLastRecognized())
        {
            ++lostCount;
        }
        else
        {
            showOrHideChildrens(true);
            lostCount = 0;
        }

        // With lostLimit 60, hiding follows 60 missed frames; with 0, renderers are hidden every
        // frame.
        if(lostCount >= lostLimit) showOrHideChildrens(false);
    }

    private void OnValidate()
    {
        // Keeps lostLimit non-negative when edited.
        lostLimit = (int)Mathf.Clamp(lostLimit, 0, float.PositiveInfinity);
    }

    private void showOrHideChildrens(bool enabled)
    {
        Renderer[] renderers = this.GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in renderers)
        {
            renderer.enabled = enabled;
        }
    }
}
