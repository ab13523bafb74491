/*
 * Lists the proxy modes: no proxy, the system default proxy or a manually configured proxy.
 */
namespace AudioCuesheetEditor
{
    public enum ProxySetting
    {
        NO_PROXY,
        SYSTEM_DEFAULT_PROXY,
        MANUAL_PROXY
    }
}
