/*
 * Tracks scanned codes to detect repeats, stored in a file of fixed 100-byte slots. Open loads the
 * slots into two lists: a scan-order list, which decides what is written back and what is dropped
 * first, and a sorted list that Found binary-searches. Verify checks a code against the sorted
 * list. When told to record it, Verify inserts the code in order, appends it to the scan list and
 * writes its slot at the current file position, wrapping to the start after MinRecords writes.
 * Bulk insert and delete edit the lists, then rewrite the whole file. Open must run before
 * recording, since writes use its stream.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace HandyProcess
{
    public class CheckingExistedHelper
    {
        
        /// <summary>
        /// The name given here replaces the default file name. It is joined to
        /// Application.StartupPath on every open, delete and recreate.
        /// </summary>
        public CheckingExistedHelper(String pathName) => this.FILE_NAME = pathName;
        public void Open()
        {
            // totalC counts the slots read here and carries over to Verify, so new writes continue
            // the slot count used for wrapping.
            totalC = 0;
            string ValidString2 = this.ValidString.Substring(0, Math.Max(0, this.ValidString.Length - 4));
            this.CodeArrayList.Clear();
            this.DataArrayList.Clear();

            string pathString = Application.StartupPath + "\\" + this.FILE_NAME;
            // OpenOrCreate turns a missing file into an empty record set. The stream stays open,
            // and its position ends where reading stopped, which is where Verify writes next.
            this.DataFileSW = File.Open(pathString, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            while (true)
            {
                
                // Each pass reads one 100-byte slot. DoEvents keeps the window responsive while a
                // large file loads.
                byte[] slot = new byte[MaxLengths];
                int bytesRead = this.DataFileSW.Read(slot, 0, MaxLengths);
                Application.DoEvents();
                if (bytesRead == 0) 
                {
                    break;
                }
                // The whole slot is decoded, padding included, and then cut at the first carriage
                // return. A slot with no carriage return, or one starting with it, is skipped and
                // not counted.
                string data = Encoding.Default.GetString(slot, 0, slot.Length);
                int lineEnd = data.IndexOf("\r");
                if (lineEnd > 0)
                {
                    data = data.Substring(0, lineEnd);
                    this.DataArrayList.Add(data);
                    this.CodeArrayList.Add(data);
                    this.totalC += 1u;
                    // Loading stops once more than MinRecords records are read, and the rest of
                    // the file is left unread.
                    if (this.totalC > MinRecords)
                    {
                        break;
                    }
                }
            }
            // Only the search list is sorted; CodeArrayList keeps file order, oldest first.
            this.DataArrayList.Sort();
        }

        /// <summary>
        /// Releases the stream. Setting it to null makes a second Close do nothing.
        /// </summary>
        public void Close()
        {
            if (this.DataFileSW != null)
            {
                this.DataFileSW.Close();
                this.DataFileSW = null;
            }
        }

        /// <summary>
        /// Replaces the set of characters that StringCheckValid accepts.
        /// </summary>
        public void IniValid(string StrCode)
        {
            this.ValidString = StrCode;
        }

        /// <summary>
        /// Checks the first DataBit characters of a scan. The result is true only when the code is
        /// a repeat, with Info giving the reason. A new code gives false with an empty Info, and it
        /// is also recorded when IsReal is set. The length test uses the trimmed text but the cut
        /// does not: with two leading spaces, "  12345" and DataBit 5 passes and becomes "  123".
        /// </summary>
        public bool VerifyCode(string Data, bool IsNumber, bool IsReal, bool IsValid, int DataBit, out string Info)
        {
            bool result;
            try
            {
                if (Data.Trim().Length < DataBit)
                {
                    Info = "条码不足" + DataBit.ToString() + "位";
                    result = false;
                }
                else
                {
                    string data = Data.Substring(0, DataBit);
                    int status = this.Verify(data, IsNumber, IsReal, IsValid);
                    if (status == -1)
                    {
                        Info = "条码验证失败，条码重复扫描！";
                        result = true;
                    }
                    else if (status == -2)
                    {
                        Info = "条码验证失败，未知原因";
                        result = false;
                    }
                    else if (status == -3)
                    {
                        Info = "条码验证失败，条码只能为数字";
                        result = false;
                    }
                    else if (status == -4)
                    {
                        Info = "条码验证失败，条码字符非法";
                        result = false;
                    }
                    else
                    {
                        Info = "";
                        result = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Info = ex.ToString();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Always records a new code, because IsReal is forced to true. Returns true only when the
        /// code was new and written; a repeat, a rejected character or an exception gives false
        /// with Info set.
        /// </summary>
        public bool InsertCode(string Data, bool IsNumber, bool IsValid, int DataBit, out string Info)
        {
            bool result;
            try
            {
                if (Data.Trim().Length < DataBit)
                {
                    Info = "条码不足" + DataBit.ToString() + "位";
                    result = false;
                }
                else
                {
                    string data = Data.Substring(0, DataBit);
                    int status = this.Verify(data, IsNumber, true, IsValid);
                    if (status == -1)
                    {
                        Info = "条码插入失败，条码重复插入！";
                        result = false;
                    }
                    else if (status == -2)
                    {
                        Info = "条码插入失败，未知原因";
                        result = false;
                    }
                    else if (status == -3)
                    {
                        Info = "条码插入失败，条码只能为数字";
                        result = false;
                    }
                    else if (status == -4)
                    {
                        Info = "条码插入失败，条码字符非法";
                        result = false;
                    }
                    else
                    {
                        Info = "";
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Info = ex.ToString();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Adds the codes with no checks, each cut to 98 characters as Verify cuts them so it fits a
        /// slot, then rewrites the whole file from the scan list. The search list is sorted
        /// afterwards so Found keeps working. False when the file could not be rewritten.
        /// </summary>
        public bool InsertCode(string[] listData)
        {
            bool result;
            try
            {
                for (int i = 0; i < listData.Length; i++)
                {
                    string text = listData[i]?.Length > 98 ? listData[i].Substring(0, 98) : listData[i];
                    this.DataArrayList.Add(text);
                    this.CodeArrayList.Add(text);
                }
                result = this.SaveFileData();
                this.DataArrayList.Sort();
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Removes the first match of each item from both lists and ignores items that are absent.
        /// Removing an item keeps the sorted list in order, so only the file needs rewriting. False
        /// when the file could not be rewritten.
        /// </summary>
        public bool DeleteCode(ArrayList listDe)
        {
            bool result;
            try
            {
                for (int i = 0; i < listDe.Count; i++)
                {
                    string text = listDe[i].ToString();
                    int index = this.DataArrayList.IndexOf(text);
                    if (index > -1)
                    {
                        this.DataArrayList.RemoveAt(index);
                    }
                    index = this.CodeArrayList.IndexOf(text);
                    if (index > -1)
                    {
                        this.CodeArrayList.RemoveAt(index);
                    }
                }
                result = this.SaveFileData();
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Does the same as the ArrayList overload, but for a string array.
        /// </summary>
        public bool DeleteCode(string[] listDe)
        {
            bool result;
            try
            {
                for (int i = 0; i < listDe.Length; i++)
                {
                    string text = listDe[i].ToString();
                    int index = this.DataArrayList.IndexOf(text);
                    if (index > -1)
                    {
                        this.DataArrayList.RemoveAt(index);
                    }
                    index = this.CodeArrayList.IndexOf(text);
                    if (index > -1)
                    {
                        this.CodeArrayList.RemoveAt(index);
                    }
                }
                result = this.SaveFileData();
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Closes the stream first so the file can be deleted. Open then recreates an empty file
        /// and clears both lists.
        /// </summary>
        public bool EmptyCode()
        {
            string pathString = Application.StartupPath + "\\" + this.FILE_NAME;
            bool result;
            try
            {
                this.Close();
                File.Delete(pathString);
                this.DataArrayList.Clear();
                this.totalC = 0u;
                this.Open();
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the size of the sorted list, the set that repeats are checked against.
        /// </summary>
        public int GetDataArrayCount()
        {
            return this.DataArrayList.Count;
        }

        /// <summary>
        /// Both caps are static, so a change applies to every instance. MinRecords is the one that
        /// bounds loading, the scan list and slot wrapping.
        /// </summary>
        public bool SetRecords(int linRecords, int minRecords, int maxRecords)
        {
            MinRecords = minRecords;
            MaxRecords = maxRecords;
            return true;
        }

        /// <summary>
        /// Returns 0 for a new code and -1 for a repeat. Returns -3 for a non-numeric code when
        /// IsNumBer is set, -4 for a character outside ValidString when IsValid is set, and -2 when
        /// anything throws.
        /// </summary>
        private int Verify(string data, bool IsNumBer, bool IsReal, bool IsValid)
        {
            int result;
            try
            {
                if (!this.IsNumber(data) & IsNumBer)
                {
                    result = -3;
                }
                else if (!this.StringCheckValid(data) & IsValid)
                {
                    result = -4;
                }
                else
                {
                    string text = data;
                    // Codes are cut to 98 characters so the text plus a carriage return and line
                    // feed fills at most one 100-byte slot. For example, a 120-character code is
                    // compared and stored as its first 98 characters.
                    if (text.Length >= 98)
                    {
                        text = data.Substring(0, 98);
                    }
                    else
                    {
                        text = data;
                    }
                    bool isFound;
                    // index is the sorted insertion point, which Record reuses so no second search
                    // is needed.
                    int index = this.Found(text, out isFound);
                    if (isFound)
                    {
                        result = -1;
                    }
                    else
                    {
                        if (IsReal)
                        {
                            // At the cap, the oldest scanned code leaves the scan list before the
                            // new one is appended, which holds that list at MinRecords entries.
                            if (this.CodeArrayList.Count >= MinRecords)
                            {
                                this.CodeArrayList.RemoveAt(0);
                            }
                            this.Record(text, index);
                            text += "\r\n";
                            byte[] bytes = Encoding.Default.GetBytes(text);
                            // The slot is zero-filled and then overwritten with the encoded text.
                            // Each record therefore takes exactly MaxLengths bytes, and Open can
                            // read the file back slot by slot.
                            byte[] slot = new byte[MaxLengths];
                            Array.Copy(bytes, slot, bytes.Length);
                            this.DataFileSW.Write(slot, 0, MaxLengths);
                            // Flushing after each record puts the scan on disk before the call
                            // returns.
                            this.DataFileSW.Flush();
                            this.totalC += 1u;
                            // After MinRecords slots the position returns to 0, so later scans
                            // overwrite the oldest slots like a ring. For example, with MinRecords
                            // 3 the fourth scan lands in slot 0.
                            if (this.totalC >= MinRecords)
                            {
                                this.DataFileSW.Position = 0;
                                this.totalC = 0u;
                            }
                        }
                        result = 0;
                    }
                }
            }
            catch (Exception)
            {
                result = -2;
            }
            return result;
        }

        /// <summary>
        /// Every character must appear in ValidString. An empty code passes.
        /// </summary>
        private bool StringCheckValid(string dstTxt)
        {
            for (int i = 0; i < dstTxt.Length; i++)
            {
                if (this.ValidString.IndexOf(dstTxt.Substring(i, 1)) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// char.IsNumber also accepts Unicode numeric characters other than 0 to 9. An empty code
        /// passes.
        /// </summary>
        private bool IsNumber(string data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                if (!char.IsNumber(data, i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Inserts at the index from Found to keep the list sorted. A negative index, which Found
        /// gives for an empty list, or an index past the end appends instead. Every recorded code
        /// is also appended to the scan list.
        /// </summary>
        private void Record(string data, int index)
        {
            if (index >= 0)
            {
                if (index < this.DataArrayList.Count)
                {
                    this.DataArrayList.Insert(index, data);
                }
                else
                {
                    this.DataArrayList.Add(data);
                }
            }
            else
            {
                this.DataArrayList.Add(data);
            }
            this.CodeArrayList.Add(data);
        }

        /// <summary>
        /// A binary search over the sorted list. On a match it sets IsFound and returns that index;
        /// otherwise it returns the index where data belongs. Example with A, C, E and data D: D is
        /// past C at the middle, so the lower bound moves to 2, and D is below E, giving 2.
        /// </summary>
        private int Found(string data, out bool IsFound)
        {
            IsFound = false;
            if (this.DataArrayList.Count <= 0)
            {
                return -1;
            }
            int indexStart = 0;
            int indexEnd = this.DataArrayList.Count - 1;
            int indexPoint = 0;
            while (indexStart <= indexEnd)
            {
                if (data.CompareTo(this.DataArrayList[indexStart]) < 0)
                {
                    return indexStart;
                }
                if (data.CompareTo(this.DataArrayList[indexEnd]) > 0)
                {
                    return indexEnd + 1;
                }
                indexPoint = (indexStart + indexEnd) / 2;
                if (data == this.DataArrayList[indexPoint].ToString())
                {
                    IsFound = true;
                    return indexPoint;
                }
                if (data.CompareTo(this.DataArrayList[indexPoint]) > 0)
                {
                    indexStart = indexPoint + 1;
                }
                else
                {
                    indexEnd = indexPoint - 1;
                }
            }
            // Reached when the bounds cross without an early return; the last midpoint decides
            // which side data goes on.
            if (data.CompareTo(this.DataArrayList[indexPoint]) < 0)
            {
                return indexPoint;
            }
            return indexPoint + 1;
        }

        private bool ClearFileData()
        {
            bool result;
            try
            {
                // The lock is taken on the current stream, which is then closed, its file deleted
                // and replaced by a new empty file at the same path.
                lock (this.DataFileSW)
                {
                    this.DataFileSW.Close();
                    this.DataFileSW = null;
                    string pathString = Application.StartupPath + "\\" + this.FILE_NAME;
                    File.Delete(pathString);
                    this.DataFileSW = File.Open(pathString, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                }
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Rewrites the file from the scan list in order, one 100-byte slot per code, so the next
        /// Open reads the codes oldest first.
        /// </summary>
        private bool SaveFileData()
        {
            bool result;
            try
            {
                if (!this.ClearFileData())
                {
                    return false;
                }
                for (int i = 0; i < this.CodeArrayList.Count; i++)
                {
                    // A null entry becomes just a line break, which Open skips because the
                    // carriage return sits at index 0.
                    string text = this.CodeArrayList[i]?.ToString() + "\r\n";
                    byte[] bytes = Encoding.Default.GetBytes(text);
                    byte[] slot = new byte[MaxLengths];
                    Array.Copy(bytes, slot, bytes.Length);
                    this.DataFileSW.Write(slot, 0, MaxLengths);
                    this.DataFileSW.Flush();
                }
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// A shared stream: Open creates it, Verify and SaveFileData write through it, and Close
        /// and ClearFileData release or replace it.
        /// </summary>
        private FileStream DataFileSW;

        private readonly string FILE_NAME = "ExistedCode.txt";

        /// <summary>
        /// The characters StringCheckValid accepts; IniValid replaces them.
        /// </summary>
        private string ValidString = "1234567890QWERTYUIOPASDFGHJKLZXCVBNMqwertyuiopasdfghjklzxcvbnm/-_:.,";

        /// <summary>
        /// Codes in scan order, oldest first. This order is what gets written back to the file.
        /// </summary>
        private readonly ArrayList CodeArrayList = new ArrayList();

        /// <summary>
        /// The same codes, sorted with the default string comparison, which is the CompareTo order
        /// that Found relies on.
        /// </summary>
        private readonly ArrayList DataArrayList = new ArrayList();

        /// <summary>
        /// Static caps shared by all instances and changed through SetRecords.
        /// </summary>
        private static int MinRecords = 5000000;

        private static int MaxRecords = 5050000;

        /// <summary>
        /// The fixed slot size, in bytes, of every record in the file.
        /// </summary>
        private const int MaxLengths = 100;

        /// <summary>
        /// Slots written since the last wrap, or the number of records Open read.
        /// </summary>
        private uint totalC;
    }
}
