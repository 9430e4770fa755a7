/*
 * Converts Json.NET token trees into plain .NET values recursively: objects become
 * Dictionary<string, object>, arrays become List<object>, and other tokens become their JValue's
 * underlying value.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace RALROZA.WebInterpreter
{
    public static class JsonHelper
    {
        public static Dictionary<string, object> ToCollection(this JObject json)
        {
            // The cast holds because a JObject's token type is Object, which takes the dictionary
            // branch.
            return (Dictionary<string, object>)JsonHelper.ToNestedCollection(json);
        }

        public static object ToNestedCollection(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return token.Children<JProperty>()
                                .ToDictionary(p => p.Name, p => ToNestedCollection(p.Value));

                case JTokenType.Array:
                    return token.Select(ToNestedCollection).ToList();

                default:
                    // Only value tokens may reach here; any other token type fails the JValue
                    // cast.
                    return ((JValue)token).Value;
            }
        }
    }
}
