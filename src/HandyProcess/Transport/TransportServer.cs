/*
 * Listens on a port through SimpleServer and is the receiving end of TransportClient's framing. It
 * reassembles frames delimited by Prefix and Suffix from incoming bytes and acknowledges each
 * complete frame with the three bytes Prefix, Ackfix, Suffix, which the client accepts as a
 * one-byte Ackfix frame. It then decodes the frame's UTF-8 JSON into a TransportEntity and raises
 * DataEvent with it. Frame state lives in instance fields used by every connection's receive
 * events; Active starts listening and DeActive stops it.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using HandyModule;
using Newtonsoft.Json;

namespace HandyProcess.Transport
{
    public class TransportServer
    {
        #region 变量实例

        /// <summary>
        /// tcp侦听实例.
        /// </summary>
        private readonly SimpleServer simpleServer;
        /// <summary>
        /// Same delimiter and ack byte values as TransportClient; frames match only while both
        /// sides use these values.
        /// </summary>
        private const Byte Prefix = 0x02;
        private const Byte Suffix = 0x0D;
        private const Byte Ackfix = 0x03;
        /// <summary>
        /// Frame payload limit of 10240 bytes, equal to TransportClient's buffer.
        /// </summary>
        private readonly Int32 bufferSize = 1024 * 10;
        public Boolean Unicode { get; set; }

        /// <summary>
        /// Partial-frame state kept between receive events so a frame split across reads is joined;
        /// the one buffer serves every connected client.
        /// </summary>
        private readonly byte[] buffer;
        private Int32 bufferLength;
        private Boolean frameOverflow;
        #endregion


        #region 变量属性

        /// <summary>
        /// 消息上送或者命令确认.
        /// </summary>
        public Boolean ReceiveFlag { get; set; }

        /// <summary>
        /// 消息提示信息.
        /// </summary>
        public String Message { get; set; } = "";

        #endregion

        #region 实例构造


        /// <summary>
        /// Only subscribes to SimpleServer events; nothing listens until Active is called.
        /// </summary>
        public TransportServer(Int32 port)
        {
            bufferLength = 0;
            buffer = new byte[bufferSize];
            simpleServer = new SimpleServer(port);
            simpleServer.OnConnectEvent += new EventHandler<SocketMessagedEventArgs>(SimpleServer_OnConnectEvent);
            simpleServer.OnDisconnectEvent += new EventHandler<SocketMessagedEventArgs>(SimpleServer_OnDisconnectEvent);
            simpleServer.OnReceivedEvent += new EventHandler<SocketReceivedEventArgs>(SimpleServer_OnReceivedEvent);
            simpleServer.OnSendTextEvent += new EventHandler<SocketMessagedEventArgs>(SimpleServer_OnSendTextEvent);
            simpleServer.OnSendFileEvent += new EventHandler<SocketMessagedEventArgs>(SimpleServer_OnSendFileEvent);
            simpleServer.OnMessagedEvent += new EventHandler<MessagedEventArgs>(SimpleServer_OnMessagedEvent);
            simpleServer.OnListenEvent += new EventHandler<SocketMessagedEventArgs>(SimpleServer_OnListenEvent);
        }

        private void SimpleServer_OnListenEvent(object sender, SocketMessagedEventArgs e)
        {
            DebugHelper.WriteLine("本地服务[{0}]侦听就绪", simpleServer.Port);
        }

        // ReSharper disable once IdentifierTypo
        private void SimpleServer_OnMessagedEvent(object sender, MessagedEventArgs e)
        {
            String port = simpleServer.Port.ToString();
            DebugHelper.WriteLine("本地服务[{0}]出现错误:错误信息-{1}", port, e.Exception.Message);
        }

        private void SimpleServer_OnSendFileEvent(object sender, SocketMessagedEventArgs e)
        {
            String port = simpleServer.Port.ToString();
            if (e.Socket != null && e.Socket.Connected)
            {
                port += "/";
                port += e.Socket.RemoteEndPoint.ToString();
            }

            DebugHelper.WriteLine("本地服务[{0}]发送文件成功!", port);
        }

        private void SimpleServer_OnSendTextEvent(object sender, SocketMessagedEventArgs e)
        {
            String port = simpleServer.Port.ToString();
            if (e.Socket != null && e.Socket.Connected)
            {
                port += "/";
                port += e.Socket.RemoteEndPoint.ToString();
            }

            DebugHelper.WriteLine("本地服务[{0}]发送文本成功!", port);
        }


        /// <summary>
        /// Handlers run inside the receive handler, so an exception thrown by one is logged there
        /// and the remaining bytes of that read are not processed.
        /// </summary>
        public delegate void DataEventHandler(TransportEntity entity);

        // ReSharper disable once RedundantDefaultMemberInitializer
        public event DataEventHandler DataEvent = null;

        /// <summary>
        /// 采用接收自动换行的方式提供用户进行数据查询处理.
        /// 解析后直接调用用户提供的方法接口.
        /// 接收完成结尾加换行符.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SimpleServer_OnReceivedEvent(object sender, SocketReceivedEventArgs e)
        {
            //接收到消息，输入
            String port = simpleServer.Port.ToString();
            // Adds the remote endpoint to the port for the log line, giving "port/endpoint" while
            // the socket is connected.
            if (e.Socket != null && e.Socket.Connected)
            {
                port += "/";
                port += e.Socket.RemoteEndPoint.ToString();
            }

            DebugHelper.WriteLine("本地服务[{0}]接收数据:{1}", port,
                System.Text.Encoding.UTF8.GetString(e.Data));

            try
            {
                // ReceiveFlag is true only while this handler processes a read; finally clears it
                // even when parsing throws.
                ReceiveFlag = true;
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
                        // An overflowed frame is discarded without an ack, so the sending client
                        // waits until its timeout and resends.
                        if (frameOverflow)
                        {
                            frameOverflow = false;
                            Array.Clear(buffer, 0, bufferSize);
                            bufferLength = 0;
                            continue;
                        }

                        //发送确认
                        e.Socket?.Send(new byte[] {Prefix, Ackfix, Suffix});

                        // The ack has already gone out at this point, so the client drops its file
                        // even if this JSON fails to deserialize or a DataEvent handler throws.
                        byte[] frame = new byte[bufferLength];
                        Array.Copy(buffer, frame, bufferLength);
                        String text = System.Text.Encoding.UTF8.GetString(frame);

                        // Reverses the client's optional GetUnicodeByString step; this flag should
                        // match the sending TransportClient's Unicode setting.
                        if (Unicode)
                        {
                            text = text.GetStringByUnicode();
                        }

                        // Json.NET turns a JSON object in the Object-typed TransportData into a
                        // JObject, so subscribers convert it according to Type.
                        var entity = JsonConvert.DeserializeObject<TransportEntity>(text);
                        DataEvent?.Invoke(entity);
                    }
                    else if (bufferLength < bufferSize)
                    {
                        this.buffer[bufferLength] = b;
                        bufferLength++;
                    }
                    else
                    {
                        // Bytes past bufferSize are dropped and the frame is marked so that its
                        // Suffix discards it.
                        frameOverflow = true;
                    }
                }
            }
            catch (Exception ex)
            {
                DebugHelper.WriteException("Position " + MethodBase.GetCurrentMethod().ReflectedType.FullName + "." +
                                           new StackTrace().GetFrame(0).GetMethod().Name + "  " + ex.ToString(),
                    ex.GetType().ToString());
            }
            finally
            {
                ReceiveFlag = false;
            }
        }

        private void SimpleServer_OnDisconnectEvent(object sender, SocketMessagedEventArgs e)
        {
            String port = simpleServer.Port.ToString();
            if (e.Socket != null && e.Socket.Connected)
            {
                port += "/";
                port += e.Socket.RemoteEndPoint.ToString();
            }

            DebugHelper.WriteLine("本地服务{0}客户端断开连接!", port);
        }

        private void SimpleServer_OnConnectEvent(object sender, SocketMessagedEventArgs e)
        {
            String port = simpleServer.Port.ToString();
            if (e.Socket != null && e.Socket.Connected)
            {
                port += "/";
                port += e.Socket.RemoteEndPoint.ToString();
            }

            DebugHelper.WriteLine("本地服务{0}客户端连接成功!", port);
        }

        #endregion

        #region Transport Method

        /// <summary>
        /// 激活监听.
        /// </summary>
        public void Active()
        {
            simpleServer.Active();
        }

        /// <summary>
        /// 断开监听.
        /// </summary>
        public void DeActive()
        {
            System.Threading.Thread.Sleep(100);
            simpleServer.DeActive();
        }

        #endregion
    }
}
