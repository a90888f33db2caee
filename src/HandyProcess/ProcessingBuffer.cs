/*
 * Keeps an in-memory set of strings in a sorted ArrayList so membership tests, inserts and deletes
 * find positions by binary search. Loading replaces the whole contents from an array. Checking,
 * InsertData and DeleteData all go through the private Lookup, which returns either the index of a
 * match or the slot where the value belongs to keep the order. A ReaderWriterLockSlim guards the
 * list: searches alone take a read lock, while insert and delete search under an upgradeable read
 * lock and upgrade to a write lock for the change. Caught failures come back as negative codes
 * with the exception text in Message, which is overwritten on each new failure and never cleared.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>
    /// 缓存对象类(基于排序二分查找法)
    /// </summary>
    public class ProcessingBuffer : IDisposable
    {
        #region 私有成员
        /// <summary>
        /// The list must stay sorted. Every index Lookup returns assumes this order, so items enter
        /// only through Loading, which sorts, or through Insert at a position Lookup produced.
        /// </summary>
        private readonly ArrayList dataArrayList = new ArrayList();
        /// <summary>
        /// Entering the write lock while holding the upgradeable read lock is the permitted upgrade
        /// path. This is what InsertData and DeleteData rely on.
        /// </summary>
        private readonly ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();
        #endregion

        #region 公共属性
        /// <summary>
        /// 加载错误消息
        /// </summary>
        public string Message { get; private set; }
        #endregion

        #region 公共方法

        /// <summary>
        /// 批量加载
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>

        public bool Loading(string[] values)
        {
            // The new list is built and sorted outside the lock, so readers keep using the old
            // contents until the short swap. A null entry throws inside Trim, is caught, and
            // leaves the old contents untouched. Duplicate values are not removed.
            bool success = false;
            ArrayList loadedList = new ArrayList();
            try
            {
                for (int i = 0; i < values.Length; i++)
                {
                    if ((i + 1) % 100 == 0)
                    {
                        // On every 100th item (i = 99, 199, …) pending window messages are
                        // processed so the UI keeps responding during a long load.
                        Application.DoEvents();
                    }
                    string value = values[i].Trim();
                    if (value.Length > 0)
                    {
                        loadedList.Add(value);
                    }
                }
                // ArrayList.Sort uses the default comparer, which for strings orders the same
                // culture-sensitive way as the CompareTo calls in Lookup, so the searches match
                // the sort.
                loadedList.Sort();
                lockSlim.EnterWriteLock();
                dataArrayList.Clear();
                dataArrayList.AddRange(loadedList);
                success = true;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                success = false;
            }
            finally
            {
                // Checking IsWriteLockHeld first means the finally block only exits a lock this
                // thread actually entered, for example when the failure happened before
                // EnterWriteLock.
                if (lockSlim.IsWriteLockHeld)
                {
                    lockSlim.ExitWriteLock();
                }
            }
            return success;
        }
        #region 查询数据

        /// <summary>
        /// 检查是否存在于缓存中
        /// </summary>
        /// <param name="data"></param>
        /// <param name="info"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public bool Checking(string data, out string info, int length = 0)
        {
            // The length check runs only for a positive length and before any search. With length
            // 20, a 19-character value fails immediately.
            if (length > 0 && data.Length != length)
            {
                info = $"长度有误,应为{length}位。";
                return false;
            }
            // The private overload returns an index of 0 or more when found, -1 when absent and -2
            // after a caught exception.
            int index = Checking(data);
            if (index > -1)
            {
                info = "通过";
                return true;
            }
            else if (index == -1)
            {
                info = "验证失败,不存在";
                return false;
            }
            else
            {
                info = $"验证出现问题:{Message}";
                return false;
            }
        }
        #endregion

        #region 增加数据
        /// <summary>
        /// 执行单个增加操作(如数据重复则失败)
        /// </summary>
        /// <returns></returns>

        public bool InsertData(string data, out string info)
        {
            try
            {
                // Only one thread can hold the upgradeable lock at a time, so no other insert or
                // delete can shift the list between Lookup and Insert, and the found index stays
                // valid. There is no catch, so an exception from Lookup reaches the caller after
                // the lock is released.
                lockSlim.EnterUpgradeableReadLock();
                int dataIndex;
                bool lookupResult;
                dataIndex = Lookup(data, out lookupResult);
                if (lookupResult)
                {
                    info = "插入失败,已存在。";
                    return false;
                }
                else
                {
                    // Insert returns -2 only when it caught an exception, with the cause stored in
                    // Message.
                    if (Insert(data, dataIndex) < 0)
                    {
                        info = $"插入失败,{Message}";
                        return false;
                    }
                    else
                    {
                        info = "插入成功。";
                        return true;
                    }
                }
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
        /// 执行批量增加操作
        /// </summary>
        /// <returns></returns>
        public bool InsertData(string[] values)
        {

            // Each value locks and inserts on its own, so the batch is not atomic. The result is
            // true only if every value was inserted; a value already present, or repeated within
            // values, makes it false while the others still go in. An empty array returns true.
            int insertCount = 0;
            foreach (var value in values)
            {
                if (InsertData(value, out string info))
                {
                    insertCount++;
                }
            }
            return insertCount == values.Length;
        }
        #endregion
        #region 删除数据
        /// <summary>
        /// 执行批量删除操作
        /// </summary>
        /// <returns></returns>

        public bool DeleteData(string[] data)
        {
            // As with batch insert, each delete is independent. Missing values make the result
            // false without stopping the rest, and an empty array returns true.
            int deleteCount = 0;
            foreach (var value in data)
            {
                if (DeleteData(value, out _))
                {
                    deleteCount++;
                }
            }
            return deleteCount == data.Length;
        }

        /// <summary>
        /// 执行单个删除操作(如数据不存在则失败)
        /// </summary>
        /// <returns></returns>
        public bool DeleteData(string data, out string info)
        {
            try
            {
                lockSlim.EnterUpgradeableReadLock();
                int dataIndex;
                bool lookupResult;
                dataIndex = Lookup(data, out lookupResult);
                if (lookupResult)
                {
                    // Delete returns 1 when an item was removed, 0 for an index past the end, -1
                    // for a negative index and -2 after an exception. Only 1 counts as success.
                    int deleteResult = Delete(dataIndex);
                    if (deleteResult > 0)
                    {
                        info = "删除成功。";
                        return true;
                    }
                    else
                    {
                        info = $"删除失败,{Message}";
                        return false;
                    }
                }
                else
                {
                    info = "删除失败,不存在。";
                    return false;
                }
            }
            finally
            {
                if (lockSlim.IsUpgradeableReadLockHeld)
                {
                    lockSlim.ExitUpgradeableReadLock();
                }
            }
        }
        #endregion
        #endregion

        #region 私有方法
        /// <summary>
        /// 检查缓存中是否存在data，返回index
        /// </summary>
        /// <returns></returns>

        private int Checking(string data)
        {
            int result;
            try
            {
                // A read lock suffices here because the list is only searched.
                lockSlim.EnterReadLock();
                int index;
                bool lookupResult;
                index = Lookup(data, out lookupResult);
                if (lookupResult)
                {
                    result = index;
                }
                else
                {
                    result = -1;
                }

            }
            catch (Exception ex)
            {
                Message = ex.Message;
                result = -2;
            }
            finally
            {
                if (lockSlim.IsReadLockHeld)
                {
                    lockSlim.ExitReadLock();
                }
            }
            return result;
        }
        /// <summary>
        /// 在排序集合中查找数据，返回项位置
        /// </summary>
        /// <returns></returns>

        private int Lookup(string data, out bool result)
        {
            // Returns the match index with result true. Otherwise it returns the insertion slot
            // with result false. An empty list gives -1, which Insert treats as an append at
            // position 0.
            result = false;
            if (dataArrayList.Count <= 0)
            {
                return -1;
            }
            int left = 0;
            int mid = 0;
            int right = dataArrayList.Count - 1;
            while (left <= right)
            {
                // Values below the first or above the last element return early. Trace with list
                // [b,d,f] and data "e": left=0 and right=2 pass both checks; mid=1 holds "d" and
                // "e" is greater, so left=2; on the next pass "e" is below list[2] ("f"), so the
                // method returns 2 and insertion gives [b,d,e,f].
                if (data.CompareTo(dataArrayList[left]) < 0)
                {
                    return left;
                }
                if (data.CompareTo(dataArrayList[right]) > 0)
                {
                    // A value above the current right bound returns right+1. At the start this
                    // equals Count, and Insert turns that into an append.
                    return right + 1;
                }
                mid = (left + right) / 2;
                if (data == dataArrayList[mid].ToString())
                {
                    result = true;
                    return mid;
                }
                if (data.CompareTo(dataArrayList[mid]) > 0)
                {
                    left = mid + 1;
                }
                else
                {
                    right = mid - 1;
                }
            }
            // This fallback runs only if the loop ends without returning; it places data on
            // whichever side of the last probed element it sorts.
            if (data.CompareTo(dataArrayList[mid]) < 0)
            {
                return mid;
            }
            return mid + 1;
        }

        /// <summary>
        /// 在指定位置增加数据
        /// </summary>
        /// <returns></returns>

        private int Insert(string data, int index)
        {
            try
            {
                lockSlim.EnterWriteLock();
                // A negative index, or one equal to or beyond Count, appends the item. For a
                // negative index the returned value is then the new last position.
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
                    index = dataArrayList.Count - 1;
                }
                // A non-negative return tells InsertData the insert succeeded; only -2 signals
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
        /// 删除数据
        /// </summary>
        /// <returns></returns>

        private int Delete(int index)
        {
            int result;
            try
            {
                lockSlim.EnterWriteLock();
                // Index checks run under the write lock so that Count cannot change between the
                // check and RemoveAt.
                if (index >= 0)
                {
                    if (index < dataArrayList.Count)
                    {
                        dataArrayList.RemoveAt(index);
                        result = 1;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                else
                {
                    result = -1;
                }
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                result = -2;
            }
            finally
            {
                if (lockSlim.IsWriteLockHeld)
                {
                    lockSlim.ExitWriteLock();
                }
            }
            return result;
        }

        #endregion

        public void Dispose()
        {
            // Only the lock is released; the list itself is left as it is.
            lockSlim.Dispose();
        }
    }
}
