using System;
using System.Reflection;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace EvriVex.Helpers.Classic
{
    /// <summary>
    /// JSON text of objects (DataTable and XElement included) and back, over Json.NET; members marked [ScriptIgnore] are left out.
    /// </summary>
    public static class JSON
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings()
        {
            ContractResolver = new ScriptIgnoreContractResolver()
        };

        public static string ToJSON(object value)
        {
            return JsonConvert.SerializeObject(value, settings);
        }

        public static T FromJSON<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        private class ScriptIgnoreContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (member.IsDefined(typeof(ScriptIgnoreAttribute), true))
                {
                    property.Ignored = true;
                }
                return property;
            }
        }
    }
}
