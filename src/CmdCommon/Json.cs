/*
 * Converts between flat JSON objects, string-keyed maps and the public fields of a type. Writing
 * sends each field or entry through MakeJsonItem, which quotes and escapes strings and writes
 * booleans and other values bare. Reading strips the outer braces, splits the body on commas and
 * hands each piece to ParseJsonItem, which types the value as a string, bool or int. JsonToStruct
 * chains JsonToMap and MapToStruct, which copies entries into fields of the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CmdCommon
{
    public partial class Json
    {
        /// <summary>
        /// Dictionary whose typed getters return "", 0 or false for a missing key; a present value
        /// that Convert cannot handle still throws, for example GetInt on "abc".
        /// </summary>
        public class Map : Dictionary<string, object>
        {
            public Map()
            {

            }

            public Map(Dictionary<string, object> dict)
            {
                foreach (var item in dict)
                {
                    Add(item.Key, item.Value);
                }
            }

            /// <summary>
            /// A key holding null or an empty string also yields defaultValue, not only a missing
            /// key.
            /// </summary>
            public string GetStringOrDefault(string key, string defaultValue = "")
            {
                string str = GetString(key);
                return (str.IsNullOrEmpty()) ? defaultValue : str;
            }

            public string GetString(string key)
            {
                return ContainsKey(key) ? Convert.ToString(this[key]) : "";
            }

            public int GetInt(string key)
            {
                return ContainsKey(key) ? Convert.ToInt32(this[key]) : 0;
            }

            public byte GetByte(string key)
            {
                return ContainsKey(key) ? Convert.ToByte(this[key]) : (byte)0;
            }

            public bool GetBool(string key)
            {
                return ContainsKey(key) ? Convert.ToBoolean(this[key]) : false;
            }

            public bool GetFlag(string key, int flagValue)
            {
                // Tests bits with a mask: a stored 0x00030000 tested with 0x00010000 gives true,
                // and with 0x00040000 gives false.
                return ContainsKey(key) ? ((Convert.ToInt32(this[key]) & flagValue) != 0) : false;
            }
        }

        static string Escape(string str)
        {
            // Backslashes are doubled first; done later, they would also double the backslashes
            // that the other replacements add. For example a"b becomes a\"b.
            return str
                .Replace("\\", "\\\\")
                .Replace("\"", "\\\"")
                .Replace("/", "\\/")
                .Replace("\b", "\\b")
                .Replace("\f", "\\f")
                .Replace("\n", "\\n")
                .Replace("\r", "\\r")
                .Replace("\t", "\\t");
        }
        static string MakeJsonItem(string key, object val)
        {
            // The key is written unescaped. Null is written as an empty string, and values that
            // are neither string nor bool use their ToString text unquoted, so key n with 42 gives
            // "n":42.
            if (val is string)
            {
                return "\"" + key + "\":" + "\"" + Escape((string)val) + "\"";
            }
            else if (val is bool)
            {
                return "\"" + key + "\":" + ((bool)val ? "true" : "false");
            }
            else if (val == null)
            {
                return "\"" + key + "\":" + "\"\"";
            }
            else
            {
                return string.Format("\"{0}\":{1}", key, val);
            }
        }

        public static Map StructToMap<T>(T obj)
        {
            // GetFields returns public instance and static fields; IsLiteral drops constants, so
            // only fields that hold values are copied.
            return new Map(
                typeof(T).GetFields()
                .Where(f => !f.IsLiteral)
                .ToDictionary(f => f.Name, f => f.GetValue(obj)));
        }
        public static string MapToJson(Map map)
        {
            var items = map.Select(f => MakeJsonItem(f.Key, f.Value));
            return "{" + string.Join(",", items) + "}";
        }

        public static string StructToJson<T>(T obj)
        {
            var items = typeof(T).GetFields()
                .Where(f => !f.IsLiteral)
                .Select(f => MakeJsonItem(f.Name, f.GetValue(obj)));
            return "{" + string.Join(",", items) + "}";
        }

        /// <summary>
        /// Each backslash escape is read once, so the backslash that \\ gives back does not
        /// start another escape.
        /// </summary>
        static string Unescape(string str)
        {
            // The pattern takes a backslash together with the character after it; an unlisted pair
            // such as \x is left as it is.
            return System.Text.RegularExpressions.Regex.Replace(str, @"\\.", m => m.Value
                .Replace("\\\\", "\\")
                .Replace("\\\"", "\"")
                .Replace("\\/", "/")
                .Replace("\\b", "\b")
                .Replace("\\f", "\f")
                .Replace("\\n", "\n")
                .Replace("\\r", "\r")
                .Replace("\\t", "\t"));
        }
        static bool ParseJsonItem(string item, out string key, out object val)
        {
            // The key runs from the opening quote to the first quote-colon pair, so "w":12 yields
            // key w and the int 12; an item that does not start with a quote is rejected.
            int pos = item.IndexOf("\":");
            if (item[0] != '\"' || pos == -1)
            {
                key = string.Empty;
                val = null;
                return false;
            }
            key = item.Substring(1, pos - 1);
            var strVal = item.Substring(pos + 2);
            // A value quoted at both ends is taken as a string; it and unquoted non-integer values
            // go through Unescape.
            if (strVal[0] == '\"' && strVal[strVal.Length - 1] == '\"')
            {
                val = Unescape(strVal.Substring(1, strVal.Length - 2));
            }
            else if (strVal.ToLower() == "true")
            {
                val = true;
            }
            else if (strVal.ToLower() == "false")
            {
                val = false;
            }
            else
            {
                int iVal;
                // Unquoted text that is not an int, such as 1.5, becomes a string.
                if (int.TryParse(strVal, out iVal))
                {
                    val = iVal;
                }
                else
                {
                    val = Unescape(strVal);
                }
            }
            return true;
        }

        public static Map JsonToMap(string json)
        {
            Map map = new Map();
            // Text shorter than three characters, such as "{}", or text not wrapped in braces
            // gives an empty map.
            if (json == null || json.Length < 3)
            {
                return map;
            }
            if (json[0] != '{' || json[json.Length - 1] != '}')
            {
                return map;
            }
            // Each comma-separated piece is parsed on its own. Pieces that do not parse are
            // skipped, and a key seen twice makes Map.Add throw ArgumentException.
            string[] items = json.Substring(1, json.Length - 2).Split(',');
            foreach (var item in items)
            {
                string key;
                object val;
                if (ParseJsonItem(item, out key, out val))
                {
                    map.Add(key, val);
                }
            }
            return map;
        }

        public static bool JsonToStruct<T>(string json, ref T obj)
        {
            var map = JsonToMap(json);
            // An empty map gives false and leaves obj untouched, so "{}" changes no fields.
            if (map == null || map.Count == 0)
            {
                return false;
            }
            return MapToStruct(map, ref obj);
        }

        /// <summary>
        /// Sets each public non-constant field that the map names, converted to the field's type.
        /// Returns false, leaving obj untouched, when a value does not convert.
        /// </summary>
        public static bool MapToStruct<T>(Map map, ref T obj)
        {
            // obj is boxed so that SetValue changes one shared object; for a struct, using
            // reflection on obj itself would change only a temporary copy. Convert.ChangeType
            // converts each value to the field type, for example int 3 into a byte field, and text
            // such as "abc" for an int field throws into the catch.
            object boxed = obj;
            try
            {
                foreach (var f in typeof(T).GetFields().Where(f => !f.IsLiteral && map.ContainsKey(f.Name)))
                {
                    f.SetValue(boxed, Convert.ChangeType(map[f.Name], f.FieldType));
                }
            }
            catch
            {
                return false;
            }
            obj = (T)boxed;
            return true;
        }
    }
}
