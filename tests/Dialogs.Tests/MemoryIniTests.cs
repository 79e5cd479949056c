/*
 * Tests of MemoryIni against Sample.ini in the test output folder, read as a file, a stream and an
 * embedded resource. Section and key lookups must ignore case, and a repeated section must merge
 * into the first. Comments and lines without '=' must be skipped, and a value must keep everything
 * after the first '='. Base64 output must decode to INI text that reads back to equal sections.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BelneLia.Visualisation.Controls.Dialogs;
using Xunit;

namespace Dialogs.Tests
{
    public class MemoryIniTests
    {
        /// <summary>
        /// BaseDirectory is the test output folder, so Sample.ini must be copied there.
        /// </summary>
        private static readonly string SamplePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.ini");

        [Fact]
        public void ReadsTheSameSettingsFromAFileAStreamAndAnEmbeddedResource()
        {
            MemoryIni fromStream;
            // The stream is disposed right after construction, so this passes only if MemoryIni
            // reads everything in its constructor.
            using (var stream = File.OpenRead(SamplePath))
            {
                fromStream = new MemoryIni(stream);
            }
            var fromResource = new MemoryIni(typeof(MemoryIniTests).Assembly, "Sample.ini");

            foreach (var ini in new[] { new MemoryIni(SamplePath), fromStream, fromResource })
            {
                Assert.Equal("White", ini["Colours"]["Back"]);
                Assert.Equal("800", ini["Display"]["Width"]);
            }
        }

        [Fact]
        public void FindsSectionsAndKeysWhateverTheirCase()
        {
            var ini = new MemoryIni(SamplePath);

            Assert.Equal("800", ini["dISPLAY"]["wIDTH"]);
            Assert.Equal("White", ini["colours"]["BACK"]);
        }

        [Fact]
        public void MergesARepeatedSectionIntoTheFirst()
        {
            var ini = new MemoryIni(SamplePath);

            // A count of 2 holds only if the repeated Display section merges rather than adding a
            // third entry.
            Assert.Equal(2, ini.Count);
            Assert.Equal("800", ini["Display"]["Width"]);
            Assert.Equal("600", ini["Display"]["Height"]);
        }

        [Fact]
        public void SkipsCommentsAndLinesWithoutEquals_AndKeepsAllAfterTheFirstEquals()
        {
            var display = new MemoryIni(SamplePath)["Display"];

            // Keys come back upper-cased, and sorting avoids depending on dictionary order.
            Assert.Equal(new[] { "HEIGHT", "TITLE", "WIDTH" }, display.Keys.OrderBy(key => key));
            Assert.Equal("a=b", display["Title"]);
        }

        [Fact]
        public void Base64DecodesToIniTextThatReadsBackToTheSameSections()
        {
            var ini = new MemoryIni(SamplePath);

            // ASCII is used both to decode and to re-encode the text.
            var text = Encoding.ASCII.GetString(Convert.FromBase64String(ini.Base64()));
            var copy = new MemoryIni(new MemoryStream(Encoding.ASCII.GetBytes(text)));

            Assert.Equal(ini.Keys, copy.Keys);
            foreach (var name in ini.Keys)
            {
                // Assert.Equal compares each section's contents, not references.
                Assert.Equal(ini[name], copy[name]);
            }
        }
    }
}
