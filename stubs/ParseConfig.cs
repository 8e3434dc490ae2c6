// Stand-in for the Parse SDK's remote config: instead of asking the Parse server, a fetch reads
// the JSON object in the file that the PARSE_CONFIG setting names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseConfig
    {
        private readonly Dictionary<string, JsonElement> _values;

        private ParseConfig(Dictionary<string, JsonElement> values)
        {
            _values = values;
        }

        /// <summary>
        /// Null until a fetch has succeeded; a failed fetch keeps the last one.
        /// </summary>
        public static ParseConfig CurrentConfig { get; private set; }

        /// <summary>
        /// Faults when PARSE_CONFIG is unset or its file can't be read as a JSON object.
        /// </summary>
        public static Task<ParseConfig> GetAsync()
        {
            return Task.Run(() =>
            {
                string path = Environment.GetEnvironmentVariable("PARSE_CONFIG");
                if (string.IsNullOrEmpty(path))
                {
                    throw new InvalidOperationException("PARSE_CONFIG names no config file");
                }
                CurrentConfig = new ParseConfig(JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)));
                return CurrentConfig;
            });
        }

        /// <summary>
        /// Throws KeyNotFoundException for a missing key and JsonException for a value of another type.
        /// </summary>
        public T Get<T>(string key)
        {
            return _values[key].Deserialize<T>();
        }
    }
}
