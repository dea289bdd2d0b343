using System.Configuration;

namespace irisHelper
{
    public class ConfigHelper
    {
        /// <summary>
        /// The value of that appSettings key of the running program; null where it is absent.
        /// </summary>
        public static string GetAppConfig(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
