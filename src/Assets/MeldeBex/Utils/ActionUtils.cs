using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Assets.MeldeBex.Utils
{
    /// <summary>
    /// Ids, time stamps and addresses for app actions. Time stamps follow the backend clock: the
    /// offset between the backend's TIMESTAMP and this device is kept and added to the device time.
    /// </summary>
    public static class ActionUtils
    {
        private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        // backend time minus device time, in ms
        private static long backendTimeOffset = 0;

        public static void SetBackendTimeStamp(long backendTimeStamp)
        {
            backendTimeOffset = backendTimeStamp - DeviceTimeStamp();
        }

        public static long GetCurrentTimeStampSinceUnixInMillis()
        {
            return DeviceTimeStamp() + backendTimeOffset;
        }

        public static DateTime GetCurrentDate()
        {
            return ConvertTimeStampToDate(GetCurrentTimeStampSinceUnixInMillis());
        }

        public static DateTime ConvertTimeStampToDate(long timeStamp)
        {
            return UNIX_EPOCH.AddMilliseconds(timeStamp);
        }

        public static long UnixTimestampFromDateTime(DateTime? date)
        {
            if (!date.HasValue)
            {
                return 0;
            }
            DateTime utc = date.Value.Kind == DateTimeKind.Local ? date.Value.ToUniversalTime() : date.Value;
            return (long)(utc - UNIX_EPOCH).TotalMilliseconds;
        }

        public static string GetUUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The first IPv4 address of an active network interface, else the loopback address.
        /// </summary>
        public static string GetCurrentIpAddress()
        {
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus != OperationalStatus.Up
                    || networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation address in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return address.Address.ToString();
                    }
                }
            }
            return "127.0.0.1";
        }

        private static long DeviceTimeStamp()
        {
            return (long)(DateTime.UtcNow - UNIX_EPOCH).TotalMilliseconds;
        }
    }
}
