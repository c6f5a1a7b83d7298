// Stands in for the Alsanor SDK device description (Alsanor.Unity.DeviceInfo): phone or tablet, from the screen's size in inches.
using UnityEngine;

namespace Alsanor.Unity
{
    public static class DeviceInfo
    {
        public enum DeviceType
        {
            Phone,
            Tablet
        }

        private const float TABLET_MIN_DIAGONAL_INCHES = 7f;

        public static DeviceType type
        {
            get
            {
                if (Screen.dpi <= 0f)
                {
                    return DeviceType.Phone;
                }
                float diagonalInches = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi;
                return diagonalInches >= TABLET_MIN_DIAGONAL_INCHES ? DeviceType.Tablet : DeviceType.Phone;
            }
        }
    }
}
