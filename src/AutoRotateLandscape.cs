/*
 * Each frame reports landscape-left as true and landscape-right as false to OrientationObserver;
 * any other orientation reports nothing.
 */
using Assets.MeldeBex.Games;
using UnityEngine;

public class AutoRotateLandscape : MonoBehaviour {

    private void Update() {
        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
            OrientationObserver.SetLandScapeOrientation(true);
        } else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
            OrientationObserver.SetLandScapeOrientation(false);
        }
    }
}
