/*
 * Holds one named action from a server reply, with its status and its ordered key/value
 * parameters.
 */
using System.Collections.Generic;

namespace TALNOTIA.Core
{
    public class ApiResponseAct
    {
        public string Name { get; set; }
        public string Status { get; set; }
        public List<KeyValuePair<string, object>> Params { get; set; } = new List<KeyValuePair<string, object>>();

        public object GetParam(string param)
        {
            for (int i = 0; i < Params.Count; i++)
            {
                // Keys are matched by substring, so the first key that contains the text wins;
                // when nothing matches, an empty string is returned, never null.
                if (Params[i].Key.Contains(param))
                {
                    return Params[i].Value;
                }
            }
            return string.Empty;
        }
    }
}
