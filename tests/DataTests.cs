/*
 * Tests of the timer's data classes. Most tests build a February 2024 month in memory or write a
 * small file into a temporary folder, then check what reading it back, exporting it or summing it
 * gives. xUnit creates a fresh class instance for each test, so each test gets its own random
 * folder, and Dispose removes that folder afterwards. NewMonth gives a shared starting month, and
 * Loader gives a reader set up for passwords and the older file layout. AssertTotals holds the
 * month's expected sums, so the same figures are checked before a save and after a load.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

// Windows Forms under Mono is not thread-safe: the tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Timer.Tests
{
    public class DataTests : IDisposable
    {
        private const string DAY1 = "2024-02-01";
        private const string DAY2 = "2024-02-02";
        /// <summary>
        /// A random name under the temp path keeps each test's files apart from the others.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public DataTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            // Deleting recursively also removes every file a test wrote into the folder.
            Directory.Delete(m_sDir, true);
        }

        private string TempFile(string sName)
        {
            return Path.Combine(m_sDir, sName);
        }

        // A month as FrmChild holds it: new month, month defaults, days pasted, refreshed
        private static ClassTimerFile NewMonth()
        {
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            // PopulateNew sets up February 2024, which has 29 days; the CSV and old-format tests
            // rely on that count.
            tFile.PopulateNew(2024, 2);
            tFile.SetRanges("08:00", "00:45");
            tFile.SetSalary("12,50", "Eur");
            ClassTimerDay tDay = new ClassTimerDay("utf-8");
            // The first day starts at 08:00 and ends at 17:00, with two breaks. The first break,
            // 12:00-12:30, is flagged 1. The second, 15:00-15:15, is flagged 0.
            tDay.FromClipboardText("|08:00:00|12:00:00-12:30:00,1;15:00:00-15:15:00,0|17:00:00|Kick-off|||");
            tFile.SetDay(DAY1, tDay, false);
            // The break field holds a word padded to the break length rather than a time range,
            // which makes the day a special day (see IsSpecialDay).
            tDay.FromClipboardText("||" + "Vacation".PadRight(ClassTimerFile.CTIM_BREAK_LENGTH) + ",1||||");
            tFile.SetDay(DAY2, tDay, false);
            tFile.Refresh(true, true, true);
            return tFile;
        }

        private static ClassTimerFile Loader(string sPassword)
        {
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            // Without EnableOldFiles, the older text layout in OldFormatFileLoads would not be
            // accepted.
            tFile.EnableOldFiles(true);
            // The password is set before loading, so LoadTimerFile can check it.
            tFile.SetPassword(sPassword);
            return tFile;
        }

        internal static string DayText(ClassTimerFile tFile, string sDate)
        {
            ClassTimerDay tDay = new ClassTimerDay("utf-8");
            Assert.True(tFile.GetDay(sDate, ref tDay));
            return tDay.ToClipboardText();
        }

        // Work 08:00-17:00 less both breaks (the unused one too); month break: used break + vacation's break target
        private static void AssertTotals(ClassTimerFile tFile)
        {
            // The refresh comes first so that a month just loaded is summed before its totals are
            // read.
            tFile.Refresh(true, true, true);
            Assert.Equal("08:15", tFile.GetMonthWork());
            Assert.Equal("01:15", tFile.GetMonthBreak());
            Assert.Equal("08:00", tFile.GetShouldWork());
            // The expected salary equals 12,50 times 8.25 hours (08:15), which is 103.125, written
            // with two decimals and the currency.
            Assert.Equal("103,13 Eur", tFile.GetSalaryTotal());
        }

        /* --- month files: save, load, export --- */

        [Fact]
        public void SavedMonthLoadsWithSameDaysAndTotals()
        {
            string sFile = TempFile("month.atf");
            ClassTimerFile tMonth = NewMonth();
            AssertTotals(tMonth);
            Assert.True(tMonth.SaveTimerFile(sFile));

            ClassTimerFile tLoaded = Loader("");
            Assert.Equal(ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE, tLoaded.LoadTimerFile(sFile));
            Assert.Equal(tMonth.GetRows(), tLoaded.GetRows());
            Assert.Equal(DayText(tMonth, DAY1), DayText(tLoaded, DAY1));
            Assert.Equal(DayText(tMonth, DAY2), DayText(tLoaded, DAY2));
            Assert.Equal("12,50", tLoaded.GetSalary());
            AssertTotals(tLoaded);
        }

        [Fact]
        public void PasswordFileLoadsOnlyWithItsPassword()
        {
            string sFile = TempFile("secret.atf");
            ClassTimerFile tMonth = NewMonth();
            tMonth.SetPassword("Geheim 42");
            Assert.True(tMonth.SaveTimerFile(sFile));
            // The file is read as ISO-8859-1 so any byte decodes. If the table's marker text can't
            // be found, the content was not written in plain form.
            Assert.DoesNotContain("CLASS_TABLE", File.ReadAllText(sFile, Encoding.GetEncoding("iso-8859-1")));

            Assert.Equal(ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS, Loader("").LoadTimerFile(sFile));
            // A password that differs only in case is rejected too, so the check is
            // case-sensitive.
            Assert.Equal(ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_WRONGPASS, Loader("geheim 42").LoadTimerFile(sFile));
            ClassTimerFile tLoaded = Loader("Geheim 42");
            Assert.Equal(ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE, tLoaded.LoadTimerFile(sFile));
            Assert.Equal(DayText(tMonth, DAY1), DayText(tLoaded, DAY1));
        }

        [Fact]
        public void PasswordOverBlowfishKeyLimitSavesAndLoads()
        {
            string sFile = TempFile("long.atf");
            // The password is 61 characters long, more than the 56 bytes a Blowfish key can hold.
            string sPassword = new string('x', 60) + "7";
            ClassTimerFile tMonth = NewMonth();
            tMonth.SetPassword(sPassword);
            Assert.True(tMonth.SaveTimerFile(sFile));
            ClassTimerFile tLoaded = Loader(sPassword);
            Assert.Equal(ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE, tLoaded.LoadTimerFile(sFile));
            Assert.Equal(DayText(tMonth, DAY1), DayText(tLoaded, DAY1));
        }

        [Fact]
        public void CsvExportWritesHeaderDaysTotalsAndFooter()
        {
            string sFile = TempFile("month.csv");
            ClassTimerFile tMonth = NewMonth();
            string[] saHeader = { "Date", "Day", "Begin", "Break", "End", "Breaks", "Work", "Pause", "Comment", "Salary" };
            string[] saFooter = new string[10];
            saFooter[0] = "Days 29";
            Assert.True(tMonth.SaveTimerFileCSV(sFile, saHeader, saFooter, false));

            string[] saLines = File.ReadAllLines(sFile);
            // The expected line count is the header, one line per day, and three more lines. Of
            // those, the totals line and the footer are checked.
            Assert.Equal(tMonth.GetRows() + 3, saLines.Length);
            // "Salary" is in the header array but not in the expected line, so this call writes
            // nine columns, each followed by a separator.
            Assert.Equal("Date;Day;Begin;Break;End;Breaks;Work;Pause;Comment;", saLines[0]);
            Assert.StartsWith(DAY1 + ";;08:00:00;12:00:00-12:30:00;;00:30;", saLines[1]);
            Assert.EndsWith(";Kick-off;", saLines[1]);
            // The totals line puts the month's work (08:15) and breaks (01:15) under Work and
            // Pause.
            Assert.Equal(";;;;;;08:15;01:15;;", saLines[saLines.Length - 3]);
            Assert.Equal("Days 29;;;;;;;;;", saLines[saLines.Length - 1]);
        }

        [Fact]
        public void OldFormatFileLoads()
        {
            string sFile = TempFile("old.atf");
            // The file has "R" lines for two days and a "J" line with the daily target and the
            // break default.
            File.WriteAllText(sFile, "Alternate T 031 header\r\n" +
                                     "R2024-02-01 08:00 12:00-12:30 16:30 \r\n" +
                                     "R2024-02-05 09:00 12:00-12:45 18:00 \r\n" +
                                     "J 08:00 00:45\r\n");
            ClassTimerFile tLoaded = Loader("");
            Assert.Equal(ClassTimerFile.TFIL_LOADSTATE.TFIL_LOADSTATE_DONE, tLoaded.LoadTimerFile(sFile));
            Assert.Equal(29, tLoaded.GetTotalDays());
            // The old break "12:00-12:30" comes back padded to the break length and flagged 1, and
            // it keeps no seconds.
            Assert.Equal(DAY1 + "|08:00|12:00-12:30      ,1|16:30||||", DayText(tLoaded, DAY1));
            // February 3 is not in the file, yet it exists as an empty day.
            Assert.Equal("2024-02-03|||||||", DayText(tLoaded, "2024-02-03"));
            tLoaded.Refresh(true, true, true);
            // 16:15 is day 1 (08:00-16:30 less 30 minutes, so 8:00) plus day 5 (09:00-18:00 less
            // 45 minutes, so 8:15).
            Assert.Equal("16:15", tLoaded.GetMonthWork());
            // 16:00 is two worked days at the 08:00 target.
            Assert.Equal("16:00", tLoaded.GetShouldWork());
        }

        /* --- time sums, breaks, tables, settings, passwords, hashes --- */

        [Fact]
        public void TimeSums()
        {
            ClassTimerFile tFile = new ClassTimerFile("utf-8", false);
            Assert.Equal("09:15", tFile.AddStrTime("07:45", "01:30"));
            // Hours are not limited to two digits: 99:45 plus 00:45 gives 100:30.
            Assert.Equal("100:30", tFile.AddStrTime("99:45", "00:45"));
            // With false, a later time subtracted from an earlier one gives a negative result.
            Assert.Equal("-00:30", tFile.SubStrTime("08:10", "08:40", false));
            // With true, the result wraps around midnight: 01:00 minus 23:00 gives 02:00.
            Assert.Equal("02:00", tFile.SubStrTime("01:00", "23:00", true));
            // Seconds in the inputs are dropped from the result.
            Assert.Equal("08:00", tFile.SubStrTime("17:00:00", "09:00:00", true));
        }

        [Fact]
        public void BreaksAndSpecialDays()
        {
            ClassTimerFile tFile = NewMonth();
            ClassTimerDay tDay = new ClassTimerDay("utf-8");
            // a running break counts nothing; a break across midnight wraps
            tDay.FromClipboardText("|20:00:00|23:50:00-00:20:00,1;01:00:00,1|02:00:00||||");
            tFile.SetDay("2024-02-05", tDay, false);
            // a special day counts the day's own break target before the default
            tDay.FromClipboardText("||Illness,1||||00:20|");
            tFile.SetDay("2024-02-06", tDay, false);
            tFile.Refresh(true, true, true);

            // Only 23:50 to 00:20 counts, which is 30 minutes. The break starting at 01:00 has no
            // end, so it adds nothing.
            Assert.Equal("00:30", tFile.GetBreak("2024-02-05"));
            // The day runs from 20:00 to 02:00, which is 6 hours; less the 30 minutes of break,
            // that leaves 05:30.
            Assert.Equal("05:30", tFile.GetWork("2024-02-05"));
            Assert.Equal("00:20", tFile.GetBreak("2024-02-06"));
            Assert.Equal("00:00", tFile.GetWork("2024-02-06"));
            // The vacation day has no break target of its own, so it takes the 00:45 default set
            // in NewMonth.
            Assert.Equal("00:45", tFile.GetBreak(DAY2));
            Assert.True(tFile.IsSpecialDay("Vacation".PadRight(ClassTimerFile.CTIM_BREAK_LENGTH)));
            Assert.False(tFile.IsSpecialDay("12:00:00-12:30:00"));
        }

        [Fact]
        public void TableCellsCutOffReadEmptyWhenGrownAgain()
        {
            ClassTable tTable = new ClassTable(3, 2, "utf-8");
            Assert.True(tTable.SetValue(0, 0, "kept"));
            Assert.True(tTable.SetValue(2, 0, "col"));
            Assert.True(tTable.SetValue(1, 1, "row"));
            // Shrinking to 2 columns and 1 row drops the cells at column 2 and at row 1. Growing
            // back to 3 columns and 2 rows brings those cells back empty rather than with their
            // old values.
            tTable.RedefineTable(2, 1);
            tTable.RedefineTable(3, 2);
            Assert.Equal("kept", tTable.GetValue(0, 0));
            Assert.Equal("", tTable.GetValue(2, 0));
            Assert.Equal("", tTable.GetValue(1, 1));
            // Setting a value outside the current size returns false, for a column just as for a
            // row.
            Assert.False(tTable.SetValue(3, 0, "past"));
            Assert.False(tTable.SetValue(0, 2, "past"));
        }

        [Fact]
        public void CsvLinesWithoutSeparatorLoadAsRows()
        {
            string sFile = TempFile("list.csv");
            ClassTable tTable = new ClassTable(1, 1, "utf-8");
            File.WriteAllText(sFile, "a\r\nb\r\n");
            Assert.True(tTable.LoadFromCSVFile(sFile));
            Assert.Equal(1, tTable.GetColumns());
            Assert.Equal(2, tTable.GetRows());
            Assert.Equal("b", tTable.GetValue(0, 1));
            // the table's own CSV form keeps its shape: a last, empty column, no empty last row
            File.WriteAllText(sFile, "x\r\na;b;\r\n");
            Assert.True(tTable.LoadFromCSVFile(sFile));
            // The trailing separator on "a;b;" adds an empty third column, and the line "x" fills
            // only column 0 of row 0.
            Assert.Equal(3, tTable.GetColumns());
            Assert.Equal(2, tTable.GetRows());
            Assert.Equal("x", tTable.GetValue(0, 0));
            Assert.Equal("b", tTable.GetValue(1, 1));
        }

        [Fact]
        public void FindValueGivesTheFirstRow()
        {
            ClassTable tTable = new ClassTable(2, 3, "utf-8");
            tTable.SetValue(0, 1, "x");
            tTable.SetValue(0, 2, "x");
            // Rows 1 and 2 both hold "x", and the lower index is returned.
            Assert.Equal(1, tTable.FindValue("x", false));
        }

        [Fact]
        public void LargeFileCellReadsFileOpenForReading()
        {
            string sFile = TempFile("in.bin");
            byte[] baData = { 1, 0xAB, 0 };
            File.WriteAllBytes(sFile, baData);
            ClassTable tTable = new ClassTable(1, 1, "utf-8");
            // The source file stays open for reading while it is copied into the cell, so the read
            // has to allow that sharing.
            using (new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The returned 3 is the number of bytes stored, one for each byte in the file.
                Assert.Equal(3, tTable.SetValueAsLargeFile(0, 0, sFile));
            }
            Assert.True(tTable.GetValueAsLargeFile(0, 0, TempFile("out.bin")));
            Assert.Equal(baData, File.ReadAllBytes(TempFile("out.bin")));
        }

        [Fact]
        public void InitValuesSurviveSaveAndLoad()
        {
            string sFile = TempFile("Timer.ini");
            // The value starts with a space and holds a semicolon, a hash, an equals sign and an
            // accent. These are characters an INI line could treat as a delimiter or a comment, or
            // could trim.
            const string VALUE = " lead;semi#hash=eq´";
            CultureInfo tCulture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // German formatting uses a decimal comma, so the 9.75 round trip checks that the
                // float is written and read the same way.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                ClassInit tInit = new ClassInit(true, "utf-8");
                tInit.EntryAddString("Value", VALUE);
                tInit.EntryAddFloat("FontSize", 9.75f);
                Assert.True(tInit.SaveToFile(sFile, false));

                ClassInit tLoaded = new ClassInit(true, "utf-8");
                Assert.True(tLoaded.LoadFromFile(sFile, true));
                Assert.Equal(VALUE, tLoaded.EntryGetString("Value", ""));
                Assert.Equal(9.75f, tLoaded.EntryGetFloat("FontSize", 0f));
                // A file that doesn't exist makes LoadFromFile return false.
                Assert.False(new ClassInit(true, "utf-8").LoadFromFile(TempFile("missing.ini"), true));
            }
            finally
            {
                // The thread's culture is restored even when an assertion fails, so later tests
                // run under the culture they started with.
                Thread.CurrentThread.CurrentCulture = tCulture;
            }
        }

        [Fact]
        public void StoredPasswordsCompareAndKeyFilesReadBack()
        {
            ClassOptions tOptions = new ClassOptions();
            string sStored = tOptions.EncryptPassword("Chef");
            Assert.True(tOptions.ComparePassword("Chef", sStored));
            Assert.False(tOptions.ComparePassword("chef", sStored));
            // salted hashes, not the cipher of settings written before, which still compares
            string sOld = new ClassBlowfish().EncodeString(ClassTimerFile.CTIM_SUPERVISOR_SECRET_KEY, ClassTimerFile.CTIM_SUPERVISOR_SECRET_KEY + "Chef");
            Assert.NotEqual(sOld, sStored);
            // Two encryptions of the same password differ, yet ComparePassword accepts both.
            Assert.NotEqual(sStored, tOptions.EncryptPassword("Chef"));
            // Values written in the old form, Blowfish with the supervisor key over the key plus
            // the password, still compare, and the check stays case-sensitive.
            Assert.True(tOptions.ComparePassword("Chef", sOld));
            Assert.False(tOptions.ComparePassword("chef", sOld));

            string sFile = TempFile("key" + ClassPasswordGenerator.PASSGEN_FILEEXTENSION_KEY);
            ClassPasswordGenerator tGenerator = new ClassPasswordGenerator("utf-8");
            // The non-ASCII "ä" checks that the key file keeps UTF-8 text intact.
            Assert.True(tGenerator.SavePasswordFile(sFile, "Pässwort 1"));
            Assert.Equal("Pässwort 1", tGenerator.LoadPasswordFile(sFile));
        }

        [Fact]
        public void FileHashes()
        {
            string sFile = TempFile("abc.txt");
            File.WriteAllText(sFile, "abc");
            ClassHash tHash = new ClassHash();
            // The expected strings are the MD5 and SHA-256 digests of the three bytes "abc"
            // written above, as lowercase hex.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", tHash.GetHashStringFromFile(sFile, ClassHash.HASH_TYPE.HTP_MD5));
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", tHash.GetHashStringFromFile(sFile, ClassHash.HASH_TYPE.HTP_SHA2_256));
            // A file that doesn't exist gives an empty string, not an exception.
            Assert.Equal("", tHash.GetHashStringFromFile(TempFile("missing.txt"), ClassHash.HASH_TYPE.HTP_MD5));
        }
    }
}
