/*
 * Receives server data events through its single notify method.
 */
using com.obrovan.dweb.io;

namespace com.obrovan.dweb.eventmgt
{
    public interface EventListener
    {
        void notify(AbstractServerDataEvent evt);
    }
}
