using DigitalInterop;
using Calnenia.API.Digital.Models;
using Newtonsoft.Json;
using System.Linq;

namespace Calnenia.API.Digital.Helpers
{
    public static class ConfigHelper
    {
        /// <summary>
        /// Load configuration json from a file path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string LoadConfigurationJson(string path)
        {
            return NativeDigitalEngine.ReadConfigurationFile(path);
        }

        /// <summary>
        /// Load configuration json for a process country code
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        public static string LoadConfigurationJson(eProcessCountryCode countryCode)
        {
            return NativeDigitalEngine.ReadConfiguration(countryCode);
        }

        /// <summary>
        /// Save configuration json to a file path
        /// </summary>
        /// <param name="path"></param>
        /// <param name="json"></param>
        public static void SaveConfigurationJson(string path, string json)
        {
            NativeDigitalEngine.SaveConfigurationFile(path, json);
        }

        /// <summary>
        /// Load configuration json from a file path as a ConfigurationModel
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ConfigurationModel LoadConfigurationModel(string path)
        {
            return JsonConvert.DeserializeObject<ConfigurationModel>(NativeDigitalEngine.ReadConfigurationFile(path));
        }

        /// <summary>
        /// Load configuration json for a process country code as a ConfigurationModel
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        public static ConfigurationModel LoadConfigurationModel(eProcessCountryCode countryCode)
        {
            return JsonConvert.DeserializeObject<ConfigurationModel>(NativeDigitalEngine.ReadConfiguration(countryCode));
        }

        /// <summary>
        /// Save ConfigurationModel to a path as json text
        /// </summary>
        /// <param name="path"></param>
        /// <param name="model"></param>
        public static void SaveConfigurationJson(string path, ConfigurationModel model)
        {
            var json = JsonConvert.SerializeObject(model);
            NativeDigitalEngine.SaveConfigurationFile(path, json);
        }
    }
}
