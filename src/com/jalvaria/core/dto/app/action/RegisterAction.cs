/*
 * Email registration with a user name, a hashed password and the syncTimestamp also sent by
 * StartAction and DeviceAction.
 */
namespace com.jalvaria.core.dto.app.action
{
    public class RegisterAction : AbstractAppAction
    {
        public string emailAddress { get; set; }
        public string uname { get; set; }
        public string hashedPassword { get; set; }
        public long syncTimestamp { get; set; }
    }
}
