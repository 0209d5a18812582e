/*
 * Brings the screen to the orientation a sub-game needs and removes itself once the device is
 * there. Initialize records the target, landscape or portrait, and forces the screen into it,
 * choosing the landscape side from the device's closest orientation. Update first waits until the
 * screen reports the target orientation with matching dimensions, then shows the orientation
 * suggestion and sets IntegrationStarter.readyToStartIntegration. Once that flag is set and the
 * device itself points the right way, Update clears the screen, removes the suggestion graphics
 * and destroys its object.
 */
using Assets.MeldeBex.Games.Integration;
using UnityEngine;

namespace Assets.MeldeBex.Games
{
    public class OrientationObserver : MonoBehaviour
    {
        /// <summary>
        /// Static, so the landscape side chosen last carries over to later instances and is reused
        /// when the device's side cannot be determined.
        /// </summary>
        internal static ScreenOrientation previousLandscapeOrientation = ScreenOrientation.LandscapeRight;
        /// <summary>
        /// Minimum acceleration on an axis, in units of g, before a tilt counts.
        /// </summary>
        private static readonly float THRESHOLD_ACCELERATION = 0.3f;
        private bool isLandScapeTargetInsteadOfPortrait;
        public SubGameLoaderScript subGameLoaderScript;
        /// <summary>
        /// Update does nothing until Initialize sets this, and DisableThis clears it again.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Keeps the remembered side and the actual screen orientation in step.
        /// </summary>
        internal static void SetLandScapeOrientation(bool left)
        {
            if (left)
            {
                OrientationObserver.previousLandscapeOrientation = ScreenOrientation.LandscapeLeft;
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else
            {
                OrientationObserver.previousLandscapeOrientation = ScreenOrientation.LandscapeRight;
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }
        }

        internal void Initialize(bool isLandScapeTargetInsteadOfPortrait)
        {
            this.isLandScapeTargetInsteadOfPortrait = isLandScapeTargetInsteadOfPortrait;
            isInitialized = true;
            if (isLandScapeTargetInsteadOfPortrait)
            {
                DeviceOrientation theClosestOrientation = WhichOrientationIsTheClosest();
                if (theClosestOrientation == DeviceOrientation.LandscapeLeft)
                {
                    SetLandScapeOrientation(true);
                }
                else if (theClosestOrientation == DeviceOrientation.LandscapeRight)
                {
                    SetLandScapeOrientation(false);
                }
                else
                {
                    // Unknown or portrait readings fall back to the remembered landscape side.
                    Screen.orientation = OrientationObserver.previousLandscapeOrientation;
                }
                
            }
            else
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
        }

        void Update()
        {
            if (isInitialized)
            {
                if (isLandScapeTargetInsteadOfPortrait)
                {
                    // Requires both the orientation and width > height, so it also waits for the
                    // screen dimensions to switch.
                    if ((Screen.orientation == ScreenOrientation.LandscapeLeft) || (Screen.orientation == ScreenOrientation.LandscapeRight))
                    {
                        if(Screen.width > Screen.height)
                        {
                            subGameLoaderScript.SetActiveOrientationSuggestion(true, true);
                            IntegrationStarter.readyToStartIntegration = true;
                        }
                    }
                }
                else
                {
                    if (Screen.orientation == ScreenOrientation.Portrait)
                    {
                        if (Screen.width < Screen.height)
                        {
                            subGameLoaderScript.SetActiveOrientationSuggestion(false, true);
                            IntegrationStarter.readyToStartIntegration = true;
                        }
                    }
                }

                // Repeats on every frame after the flag is set, until the device points the target
                // way and the dimensions match.
                if (IntegrationStarter.readyToStartIntegration)
                {
                    DeviceOrientation theClosestOrientation = WhichOrientationIsTheClosest();
                    if (isLandScapeTargetInsteadOfPortrait)
                    {
                        if ((theClosestOrientation == DeviceOrientation.LandscapeLeft) || (theClosestOrientation == DeviceOrientation.LandscapeRight))
                        {
                            subGameLoaderScript.DestroyOrientationSuggestionGraphics();
                            // Fills the colour buffer with black and resets depth to 1.
                            GL.Clear(clearDepth: true, clearColor: true, Color.black, 1.0f);
                            subGameLoaderScript.EnableLandscapeAutoRotate();
                            // The object is destroyed only once the dimensions confirm landscape;
                            // otherwise these steps repeat on the next frame.
                            if (Screen.width > Screen.height)
                            {
                                DisableThis();
                            }
                        }
                    }
                    else
                    {
                        if (theClosestOrientation == DeviceOrientation.Portrait)
                        {
                            GL.Clear(clearDepth: true, clearColor: true, Color.black , 1.0f);
                            subGameLoaderScript.DestroyOrientationSuggestionGraphics();
                            // Mirrors the landscape branch, but waits for height > width.
                            if (Screen.width < Screen.height)
                            {
                                DisableThis();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, while disabling the component stops
        /// further Update calls at once.
        /// </summary>
        private void DisableThis()
        {
            isInitialized = false;
            subGameLoaderScript = null;
            Destroy(gameObject);
            this.enabled = false;
        }

        private DeviceOrientation WhichOrientationIsTheClosest()
        {
            // A direct reading of LandscapeLeft, LandscapeRight or Portrait is used as is.
            // Upside-down, face-up, face-down and unknown fall back to the accelerometer, read
            // relative to the current screen orientation, so PortraitUpsideDown is never returned.
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight ||Input.deviceOrientation == DeviceOrientation.Portrait)
            {
                return Input.deviceOrientation;
            }
            else
            {
                Vector3 accel = Input.acceleration;
                // Portrait screen: a dominant x beyond ±0.3 means landscape, right for positive x
                // and left for negative x. A dominant y below -0.3 means portrait; for example,
                // (0.8, -0.2) gives LandscapeRight.
                if (Screen.orientation == ScreenOrientation.Portrait)
                {
                    if (Mathf.Abs(accel.x) > Mathf.Abs(accel.y))
                    {
                        if (accel.x > THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeRight;
                        }
                        else if (accel.x < -THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeLeft;
                        }
                        else
                        {
                            // Unknown means the tilt is under the threshold; Initialize then uses
                            // the remembered side, and Update simply waits.
                            return DeviceOrientation.Unknown;
                        }
                    }
                    else
                    {
                        if (accel.y < -THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.Portrait;
                        }
                        else
                        {
                            return DeviceOrientation.Unknown;
                        }
                    }
                }
                else if (Screen.orientation == ScreenOrientation.LandscapeRight)
                {
                    // LandscapeRight screen: x below -0.3 means portrait; otherwise y decides,
                    // negative for LandscapeRight and positive for LandscapeLeft, even when x
                    // dominates. For example, (0.9, -0.4) fails the x test and returns
                    // LandscapeRight.
                    if (Mathf.Abs(accel.x) > Mathf.Abs(accel.y))
                    {
                        if (accel.x < -THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.Portrait;
                        }
                        else if (accel.y < -THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeRight;
                        }
                        else if (accel.y > THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeLeft;
                        }
                        else
                        {
                            return DeviceOrientation.Unknown;
                        }
                    }
                    else
                    {
                        if (accel.y < -THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeRight;
                        }
                        else if (accel.y > THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeLeft;
                        }
                        else
                        {
                            return DeviceOrientation.Unknown;
                        }
                    }
                }
                else
                {
                    // Any other screen orientation, including LandscapeLeft, mirrors that branch:
                    // x above 0.3 means portrait, positive y means LandscapeRight and negative y
                    // means LandscapeLeft.
                    if (Mathf.Abs(accel.x) > Mathf.Abs(accel.y))
                    {
                        if (accel.x > THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.Portrait;
                        }
                        else if (accel.y > THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeRight;
                        }
                        else if (accel.y < -THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeLeft;
                        }
                        else
                        {
                            return DeviceOrientation.Unknown;
                        }
                    }
                    else
                    {
                        if (accel.y > THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeRight;
                        }
                        else if (accel.y < -THRESHOLD_ACCELERATION)
                        {
                            return DeviceOrientation.LandscapeLeft;
                        }
                        else
                        {
                            return DeviceOrientation.Unknown;
                        }
                    }
                }
            }
        }
    }
}
