/*
 * Converts between JSON text and trees built from Dictionary<string, object> and List<object>,
 * whose leaves are strings, ints and doubles. Writing checks each value's exact runtime type,
 * recurses into nested dictionaries and lists, and throws InvalidOperationException for any other
 * type. Reading is a recursive-descent parser. One cursor is passed by ref through every Read
 * method: each skips leading whitespace, consumes its token and leaves the index just past it for
 * its caller. Input that breaks the expected structure raises InvalidOperationException from the
 * readers' checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GPSPlayerInstaller {
    static class JsonWrapper {
        public static string MakeJson(Dictionary<string, object> dictionary) {
            return MakeJsonByDictionary(dictionary);
        }

        /// <summary>
        /// Entries are joined with ", " and each key is followed by ": ", so {"a": 1} is written as
        /// {"a": 1}. An empty dictionary yields "{}".
        /// </summary>
        static string MakeJsonByDictionary(Dictionary<string, object> dictionary) {
            var json = "{";
            var first = true;
            foreach (var kv in dictionary) {
                if (!first) json += ", ";
                first = false;
                // Keys are escaped like string values.
                json += MakeJsonByString(kv.Key) + ": ";
                // The exact-type comparison means that subclasses, long, float or bool values
                // reach the throw instead of being converted. A null value fails at GetType.
                if (kv.Value.GetType() == typeof(string)) {
                    json += MakeJsonByString((string)kv.Value);
                } else if (kv.Value.GetType() == typeof(int)) {
                    json += MakeJsonByInt((int)kv.Value);
                } else if (kv.Value.GetType() == typeof(double)) {
                    json += MakeJsonByDouble((double)kv.Value);
                } else if (kv.Value.GetType() == typeof(List<object>)) {
                    json += MakeJsonByArray((List<object>)kv.Value);
                } else if (kv.Value.GetType() == typeof(Dictionary<string, object>)) {
                    json += MakeJsonByDictionary((Dictionary<string, object>)kv.Value);
                } else {
                    throw new InvalidOperationException();
                }
            }
            json += "}";
            return json;
        }

        /// <summary>
        /// Uses the same dispatch as the dictionary writer, so lists and dictionaries can nest
        /// inside each other to any depth. An empty list yields "[]".
        /// </summary>
        static string MakeJsonByArray(List<object> lst) {
            var json = "[";
            var first = true;
            foreach (var v in lst) {
                if (!first) json += ", ";
                first = false;
                if (v.GetType() == typeof(string)) {
                    json += MakeJsonByString((string)v);
                } else if (v.GetType() == typeof(int)) {
                    json += MakeJsonByInt((int)v);
                } else if (v.GetType() == typeof(double)) {
                    json += MakeJsonByDouble((double)v);
                } else if (v.GetType() == typeof(List<object>)) {
                    json += MakeJsonByArray((List<object>)v);
                } else if (v.GetType() == typeof(Dictionary<string, object>)) {
                    json += MakeJsonByDictionary((Dictionary<string, object>)v);
                } else {
                    throw new InvalidOperationException();
                }
            }
            json += "]";
            return json;
        }

        static string MakeJsonByString(string str) {
            var json = "\"";
            foreach (var ch in str) {
                if (ch == '\"' || ch == '\\') {
                    json += "\\" + ch;
                } else if (ch < ' ') {
                    json += "\\u" + ((int)ch).ToString("x4");
                } else {
                    json += ch;
                }
            }
            return json + "\"";
        }

        static string MakeJsonByInt(int n) {
            return n.ToString();
        }

        static string MakeJsonByDouble(double d) {
            // The invariant culture keeps '.' as the decimal separator whatever the system locale
            // is, so 1.5 is written as "1.5" and never "1,5".
            return d.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The top-level value must be an object. Any text after its closing brace is not examined.
        /// </summary>
        public static Dictionary<string, object> ReadJson(string json) {
            var index = 0;
            return ReadDictionary(json, ref index);
        }

        static Dictionary<string, object> ReadDictionary(string json, ref int index) {
            ReadCharacter('{', json, ref index);
            var dictionary = new Dictionary<string, object>();
            var first = true;
            // Each pass skips spaces and returns on '}'. Every entry after the first must start
            // with a comma. Running out of text before '}' reaches the throw.
            while (index < json.Length) {
                ReadSpaces(json, ref index);
                if (json[index] == '}') {
                    index++;
                    return dictionary;
                }
                if (!first) {
                    ReadCharacter(',', json, ref index);
                }
                first = false;
                var key = ReadString(json, ref index);
                ReadCharacter(':', json, ref index);
                // Assigning through the indexer means a repeated key keeps its last value instead
                // of failing.
                dictionary[key] = ReadValue(json, ref index);
            }
            throw new InvalidOperationException();
        }

        static object ReadValue(string json, ref int index) {
            ReadSpaces(json, ref index);
            // The first non-space character picks the reader. A number is recognised only by a
            // leading digit or '-', and any other character throws.
            var ch = json[index];
            if (ch == '"') {
                return ReadString(json, ref index);
            }
            if (ch == '{') {
                return ReadDictionary(json, ref index);
            }
            if (ch == '[') {
                return ReadArray(json, ref index);
            }
            if (ch >= '0' && ch <= '9' || ch == '-') {
                return ReadInt(json, ref index);
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Works like ReadDictionary but collects bare values, so "[1, \"x\"]" yields a list
        /// holding 1 and "x".
        /// </summary>
        static List<object> ReadArray(string json, ref int index) {
            ReadCharacter('[', json, ref index);
            var lst = new List<object>();
            var first = true;
            while (index < json.Length) {
                ReadSpaces(json, ref index);
                if (json[index] == ']') {
                    index++;
                    return lst;
                }
                if (!first) {
                    ReadCharacter(',', json, ref index);
                }
                first = false;
                lst.Add(ReadValue(json, ref index));
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Text is copied up to the next unescaped quote; \uXXXX, \b, \f, \n, \r and \t are decoded,
        /// and any other escaped character stands for itself.
        /// </summary>
        static string ReadString(string json, ref int index) {
            ReadCharacter('\"', json, ref index);
            var str = "";
            while (index < json.Length) {
                var ch = json[index++];
                if (ch == '\"') {
                    return str;
                }
                if (ch == '\\') {
                    ch = json[index++];
                    if (ch == 'u') {
                        ch = (char)Convert.ToInt32(json.Substring(index, 4), 16);
                        index += 4;
                    } else if ("bfnrt".IndexOf(ch) >= 0) {
                        // Both strings line up by position, so 'n' at index 2 maps to '\n'.
                        ch = "\b\f\n\r\t"["bfnrt".IndexOf(ch)];
                    }
                }
                str += ch;
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// For "-42,", sign becomes -1 and num builds 4 then 42. It stops at ',' and returns -42,
        /// leaving index on the comma.
        /// </summary>
        static int ReadInt(string json, ref int index) {
            ReadSpaces(json, ref index);
            var sign = 1;
            if (json[index] == '-') {
                sign = -1;
                index++;
            }
            var num = 0;
            while (index < json.Length) {
                var ch = json[index];
                if (!('0' <= ch && ch <= '9')) {
                    return num * sign;
                }
                num = num * 10 + ch - '0';
                index++;
            }
            // Reaching the end of the text while reading digits throws. A number nested in the
            // top-level object is still followed by a delimiter, so this only happens on truncated
            // input.
            throw new InvalidOperationException();
        }

        static void ReadSpaces(string json, ref int index) {
            // These are the four whitespace characters that JSON allows between tokens.
            var spaces = new char[] { ' ', '\r', '\n', '\t' };
            while (index < json.Length) {
                if (!spaces.Contains(json[index])) {
                    return;
                }
                index++;
            }
        }

        static void ReadCharacter(char ch, string json, ref int index) {
            ReadSpaces(json, ref index);
            // The index advances before the comparison, so on a match the cursor already sits past
            // the expected character.
            if (json[index++] != ch) {
                throw new InvalidOperationException();
            }
        }
    }
}
