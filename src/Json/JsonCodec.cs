using System.Collections.Generic;

namespace Json
{
    /// <summary>
    /// Every reader takes the position by ref, so any change one makes to index is seen by its
    /// caller.
    /// </summary>
    internal static class JsonCodec
    {
        public static string SerializeObject(Dictionary<string, object> values)
        {
            return null;
        }
        private static string WriteObject(Dictionary<string, object> values)
        {
            return null;
        }
        private static string WriteArray(List<object> items)
        {
            return null;
        }
        private static string WriteString(string text)
        {
            return null;
        }
        private static string WriteInt(int value)
        {
            return null;
        }
        private static string WriteDouble(double value)
        {
            return null;
        }
        public static Dictionary<string, object> ParseObject(string text)
        {
            return null;
        }
        private static Dictionary<string, object> ReadObject(string text, ref int index)
        {
            return null;
        }
        private static object ReadValue(string text, ref int index) { return null; }
        private static List<object> ReadArray(string text, ref int index)
        {
            return null;
        }
        private static string ReadString(string text, ref int index)
        {
            return null;
        }
        private static int ReadInt(string text, ref int index)
        {
            return 0;
        }
        private static void SkipWhitespace(string text, ref int index)
        {
        }
        private static void Expect(char expected, string text, ref int index)
        {
        }
    }
}
