/*
 * Unit tests for small pieces of logic that run without a server: escaping text for JavaScript,
 * converting JSON into collections, splitting a page URL, injecting JSON into a page, reading
 * localized strings, timing diagnostics and round trips through RowSerializer. Each test builds
 * its input inline and compares exact output, so a change to an escaping rule or a serialized
 * format shows up here. The diagnostics test writes into the shared log that LogClass.Instance
 * returns.
 */
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using RALROZA.Common;
using RALROZA.Interfaces;
using RALROZA.Model;
using RALROZA.WebInterpreter;
using Xunit;

namespace RALROZA.Tests
{
    /// <summary>
    /// Parts 004, 005, 008 and 012: the few classes there that carry logic of their own.
    /// </summary>
    public class FoundationTests
    {
        [Fact]
        public void EscapeMakesTextSafeForSingleQuotedJavaScript()
        {
            // The apostrophe and the backslash each gain a backslash and the newline becomes a
            // space, so the result can sit between single quotes in script.
            Assert.Equal(@"a\'b\\c d", HTMLUtilities.Escape("a'b\\c\nd"));
            // With false as the second argument the backslash is left single, but the apostrophe
            // is still escaped.
            Assert.Equal(@"a\'b\c", HTMLUtilities.Escape("a'b\\c", false));
        }

        [Fact]
        public void ToCollectionTurnsJsonIntoNestedDictionariesAndLists()
        {
            // Numbers come back as long, objects as Dictionary<string, object> and arrays as
            // List<object>, and a JSON null stays a null element.
            var result = JObject.Parse("{\"a\":1,\"b\":{\"c\":[\"x\",null]}}").ToCollection();

            Assert.Equal(1L, result["a"]);
            var list = (List<object>)((Dictionary<string, object>)result["b"])["c"];
            Assert.Equal(new object[] { "x", null }, list);
        }

        [Fact]
        public void DecodeSplitsUrlIntoPathOptionsAndJson()
        {
            using var dispatcher = new FileDispatcher();

            // The query is percent-encoded as a browser sends it. After decoding, the
            // plus-delimited options come before the JSON, and the question mark inside the JSON
            // value must not be read as a second query separator.
            dispatcher.Decode("build/page.html?" + Uri.EscapeDataString("+noop++noinitvar+{\"q\":\"a?b\"}"),
                out string baseUrl, out string json, out bool noInitVariable);

            Assert.Equal("build/page.html", baseUrl);
            Assert.Equal("{\"q\":\"a?b\"}", json);
            Assert.True(noInitVariable);
        }

        [Fact]
        public void InjectedJsonParsesBackTheSameOnEveryPlatform()
        {
            // The text combines an apostrophe, angle brackets, quotes, a newline and a backslash,
            // which are the characters most likely to break a single-quoted JSON.parse argument.
            var json = JObject.Parse("{\"t\":\"it's <b>\\\"x\\\"</b>\\nnext\\\\\"}");
            var rx = new Regex(@"JSON\.parse\('(.*)'\)");

            // The two platforms are given different page markup, yet the regex must find the same
            // JSON.parse argument in both.
            string webReader = rx.Match(new HTMLInterpreter(WebInterpreter.Platform.WebReader).BuildPage("<p></p>", json)).Groups[1].Value;
            string android = rx.Match(new HTMLInterpreter(WebInterpreter.Platform.Android).BuildPage("<head></head>", json)).Groups[1].Value;

            Assert.Equal(android, webReader);
            // Undoing the apostrophe escape and then the backslash escapes must give back the JSON
            // text, with each line break turned into a space.
            Assert.Equal(json.ToString().Replace("\r", " ").Replace("\n", " "), Regex.Unescape(webReader.Replace("\\'", "'")));
        }

        [Fact]
        public void LocalizationGetterReadsItsResource()
        {
            Assert.Equal("Options", Localization.MediaView.LABEL_VIEWSHARE_TITLE);
            Assert.Equal("Discard", Localization.Application.ALERT_DISCARD);
        }

        [Fact]
        public void DiagnosticsReportShortestAsMinAndLongestAsMax()
        {
            // The log is shared, so the assertions look for each entry's text in the report rather
            // than for an exact report.
            var log = LogClass.Instance();
            // Only the seventh argument differs between the three calls (5, 1 and 3), and the
            // report shows it as seconds, so 1 is expected as the minimum and 5 as the maximum.
            log.LogValue(TableRef.TitleField, DlActions.Store, 10, 0, 1, 0, 5, 0);
            log.LogValue(TableRef.TitleField, DlActions.Store, 10, 0, 1, 0, 1, 0);
            log.LogValue(TableRef.TitleField, DlActions.Store, 10, 0, 1, 0, 3, 0);

            string report = log.GetDiagnostics();
            // The report is cut into the text from Min time up to Max time and the text from Max
            // time onward, so each assertion searches only its own section.
            string min = report.Substring(report.IndexOf("Min time"));
            string max = min.Substring(min.IndexOf("Max time"));
            min = min.Substring(0, min.IndexOf("Max time"));

            Assert.Contains("TitleField [0-1], elabsed time : 0 minutes, 1 seconds", min);
            Assert.Contains("TitleField [0-1], elabsed time : 0 minutes, 5 seconds", max);
        }

        [Fact]
        public void RowSerializerReadsBackWhatItWrote()
        {
            var serializer = new RowSerializer();

            // The TableRef passed to Deserialize tells the serializer which type to rebuild from
            // the bytes.
            byte[] bytes = serializer.Serialize(TableRef.Document, new Document { Id = 7, Value = "<p>text</p>" });
            var copy = (Document)serializer.Deserialize(TableRef.Document, bytes);

            Assert.Equal(7, copy.Id);
            Assert.Equal("<p>text</p>", copy.Value);
        }

        [Fact]
        public void PanCollectionKeepsItsIndexesThroughTheRowSerializer()
        {
            var pan = new PanCollection();
            // Indexes start at 1, and adding a string that is already present returns its existing
            // index without adding an entry. Slot 0 holds nothing, so Get(0) is null.
            Assert.Equal(1, pan.IndexOfOrAdd("alpha"));
            Assert.Equal(2, pan.IndexOfOrAdd("beta"));
            Assert.Equal(1, pan.IndexOfOrAdd("alpha"));
            Assert.Null(pan.Get(0));

            var serializer = new RowSerializer();
            var copy = (PanCollection)serializer.Deserialize(TableRef.PanCollectionShared,
                serializer.Serialize(TableRef.PanCollectionShared, pan));

            Assert.Equal("beta", copy.Get(2));
            // False means alpha was found rather than added, so the copy must carry the lookup
            // from string to index as well as the list.
            Assert.False(copy.IndexOfOrWasAdded("alpha", out int index));
            Assert.Equal(1, index);
        }
    }
}
