/*
 * Keeps a bounded, de-duplicated record of codes in memory and in a text file under the Duplicates
 * folder of the application base directory, and answers whether a code has been seen before.
 * Confirmed codes live in codeQueue (oldest first, for eviction) and dataHashSet (for lookup),
 * which are kept holding the same distinct values. Codes checked without saving go to a smaller
 * tempQueue and tempHashSet pair that is never written to disk. Every public operation takes
 * lockSlim, and the methods ending in Unsafe assume the caller already holds the write lock. Data
 * is loaded lazily through EnsureLoaded on first use, and RewriteStorageUnsafe rewrites the verify
 * file from codeQueue whenever entries are dropped or removed.
 */
using HandyModule;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace HandyProcess
{
    public class CheckDuplicates : IDisposable
    {
        private readonly string directory;
        /// <summary>
        /// Confirmed codes in insertion order. The head is the oldest and is evicted first once the
        /// count exceeds maxRecords.
        /// </summary>
        private readonly Queue<string> codeQueue = new Queue<string>();
        /// <summary>
        /// Stream over the delete file; in this class it is only read, by LoadDeletedHashSetUnsafe,
        /// to drop the listed codes while loading.
        /// </summary>
        private TextFileStream deleteStream;
        /// <summary>
        /// Stream over the verify file. InsertUnsafe appends each accepted code as one line, and
        /// Loading reads the lines back.
        /// </summary>
        private TextFileStream verifyStream;
        private readonly string deletePath;
        private readonly string verifyPath;//验证码存储文本存储路径
        /// <summary>
        /// Ordinal lookup mirror of codeQueue, so "abc" and "ABC" count as different codes.
        /// </summary>
        private readonly HashSet<string> dataHashSet = new HashSet<string>(StringComparer.Ordinal);
        /// <summary>
        /// Codes passed to Checking with save false. It is capped at linRecords, evicted oldest
        /// first and never stored in a file.
        /// </summary>
        private readonly Queue<string> tempQueue = new Queue<string>();
        private readonly HashSet<string> tempHashSet = new HashSet<string>(StringComparer.Ordinal);
        /// <summary>
        /// Codes removed by DeleteCode that the verify file may still contain. It is cleared after
        /// each successful rewrite and by ClearMemoryUnsafe.
        /// </summary>
        private readonly HashSet<string> pendingDeleteHashSet = new HashSet<string>(StringComparer.Ordinal);
        private readonly ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();
        /// <summary>
        /// Accepts letters, digits, the listed ASCII punctuation and the \x1D control character. \A
        /// and \z anchor the whole string, and the * lets an empty string match, which ValidateData
        /// has already rejected.
        /// </summary>
        private string pattern = @"\A[A-Za-z0-9!""#$%&'()*+,\-./:;<=>?@_~\x1D]*\z";
        /// <summary>
        /// Default cap on confirmed codes, both in memory and in the rewritten verify file.
        /// </summary>
        private int maxRecords = 5000000;
        /// <summary>
        /// Default cap on temporary codes.
        /// </summary>
        private int linRecords = 500;
        /// <summary>
        /// Set once Loading succeeds or EmptyCode runs. EnsureLoaded reads it without the lock as a
        /// fast path.
        /// </summary>
        private bool loaded;
        private bool disposed;
        /// <summary>
        /// Only builds the paths; no folder or file is touched until Loading. With the default name
        /// the files are Check-Delete.txt and Check-Verify.txt.
        /// </summary>
        public CheckDuplicates(string fileName = "Check")
        {
            directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Duplicates");
            this.deletePath = Path.Combine(directory, fileName + "-Delete.txt");
            this.verifyPath = Path.Combine(directory, fileName + "-Verify.txt");
        }
        public int MaxRecords
        {
            set
            {
                lockSlim.EnterWriteLock();
                try
                {
                    // Values of zero or less become 1. Lowering the cap evicts the oldest codes at
                    // once: with 10 stored, a new value of 3 drops the first 7. When data is
                    // loaded the file is rewritten so it matches memory.
                    maxRecords = value > 0 ? value : 1;
                    TrimCodeQueueUnsafe();
                    if (loaded)
                    {
                        RewriteStorageUnsafe();
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and swallowed, so the caller of the setter sees no
                    // error.
                    DebugHelper.WriteException(ex, nameof(Exception));
                }
                finally
                {
                    if (lockSlim.IsWriteLockHeld)
                    {
                        lockSlim.ExitWriteLock();
                    }
                }
            }
        }
        public int LinRecords
        {
            set
            {
                lockSlim.EnterWriteLock();
                try
                {
                    // Uses the same clamping as MaxRecords. Only memory is trimmed, because the
                    // temp set has no file.
                    linRecords = value > 0 ? value : 1;
                    TrimTempQueueUnsafe();
                }
                catch (Exception ex)
                {
                    DebugHelper.WriteException(ex, nameof(Exception));
                }
                finally
                {
                    if (lockSlim.IsWriteLockHeld)
                    {
                        lockSlim.ExitWriteLock();
                    }
                }
            }
        }
        public string Pattern
        {
            set
            {
                // Null or empty values are ignored and the previous pattern stays. The value is
                // not compiled here, and it is read without the lock.
                if (!string.IsNullOrEmpty(value))
                {
                    pattern = value;
                }
            }
        }
        public string Status
        {
            get
            {
                lockSlim.EnterReadLock();
                try
                {
                    // Taken under the read lock so that all three counts come from one consistent
                    // moment.
                    return string.Format("CheckingRepeat:{0},CodeArrayCount:{1},DataArrayCount:{2},TempArrayCount:{3}",
                        directory, codeQueue.Count, dataHashSet.Count, tempHashSet.Count);
                }
                finally
                {
                    if (lockSlim.IsReadLockHeld)
                    {
                        lockSlim.ExitReadLock();
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds memory from the two files and returns false when disposed or on any exception.
        /// The delete file names codes to drop. The verify file is scanned from its last line
        /// backward, so the newest copy of each code wins and at most maxRecords survive; the kept
        /// list is then reversed back to file order. Example: lines A, B, A, C with C deleted and a
        /// cap of 5 give the queue B, A.
        /// </summary>
        public bool Loading()
        {
            try
            {
                if (disposed)
                {
                    return false;
                }

                // Done before taking the lock, so the streams opened below can create their files
                // in an existing folder.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                lockSlim.EnterWriteLock();
                try
                {
                    // Checked again under the write lock because Dispose may have run while this
                    // thread waited.
                    if (disposed)
                    {
                        return false;
                    }

                    // Existing streams are closed and reopened so the reads below use fresh
                    // streams. Memory is cleared so a reload does not merge with the old state.
                    CloseStreamsUnsafe();
                    OpenStreamsUnsafe();
                    ClearMemoryUnsafe();

                    HashSet<string> deletedHashSet = LoadDeletedHashSetUnsafe();
                    string[] verifyLine = verifyStream.ReadAllLines();
                    bool requireRewrite = deletedHashSet.Count > 0;

                    if (verifyLine != null && verifyLine.Length > 0)
                    {
                        List<string> validentries = new List<string>();
                        HashSet<string> seenEntries = new HashSet<string>(StringComparer.Ordinal);

                        // The loop also stops once maxRecords entries are kept, so lines older
                        // than the cap are never examined.
                        for (int i = verifyLine.Length - 1; i >= 0 && validentries.Count < maxRecords; i--)
                        {
                            string entry = NormalizeData(verifyLine[i]);
                            if (string.IsNullOrEmpty(entry))
                            {
                                requireRewrite = true;
                                continue;
                            }

                            if (deletedHashSet.Contains(entry))
                            {
                                requireRewrite = true;
                                continue;
                            }

                            if (!seenEntries.Add(entry))
                            {
                                requireRewrite = true;
                                continue;
                            }

                            validentries.Add(entry);
                        }

                        // Keeping fewer entries than were read means that blanks, deletions,
                        // duplicates or lines past the cap were dropped. For example, a cap of 2
                        // over A, B, C keeps B and C and forces a rewrite.
                        if (validentries.Count < verifyLine.Length)
                        {
                            requireRewrite = true;
                        }

                        validentries.Reverse();
                        foreach (string entry in validentries)
                        {
                            codeQueue.Enqueue(entry);
                            dataHashSet.Add(entry);
                        }
                    }

                    pendingDeleteHashSet.Clear();

                    // The rewrite stores only the kept entries and deletes the delete file, so the
                    // next load starts from a clean file.
                    if (requireRewrite)
                    {
                        RewriteStorageUnsafe();
                    }

                    loaded = true;
                    return true;
                }
                finally
                {
                    if (lockSlim.IsWriteLockHeld)
                    {
                        lockSlim.ExitWriteLock();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex, nameof(Exception));
                return false;
            }
        }
        /// <summary>
        /// Closes the files and marks the instance, so Loading and EnsureLoaded return false
        /// afterwards. A second call finds both streams already null and closes nothing.
        /// </summary>
        public void Dispose()
        {
            lockSlim.EnterWriteLock();
            try
            {
                CloseStreamsUnsafe();
                loaded = false;
                disposed = true;
            }
            finally
            {
                if (lockSlim.IsWriteLockHeld)
                {
                    lockSlim.ExitWriteLock();
                }
            }
        }
        /// <summary>
        /// Validates first, then calls the private Checking. A result of 0 means the code is
        /// already known, -1 means it passed and was saved or added to temp, and -2 means loading
        /// or writing failed. With length 0 any length is accepted.
        /// </summary>
        public bool Checking(string data, out string info, bool save = true, int length = 0)
        {
            data = NormalizeData(data);
            if (!ValidateData(data, length, out info))
            {
                return false;
            }

            int result = Checking(data, save);
            if (result > -1)
            {
                info = "验证失败,已存在";
                return false;
            }
            if (result == -1)
            {
                info = "验证通过";
                return true;
            }

            info = "验证出现异常";
            return false;
        }
        /// <summary>
        /// Adds a code straight to the confirmed set and file without consulting the temp set. It
        /// then drops the code from temp, since it is now confirmed. A code already confirmed is
        /// refused.
        /// </summary>
        public bool InsertData(string data, out string info)
        {
            data = NormalizeData(data);
            if (!ValidateData(data, 0, out info))
            {
                return false;
            }

            try
            {
                // Loads before taking the write lock, because EnsureLoaded and Loading take their
                // own locks and ReaderWriterLockSlim here does not allow entering the write lock
                // twice.
                if (!EnsureLoaded())
                {
                    info = "插入失败。";
                    return false;
                }

                lockSlim.EnterWriteLock();
                try
                {
                    if (dataHashSet.Contains(data))
                    {
                        info = "插入失败,已存在。";
                        return false;
                    }

                    if (InsertUnsafe(data) < 0)
                    {
                        info = "插入失败。";
                        return false;
                    }

                    RemoveTempUnsafe(data);
                    info = "插入成功。";
                    return true;
                }
                finally
                {
                    if (lockSlim.IsWriteLockHeld)
                    {
                        lockSlim.ExitWriteLock();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex, nameof(Exception));
                info = "插入失败。";
                return false;
            }
        }
        /// <summary>
        /// Inserts each value on its own, and earlier successes stay even if later ones fail.
        /// Returns true only when every value was inserted, so null gives false and an empty array
        /// gives true.
        /// </summary>
        public bool InsertData(string[] values)
        {
            if (values == null)
            {
                return false;
            }

            int successCount = 0;
            foreach (string value in values)
            {
                if (InsertData(value, out _))
                {
                    successCount++;
                }
            }

            return successCount == values.Length;
        }
        /// <summary>
        /// Removes codes from the confirmed and temp sets, and rewrites the verify file once after
        /// the loop if any confirmed code was removed. Null or blank entries are skipped and make
        /// the result false. Codes that were not stored still count as processed. Example: A,
        /// blank, Z with only A stored removes A and returns false.
        /// </summary>
        public bool DeleteCode(string[] values)
        {
            if (values == null)
            {
                return false;
            }

            try
            {
                if (!EnsureLoaded())
                {
                    return false;
                }

                lockSlim.EnterWriteLock();
                try
                {
                    bool rewriteRequired = false;
                    int processedCount = 0;

                    foreach (string value in values)
                    {
                        string data = NormalizeData(value);
                        if (string.IsNullOrEmpty(data))
                        {
                            continue;
                        }

                        if (dataHashSet.Remove(data))
                        {
                            RemoveFromQueueUnsafe(codeQueue, data);
                            // Marks the code as still present on disk until the rewrite below
                            // replaces the file.
                            pendingDeleteHashSet.Add(data);
                            rewriteRequired = true;
                        }

                        RemoveTempUnsafe(data);
                        processedCount++;
                    }

                    if (rewriteRequired)
                    {
                        RewriteStorageUnsafe();
                    }

                    return processedCount == values.Length;
                }
                finally
                {
                    if (lockSlim.IsWriteLockHeld)
                    {
                        lockSlim.ExitWriteLock();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex, nameof(Exception));
                return false;
            }
        }
        /// <summary>
        /// Wipes memory and both files, then reopens empty files and marks the data as loaded, so
        /// no reload from disk follows.
        /// </summary>
        public bool EmptyCode()
        {
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                lockSlim.EnterWriteLock();
                try
                {
                    ClearMemoryUnsafe();
                    // The streams are closed before the files are deleted and reopened afterwards,
                    // so the new streams create fresh empty files.
                    CloseStreamsUnsafe();
                    DeleteFileIfExists(deletePath);
                    DeleteFileIfExists(verifyPath);
                    OpenStreamsUnsafe();
                    loaded = true;
                    return true;
                }
                finally
                {
                    if (lockSlim.IsWriteLockHeld)
                    {
                        lockSlim.ExitWriteLock();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex, nameof(Exception));
                return false;
            }
        }
        /// <summary>
        /// Clears only the temporary codes; confirmed codes and the files are untouched.
        /// </summary>
        public void EnptyTemp()
        {
            lockSlim.EnterWriteLock();
            try
            {
                tempQueue.Clear();
                tempHashSet.Clear();
            }
            finally
            {
                if (lockSlim.IsWriteLockHeld)
                {
                    lockSlim.ExitWriteLock();
                }
            }
        }
        /// <summary>
        /// Returns 0 when the code was in the temp set and has been removed, -1 when it was blank
        /// or absent, and -2 on an exception.
        /// </summary>
        public int RemoveTemp(string data)
        {
            try
            {
                data = NormalizeData(data);
                if (string.IsNullOrEmpty(data))
                {
                    return -1;
                }

                lockSlim.EnterWriteLock();
                try
                {
                    if (!tempHashSet.Contains(data))
                    {
                        return -1;
                    }

                    RemoveTempUnsafe(data);
                    return 0;
                }
                finally
                {
                    if (lockSlim.IsWriteLockHeld)
                    {
                        lockSlim.ExitWriteLock();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex, nameof(Exception));
                return -2;
            }
        }
        /// <summary>
        /// Looks only in the confirmed set, never the temp set, and changes nothing, so a read lock
        /// is enough. Blank input, a failed load and a miss all give the same false result and
        /// message.
        /// </summary>
        public bool Readying(string data, out string info)
        {
            data = NormalizeData(data);
            if (string.IsNullOrEmpty(data))
            {
                info = "验证失败,不存在";
                return false;
            }

            try
            {
                if (!EnsureLoaded())
                {
                    info = "验证失败,不存在";
                    return false;
                }

                lockSlim.EnterReadLock();
                try
                {
                    if (dataHashSet.Contains(data))
                    {
                        info = "通过";
                        return true;
                    }

                    info = "验证失败,不存在";
                    return false;
                }
                finally
                {
                    if (lockSlim.IsReadLockHeld)
                    {
                        lockSlim.ExitReadLock();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex, nameof(Exception));
                info = "验证失败,不存在";
                return false;
            }
        }
        /// <summary>
        /// Returns 0 when the code is already known, -1 when it is new and was recorded, and -2 on
        /// failure. With save, the code goes to the confirmed set and the file without the temp
        /// check. Without save, the code is only remembered in the temp set, so a second unsaved
        /// check of the same code returns 0.
        /// </summary>
        private int Checking(string data, bool save = false)
        {
            try
            {
                if (!EnsureLoaded())
                {
                    return -2;
                }

                // A write lock is needed even on the unsaved path, because the temp set may
                // change.
                lockSlim.EnterWriteLock();
                try
                {
                    if (dataHashSet.Contains(data))
                    {
                        return 0;
                    }

                    if (save)
                    {
                        return InsertUnsafe(data) > 0 ? -1 : -2;
                    }

                    if (tempHashSet.Contains(data))
                    {
                        return 0;
                    }

                    AddTempUnsafe(data);
                    return -1;
                }
                finally
                {
                    if (lockSlim.IsWriteLockHeld)
                    {
                        lockSlim.ExitWriteLock();
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex, nameof(Exception));
                return -2;
            }
        }
        /// <summary>
        /// The unlocked check of loaded is the common fast path. Only one thread can hold the
        /// upgradeable lock, so concurrent first callers wait here, and a later one sees loaded
        /// already set and skips Loading. Loading then enters the write lock, which
        /// ReaderWriterLockSlim allows from an upgradeable read.
        /// </summary>
        private bool EnsureLoaded()
        {
            if (loaded)
            {
                return true;
            }

            lockSlim.EnterUpgradeableReadLock();
            try
            {
                return loaded || Loading();
            }
            finally
            {
                if (lockSlim.IsUpgradeableReadLockHeld)
                {
                    lockSlim.ExitUpgradeableReadLock();
                }
            }
        }
        /// <summary>
        /// Opens only the streams that are null, so a stream that is still open is kept.
        /// OpenOrCreate creates missing files.
        /// </summary>
        private void OpenStreamsUnsafe()
        {
            if (deleteStream == null)
            {
                deleteStream = new TextFileStream(deletePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }

            if (verifyStream == null)
            {
                verifyStream = new TextFileStream(verifyPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
        }
        /// <summary>
        /// Nulling the fields lets OpenStreamsUnsafe tell which streams need reopening.
        /// </summary>
        private void CloseStreamsUnsafe()
        {
            if (deleteStream != null)
            {
                deleteStream.Dispose();
                deleteStream = null;
            }

            if (verifyStream != null)
            {
                verifyStream.Dispose();
                verifyStream = null;
            }
        }
        /// <summary>
        /// Returns an empty set when the file is missing, the stream is closed or the file has no
        /// lines. Entries are trimmed and blanks are skipped.
        /// </summary>
        private HashSet<string> LoadDeletedHashSetUnsafe()
        {
            HashSet<string> deletedHashSet = new HashSet<string>(StringComparer.Ordinal);
            if (!File.Exists(deletePath) || deleteStream == null)
            {
                return deletedHashSet;
            }

            string[] deleteLine = deleteStream.ReadAllLines();
            if (deleteLine == null || deleteLine.Length == 0)
            {
                return deletedHashSet;
            }

            foreach (string entry in deleteLine)
            {
                string data = NormalizeData(entry);
                if (!string.IsNullOrEmpty(data))
                {
                    deletedHashSet.Add(data);
                }
            }

            return deletedHashSet;
        }
        private void ClearMemoryUnsafe()
        {
            codeQueue.Clear();
            dataHashSet.Clear();
            tempQueue.Clear();
            tempHashSet.Clear();
            pendingDeleteHashSet.Clear();
        }
        /// <summary>
        /// Appends the line to the file before updating memory, so a write failure returns -2 with
        /// memory unchanged; success returns 1. Callers must check dataHashSet first, because this
        /// method adds without checking. Trimming may evict the oldest code from memory while the
        /// file keeps it until a rewrite or the cap on the next Loading.
        /// </summary>
        private int InsertUnsafe(string data)
        {
            try
            {
                if (verifyStream == null)
                {
                    OpenStreamsUnsafe();
                }

                verifyStream.WriteLine(data);

                dataHashSet.Add(data);
                codeQueue.Enqueue(data);
                TrimCodeQueueUnsafe();

                // A code that is still marked for deletion triggers a rewrite, which writes the
                // file from memory and clears all pending marks.
                if (pendingDeleteHashSet.Remove(data))
                {
                    RewriteStorageUnsafe();
                }

                return 1;
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex, nameof(Exception));
                return -2;
            }
        }
        /// <summary>
        /// Duplicates are ignored, so the temp queue holds each code once.
        /// </summary>
        private void AddTempUnsafe(string data)
        {
            if (!tempHashSet.Add(data))
            {
                return;
            }

            tempQueue.Enqueue(data);
            TrimTempQueueUnsafe();
        }
        private void RemoveTempUnsafe(string data)
        {
            if (!tempHashSet.Remove(data))
            {
                return;
            }

            RemoveFromQueueUnsafe(tempQueue, data);
        }
        /// <summary>
        /// Evicts from the head, which holds the oldest code, and drops that code from the lookup
        /// set so both stay equal. The file is not changed here.
        /// </summary>
        private void TrimCodeQueueUnsafe()
        {
            while (codeQueue.Count > maxRecords)
            {
                string removedItem = codeQueue.Dequeue();
                dataHashSet.Remove(removedItem);
            }
        }
        /// <summary>
        /// Same eviction for the temp pair, against linRecords.
        /// </summary>
        private void TrimTempQueueUnsafe()
        {
            while (tempQueue.Count > linRecords)
            {
                string removedItem = tempQueue.Dequeue();
                tempHashSet.Remove(removedItem);
            }
        }
        /// <summary>
        /// Rotates the queue once: every item is dequeued and put back unless it matches ordinally.
        /// This keeps the order and removes all matches. Example: A, B, A, C without A becomes B,
        /// C.
        /// </summary>
        private void RemoveFromQueueUnsafe(Queue<string> queue, string data)
        {
            int itemCount = queue.Count;
            for (int i = 0; i < itemCount; i++)
            {
                string item = queue.Dequeue();
                if (!string.Equals(item, data, StringComparison.Ordinal))
                {
                    queue.Enqueue(item);
                }
            }
        }
        /// <summary>
        /// Writes codeQueue to a .tmp file, replaces the verify file with it and deletes the delete
        /// file, so the file contents now carry the deletions. The streams are closed first because
        /// the files are replaced, and the finally block reopens them even on failure. Exceptions
        /// reach the caller. If one occurs before the delete file is removed, that file still lists
        /// the deletions for the next Loading.
        /// </summary>
        private void RewriteStorageUnsafe()
        {
            string tempPath = verifyPath + ".tmp";
            CloseStreamsUnsafe();

            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }

                using (StreamWriter writer = new StreamWriter(tempPath, false))
                {
                    foreach (string entry in codeQueue)
                    {
                        writer.WriteLine(entry);
                    }
                }

                DeleteFileIfExists(verifyPath);
                File.Move(tempPath, verifyPath);
                DeleteFileIfExists(deletePath);
                pendingDeleteHashSet.Clear();
            }
            finally
            {
                // Removes a leftover temp file and ignores any error there, so an exception from
                // the try block stays the one that is thrown.
                if (File.Exists(tempPath))
                {
                    try
                    {
                        File.Delete(tempPath);
                    }
                    catch
                    {
                    }
                }

                OpenStreamsUnsafe();
            }
        }
        private void DeleteFileIfExists(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        /// <summary>
        /// Trims surrounding whitespace. Null stays null, so callers can test with IsNullOrEmpty.
        /// </summary>
        private string NormalizeData(string data)
        {
            return data == null ? null : data.Trim();
        }
        /// <summary>
        /// Checks run in order: blank, then exact length when length is above 0, then the pattern.
        /// Example: length 13 with "ABC" fails on length. On success info is empty.
        /// </summary>
        private bool ValidateData(string data, int length, out string info)
        {
            if (string.IsNullOrWhiteSpace(data))
            {
                info = "数据不能为空。";
                return false;
            }

            if (length > 0 && data.Length != length)
            {
                info = string.Format("长度有误,应为{0}位。", length);
                return false;
            }

            if (!StringCheckValid(data))
            {
                info = "字符非法。";
                return false;
            }

            info = string.Empty;
            return true;
        }
        /// <summary>
        /// An invalid pattern set through Pattern makes Regex.IsMatch throw. The exception is
        /// logged here and the method returns false.
        /// </summary>
        private bool StringCheckValid(string data)
        {
            try
            {
                return Regex.IsMatch(data, pattern, RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException(ex, nameof(Exception));
                return false;
            }
        }
    }
}
