/*
 * Tracks known codes for lookups, stored one per line in a text file in the application base
 * directory. Loading reads the file into two lists: a scan-order list capped at MaxRecords, which
 * is always the source for rewriting the file, and a sorted list searched by Lookup. InsertData
 * adds a single new code by sorted insertion and an appended line. Bulk insert, delete and empty
 * edit the scan list, and then Reload rebuilds the file and the sorted list from it. A
 * ReaderWriterLockSlim guards the file stream during loading and writing.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using HandyModule;

namespace HandyProcess
{
    public class CheckingExistedObject:IDisposable
    {
        /// <summary>
        /// The cap on the scan list. Set it through MaxRecords before Loading so the load trims to
        /// it.
        /// </summary>
        private int maxRecords = 5000000;
        private TextFileStream fileStream;
        private readonly string fileName;
        private readonly string filePath;
        private readonly ArrayList codeArrayList = new ArrayList();
        private readonly ArrayList dataArrayList = new ArrayList();
        /// <summary>
        /// Guards the file stream. It uses the default policy, so a thread cannot take the write
        /// lock while it holds the read lock.
        /// </summary>
        private readonly ReaderWriterLockSlim lockSlim=new ReaderWriterLockSlim();
        public int MaxRecords { set => this.maxRecords=value; }
        public string Message { get; private set; }

        /// <summary>
        /// A diagnostic summary with the file name and the sizes of both lists.
        /// </summary>
        public string Status
        {
            get => $"CheckingExisted:{fileName},CodeArrayCount:{this.codeArrayList.Count},DataArrayCount:{this.dataArrayList.Count}";
        }
        /// <summary>
        /// The file lives in the application base directory, and the stream is not opened until
        /// Loading.
        /// </summary>
        public CheckingExistedObject(string name= "ExistedCode.txt")
        {
            this.fileName=name;
            this.filePath=Path.Combine(AppDomain.CurrentDomain.BaseDirectory,this.fileName);
        }

        public bool Loading() 
        {
            bool ret = false;
            bool retainFile = false;
            try
            {
                this.lockSlim.EnterReadLock();
                // An already open stream is kept, so calling Loading again rereads the same file.
                if(this.fileStream==null)
                {
                    this.fileStream=new TextFileStream(this.filePath,FileMode.OpenOrCreate,FileAccess.ReadWrite);
                }
                this.codeArrayList.Clear();
                this.dataArrayList.Clear();
                if (File.Exists(this.filePath))
                {
                    string[] allLines = this.fileStream.ReadAllLines();
                    int start = 0;
                    // Only the newest maxRecords lines are kept. With a cap of 5 and 8 lines,
                    // reading starts at index 3, and retainFile asks for the file to be rewritten
                    // shorter.
                    if (allLines.Length>this.maxRecords)
                    {
                        start=allLines.Length-this.maxRecords;
                        retainFile=true;
                    }
                    for (int i = start; i < allLines.Length; i++)
                    {
                        // Yields to the message loop every 100 lines so the window stays
                        // responsive during long loads.
                        if ((i+1)%100==0)
                        {
                            Application.DoEvents();
                        }
                        // Lines are trimmed and blank ones skipped, so both lists hold the same
                        // non-empty codes.
                        string line = allLines[i].Trim();
                        if (line.Length>0)
                        {
                            this.dataArrayList.Add(line);
                            this.codeArrayList.Add(line);
                            if (this.codeArrayList.Count>this.maxRecords)
                            {
                                this.codeArrayList.RemoveAt(0);
                            }
                        }
                    }
                    this.dataArrayList.Sort();
                }
                // The read lock is released before the rewrite, because this lock cannot move from
                // read to write on the same thread.
                this.lockSlim.ExitReadLock();
                if(retainFile)
                {
                    // The old stream is disposed and, after a short pause, the file is deleted and
                    // rewritten from the trimmed scan list.
                    this.fileStream?.Dispose();
                    Thread.Sleep(5);
                    if (File.Exists(this.filePath))
                    {
                        File.Delete(this.filePath);
                    }
                    this.lockSlim.EnterWriteLock();
                    this.fileStream=new TextFileStream(this.filePath,FileMode.OpenOrCreate,FileAccess.ReadWrite);
                    foreach (string data in this.codeArrayList)
                    {
                        this.fileStream?.WriteLine(data);
                    }
                    this.lockSlim.ExitWriteLock();
                }
                ret=true;
            }
            catch (Exception exception)
            {
                Message=exception.Message;
                ret=false;
            }
            finally
            {
                // A throw while reading or rewriting leaves its lock held; release it here.
                if (this.lockSlim.IsReadLockHeld)
                {
                    this.lockSlim.ExitReadLock();
                }
                if (this.lockSlim.IsWriteLockHeld)
                {
                    this.lockSlim.ExitWriteLock();
                }
            }
            return ret;
        }

        /// <summary>
        /// Releases the file stream; the lists stay in memory.
        /// </summary>
        public void Dispose()
        {
            this.fileStream?.Dispose();
        }

        /// <summary>
        /// Returns true when the code is already known; the match index is discarded. Returns false
        /// for a length mismatch when length is positive, for an unknown code, or for a lookup
        /// error, with Message added to info.
        /// </summary>
        public bool Checking(string data,out string info,int length=0) 
        {
            if (length>0 && data.Length!=length)
            {
                info=$"长度有误,应为{length}位。";
                return false;
            }
            int index = Checking(data);
            if (index>-1)
            {
                info="验证通过";
                return true;
            }
            if (index==-1)
            {
                info="验证未找到";
                return false;
            }
            info="验证出现问题:"+Message;
            return false; 
        }
        /// <summary>
        /// Rejects a known code. Otherwise it inserts the code at the sorted position Lookup found
        /// and appends it to the file.
        /// </summary>
        public bool InsertData(string data, out string info)
        {
            var index = Lookup(data, out bool found);
            if (found)
            {
                info = "插入失败,已存在。";
                return false;
            }
            if (Insert(data, index)==-2)
            {
                info = "插入失败," + Message;
                return false;
            }
            info = "插入成功。";
            return true;
        }
        /// <summary>
        /// Appends the codes with no duplicate check, trimming the oldest beyond the cap. Reload
        /// then rewrites the file and rebuilds the sorted list.
        /// </summary>
        public bool InsertData(string[] data)
        {
            foreach (var item in data)
            {
                this.codeArrayList.Add(item);
                if(this.codeArrayList.Count>this.maxRecords)
                {
                    this.codeArrayList.RemoveAt(0);
                }
            }
            if(!this.Reload(false))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Removes the first match of each code from the scan list only. Reload then rebuilds the
        /// sorted list and the file from that list.
        /// </summary>
        public bool DeleteCode(string[] data)
        {
            foreach (var item in data)
            {
                int index=this.codeArrayList.IndexOf(item);
                if(index>-1) 
                {
                    this.codeArrayList.RemoveAt(index);
                }
            }
            if(!this.Reload(false))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Passing true to Reload clears the scan list first, which leaves an empty file and empty
        /// lists.
        /// </summary>
        public bool EmptyCode() 
        {
            if(!this.Reload(true))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the match index, -1 when the code is absent, or -2 with Message set if the
        /// lookup throws.
        /// </summary>
        private int Checking(string data) 
        {
            int rt;
            try
            {
                int index = this.Lookup(data, out bool found);
                if (found)
                {
                    rt=index;
                }
                else
                {
                    rt=-1;
                }
            }
            catch (Exception e)
            {
                this.Message=e.Message;
                rt=-2;//发生异常
            }
            return rt;
        }
        /// <summary>
        /// A binary search over the sorted list. On a match it sets found and returns the index;
        /// otherwise it returns where data would be inserted, or -1 for an empty list. For example,
        /// with B, D, F and data A, the first bound check returns 0.
        /// </summary>
        private int Lookup(string data,out bool found)
        {
            found=false;
            if (this.dataArrayList.Count<=0)
            {
                return -1;
            }
            int min = 0;
            int mid = 0;
            int max = this.dataArrayList.Count-1;
            while (min<=max)
            {
                if ((data.CompareTo(this.dataArrayList[min])<0))
                {
                    return min;
                }
                if ((data.CompareTo(this.dataArrayList[max])>0))
                {
                    return max+1;
                }
                mid=(min+max)/2;
                if (data==this.dataArrayList[mid].ToString())
                {
                    found=true;
                    return mid;
                }
                if ((data.CompareTo(this.dataArrayList[mid])>0))
                {
                    min=mid+1;
                }
                else
                {
                    max=mid-1;
                }
            }
            // Reached when the bounds cross; the last midpoint decides whether data goes before or
            // after it.
            if ((data.CompareTo(this.dataArrayList[mid])<0))
            {
                return mid;
            }
            return (mid+1);
        }
        /// <summary>
        /// Inserts into the sorted list at index, appending when index is negative or past the end.
        /// Under the write lock it then writes the line and adds it to the scan list, dropping the
        /// oldest scan entry beyond the cap. Returns the index it was given, or -2 with Message set
        /// on an exception.
        /// </summary>
        private int Insert(string data, int index)
        {
            try
            {
                if (index>=0)
                {
                    if (index<this.dataArrayList.Count)
                    {
                        this.dataArrayList.Insert(index,data);
                    }
                    else
                    {
                        this.dataArrayList.Add(data);
                    }
                }
                else
                {
                    this.dataArrayList.Add(data);
                }
                this.lockSlim.EnterWriteLock();
                this.fileStream.WriteLine(data);
                this.codeArrayList.Add(data);
                if (this.codeArrayList.Count>this.maxRecords)
                {
                    this.codeArrayList.RemoveAt(0);
                }
                return index;
            }catch(Exception e)
            {
                this.Message=e.Message;
                return -2;//发生异常
            }
            finally
            {
                if (this.lockSlim.IsWriteLockHeld)
                {
                    this.lockSlim.ExitWriteLock();
                }
            }
        }
        //重新加载一下数据
        private bool Reload(bool clearAll=false) 
        {
            // Rebuilds everything from the scan list: the sorted list is emptied, and the file is
            // deleted and recreated. Each code is then written back and re-added, and the sorted
            // list is sorted. A true clearAll clears the scan list first, which empties everything.
            bool ret = false;
            try
            {
                if (clearAll)
                {
                    this.codeArrayList.Clear();
                }
                this.dataArrayList.Clear();
                this.fileStream?.Dispose();
                Thread.Sleep(6);
                if (File.Exists(this.filePath))
                {
                    File.Delete(this.filePath);
                }
                // The write lock covers recreating the stream and writing every line, and the
                // finally block releases it when it was taken.
                this.lockSlim.EnterWriteLock();
                this.fileStream=new TextFileStream(this.filePath,FileMode.OpenOrCreate,FileAccess.ReadWrite);
                foreach (string code in this.codeArrayList)
                {
                    this.fileStream?.WriteLine(code);
                    this.dataArrayList.Add(code);
                }
                this.dataArrayList.Sort();
                ret=true;
            }
            catch (Exception exception)
            {
                this.Message=exception.Message;
                ret=false;
            }
            finally
            {
                if (this.lockSlim.IsWriteLockHeld)
                {
                    this.lockSlim.ExitWriteLock();
                }
            }
            return ret;
        }

    

    }
}
