/*
 * Abstracts static calls on a Java class; the typed overload takes no arguments.
 */
namespace Facebook.Unity.Mobile.Android
{
    internal interface IAndroidJavaClass
    {
        void CallStatic(string methodName, params object[] args);
        T CallStatic<T>(string methodName);
    }
}
