// Stand-in for Vuforia's image-target handler (an AR camera SDK, not to be had here): the camera's
// part reports the printed target found or lost through SetTracked.
using UnityEngine;

public class DefaultTrackableEventHandler : MonoBehaviour
{
    public void SetTracked(bool found)
    {
        if (found)
            OnTrackingFound();
        else
            OnTrackingLost();
    }

    protected virtual void OnTrackingFound() { }

    protected virtual void OnTrackingLost() { }
}
