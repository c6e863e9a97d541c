using System.Collections.Generic;
using com.obrovan.dweb.eventmgt;
using com.obrovan.dweb.interfacing;
using com.obrovan.dweb.io;

namespace com.obrovan.dweb.services.processunit
{
    public class ProcessUnitService : BaseDWebService<ProcessUnitServiceProxy>
    {
        public ProcessUnitService(DWebChannel channel)
            : base(new ProcessUnitServiceProxy(channel))
        {
        }

        /// <summary>
        /// The version of the unit the channel is connected to ("major.minor.release.build"); no host
        /// name is given, so the unit answers for itself.
        /// </summary>
        public string Version => ServiceProxy.GetVersion(null);

        protected override List<EventTemplate> GetServiceEvents()
        {
            return new List<EventTemplate>();
        }

        public override void OnDWebEvent(AbstractServerDataEvent evt)
        {
        }
    }
}
