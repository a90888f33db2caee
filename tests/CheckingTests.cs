/*
 * Tests three code stores with xUnit: ProcessingBuffer, which is held only in memory, and
 * CheckingRepeatHelper and CheckingExistedHelper, which both keep codes in a file of fixed-size
 * slots beside the program. The two helper test classes inherit SlotFile. Its constructor deletes
 * the file before the subclass builds and opens its helper. Its Dispose deletes the file after the
 * subclass has closed the helper, so every helper test starts with no file. Reopen closes and
 * opens a helper again, which lets a test tell what reached the file from what lived only in
 * memory. Buffer tests build a buffer with Loaded and probe it with Has.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace HandyProcess.Tests
{
    /// <summary> ProcessingBuffer: the sorted in-memory code buffer. </summary>
    public class ProcessingBufferTests
    {
        /// <summary>
        /// Fails the test at once if Loading rejects the values, so no later assert runs against a
        /// buffer whose load failed.
        /// </summary>
        private static ProcessingBuffer Loaded(params string[] values)
        {
            var buffer = new ProcessingBuffer();
            Assert.True(buffer.Loading(values));
            return buffer;
        }

        /// <summary>
        /// Asks only whether the code is present and discards the message that Checking writes.
        /// </summary>
        private static bool Has(ProcessingBuffer buffer, string code) => buffer.Checking(code, out _);

        [Fact]
        public void LoadingTrimsSkipsBlanksAndSortsSoEveryCodeIsFound()
        {
            // Mixes padded, empty and all-space entries in unsorted order. The asserts below
            // expect the padding to be trimmed, the blanks to be dropped and all three codes to be
            // found.
            var buffer = Loaded("  C3 ", "", "A1", "   ", "B2");

            Assert.True(buffer.Checking("A1", out string info));
            Assert.Equal("通过", info);
            Assert.True(Has(buffer, "B2"));
            Assert.True(Has(buffer, "C3"));
            // Checking does not trim its argument: the padded form is reported absent, even though
            // its trimmed form was loaded.
            Assert.False(buffer.Checking("  C3 ", out info));
            Assert.Equal("验证失败,不存在", info);
            // An empty code is not found, which shows the blank entries were not stored.
            Assert.False(Has(buffer, ""));
        }

        [Fact]
        public void LoadingReplacesWhatWasThere()
        {
            var buffer = Loaded("A1", "B2");
            // The return value is ignored here, because only the contents matter: A1 from the
            // first load must be gone.
            buffer.Loading(new[] { "C3" });

            Assert.False(Has(buffer, "A1"));
            Assert.True(Has(buffer, "C3"));
        }

        [Theory]
        [InlineData("ABC", 3, true, "通过")]
        [InlineData("ABC", 4, false, "长度有误,应为4位。")]
        [InlineData("ABX", 3, false, "验证失败,不存在")]
        public void CheckingWithALengthRejectsAnotherLengthFirst(string code, int length, bool found, string message)
        {
            var buffer = Loaded("ABC");

            // The length is checked before the lookup. With length 4, the existing ABC fails with
            // the length message instead of being found. ABX with length 3 passes the length check
            // and then fails as absent.
            Assert.Equal(found, buffer.Checking(code, out string info, length));
            Assert.Equal(message, info);
        }

        [Fact]
        public void InsertingIntoAnEmptyBufferStoresTheCodeAndReportsSuccess()
        {
            var buffer = new ProcessingBuffer();

            // A buffer that was never loaded accepts an insert, so Loading is not a precondition
            // for InsertData.
            Assert.True(buffer.InsertData("M5", out string info));
            Assert.Equal("插入成功。", info);
            Assert.True(Has(buffer, "M5"));
        }

        [Fact]
        public void InsertingKeepsTheOrderAndRefusesARepeat()
        {
            var buffer = Loaded("D4", "K6");
            // These codes land before, between and after the loaded D4 and K6, so they exercise
            // insertion at the front, middle and end.
            foreach (var code in new[] { "A1", "Z9", "F5", "B2" })
                Assert.True(buffer.InsertData(code, out _));

            // The refused repeat returns false with the already-exists message. The loop then
            // checks that every old and new code is still found after it.
            Assert.False(buffer.InsertData("F5", out string info));
            Assert.Equal("插入失败,已存在。", info);
            foreach (var code in new[] { "A1", "B2", "D4", "F5", "K6", "Z9" })
                Assert.True(Has(buffer, code), code);
        }

        [Fact]
        public void InsertingManyReportsWhetherAllWereNew()
        {
            var buffer = Loaded("B2");

            // The bulk form writes no message; it returns true only when every code was new.
            Assert.True(buffer.InsertData(new[] { "C3", "A1" }));
            // B2 is already present, so the call returns false, yet E5 and D4 around it are still
            // inserted, as the loop below shows.
            Assert.False(buffer.InsertData(new[] { "E5", "B2", "D4" }));
            foreach (var code in new[] { "A1", "B2", "C3", "D4", "E5" })
                Assert.True(Has(buffer, code), code);
        }

        [Fact]
        public void DeletingOneRemovesItAndReportsAMissingCode()
        {
            var buffer = Loaded("A1", "B2", "C3");

            // Deleting the middle of three codes must leave both of its neighbours findable.
            Assert.True(buffer.DeleteData("B2", out string info));
            Assert.Equal("删除成功。", info);
            Assert.False(Has(buffer, "B2"));
            Assert.True(Has(buffer, "A1"));
            Assert.True(Has(buffer, "C3"));

            // A second delete of the same code fails with the not-found message. Deleting from a
            // buffer that was never loaded also returns false instead of throwing.
            Assert.False(buffer.DeleteData("B2", out info));
            Assert.Equal("删除失败,不存在。", info);
            Assert.False(new ProcessingBuffer().DeleteData("B2", out _));
        }

        [Fact]
        public void DeletingManyReportsWhetherAllWereThere()
        {
            var buffer = Loaded("A1", "B2", "C3", "D4");

            // Both codes are present, so the first call gives true. In the second call X0 is
            // missing, so it gives false, but C3 in the same call is still removed.
            Assert.True(buffer.DeleteData(new[] { "D4", "A1" }));
            Assert.False(buffer.DeleteData(new[] { "C3", "X0" }));
            Assert.True(Has(buffer, "B2"));
            Assert.False(Has(buffer, "C3"));
        }

        /// <summary>
        /// Loading lets the screen handle its events every hundred codes. A check made by such an event sees
        /// the codes loaded before, and a load it starts succeeds; the outer load then replaces both.
        /// </summary>
        [Fact]
        public void EventsHandledDuringALoadSeeTheEarlierCodesAndMayLoadAgain()
        {
            // Starts with A1 and B2 so the queued handler has earlier codes to look for.
            var buffer = Loaded("A1", "B2");
            // Three hundred codes, C000 to C299, so the load passes the hundred-code mark more
            // than once.
            var codes = new string[300];
            for (int i = 0; i < codes.Length; i++)
                codes[i] = "C" + i.ToString("000");
            bool sawEarlier = false, loadedAgain = false;
            using (var control = new Control())
            {
                // Reading Handle creates the window now. BeginInvoke on a control without a handle
                // throws, so it has nowhere to post the delegate until this happens.
                Assert.NotEqual(IntPtr.Zero, control.Handle);
                // BeginInvoke only queues the delegate, which runs when this thread pumps
                // messages. The asserts after the load need it to have run during the outer
                // Loading call.
                control.BeginInvoke(new Action(() =>
                {
                    sawEarlier = Has(buffer, "B2");
                    loadedAgain = buffer.Loading(new[] { "D4" });
                }));

                // The outer load must still report success after the nested load has run inside
                // it.
                Assert.True(buffer.Loading(codes));
            }

            Assert.True(sawEarlier);
            Assert.True(loadedAgain);
            // C150 from the outer list is present and D4 from the nested load is not, so the outer
            // load's contents are what remain.
            Assert.True(Has(buffer, "C150"));
            Assert.False(Has(buffer, "D4"));
        }
    }

    /// <summary> A slot file beside the program, named for one test class and deleted before and after it. </summary>
    public abstract class SlotFile : IDisposable
    {
        /// <summary>
        /// A bare file name that the helpers receive as given; FullName adds the program directory
        /// to it.
        /// </summary>
        protected readonly string Name;

        /// <summary>
        /// Deleting here, before the subclass constructor opens its helper, removes any file a
        /// previous run left, so each test starts empty.
        /// </summary>
        protected SlotFile(string name)
        {
            Name = name;
            File.Delete(FullName);
        }

        /// <summary> The path as the helpers build it. </summary>
        protected string FullName => Application.StartupPath + "\\" + Name;

        /// <summary>
        /// Virtual so a subclass can close its helper first and then call this. File.Delete does
        /// nothing when the file is absent, so this and the constructor's delete never fail on a
        /// missing file.
        /// </summary>
        public virtual void Dispose() => File.Delete(FullName);
    }

    /// <summary> CheckingRepeatHelper: stops a code being scanned twice. </summary>
    public class CheckingRepeatTests : SlotFile
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so this helper never carries state between
        /// tests; the only shared thing, the file, is deleted around each test.
        /// </summary>
        private readonly CheckingRepeatHelper helper;

        public CheckingRepeatTests() : base("CheckingRepeatTests.txt")
        {
            helper = new CheckingRepeatHelper(Name);
            helper.Open();
        }

        public override void Dispose()
        {
            // Closed before base.Dispose deletes the file, so the delete comes after the helper
            // has finished with it.
            helper.Close();
            base.Dispose();
        }

        /// <summary>
        /// Close then Open reloads from the file, so only what the helper wrote there survives. The
        /// held (temp) list starts empty again, as the held-code test shows.
        /// </summary>
        private void Reopen()
        {
            helper.Close();
            helper.Open();
        }

        /// <summary>
        /// Turns off the digits-only rule, turns on character validation and uses the code's own
        /// length as the required bit count, so only the keep flag varies between scans.
        /// </summary>
        private bool Scan(string code, bool keep, out string info) => helper.VerifyCode(code, false, keep, true, code.Length, out info);

        [Fact]
        public void AKeptCodeIsARepeatFromThenOnEvenAfterReopening()
        {
            // A kept code passes with an empty message and is stored, so the second scan fails
            // with the repeat message.
            Assert.True(Scan("ABC123", true, out string info));
            Assert.Equal("", info);
            Assert.False(Scan("ABC123", true, out info));
            Assert.Equal("条码验证失败，条码重复扫描！", info);

            // After reopening, the count is 1 and the code is still a repeat even with keep set to
            // false, so it was written to the file.
            Reopen();
            Assert.Equal(1, helper.GetDataArrayCount());
            Assert.False(Scan("ABC123", false, out info));
            Assert.Equal("条码验证失败，条码重复扫描！", info);
            Assert.True(Scan("ABC124", true, out _));
        }

        [Theory]
        [InlineData("12345", true, false, 6, "条码不足6位")]
        [InlineData(" 12345 ", true, false, 6, "条码不足6位")]
        [InlineData("12A456", true, false, 6, "条码验证失败，条码只能为数字")]
        [InlineData("AB#123", false, true, 6, "条码验证失败，条码字符非法")]
        [InlineData("AB#123", false, false, 6, "")]
        public void VerifyChecksLengthDigitsAndCharacters(string code, bool number, bool valid, int bits, string message)
        {
            // Each invalid case fails before anything is stored, so the count stays 0. The padded
            // " 12345 " is seven characters yet is reported as short of 6, so the code is trimmed
            // before the length check. The last case passes only because character validation is
            // off, and with keep on it is stored, giving 1.
            bool passed = helper.VerifyCode(code, number, true, valid, bits, out string info);

            Assert.Equal(message, info);
            Assert.Equal(message == "", passed);
            Assert.Equal(message == "" ? 1 : 0, helper.GetDataArrayCount());
        }

        [Fact]
        public void OnlyTheFirstDataBitCharactersCount()
        {
            // With 6 bits, only the leading 123456 is compared, so 123456#B counts as a repeat of
            // 123456#A.
            Assert.True(helper.VerifyCode("123456#A", true, true, true, 6, out _));
            Assert.False(helper.VerifyCode("123456#B", true, true, true, 6, out string info));
            Assert.Equal("条码验证失败，条码重复扫描！", info);
        }

        [Fact]
        public void IniValidReplacesTheAllowedCharacters()
        {
            // After this call only digits are allowed characters, so letters fail validation.
            helper.IniValid("0123456789");

            Assert.False(helper.VerifyCode("AB1234", false, true, true, 6, out string info));
            Assert.Equal("条码验证失败，条码字符非法", info);
            Assert.True(helper.VerifyCode("001234", false, true, true, 6, out _));
        }

        [Fact]
        public void AHeldCodeIsARepeatOnlyInTheTempListUntilRemovedOrCleared()
        {
            // With keep false the code goes only into the held list. A second scan fails with the
            // shorter repeat message, and the kept count stays 0.
            Assert.True(Scan("HELD01", false, out _));
            Assert.False(Scan("HELD01", false, out string info));
            Assert.Equal("条码重复扫描！", info);
            Assert.Equal(0, helper.GetDataArrayCount());

            // TempRemove returns 0 while the code is in the held list and -1 once it is gone.
            // After removal the code scans as new again.
            Assert.Equal(0, helper.TempRemove("HELD01"));
            Assert.Equal(-1, helper.TempRemove("HELD01"));
            Assert.True(Scan("HELD01", false, out _));

            // TempClear empties the held list, so the code passes again.
            helper.TempClear();
            Assert.True(Scan("HELD01", false, out _));

            // Reopening also empties the held list. After the held scan, a kept scan of the same
            // code still passes, so a held entry does not block a kept scan.
            Reopen();
            Assert.True(Scan("HELD01", false, out _));
            Assert.True(Scan("HELD01", true, out _));
        }

        [Theory]
        [InlineData(2, new[] { "T1", "T2", "T1" }, false)]
        [InlineData(2, new[] { "T1", "T2", "T3", "T1" }, true)]
        [InlineData(0, new[] { "T1", "T1" }, false)]
        public void TheTempListHoldsTheLastLinRecordsScans(int linRecords, string[] scans, bool lastPasses)
        {
            // Traces: with 2, the scans T1 T2 T1 end in failure because T1 is still among the last
            // two scans. With T1 T2 T3 T1, the first T1 has been pushed out, so the last scan
            // passes. A setting of 0 still reports the immediate repeat.
            helper.SetRecords(linRecords);
            for (int i = 0; i < scans.Length - 1; i++)
                Assert.True(Scan(scans[i], false, out _), scans[i]);

            Assert.Equal(lastPasses, Scan(scans[scans.Length - 1], false, out _));
        }

        [Fact]
        public void InsertCodeKeepsANewCodeAndRefusesARepeat()
        {
            // InsertCode stores the code directly and has its own repeat message. Its digits flag
            // is on here, so the trailing X fails the digits check.
            Assert.True(helper.InsertCode("987654", true, true, 6, out string info));
            Assert.Equal("", info);
            Assert.False(helper.InsertCode("987654", true, true, 6, out info));
            Assert.Equal("条码插入失败，条码重复插入！", info);
            Assert.False(helper.InsertCode("98765X", true, true, 6, out info));
            Assert.Equal("条码插入失败，条码只能为数字", info);

            // After reopening, the inserted code blocks a scan, so InsertCode wrote it to the
            // file.
            Reopen();
            Assert.False(Scan("987654", false, out _));
        }

        [Fact]
        public void BulkInsertAndDeleteRewriteTheFile()
        {
            // One kept scan and two bulk-inserted codes make three stored codes, and A00003 then
            // blocks a scan.
            Assert.True(Scan("K00001", true, out _));
            Assert.True(helper.InsertCode(new[] { "B00002", "A00003" }));
            Assert.Equal(3, helper.GetDataArrayCount());
            Assert.False(Scan("A00003", false, out _));

            // D00004 sits only in the held list. After DeleteCode it scans as new again, and the
            // unknown NOPE does not make the call return false.
            Assert.True(Scan("D00004", false, out _));
            Assert.True(helper.DeleteCode(new[] { "K00001", "D00004", "NOPE" }));
            Assert.True(Scan("D00004", false, out _));

            // Only K00001 was removed from the file, leaving two codes: K00001 now scans as new
            // and the bulk inserts are still repeats.
            Reopen();
            Assert.Equal(2, helper.GetDataArrayCount());
            Assert.True(Scan("K00001", false, out _));
            Assert.False(Scan("B00002", false, out _));
            Assert.False(Scan("A00003", false, out _));
        }

        [Fact]
        public void EmptyCodeForgetsEverything()
        {
            Assert.True(Scan("E00001", true, out _));
            Assert.True(Scan("E00002", false, out _));

            // The passing rescans show that EmptyCode clears both the kept codes and the held
            // list.
            Assert.True(helper.EmptyCode());
            Assert.Equal(0, helper.GetDataArrayCount());
            Assert.True(Scan("E00002", false, out _));
            Assert.True(Scan("E00001", true, out _));

            // Emptied again because the kept rescan above stored E00001 once more; the reopened
            // count shows that the empty state is what the file holds.
            helper.EmptyCode();
            Reopen();
            Assert.Equal(0, helper.GetDataArrayCount());
        }

        [Fact]
        public void TheFileWrapsAtMinRecordsAndOverwritesTheOldestSlot()
        {
            // 100 is the held-list length and 3 and 4 are the record limits. Four kept scans fill
            // three slots and the fourth overwrites the first, so the file stays at 300 bytes, 100
            // per slot.
            helper.SetRecords(100, 3, 4);
            foreach (var code in new[] { "R00001", "R00002", "R00003", "R00004" })
                Assert.True(Scan(code, true, out _), code);
            Assert.Equal(300, new FileInfo(FullName).Length);

            // R00004 took R00001's slot, so after reopening the count is 3, R00001 scans as new
            // and R00004 is a repeat.
            Reopen();
            Assert.Equal(3, helper.GetDataArrayCount());
            Assert.True(Scan("R00001", false, out _));
            Assert.False(Scan("R00004", false, out _));
        }

        [Fact]
        public void ABulkCodeLongerThanASlotIsCutAndTheOtherCodesStayInTheFile()
        {
            // 120 characters, more than the 100 bytes of a slot.
            string longCode = new string('L', 120);
            Assert.True(Scan("K00001", true, out _));
            Assert.True(helper.InsertCode(new[] { longCode, "B00002" }));
            // Before any reopen, the full long code is already a repeat.
            Assert.False(Scan(longCode, false, out _));

            // After reopening there are still three codes, so the cut long code did not spill into
            // K00001's or B00002's slot. K00001 and the long code both stay repeats.
            Reopen();
            Assert.Equal(3, helper.GetDataArrayCount());
            Assert.False(Scan("K00001", false, out _));
            Assert.False(Scan(longCode, false, out _));
        }
    }

    /// <summary> CheckingExistedHelper: tells whether a code is already in its file. </summary>
    public class CheckingExistedTests : SlotFile
    {
        private readonly CheckingExistedHelper helper;

        public CheckingExistedTests() : base("CheckingExistedTests.txt")
        {
            helper = new CheckingExistedHelper(Name);
            helper.Open();
        }

        public override void Dispose()
        {
            // Puts back record limits far larger than the 3 and 4 that the wrap test sets, before
            // the helper is closed.
            helper.SetRecords(0, 5000000, 5050000);
            helper.Close();
            base.Dispose();
        }

        private void Reopen()
        {
            helper.Close();
            helper.Open();
        }

        /// <summary>
        /// With keep off, this check never stores anything. Here true means the code already
        /// exists, the opposite sense to the repeat helper's Scan.
        /// </summary>
        private bool Exists(string code, out string info) => helper.VerifyCode(code, false, false, true, code.Length, out info);

        [Fact]
        public void AnInsertedCodeExistsAndStaysAfterReopening()
        {
            // An absent code returns false with an empty message.
            Assert.False(Exists("X00001", out string info));
            Assert.Equal("", info);
            // A new code inserts with true and an empty message; inserting it again gives false
            // and the repeat-insert message.
            Assert.True(helper.InsertCode("X00001", false, true, 6, out info));
            Assert.Equal("", info);
            Assert.False(helper.InsertCode("X00001", false, true, 6, out info));
            Assert.Equal("条码插入失败，条码重复插入！", info);

            Reopen();
            Assert.True(Exists("X00001", out info));
            Assert.Equal("条码验证失败，条码重复扫描！", info);
            Assert.Equal(1, helper.GetDataArrayCount());
        }

        [Fact]
        public void VerifyKeepsANewCodeOnlyWhenToldTo()
        {
            // With keep off, a new code is not stored. With keep on, the call still returns false
            // because the code was absent, yet after reopening it exists, so it was written.
            Assert.False(helper.VerifyCode("N00001", false, false, true, 6, out _));
            Assert.False(Exists("N00001", out _));

            Assert.False(helper.VerifyCode("N00001", false, true, true, 6, out _));
            Reopen();
            Assert.True(Exists("N00001", out _));
        }

        [Theory]
        [InlineData("12345", true, false, 6, "条码不足6位")]
        [InlineData("12A456", true, false, 6, "条码验证失败，条码只能为数字")]
        [InlineData("AB#123", false, true, 6, "条码验证失败，条码字符非法")]
        public void VerifyChecksLengthDigitsAndCharacters(string code, bool number, bool valid, int bits, string message)
        {
            // Invalid input also returns false, like an absent code, so only the message tells the
            // two apart, and nothing is stored.
            Assert.False(helper.VerifyCode(code, number, true, valid, bits, out string info));
            Assert.Equal(message, info);
            Assert.Equal(0, helper.GetDataArrayCount());
        }

        [Fact]
        public void BulkInsertAndBothDeletesRewriteTheFile()
        {
            // Inserted out of order, and A00001 is found straight away.
            Assert.True(helper.InsertCode(new[] { "C00003", "A00001", "B00002", "D00004" }));
            Assert.True(Exists("A00001", out _));
            Assert.True(helper.DeleteCode(new[] { "B00002" }));
            // DeleteCode also accepts an ArrayList; the unknown NOPE does not make it return
            // false.
            Assert.True(helper.DeleteCode(new ArrayList { "D00004", "NOPE" }));

            Reopen();
            Assert.Equal(2, helper.GetDataArrayCount());
            Assert.True(Exists("A00001", out _));
            Assert.True(Exists("C00003", out _));
            Assert.False(Exists("B00002", out _));
            Assert.False(Exists("D00004", out _));
        }

        [Fact]
        public void EmptyCodeForgetsEverything()
        {
            Assert.True(helper.InsertCode(new[] { "A00001", "B00002" }));

            // After EmptyCode nothing is found, either in memory or after reopening.
            Assert.True(helper.EmptyCode());
            Assert.Equal(0, helper.GetDataArrayCount());
            Assert.False(Exists("A00001", out _));
            Reopen();
            Assert.False(Exists("B00002", out _));
        }

        [Fact]
        public void TheFileWrapsAtMinRecordsAndOverwritesTheOldestSlot()
        {
            // The same wrap as in the repeat helper test: the fourth insert overwrites R00001's
            // slot, so the file stays at 300 bytes, R00001 is gone and R00004 is present.
            helper.SetRecords(0, 3, 4);
            foreach (var code in new[] { "R00001", "R00002", "R00003", "R00004" })
                Assert.True(helper.InsertCode(code, false, true, 6, out _), code);
            Assert.Equal(300, new FileInfo(FullName).Length);

            Reopen();
            Assert.Equal(3, helper.GetDataArrayCount());
            Assert.False(Exists("R00001", out _));
            Assert.True(Exists("R00004", out _));
        }

        [Fact]
        public void ABulkCodeLongerThanASlotIsCutAndTheOtherCodesStayInTheFile()
        {
            string longCode = new string('L', 120);
            Assert.True(helper.InsertCode(new[] { "A00001" }));
            Assert.True(helper.InsertCode(new[] { longCode, "B00002" }));
            // Both in memory and after reopening, the long code still counts as existing, and the
            // count of 3 shows that A00001 and B00002 kept their slots.
            Assert.True(Exists(longCode, out _));

            Reopen();
            Assert.Equal(3, helper.GetDataArrayCount());
            Assert.True(Exists("A00001", out _));
            Assert.True(Exists(longCode, out _));
        }

        [Fact]
        public void BulkChangesReportFailureWhenTheFileCannotBeRewritten()
        {
            Assert.True(helper.InsertCode(new[] { "A00001" }));
            // With the helper closed, each bulk change returns false instead of throwing.
            helper.Close();

            Assert.False(helper.InsertCode(new[] { "B00002" }));
            Assert.False(helper.DeleteCode(new[] { "A00001" }));
            Assert.False(helper.DeleteCode(new ArrayList { "B00002" }));
        }
    }
}
