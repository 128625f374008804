/*
 * Pins down JsonWrapper's behaviour through its two entry points. MakeJson turns a string-keyed
 * dictionary into JSON text, and ReadJson parses such text back into dictionaries, lists, ints and
 * strings. Several tests feed MakeJson's output to ReadJson, so the two must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Xunit;

namespace GPSPlayerInstaller.Tests {
    public class JsonWrapperTests {
        [Fact]
        public void MakeJsonWritesNestedValues() {
            var inner = new Dictionary<string, object> { { "x", 1 } };
            var values = new Dictionary<string, object> {
                { "name", "gps" },
                { "n", -42 },
                { "list", new List<object> { "a", 2 } },
                { "inner", inner },
            };
            // The expected text fixes the spacing: one space after each colon and after each
            // comma, and none inside brackets or braces.
            Assert.Equal("{\"name\": \"gps\", \"n\": -42, \"list\": [\"a\", 2], \"inner\": {\"x\": 1}}",
                JsonWrapper.MakeJson(values));
        }

        [Fact]
        public void ReadJsonReadsNestedValues() {
            // Spaces, tabs, LF and CRLF between tokens must all be skipped.
            var values = JsonWrapper.ReadJson("{ \"name\" : \"gps\",\n\t\"n\": -42,\r\n \"list\": [ \"a\" , 2 ], \"inner\": {\"x\": 1} }");
            Assert.Equal("gps", values["name"]);
            // The boxed -42 only equals the value read if that value is also an int, so this
            // checks the type as well as the value.
            Assert.Equal(-42, values["n"]);
            Assert.Equal(new List<object> { "a", 2 }, values["list"]);
            Assert.Equal(1, ((Dictionary<string, object>)values["inner"])["x"]);
        }

        [Fact]
        public void MakeJsonRejectsOtherTypesAndWritesEmptyContainers() {
            // A long is rejected, both as a dictionary value and inside a list, even though an int
            // of the same value is accepted.
            Assert.Throws<InvalidOperationException>(() =>
                JsonWrapper.MakeJson(new Dictionary<string, object> { { "n", 1L } }));
            Assert.Throws<InvalidOperationException>(() =>
                JsonWrapper.MakeJson(new Dictionary<string, object> { { "l", new List<object> { 1L } } }));
            var empty = new Dictionary<string, object> {
                { "d", new Dictionary<string, object>() },
                { "l", new List<object>() },
            };
            Assert.Equal("{\"d\": {}, \"l\": []}", JsonWrapper.MakeJson(empty));
        }

        [Fact]
        public void MakeJsonWritesDoublesWithAPointInAnyCulture() {
            var culture = Thread.CurrentThread.CurrentCulture;
            // de-DE formats 1.5 as "1,5", so a pass shows the output ignores the current culture.
            // The finally block restores the thread's culture so later tests are not affected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try {
                Assert.Equal("{\"d\": 1.5}", JsonWrapper.MakeJson(new Dictionary<string, object> { { "d", 1.5 } }));
            } finally {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MakeJsonEscapesStringsThatReadJsonReadsBack() {
            var values = new Dictionary<string, object> { { "a\"b", "c:\\d\"e\nf" } };
            var json = JsonWrapper.MakeJson(values);
            Assert.Equal("{\"a\\\"b\": \"c:\\\\d\\\"e\\u000af\"}", json);
            Assert.Equal(values, JsonWrapper.ReadJson(json));
            // ReadJson also reads short escapes such as \t.
            Assert.Equal("x\ty", JsonWrapper.ReadJson("{\"a\": \"x\\ty\"}")["a"]);
        }

        [Fact]
        public void ReadJsonKeepsLastKeyAndIgnoresTrailingText() {
            // "k" appears twice, and the later value 2 replaces 1. The text after the closing
            // brace is not read.
            var values = JsonWrapper.ReadJson("{\"d\": {}, \"l\": [], \"k\": 1, \"k\": 2} tail");
            Assert.Empty((Dictionary<string, object>)values["d"]);
            Assert.Empty((List<object>)values["l"]);
            Assert.Equal(2, values["k"]);
        }

        [Theory]
        [InlineData("{\"a\": true}")]
        [InlineData("{\"a\": 1,}")]
        [InlineData("{\"a\": \"open}")]
        public void ReadJsonRejectsWhatItDoesNotRead(string json) {
            // The literal true, a trailing comma and an unterminated string each throw.
            Assert.Throws<InvalidOperationException>(() => JsonWrapper.ReadJson(json));
        }
    }
}
