/*
 * Holds the ILogManager in a static property that is null until assigned; AnnouncementPresenter
 * reaches it through Log.
 */
using RALROZA.Common;

namespace RALROZA.Interfaces
{
    public static class Service
    {
        private static ILogManager log4netLogger = null;
        public static ILogManager Log
        {
            get
            {
                return log4netLogger;
            }
            set
            {
                log4netLogger = value;
            }
        }
    }
}
