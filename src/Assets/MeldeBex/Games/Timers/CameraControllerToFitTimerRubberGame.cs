/*
 * Same timer layout as the base, but its own Awake and Update choose the side from the screen
 * orientation: left for LandscapeRight, right otherwise. The layout is redone whenever the
 * orientation changes.
 */
using UnityEngine;

namespace Assets.MeldeBex.Games.Timers
{

    class CameraControllerToFitTimerRubberGame : CameraControllerToFitTimer
    {
        private ScreenOrientation lastOrientation;
        void Awake()
        {
            GetOrientation();
            UpdateTimerPosition();
        }

        void Update()
        {
            // Polled every frame; the layout is only recomputed on a change.
            var newScreenOrientation = Screen.orientation;
            if (lastOrientation != newScreenOrientation)
            {
                GetOrientation();
                UpdateTimerPosition();
            }
        }

        private void GetOrientation()
        {
            lastOrientation = Screen.orientation;
        }

        private void UpdateTimerPosition()
        {
            if (lastOrientation == ScreenOrientation.LandscapeRight)
            {
                MoveTimerToSide(true);
            }
            else
            {
                MoveTimerToSide(false);
            }
        }
    }

}
