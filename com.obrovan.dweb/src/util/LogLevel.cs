/*
 * Logging levels numbered 0 to 2, with LEVEL_NONE as the default value 0.
 */
namespace com.obrovan.dweb.util
{
    public enum LogLevel
    {
        LEVEL_NONE,
        LEVEL_ERROR,
        LEVEL_INFO
    }
}
