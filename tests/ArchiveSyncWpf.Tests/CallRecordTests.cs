/*
 * Tests the call-archive parser. ReadFile keeps only lines that parse as calls, TryParse rejects
 * malformed lines, and Display reproduces each call in the archive's own line format.
 */
using System;
using System.IO;
using call_record;
using Xunit;

namespace ArchiveSyncWpf.Tests {
    /// <summary>
    /// CallRecordTests
    /// </summary>
    public class CallRecordTests {
        [Fact]
        public void ReadFileKeepsCallLinesWithTheirFields() {
            string path = Path.GetTempFileName();
            // The middle line is not a call and must be dropped. The first call carries a ward in
            // angle brackets and the second has none.
            File.WriteAllText(path, "11.12.26 10:15:00 SALA <3>12:1; Call nurse\narchive start\n01.02.26 08:05:09 SALA 7:2; Emergency\n");
            CallRecord record = new CallRecord();
            record.ReadFile(path);
            File.Delete(path);

            Assert.Equal(2, record.CallList.Count);
            CallInfo first = record.CallList[0];
            // Dates read day.month.two-digit-year, so 11.12.26 becomes 11 December 2026.
            Assert.Equal(new DateTime(2026, 12, 11, 10, 15, 0), first.TimeStamp);
            Assert.Equal("3", first.WardNr);
            Assert.Equal("12", first.RoomNr);
            Assert.Equal(1, first.Subaddress);
            Assert.Equal("Call nurse", first.CallType);
            CallInfo second = record.CallList[1];
            Assert.Equal(new DateTime(2026, 2, 1, 8, 5, 9), second.TimeStamp);
            // Without the angle-bracket ward, WardNr is empty rather than null.
            Assert.Equal("", second.WardNr);
            Assert.Equal("7", second.RoomNr);
            Assert.Equal(2, second.Subaddress);
            Assert.Equal("Emergency", second.CallType);
        }

        /// <summary>
        /// Each case breaks one part: day 32, HALL instead of SALA, a ward with no room, a
        /// non-numeric subaddress, and a missing "; " with its call type.
        /// </summary>
        [Theory]
        [InlineData("32.12.26 10:15:00 SALA 12:1; Call")]
        [InlineData("11.12.26 10:15:00 HALL 12:1; Call")]
        [InlineData("11.12.26 10:15:00 SALA <3>:1; Call")]
        [InlineData("11.12.26 10:15:00 SALA 12:x; Call")]
        [InlineData("11.12.26 10:15:00 SALA 12:1")]
        public void TryParseRefusesMalformedLines(string line) {
            CallInfo result;
            Assert.False(CallInfo.TryParse(line, out result));
        }

        [Fact]
        public void DisplayPrintsOneLineACall() {
            string archive = "11.12.26 10:15:00 SALA <3>12:1; Call nurse\n01.02.26 08:05:09 SALA 7:2; Emergency\n";
            CallRecord record = new CallRecord(archive);
            StringWriter output = new StringWriter();
            TextWriter original = Console.Out;
            // Display writes to Console, so the output is captured here and restored in finally
            // for later tests.
            Console.SetOut(output);
            try {
                record.Display();
            }
            finally {
                Console.SetOut(original);
            }
            // Line endings are normalized so the comparison holds whichever newline the writer
            // emits.
            Assert.Equal(archive, output.ToString().Replace("\r\n", "\n"));
        }
    }
}
