using com.obrovan.dweb.interfacing;

namespace com.obrovan.dweb.services
{
    public abstract class BaseDWebServiceProxy
    {
        protected BaseDWebServiceProxy(DWebChannel channel)
        {
            Channel = channel;
        }

        public DWebChannel Channel { get; }

        /// <summary>
        /// Read from the channel on every call, because the channel drops its connection on Dispose.
        /// </summary>
        protected ServiceConnection Connection => Channel.Connection;
    }
}
