/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using System.Configuration;

namespace Cymevio.FileMaster.Main.Logic {
    public class ConfigurationManager {

        public ConfigurationManager() {
        }

    }  // ConfigurationManager
}
