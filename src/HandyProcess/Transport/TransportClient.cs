/*
 * Queues TransportEntity objects as one-line JSON files on disk and uploads them one at a time
 * over a SimpleClient connection. TransferData writes a file and queues its path in fileList, with
 * ORDER entries at the front. OpenConnect reloads files left in the queue directory and starts a
 * thread whose SendDataCycle calls SendData about every 500 ms while connected. SendData frames
 * the head file between Prefix and Suffix, sends it, and blocks on ReceiveReset. It wakes when
 * SimpleClient_OnReceivedEvent has reassembled a reply and SymbolHandle has filled the shared
 * result and signalled. OpenConnect must run before TransferData, because it sets RootDir.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using HandyModule;
using Newtonsoft.Json;

namespace HandyProcess.Transport
{
    public class TransportClient
    {
        #region Variable Instance

        /// <summary>
        /// Paths of pending .Transfer files in send order; SendData takes index 0 next, and
        /// TransferData and SendData change the list under lock(fileList).
        /// </summary>
        private readonly List<String> fileList = new List<String>();
        /// <summary>
        /// Capacity of the receive frame buffer, 10240 bytes; payload bytes beyond this mark the
        /// current frame as overflowed instead of being stored.
        /// </summary>
        private readonly Int32 bufferSize = 1024 * 10;
        /// <summary>
        /// Set by OpenConnect and cleared by CloseConnect; SendDataCycle checks it every 5 ms and
        /// exits once it is false.
        /// </summary>
        private Boolean isRun;
        /// <summary>
        /// Set by SymbolHandle when a reply frame arrives; SendData resets it before each send and
        /// then waits on it.
        /// </summary>
        private readonly ManualResetEvent ReceiveReset;
        private readonly SimpleClient simpleClient;
        /// <summary>
        /// Queue directory, set by OpenConnect; while still empty, Path.Combine in TransferData
        /// yields a bare file name, resolved against the current working directory.
        /// </summary>
        private String RootDir = "";
        /// <summary>
        /// Every frame sent or received starts with Prefix and ends with Suffix; a reply frame
        /// holding only the byte Ackfix confirms an upload.
        /// </summary>
        private const Byte Prefix = 0x02;
        private const Byte Suffix = 0x0D;
        private const Byte Ackfix = 0x03;
        /// <summary>
        /// Milliseconds SendData waits on ReceiveReset for a reply to one frame, 50 seconds, before
        /// it treats the attempt as unanswered.
        /// </summary>
        private const Int32 timeout = 50000;
        #endregion

        #region Variable Property

        /// <summary>
        /// When true, SendData converts each line with GetUnicodeByString before framing; a
        /// TransportServer with Unicode set applies GetStringByUnicode to what it receives.
        /// </summary>
        public Boolean Unicode { get; set; }
        public String Message { get; set; } = "";

        public Boolean Connected => simpleClient.Connected;

        public String HostInfo => String.Format("{0}-{1}", simpleClient.Address, simpleClient.Port);

        #endregion

        #region Constructor

        /// <summary>
        /// Only wires SimpleClient events; no connection is made until OpenConnect starts
        /// SendDataCycle, which calls Connect.
        /// </summary>
        public TransportClient(String ipAddr, Int32 port)
        {
            bufferLength = 0;
            buffer = new byte[bufferSize];
            ReceiveReset = new ManualResetEvent(initialState: false);
            simpleClient = new SimpleClient(ipAddr, port);
            simpleClient.OnConnectEvent += new EventHandler<SocketMessagedEventArgs>(SimpleClient_OnConnectEvent);
            simpleClient.OnReconnectEvent += new EventHandler<SocketMessagedEventArgs>(SimpleClient_OnReconnectEvent);
            simpleClient.OnDisconnectEvent += new EventHandler<SocketMessagedEventArgs>(SimpleClient_OnDisconnectEvent);
            simpleClient.OnReceivedEvent += new EventHandler<SocketReceivedEventArgs>(SimpleClient_OnReceivedEvent);

            simpleClient.OnSendDataEvent += new EventHandler<SocketMessagedEventArgs>(SimpleClient_OnSendDataEvent);
            simpleClient.OnSendTextEvent += new EventHandler<SocketMessagedEventArgs>(SimpleClient_OnSendTextEvent);
            simpleClient.OnSendFileEvent += new EventHandler<SocketMessagedEventArgs>(SimpleClient_OnSendFileEvent);
            simpleClient.OnMessagedEvent += new EventHandler<MessagedEventArgs>(SimpleClient_OnMessagedEvent);
        }

        #endregion


        #region Thread Receive and Send

        // ReSharper disable once IdentifierTypo
        private void SimpleClient_OnMessagedEvent(object sender, MessagedEventArgs e)
        {
            DebugHelper.WriteLine("本地对目标服务[{0}]连接出现错误:,错误信息-{1}", HostInfo, e.Message);
        }

        private void SimpleClient_OnSendFileEvent(object sender, SocketMessagedEventArgs e)
        {
            DebugHelper.WriteLine("本地对目标服务[{0}]发送文件成功!", HostInfo);
        }

        private void SimpleClient_OnSendTextEvent(object sender, SocketMessagedEventArgs e)
        {
            DebugHelper.WriteLine("本地对目标服务[{0}]发送文本成功!", HostInfo);
        }

        private void SimpleClient_OnSendDataEvent(object sender, SocketMessagedEventArgs e)
        {
            DebugHelper.WriteLine("本地对目标服务[{0}]发送数据成功!", HostInfo);
        }


        /// <summary>
        /// Frame assembly state kept across calls to SimpleClient_OnReceivedEvent, so a reply split
        /// over several reads is still joined into one frame.
        /// </summary>
        private readonly byte[] buffer;
        private Int32 bufferLength;
        private Boolean frameOverflow;
        /// <summary>
        /// Reply slot for the frame SendData is waiting on; replaced before each send and filled by
        /// SymbolHandle from the receive side.
        /// </summary>
        private DeviceResult result;

        /// <summary>
        /// Byte-level state machine: Prefix restarts the buffer, Suffix passes the collected bytes
        /// to SymbolHandle, and any other byte is appended. For example, the server's ack reply
        /// Prefix, Ackfix, Suffix yields the one-byte frame {Ackfix}. A frame longer than
        /// bufferSize sets frameOverflow, and its Suffix then drops the frame without calling
        /// SymbolHandle, so SendData waits until timeout.
        /// </summary>
        private void SimpleClient_OnReceivedEvent(object sender, SocketReceivedEventArgs e)
        {
            //接收到消息，输入
            DebugHelper.WriteLine("本地对目标服务[{0}]接收数据:{1}", HostInfo,
                System.Text.Encoding.UTF8.GetString(e.Data));

            foreach (byte b in e.Data)
            {
                if (b == Prefix)
                {
                    Array.Clear(buffer, 0, bufferSize);
                    bufferLength = 0;
                    frameOverflow = false;
                }
                else if (b == Suffix)
                {
                    // Overflowed frame: discard it and clear the state so the next Prefix starts
                    // clean.
                    if (frameOverflow)
                    {
                        frameOverflow = false;
                        Array.Clear(buffer, 0, bufferSize);
                        bufferLength = 0;
                        continue;
                    }

                    // Copy only the filled part so SymbolHandle sees exactly the payload length,
                    // which the single-byte ack check in SendData relies on.
                    byte[] frame = new byte[bufferLength];
                    Array.Copy(buffer, frame, bufferLength);
                    SymbolHandle(frame);
                }
                else if (bufferLength < bufferSize)
                {
                    buffer[bufferLength] = b;
                    bufferLength++;
                }
                else
                {
                    frameOverflow = true;
                }
            }
        }



        private void SimpleClient_OnDisconnectEvent(object sender, SocketMessagedEventArgs e)
        {
            DebugHelper.WriteLine("本地对服务端[{0}]断开连接!", HostInfo);
        }

        private void SimpleClient_OnReconnectEvent(object sender, SocketMessagedEventArgs e)
        {
            DebugHelper.WriteLine("本地对服务端[{0}]{1}!", HostInfo, e.Message);
        }

        private void SimpleClient_OnConnectEvent(object sender, SocketMessagedEventArgs e)
        {
            DebugHelper.WriteLine("本地对服务端[{0}]连接成功!", HostInfo);
        }


        /// <summary>
        /// Writes the entity as one JSON line to a file named from a yyMMddHHmmssfff timestamp, the
        /// type name and a new GUID, then queues its path. The file exists on disk before its path
        /// is queued, so SendData does not read a half-written file. LocalDataFile later recognises
        /// ORDER files by the _ORDER_ part of this name.
        /// </summary>
        public void TransferData(TransportEntity entity)
        {
            var path = Path.Combine(RootDir,
                $"{DateTime.Now:yyMMddHHmmssfff}_{entity.Type}_{Guid.NewGuid()}.Transfer");

            using (var sw = new StreamWriter(path, false))
            {
                sw.WriteLine(JsonConvert.SerializeObject(entity));
                sw.Close();
            }

            lock (fileList)
            {
                // ORDER entries jump ahead of all pending data; several queued ORDERs therefore
                // end up newest first.
                if (entity.Type == TransportType.ORDER)
                {
                    fileList.Insert(0, path);
                    return;
                }
                fileList.Add(path);
            }
        }



        #endregion


        #region Variable Transport

        /// <summary>
        /// Builds RootDir as Transfer\&lt;path&gt;\ under the application base directory, reloads
        /// leftover files and starts the send thread, returning true in every case. A second call
        /// adds the same files to fileList again and starts another send thread.
        /// </summary>
        public Boolean OpenConnect(String path = "LevelData")
        {
            RootDir = AppDomain.CurrentDomain.BaseDirectory + "\\Transfer\\" + path + "\\";
            if (!Directory.Exists(RootDir)) Directory.CreateDirectory(RootDir);
            isRun = true;
            LocalDataFile();
            var thread = new Thread(SendDataCycle);
            thread.Start();
            return  true;
        }

      

        /// <summary>
        /// Clears isRun so SendDataCycle leaves its loop on its next check, waits 300 ms for that,
        /// then disconnects and ignores any exception. A SendData call already blocked on
        /// ReceiveReset can still run for up to timeout afterwards.
        /// </summary>
        public void CloseConnect()
        {
            isRun = false;
            Thread.Sleep(300);
            try
            {
                simpleClient.Disconnect();
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Connects once, then polls every 5 ms and calls SendData when more than 500 ms have
        /// passed and the client reports a connection. The timer restarts whether or not anything
        /// was sent, so a disconnected client is rechecked every half second.
        /// </summary>
        private void SendDataCycle()
        {
            simpleClient.Connect();
            DateTime dateTime = DateTime.Now;
            while (isRun)
            {
                if ((DateTime.Now - dateTime).TotalMilliseconds > 500)
                {
                    if (simpleClient.Connected)
                    {
                        SendData();
                    }

                    dateTime = DateTime.Now;
                }

                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Sends up to 100 steps per call, each time taking fileList[0] and waiting for its reply
        /// before the next step. A file leaves the queue when the reply is exactly one Ackfix byte,
        /// or when it is missing or its first line is empty. A file that is not acknowledged stays
        /// at index 0 and is sent again on the next step, so one file can use up the whole batch.
        /// </summary>
        private void SendData()
        {
            int count = fileList.Count;
            if (count <= 0) return;
            // count is a snapshot capped at 100 so SendDataCycle regains control; files queued
            // during the batch wait for a later call.
            if (count > 100) count = 100;
            int i = 0;
            while (i < count)
            {
                try
                {
                    string line = "";
                    string filepath;
                    lock (fileList)
                    {
                        filepath = fileList[0];
                    }
                    // A path whose file no longer exists leaves line empty and falls into the else
                    // branch, which drops it from the queue.
                    if (File.Exists(filepath))
                    {
                        StreamReader streamReader = new StreamReader(filepath);
                        line = streamReader.ReadLine() ?? "";
                        streamReader.Close();
                    }

                    i++;
                    DebugHelper.WriteLine("本地对服务端[{0}]上传数据:{1}", HostInfo, line);
                    if (line.Length > 0)
                    {
                        if (Unicode) line = line.GetUnicodeByString();

                        // Frame size is the UTF-8 byte count plus one Prefix and one Suffix byte;
                        // a 20-byte JSON line gives a 22-byte frame.
                        byte[] frame = new byte[System.Text.Encoding.UTF8.GetByteCount(line) + 2];
                        int length = 0;

                        frame[length] = Prefix;
                        length++;

                        foreach (byte b in System.Text.Encoding.UTF8.GetBytes(line))
                        {
                            frame[length] = b;
                            length++;
                        }


                        frame[length] = Suffix;
                        length++;


                        byte[] sendBuffer = new byte[length];
                        Array.Copy(frame, sendBuffer, length);

                        // result is replaced before sending so SymbolHandle writes this attempt's
                        // reply into it; ReceiveReset is reset before the send, not after, so a
                        // fast reply is not lost.
                        result = new DeviceResult("Send", sendBuffer);
                        ReceiveReset.Reset();
                        simpleClient.SendData(sendBuffer);

                        // The wait's return value is not checked; on timeout result keeps whatever
                        // DeviceResult set at construction and the file stays queued.
                        ReceiveReset.WaitOne(timeout);

                        if (result.Result)
                        {
                            // Any other reply frame counts as a failure and leaves the file at the
                            // head of the queue.
                            if (result.ReadByte.Length == 1 && result.ReadByte[0] == Ackfix)
                            {
                                DebugHelper.WriteLine("本地对服务端[{0}]上传数据成功!", HostInfo);

                                lock (fileList)
                                {
                                    // Removed by path rather than by index because TransferData
                                    // may have inserted an ORDER at index 0 during the wait.
                                    fileList.Remove(filepath);
                                }
                                Thread.Sleep(5);
                                try
                                {
                                    // Delete failures are swallowed; the path is already out of
                                    // the queue, so a file left behind is sent again only after
                                    // LocalDataFile reloads it.
                                    File.Delete(filepath);
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }
                            }
                            else
                            {
                                DebugHelper.WriteLine("本地对服务端[{0}]上传数据失败!", HostInfo);
                            }
                        }
                    }
                    else
                    {
                        // Empty or missing file: drop it from the queue and delete it without
                        // sending anything.
                        lock (fileList)
                        {
                            fileList.Remove(filepath);
                        }
                        Thread.Sleep(5);
                        File.Delete(filepath);
                    }
                }

                catch (Exception e)
                {
                    // Exceptions are logged and the loop carries on; when one is thrown before
                    // i++, the next pass repeats the same step.
                    DebugHelper.WriteException("Position " + MethodBase.GetCurrentMethod().ReflectedType.FullName + "." +
                                               new StackTrace().GetFrame(0).GetMethod().Name + "  " + e.ToString(),
                        e.GetType().ToString());
                }
            }
        }

        /// <summary>
        /// Rebuilds the queue from the .Transfer files in RootDir, putting ORDER files at the front
        /// in the reverse of the order Directory.GetFiles returns them. It runs from OpenConnect
        /// before the send thread starts and takes no lock.
        /// </summary>
        private void LocalDataFile()
        {
            var fileNames = Directory.GetFiles(RootDir, "*.Transfer");
            foreach (var item in fileNames)
            {
                if (item.Contains($"_{TransportType.ORDER}_"))
                {
                    fileList.Insert(0, item);
                    continue;
                }
                fileList.Add(item);
            }
        }

        /// <summary>
        /// Stores the reply frame in the shared result and wakes SendData; ReadByte keeps the raw
        /// bytes for the ack check, while ASCII decoding feeds only Message. Before the first send,
        /// result is null and only the event is set.
        /// </summary>
        private void SymbolHandle(byte[] bytes)
        {
            string returnValue = System.Text.Encoding.ASCII.GetString(bytes);

            if (result != null)
            {
                result.Result = true;
                result.ReadByte = bytes;
                result.Message = returnValue;
            }

            ReceiveReset.Set();
        }

        #endregion
    }
}
