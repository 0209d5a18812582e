using UnityEngine;
namespace Assets.MeldeBex.Utils
{
    /// <summary>
    /// Receives Unity's DeviceOrientation, which also includes FaceUp, FaceDown and Unknown.
    /// </summary>
    public interface IDeviceOrientationChangeInterface
    {
        //Method to inform all interested listeners about an orientation change
        void OrientationChangedTo(DeviceOrientation orientation);
    }
}
