using Newtonsoft.Json;

using CommonHelpers;

namespace MyFlat
{
    /// <summary>Значения входных параметров запросов к АПИ-методам контроллеров.
    /// </summary>
    public class ApiArgumentsBase: HPropertyNNBase
    {
        /// <summary>
        /// Order = int.MinValue makes the language argument serialize ahead of every property a
        /// derived class declares.
        /// </summary>
        [JsonProperty(Order = int.MinValue)]
        public string query_Language { get; set; }
    }
}
