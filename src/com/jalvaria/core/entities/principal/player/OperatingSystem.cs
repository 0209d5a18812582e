using System;
namespace com.jalvaria.core.entities.principal.player
{
    /// <summary>
    /// Player operating systems; PC_WINDOWS is zero, so it is the default.
    /// </summary>
    public enum OperatingSystem {PC_WINDOWS,PC_UNDEFINED,PC_LINUX,UNDEFINED,PC_OSX,ANDROID,IOS}
}
