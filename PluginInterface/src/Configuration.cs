/*
 * Reads a named section of the application configuration as a Hashtable.
 */
using System.Collections;
using System.Configuration;

namespace PluginInterface
{
    /// <summary>
    /// 读取当前程序 .config 中的配置节（DictionarySectionHandler）
    /// </summary>
    public class Configuration
    {
        public Hashtable getSection(string name)
        {
            // A missing section gives null. A section whose handler yields anything other than a
            // Hashtable throws InvalidCastException.
            return (Hashtable)ConfigurationManager.GetSection(name);
        }
    }
}
