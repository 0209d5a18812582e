/*
 * Declares the Adjust SDK environments and log levels; log levels run from Verbose = 1 through
 * Assert = 6.
 */
using UnityEngine;

namespace com.adjust.sdk {
    public enum AdjustEnvironment {
        Sandbox,
        Production
    };

    public enum AdjustLogLevel {
        Verbose = 1,
        Debug,
        Info,
        Warn,
        Error,
        Assert
    };
}
