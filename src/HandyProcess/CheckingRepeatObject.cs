/*
 * Guards against repeated barcodes, storing one code per text line through a TextFileStream in the
 * application base directory. Loading must run first. It reads the file into codeArrayList
 * (arrival order, capped at maxRecords) and dataArrayList (sorted and searched by Lookup), and
 * rewrites the file if it held more than maxRecords lines. Checking and InsertData search with
 * Lookup and save through Insert, which inserts into the sorted list, appends a line to the file
 * and caps codeArrayList. Checks that do not save go to tempArrayList, a window of at most
 * linRecords recent codes, while bulk insert, delete and EmptyCode rebuild the file and the sorted
 * list from codeArrayList through Reload.
 */
using HandyModule;
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace HandyProcess
{
    public class CheckingRepeatObject : IDisposable
    {
        /// <summary>
        /// 存储记录
        /// </summary>
        private TextFileStream fileStream;
        /// <summary>
        /// 设置最大缓存条数
        /// </summary>
        private int maxRecords = 5000000;
        /// <summary>
        /// 设置临时缓存条数
        /// </summary>
        private int linRecords = 100;
        /// <summary>
        /// Set-only. New values apply to later trims in Loading, Insert and InsertData(string[]);
        /// lists already loaded are not trimmed at once.
        /// </summary>
        public int MaxRecords { set { maxRecords=value; } }
        public int LinRecords { set { linRecords = value; } }
        /// <summary>
        /// 过检文件集合
        /// </summary>
        private readonly ArrayList codeArrayList;
        /// <summary>
        /// 排序/检索集合
        /// </summary>
        private readonly ArrayList dataArrayList;
        /// <summary>
        /// 临时缓存集合
        /// </summary>
        private readonly ArrayList tempArrayList;
        /// <summary>
        /// 读写锁
        /// </summary>
        readonly ReaderWriterLockSlim lockSlim;
        /// <summary>
        /// 过检文件名
        /// </summary>
        private readonly string fileName;
        /// <summary>
        /// 文件路径
        /// </summary>
        private readonly string filePath;
        /// <summary>
        /// 异常信息
        /// </summary>
        public string Message { get; private set; }
        /// <summary>
        /// One-line summary of the file name and the three list sizes.
        /// </summary>
        public string Status { get { return $"CheckingRepeat:{fileName},CodeArrayCount:{this.codeArrayList.Count},DataArrayCount:{this.dataArrayList.Count},TempArrayCount:{this.tempArrayList.Count}"; } }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        public CheckingRepeatObject(string name = "RepeatCode.txt")
        {
            this.codeArrayList = new ArrayList();
            this.dataArrayList = new ArrayList();
            this.tempArrayList = new ArrayList();
            this.lockSlim = new ReaderWriterLockSlim();
            this.fileName = name;
            // The path is built from BaseDirectory, so the file location does not depend on the
            // process's working directory.
            this.filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        /// <summary>
        /// 重新加载文件
        /// </summary>
        /// <returns></returns>
        public bool Loading()
        {
            bool ret;
            var over = false;
            try
            {
                lockSlim.EnterReadLock();
                // The stream is created once and reused on later calls. codeArrayList and
                // dataArrayList are refilled, while tempArrayList is kept.
                if (this.fileStream == null)
                {
                    this.fileStream = new TextFileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                }
                codeArrayList.Clear();
                dataArrayList.Clear();
                if (File.Exists(filePath))
                {
                    string[] strArray = this.fileStream.ReadAllLines();
                    int start = 0;
                    // Only the newest maxRecords lines are kept. For example, with maxRecords
                    // 5000000 and 5000010 lines, start is 10, the first ten lines are skipped, and
                    // over triggers the rewrite below.
                    if (strArray.Length > maxRecords)
                    {
                        start = strArray.Length - maxRecords;
                        over = true;
                    }
                    for (int i = start; i < strArray.Length; i++)
                    {
                        // Processes window messages every 100 lines to keep the UI responsive
                        // during a long load.
                        if ((i + 1) % 100 == 0)
                        {
                            Application.DoEvents();
                        }
                        string line = strArray[i].Trim();
                        // Lines are trimmed, and blank lines are skipped.
                        if (line.Length > 0)
                        {
                            this.dataArrayList.Add(line);
                            this.codeArrayList.Add(line);
                            if (this.codeArrayList.Count > maxRecords)
                            {
                                this.codeArrayList.RemoveAt(0);
                            }
                        }
                    }
                    this.dataArrayList.Sort();
                }
                // The read lock is released before the rewrite, because ReaderWriterLockSlim
                // without recursion throws when a thread holding a read lock tries to enter the
                // write lock.
                this.lockSlim.ExitReadLock();

                if (over)
                {
                    // The old stream is disposed and the file deleted, so the new file contains
                    // only the kept lines in arrival order.
                    this.fileStream?.Dispose();
                    Thread.Sleep(5);
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                    this.lockSlim.EnterWriteLock();
                    this.fileStream = new TextFileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                    foreach (var item in codeArrayList)
                    {
                        this.fileStream?.WriteLine(item);
                    }
                    this.lockSlim.ExitWriteLock();
                }
                /*指示可用*/
                ret = true;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                ret = false;
            }
            finally
            {
                // Releases whichever lock an exception left held, so later calls do not block.
                if (lockSlim.IsReadLockHeld)
                {
                    lockSlim.ExitReadLock();
                }
                if (lockSlim.IsWriteLockHeld)
                {
                    lockSlim.ExitWriteLock();
                }
            }
            return ret;
        }

        /// <summary>
        /// Disposes only the file stream.
        /// </summary>
        public void Dispose() => this.fileStream?.Dispose();

        /// <summary>
        ///  验证过检
        /// </summary>
        /// <param name="data">码</param>
        /// <param name="info">提示</param>
        /// <param name="save">验证后保存(默认 true)</param>
        /// <param name="length">字符长度(默认 0)</param>
        /// <returns></returns>
        public bool Checking(string data,out string info,bool save = true, int length = 0)
        {
            // The default length 0 skips this check; otherwise the untrimmed length must match
            // exactly.
            if (length > 0 && data.Length != length)
            {
                info = $"长度有误,应为{length}位。";
                return false;
            }
            var index = Checking(data,save);
            // The private Checking returns an index of 0 or more for a duplicate, -1 when the code
            // passes, and -2 on an error whose text is in Message.
            if (index>-1)
            {
                info = "验证失败,已存在";
                return false;
            }else if (index == -1)
            {
                info = "验证通过";
                return true;
            }
            else
            {
                info = $"验证出现问题:{this.Message}";
                return false;
            }
        }
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="data">待插入字符串数据</param>
        /// <returns></returns>
        public bool InsertData(string data, out string info)
        {
            // When the code is not found, Lookup's result is the insertion point that Insert uses.
            var index = Lookup(data, out bool result);
            if (result)
            {
                info = "插入失败,已存在。";
                return false;
            }
            else if (this.Insert(data, index) == -2)
            {
                info = $"插入失败,{Message}";
                return false;
            }
            else
            {
                // Once saved, the code is dropped from the recent-scan window.
                if (this.tempArrayList.Contains(data))
                {
                    this.tempArrayList.Remove(data);
                }
                info = $"插入成功。";
                return true;
            }
        }
        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="data">待插入字符串数组</param>
        /// <returns></returns>
        public bool InsertData(string[] data)
        {
                foreach (var strCode in data)
                {
                    // Codes are appended without a duplicate check, and the oldest are dropped
                    // past maxRecords. Reload then rebuilds the sorted list and the file.
                    codeArrayList.Add(strCode);
                    if (this.codeArrayList.Count > maxRecords)
                    {
                        this.codeArrayList.RemoveAt(0);
                    }
                }
                return Reload();
        }
        /// <summary>
        /// 删除指定的字符串数组
        /// </summary>
        /// <param name="data">待删除</param>
        /// <returns>是否删除成功</returns>
        public bool DeleteCode(string[] data)
        {
            foreach (var strCode in data)
            {
                // Removes only the first occurrence from each list.
                int i = codeArrayList.IndexOf(strCode);
                if (i > -1)
                {
                    codeArrayList.RemoveAt(i);
                }
                i = tempArrayList.IndexOf(strCode);
                if (i > -1)
                {
                    tempArrayList.RemoveAt(i);
                }
            }
            return Reload();
        }
        /// <summary>
        /// 清除所有条码
        /// </summary>
        /// <returns>成功、失败</returns>
        public bool EmptyCode()
        {
            // clearAll empties codeArrayList, so the file is rewritten empty; tempArrayList is not
            // cleared.
            return Reload(true);
        }

        /// <summary>
        /// 清空临时数据
        /// </summary>
        public void EnptyTemp()
        {
            lock (this.tempArrayList)
            {
                this.tempArrayList.Clear();
            }
        }
        /// <summary>
        /// 如果从线体移除,必须要进行移除
        /// </summary>
        /// <param name="data"></param> 
        /// <returns></returns>
        public int RemoveTemp(string data)
        {
            try
            {
                // Returns -1 when the code is absent, 0 when it was removed, and -2 on an
                // exception such as a null data.
                if (data.Length < 0)
                {
                    return -1;
                }
                if (!tempArrayList.Contains(data))
                {
                    return -1;
                }
                else
                {
                    lock (tempArrayList)
                    {
                        tempArrayList.Remove(data);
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
        /// 检查条件条码信息
        /// </summary>
        /// <param name="data">需要检查的字符串data</param>
        /// <returns></returns>
        private int Checking(string data,bool save=false)
        {
            int result;
            try
            {
                // With save set, only the saved set is searched, so a code held only in the recent
                // window passes and is saved. Without save, a code found in the window returns its
                // window index, which callers report as a duplicate.
                var index = Lookup(data, out bool ISFound);
                if (ISFound)
                {
                    result = index;
                }else if (save)
                {
                    // Insert returns -1 when the list was empty, so every result other than -2 is
                    // mapped to -1 (pass).
                    result = Insert(data, index) == -2 ? -2 : -1;
                }
                else if(this.tempArrayList.Contains(data))
                {
                    result=this.tempArrayList.IndexOf(data);
                }
                else
                {
                    result = -1;
                    this.tempArrayList.Add(data);
                    // With linRecords 100, the 101st new code pushes out the oldest.
                    if (this.tempArrayList.Count > linRecords)
                    {
                        this.tempArrayList.RemoveAt(0);
                    }
                }
            }
            catch (Exception exp)
            {
                Message = exp.Message;
                result=-2;
            }
            
            return result;
        }

        /// <summary>
        /// 查找字符串所在的队列位置
        /// </summary>
        /// <param name="data">字符串data</param>
        /// <param name="result">当为false时,data不存在,index为data待插入的位置;否则,index为data的位置</param>
        /// <returns></returns>
        private int Lookup(string data, out bool result)
        {
            result = false;
            // An empty list returns -1 with result false; Insert treats a negative index as an
            // append.
            if (this.dataArrayList.Count <= 0)
            {
                return -1;
            }
            int left = 0;
            int index = 0;
            int right = this.dataArrayList.Count - 1;
            while (left <= right)
            {
                if (data.CompareTo(dataArrayList[left]) < 0)
                {
                    return left;
                }
                if (data.CompareTo(this.dataArrayList[right]) > 0)
                {
                    return right + 1;
                }
                //取中间数
                index = (left + right) / 2;
                //从数组中间截取一个值与查找值进行比较
                if (data == this.dataArrayList[index].ToString())
                {
                    result = true;
                    return index;
                }
                else
                {
                    //判断是在左区间还是右区间
                    if (data.CompareTo(this.dataArrayList[index]) > 0)
                    {
                        //右区间：
                        left = index + 1;
                    }
                    else
                    {
                        //左区间：
                        right = index - 1;
                    }
                }
            }
            // If the loop ends without returning, the last midpoint decides: the insertion point
            // is before it when data is smaller, otherwise after it.
            if (data.CompareTo(this.dataArrayList[index]) < 0)
            {
                return index;
            }
            else
            {
                return index + 1;
            }
        }
        /// <summary>
        ///  加入到数据内存 
        /// </summary>
        /// <param name="data">条码</param>
        /// <param name="index">正确的位置</param>
        private int Insert(string data, int index)
        {
            try
            {
                /*记录在集合中的位置*/
                if (index >= 0)
                {
                    if (index < dataArrayList.Count)
                    {
                        dataArrayList.Insert(index, data);
                    }
                    else
                    {
                        dataArrayList.Add(data);
                    }
                }
                else
                {
                    dataArrayList.Add(data);
                }
                /*写入到文件*/
                this.lockSlim.EnterWriteLock();
                // The sorted list is updated before this write. If the write throws, the code
                // stays in dataArrayList but does not reach codeArrayList or the file.
                this.fileStream.WriteLine(data);
                /*记录数据*/
                codeArrayList.Add(data);
                if(this.codeArrayList.Count > maxRecords)
                {
                    this.codeArrayList.RemoveAt(0);
                }
                // The returned index is -1 when the list was empty, so callers treat only -2 as
                // failure.
                return index;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                return -2;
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
       /// 非线程安全方法
       /// </summary>
       /// <param name="clearAll">是否完全清除</param>
       /// <returns></returns>
        private bool Reload(bool clearAll=false)
        {
            var result = false;
            try
            {
                // Only this Clear depends on clearAll. dataArrayList is always cleared and then
                // refilled below from codeArrayList.
                if(clearAll)
                codeArrayList.Clear();
                dataArrayList.Clear();
                this.fileStream?.Dispose();
                Thread.Sleep(6);
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                this.lockSlim.EnterWriteLock();
                this.fileStream = new TextFileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                foreach (var item in codeArrayList)
                {
                    this.fileStream?.WriteLine(item);
                    this.dataArrayList.Add(item);
                }
                // Sorting once after all adds restores the order that Lookup needs.
                this.dataArrayList.Sort();
                result= true;
                return result;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                result = false;
                return result;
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
}
