// Stand-in for MiniJSON2: hands on to System.Text.Json. Objects come back as
// Dictionary<string, object>, arrays as List<object>, numbers as long or double.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON2
{
    public static class Json
    {
        public static string Serialize(object iObject)
        {
            // Any type other than a string, number, bool, list or dictionary comes out here as an
            // object of its public properties; MiniJSON writes its ToString() as a JSON string.
            return JsonSerializer.Serialize(iObject);
        }

        /// <summary>
        /// Null or malformed text gives null.
        /// </summary>
        public static object Deserialize(string iJson)
        {
            if (iJson == null)
                return null;
            try
            {
                using (JsonDocument theDocument = JsonDocument.Parse(iJson))
                {
                    return ToObject(theDocument.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object ToObject(JsonElement iElement)
        {
            switch (iElement.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> theDictionary = new Dictionary<string, object>();
                    foreach (JsonProperty theProperty in iElement.EnumerateObject())
                        theDictionary[theProperty.Name] = ToObject(theProperty.Value);
                    return theDictionary;
                case JsonValueKind.Array:
                    List<object> theList = new List<object>();
                    foreach (JsonElement theItem in iElement.EnumerateArray())
                        theList.Add(ToObject(theItem));
                    return theList;
                case JsonValueKind.String:
                    return iElement.GetString();
                case JsonValueKind.Number:
                    long theLong;
                    return iElement.TryGetInt64(out theLong) ? theLong : (object)iElement.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return iElement.GetBoolean();
                default:
                    return null;
            }
        }
    }
}
