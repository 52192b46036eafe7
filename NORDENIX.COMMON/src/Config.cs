using System.Configuration;

namespace NORDENIX.COMMON
{
    /// <summary>
    /// Values the program's configuration file holds for the data layer.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// The password put on every data file's connection (appSettings "DBPassword"); null when
        /// it is not set, so the connection string keeps its own.
        /// </summary>
        public static string GetPassword()
        {
            return ConfigurationManager.AppSettings["DBPassword"];
        }
    }
}
