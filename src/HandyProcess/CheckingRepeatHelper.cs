/*
 * Keeps a guard against repeated barcode scans. Every accepted code is held in memory and mirrored
 * to a file of fixed 100-byte records beside the executable. Open or Open(pathName) must run
 * first: it loads the file into CodeArrayList in file order and into DataArrayList as a sorted
 * copy for binary search, and it leaves the stream where new records will be written. VerifyCode
 * and InsertCode pass each code through Verify, which checks its characters, searches
 * DataArrayList with Found and, when saving, inserts the code with Record and writes one record.
 * Checks that do not save go to TempArrayList, a short window of recent codes. Bulk insert and
 * delete rebuild the whole file from CodeArrayList.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>
    /// 功能：用于防止重复扫描
    /// <para>创建日期：2010-8-10</para>
    /// </summary>
    public class CheckingRepeatHelper
    {
        /// <summary>
        /// Stream over the record file. It stays null until Open runs and after Close, and
        /// ClearFileData swaps it for a stream over a fresh empty file.
        /// </summary>
        private System.IO.FileStream DataFileSW;
        /// <summary>
        /// 计算需要的记录条数 当记录超过5000000条记录时(安约600M),清空,重新填充记录,每条记录安约200字节内存.
        /// </summary>
        private uint totalC = 0;
        /// <summary>
        /// 每个文件至少需要记录条数
        /// </summary>
        private int MinRecords = 5000000;

        /// <summary>
        /// 每个文件最大需要记录条数
        /// </summary>
        private int MaxRecords = 5050000;

        /// <summary>
        /// 仅检查前LinRecords条记录是否重复
        /// </summary>
        private int LinRecords = 100;
        /// <summary>
        /// Size in bytes of every record in the file. A record holds the code, "\r\n" and zero
        /// padding, so codes are cut to MaxLengths - 2 = 98 characters before they are stored.
        /// </summary>
        private int MaxLengths = 100;
        /// <summary>
        /// File name relative to Application.StartupPath; the constructor and Open(pathName)
        /// replace it.
        /// </summary>
        private string FILE_NAME = "RepeatCode.txt";
        /// <summary>
        /// Characters that StringCheckValid accepts when a caller asks for the character check;
        /// IniValid replaces the whole set.
        /// </summary>
        private string ValidString = "1234567890QWERTYUIOPASDFGHJKLZXCVBNMqwertyuiopasdfghjklzxcvbnm/-_:.,";

        /// <summary>
        /// Every saved code in the order it was added or read from the file. The file is rebuilt
        /// from this list, so its order is the file's order.
        /// </summary>
        private readonly ArrayList CodeArrayList = new ArrayList();
        /// <summary>
        /// The same saved codes kept in ascending order so Found can binary search them. Record
        /// inserts at the index Found returns, which keeps the list sorted without sorting again.
        /// </summary>
        private readonly ArrayList DataArrayList = new ArrayList();
        /// <summary>
        /// Recent codes that were checked without saving, oldest first, capped at LinRecords
        /// entries by TempRecord.
        /// </summary>
        private readonly ArrayList TempArrayList = new ArrayList();
        /// <summary>
        /// Only stores the file name; nothing is read until Open is called.
        /// </summary>
        public CheckingRepeatHelper(string pathName)
        {
            FILE_NAME = pathName;
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        public void Open()
        {
            // Resetting the counter and all three lists lets Open be called again to reload from
            // scratch.
            totalC = 0;
            CodeArrayList.Clear();
            DataArrayList.Clear();
            TempArrayList.Clear();

            string strPath = Application.StartupPath + "\\" + FILE_NAME;
            // OpenOrCreate creates an empty file on first use, in which case the loop below reads
            // nothing.
            DataFileSW = File.Open(strPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            while (true)
            {
                var data = new byte[MaxLengths];
                // Reads one fixed-size record per pass; a return of 0 means end of file.
                int i = DataFileSW.Read(data, 0, MaxLengths);
                // Processes pending window messages between records so the form stays responsive
                // during a long load on the UI thread.
                Application.DoEvents();
                if (i == 0)
                {
                    break;
                }
                // Decodes the whole 100-byte buffer, padding included; everything from the first
                // "\r" onward is cut off below.
                string strTemp = System.Text.Encoding.Default.GetString(data, 0, data.Length);
                int p = strTemp.IndexOf("\r");
                // A block counts only if it has text before its "\r". A block that starts with
                // "\r", or has no "\r" at all, is skipped and not counted.
                if (p > 0)
                {
                    strTemp = strTemp.Substring(0, p);
                    DataArrayList.Add(strTemp);
                    CodeArrayList.Add(strTemp);
                    totalC++;
                    // Loading stops after MinRecords + 1 records (5000001 with the default). The
                    // stream is left at the next block, so later writes land there.
                    if (totalC > MinRecords)
                    {
                        break;
                    }
                }
            }
            // Only DataArrayList is sorted; CodeArrayList keeps file order so that rewrites
            // preserve it.
            DataArrayList.Sort();
        }

        /// <summary>
        /// 打开指定文件
        /// </summary>
        /// <param name="pathName">文件名</param>
        public void Open(string pathName)
        {
            // Loads the same way as Open(), but first switches FILE_NAME, so later rewrites and
            // EmptyCode use the new file.
            totalC = 0;
            FILE_NAME = pathName;
            CodeArrayList.Clear();
            DataArrayList.Clear();
            TempArrayList.Clear();
            string strPath = Application.StartupPath + "\\" + FILE_NAME;
            DataFileSW = File.Open(strPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            while (true)
            {
                byte[] data = new byte[this.MaxLengths];
                int i = DataFileSW.Read(data, 0, MaxLengths);
                Application.DoEvents();
                if (i == 0)
                {
                    break;
                }
                string strTemp = System.Text.Encoding.Default.GetString(data, 0, data.Length);
                int p = strTemp.IndexOf("\r");
                if (p > 0)
                {
                    strTemp = strTemp.Substring(0, p);
                    DataArrayList.Add(strTemp);
                    CodeArrayList.Add(strTemp);
                    totalC++;
                    if (totalC > MinRecords)
                    {
                        break;
                    }
                }
            }
            DataArrayList.Sort();
        }

        /// <summary>
        /// 关闭文件
        /// </summary>
        public void Close()
        {
            // A second call does nothing, because the stream is set to null after closing.
            this.DataFileSW?.Close();
            this.DataFileSW = null;
        }

        /// <summary>
        /// 设置有效字符串
        /// </summary>
        /// <param name="StrCode"></param>
        public void IniValid(string StrCode)
        {
            // Takes effect on later checks that pass IsValid as true.
            ValidString = StrCode;
        }

        /// <summary>
        /// 检查扫描条码是否重复
        /// </summary>
        /// <param name="Data">扫描条码</param>
        /// <param name="IsNumber">是否全为数字</param>
        /// <param name="IsReal">是否保存</param>
        /// <param name="IsValid">是否检查字符的合法性</param>
        /// <param name="DataBit">截取字符串长度</param>
        /// <param name="Info">提示信息</param>
        /// <returns>是否通过验证</returns>
        public bool VerifyCode(string Data, bool IsNumber, bool IsReal, bool IsValid, int DataBit, out string Info)
        {
            try
            {
                //检查字符串长度
                if (Data.Trim().Length < DataBit)
                {
                    Info = "条码不足" + DataBit.ToString() + "位";
                    return false;
                }
                //截断检查字符串长度
                string strData = Data.Substring(0, DataBit);
                /*依次为：重复、全数字、字符合法性、检索重复顺序、保存记录重复顺序*/
                int i = Verify(strData, IsNumber, IsReal, IsValid);
                // Verify returns -1 for a duplicate, -2 on an exception, -3 when the code is not
                // all digits, -4 for a character outside ValidString, and 0 when it passes.
                if (i == -1)
                {
                    Info = "条码验证失败，条码重复扫描！";
                    return false;
                }
                if (i == -2)
                {
                    Info = "条码验证失败，未知原因";
                    return false;
                }
                if (i == -3)
                {
                    Info = "条码验证失败，条码只能为数字";
                    return false;
                }
                if (i == -4)
                {
                    Info = "条码验证失败，条码字符非法";
                    return false;
                }
                // With IsReal false, Verify saved nothing. The code is then checked against the
                // recent-scan window, and TempRecord adds it there if it is new.
                if (!IsReal)
                {
                    i = TempRecord(strData);
                    if (i == -1)
                    {
                        Info = "条码重复扫描！";
                        return false;
                    }
                }
                Info = "";
                return true;
            }
            catch (Exception exp)
            {
                // Any exception, such as a null Data or a negative DataBit that makes Substring
                // throw, is returned as the full exception text with false.
                Info = exp.ToString();
                return false;
            }
        }

        /// <summary>
        /// 插入条码
        /// </summary>
        /// <param name="Data">扫描条码</param>
        /// <param name="IsNumber">是否全为数字</param>
        /// <param name="DataBit">截取字符串长度</param>
        /// <param name="Info">提示信息</param>
        /// <returns>是否插入成功</returns>
        public bool InsertCode(string Data, bool IsNumber, bool IsValid, int DataBit, out string Info)
        {
            try
            {
                //检查字符串长度
                if (Data.Trim().Length < DataBit)
                {
                    Info = "条码不足" + DataBit.ToString() + "位";
                    return false;
                }
                //截断检查字符串长度
                string strData = Data.Substring(0, DataBit);
                /*依次为：重复、全数字、字符合法性、检索重复顺序、保存记录重复顺序*/
                int i = Verify(strData, IsNumber, true, IsValid);
                // Runs the same checks as VerifyCode, but always saves (IsReal is true) and never
                // touches the recent-scan window.
                if (i == -1)
                {
                    Info = "条码插入失败，条码重复插入！";
                    return false;
                }
                if (i == -2)
                {
                    Info = "条码插入失败，未知原因";
                    return false;
                }
                if (i == -3)
                {
                    Info = "条码插入失败，条码只能为数字";
                    return false;
                }
                if (i == -4)
                {
                    Info = "条码插入失败，条码字符非法";
                    return false;
                }
                Info = "";
                return true;
            }
            catch (Exception exp)
            {
                Info = exp.ToString();
                return false;
            }
        }

        /// <summary>
        /// 插入条码 
        /// </summary>
        /// <param name="listData">条码数组</param> 
        /// <returns>成功、失败</returns>
        public bool InsertCode(string[] listData)
        {
            try
            {
                foreach (string strCode in listData)
                {
                    // Codes are cut to 98 characters to fit a record, but they are not checked for
                    // duplicates or bad characters. A null entry stays null.
                    string strTemp = strCode?.Length > MaxLengths - 2 ? strCode.Substring(0, MaxLengths - 2) : strCode;
                    DataArrayList.Add(strTemp);
                    CodeArrayList.Add(strTemp);
                }
                // The file is rewritten from CodeArrayList before DataArrayList is sorted again.
                // The sort runs even if the rewrite failed, and the method returns the rewrite's
                // result.
                bool saved = InsertCode();
                DataArrayList.Sort();
                return saved;
            }
            catch (Exception)
            {
                // Any exception, for example a null listData, returns false.
                return false;
            }
        }

        /// <summary>
        /// 删除条码 
        /// </summary>
        /// <param name="listData">条码数组</param> 
        /// <returns>成功、失败</returns>
        public bool DeleteCode(string[] listData)
        {
            try
            {
                for (int i = 0; i < listData.Length; i++)
                {
                    string temp = listData[i].ToString();
                    // IndexOf and RemoveAt remove only the first match from each list, so a code
                    // present twice must be passed twice.
                    int nIndex = DataArrayList.IndexOf(temp);
                    if (nIndex > -1)
                    {
                        DataArrayList.RemoveAt(nIndex);
                    }
                    nIndex = CodeArrayList.IndexOf(temp);
                    if (nIndex > -1)
                    {
                        CodeArrayList.RemoveAt(nIndex);
                    }
                    nIndex = TempArrayList.IndexOf(temp);
                    if (nIndex > -1)
                    {
                        TempArrayList.RemoveAt(nIndex);
                    }
                }
                // Rebuilds the file from CodeArrayList so it no longer holds the removed codes.
                return InsertCode();
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 清除所有条码
        /// </summary>
        /// <returns>成功、失败</returns>
        public bool EmptyCode()
        {
            string strPath = Application.StartupPath + "\\" + FILE_NAME;
            try
            {
                // The stream is closed first so that File.Delete can remove the file.
                Close();
                File.Delete(strPath);
                DataArrayList.Clear();
                totalC = 0;
                // Open recreates an empty file and clears all three lists, including
                // TempArrayList.
                Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 清空本地记录备份
        /// </summary>
        private bool ClearFileData()
        {
            try
            {
                // Replaces the file with an empty one while holding a lock on the current stream
                // object. If DataFileSW is null, lock throws and the method returns false.
                lock (DataFileSW)
                {
                    DataFileSW.Close();
                    DataFileSW = null;
                    string StrPath = Application.StartupPath + "\\" + FILE_NAME;
                    File.Delete(StrPath);
                    DataFileSW = File.Open(StrPath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public int GetDataArrayCount()
        {
            return DataArrayList.Count;
        }

        /// <summary>
        /// 设置存储记录
        /// </summary>
        /// <param name="linRecords">仅检查前LinRecords条记录是否重复</param>
        /// <param name="minRecords">每个文件至少需要记录条数</param>
        /// <param name="maxRecords">每个文件最大需要记录条数</param>
        /// <returns></returns>
        public bool SetRecords(int linRecords, int minRecords = 5000000, int maxRecords = 5050000)
        {
            MinRecords = minRecords;
            MaxRecords = maxRecords;
            // Values of zero or below become 1, so the recent-scan window always holds at least
            // one code. MinRecords and MaxRecords are stored as given.
            if (linRecords <= 0)
            {
                LinRecords = 1;
            }
            else
            {
                LinRecords = linRecords;
            }
            return true;
        }

        /// <summary>
        /// 检查条件条码信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="IsNumBer"></param>
        /// <param name="IsReal"></param>
        /// <param name="IsValid"></param>
        /// <returns></returns>
        private int Verify(string data, bool IsNumBer, bool IsReal, bool IsValid)
        {
            try
            {
                // The non-short-circuit & means IsNumber runs on every call, but -3 is returned
                // only when IsNumBer is set. The character check below works the same way with
                // IsValid.
                if (!IsNumber(data) & IsNumBer)
                {
                    return -3;
                }
                if (!this.StringCheckValid(data) & IsValid)
                {
                    return -4;
                }
                string strTemp = data;
                // Codes of 98 characters or more are cut to 98, so the code plus "\r\n" fits in a
                // 100-byte record.
                if (strTemp.Length >= MaxLengths - 2)
                {
                    strTemp = data.Substring(0, MaxLengths - 2);
                }
                else
                {
                    strTemp = data;
                }
                // Found returns either the position of the match or the insertion point that keeps
                // DataArrayList sorted.
                int index = this.Found(strTemp, out bool ISFound);
                if (ISFound)
                {
                    return -1;
                }
                else
                {
                    /*写入到指定位置*/
                    if (IsReal)
                    {
                        /*文件当前记录是否超过MinRecords*/
                        if (CodeArrayList.Count >= MinRecords)
                        {
                            // Holds CodeArrayList at MinRecords entries by dropping its oldest
                            // code before the new one is added.
                            CodeArrayList.RemoveAt(0);
                        }
                        Record(strTemp, index);
                        strTemp += "\r\n";
                        byte[] MyData = System.Text.Encoding.Default.GetBytes(strTemp);
                        byte[] datatemp = new byte[MaxLengths];
                        // The encoded bytes go into a zeroed 100-byte buffer. If they are longer
                        // than 100 bytes, Array.Copy throws and Verify returns -2.
                        Array.Copy(MyData, datatemp, MyData.Length);
                        // Writes at the stream's current position and flushes, so each accepted
                        // code reaches disk at once.
                        DataFileSW.Write(datatemp, 0, MaxLengths);
                        DataFileSW.Flush();
                        totalC++;
                        if (totalC >= MinRecords)
                        {
                            // Once totalC reaches MinRecords, the position wraps to 0 and later
                            // records overwrite the oldest blocks at the start of the file. totalC
                            // includes the records loaded by Open.
                            DataFileSW.Position = 0;
                            totalC = 0;
                        }
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return -2;
            }
        }

        /// <summary>
        /// 检测字符串是否规范
        /// </summary>
        /// <param name="dstTxt"></param>
        /// <returns></returns>
        private bool StringCheckValid(string dstTxt)
        {
            for (int i = 0; i < dstTxt.Length; i++)
            {
                // Each character is looked up as a one-character substring in ValidString. An
                // empty string passes.
                if (ValidString.IndexOf(dstTxt.Substring(i, 1)) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 检查是否全为数字
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool IsNumber(string data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                // Char.IsNumber accepts any Unicode numeric character, not only 0-9. An empty
                // string passes.
                if (!Char.IsNumber(data, i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 加入到数据内存 
        /// </summary>
        /// <param name="data">条码</param>
        /// <param name="index">正确的位置</param>
        private void Record(string data, int index)
        {
            // A negative index (Found returns -1 for an empty list) and an index past the end both
            // append.
            if (index >= 0)
            {
                if (index < DataArrayList.Count)
                {
                    DataArrayList.Insert(index, data);
                }
                else
                {
                    DataArrayList.Add(data);
                }
            }
            else
            {
                DataArrayList.Add(data);
            }
            // CodeArrayList always gets the code at its end, which keeps arrival order.
            CodeArrayList.Add(data);
        }

        /// <summary>
        /// 查找是否此条码已存在
        /// </summary>
        /// <param name="data"></param>
        /// <param name="IsFound"></param>
        /// <returns></returns>
        private int Found(string data, out bool IsFound)
        {
            IsFound = false;
            // An empty list returns -1 with IsFound false, which Record treats as an append.
            if (DataArrayList.Count <= 0)
            {
                return -1;
            }
            int indexStart = 0;
            int indexEnd = DataArrayList.Count - 1;
            int indexPoint = 0;
            while (indexStart <= indexEnd)
            {
                // A value below the first element or above the last element of the current range
                // returns its insertion point at once.
                if (data.CompareTo(DataArrayList[indexStart]) < 0)
                {
                    return indexStart;
                }
                if (data.CompareTo(DataArrayList[indexEnd]) > 0)
                {
                    return indexEnd + 1;
                }
                // Example with [A, C, E] and "D": D lies inside the range and the midpoint 1 holds
                // C. D is greater, so indexStart becomes 2. On the next pass D < E, so 2 is
                // returned, and inserting there gives [A, C, D, E].
                indexPoint = (indexStart + indexEnd) / 2;
                // Equality uses string ==, while ordering uses CompareTo. CompareTo and
                // ArrayList.Sort's default comparer both compare by the current culture, so the
                // search follows the sorted order.
                if (data == DataArrayList[indexPoint].ToString())
                {
                    IsFound = true;
                    return indexPoint;
                }
                else
                {
                    if (data.CompareTo(DataArrayList[indexPoint]) > 0)
                    {
                        indexStart = indexPoint + 1;
                    }
                    else
                    {
                        indexEnd = indexPoint - 1;
                    }
                }
            }
            // If the loop ends without returning, the last midpoint decides: the insertion point
            // is before it when data is smaller, otherwise after it.
            if (data.CompareTo(DataArrayList[indexPoint]) < 0)
            {
                return indexPoint;
            }
            return indexPoint + 1;
        }

        /// <summary>
        /// 插入条码数据
        /// </summary>
        /// <returns></returns>
        private bool InsertCode()
        {
            try
            {
                // The file is emptied first, so a failure part way through leaves only the records
                // written up to that point.
                if (!this.ClearFileData())
                {
                    return false;
                }
                for (int i = 0; i < CodeArrayList.Count; i++)
                {
                    // Each code is written in the same 100-byte layout that Verify uses, in
                    // CodeArrayList order. A code longer than a record makes Array.Copy throw, and
                    // the method returns false.
                    string strTemp = CodeArrayList[i]?.ToString() + "\r\n";
                    byte[] MyData = System.Text.Encoding.Default.GetBytes(strTemp);
                    byte[] datatemp = new byte[MaxLengths];
                    Array.Copy(MyData, datatemp, MyData.Length);
                    DataFileSW.Write(datatemp, 0, MaxLengths);
                    DataFileSW.Flush();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 插入扫描记录,仅作用于唯一性
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private int TempRecord(string data)
        {
            try
            {
                string strTemp = data;
                // Uses the same 98-character cut as Verify and TempRemove, so the same scan always
                // maps to the same key.
                if (strTemp.Length >= MaxLengths - 2)
                {
                    strTemp = data.Substring(0, MaxLengths - 2);
                }
                else
                {
                    strTemp = data;
                }
                if (TempArrayList.Contains(strTemp))
                {
                    return -1;
                }
                else
                {
                    lock (TempArrayList)
                    {
                        TempArrayList.Add(strTemp);
                        // The window slides. With LinRecords 100, adding the 101st code drops the
                        // oldest one, so a repeat goes undetected once 100 newer codes have
                        // passed.
                        if (TempArrayList.Count > LinRecords)
                        {
                            TempArrayList.RemoveAt(0);
                        }
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return -2;
            }
        }

        /// <summary>
        /// 如果从线体移除,必须要进行移除
        /// </summary>
        /// <param name="data"></param> 
        /// <returns></returns>
        public int TempRemove(string data)
        {
            try
            {
                if (data.Length < 0)
                {
                    return -1;
                }
                string strTemp = data;
                // The same cut as TempRecord so the stored key is found. Returns -1 when the code
                // is absent, 0 when it was removed, and -2 on an exception such as a null data.
                if (strTemp.Length >= MaxLengths - 2)
                {
                    strTemp = data.Substring(0, MaxLengths - 2);
                }
                else
                {
                    strTemp = data;
                }
                if (!TempArrayList.Contains(strTemp))
                {
                    return -1;
                }
                else
                {
                    lock (TempArrayList)
                    {
                        TempArrayList.Remove(strTemp);
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return -2;
            }
        }

        /// <summary>
        /// 清除临时扫描记录
        /// </summary>
        public void TempClear()
        {
            // Empties only the recent-scan window; saved codes and the file are untouched.
            lock (TempArrayList)
            {
                TempArrayList.Clear();
            }
        }
    }
}
