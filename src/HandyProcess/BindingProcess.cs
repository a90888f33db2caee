/*
 * Runs a packing line that combines a serial controller board, a decoding camera and an optional
 * BarTender printer. When the board signals that a group is finished, the camera is told to
 * complete it. The completion result goes to OnDataCheckingEvent subscribers. An approved group
 * sends a print command to the board, updates the counters, lets OnPrintMessagedEvent subscribers
 * supply the parent code, and queues a binding record. A rejected group sends a reject command.
 * Two background threads empty the queues: one prints label requests and saves failed images, the
 * other raises OnDataBindingEvent. The expected call order is OpenConnect, StartJob, StopJob,
 * CloseConnect.
 */
using HandyModule;
using HandyModule.Camera;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace HandyProcess
{
    /// <summary>
    /// 
    /// </summary>
    public class BindingProcess
    {
        #region 定义的临界成员
        /// <summary>
        /// 多线程线程锁
        /// </summary>
        private readonly IntLockPara GroupState = new IntLockPara();

        /// <summary>
        /// 
        /// </summary>
        private readonly ImageSaveList failedPicture = new ImageSaveList();

        /// <summary>
        /// 
        /// </summary>
        private readonly RelationLockList<string[]> Relationlist = new RelationLockList<string[]>();

        /// <summary>
        /// 
        /// </summary>
        private readonly PrinterLockList PrinterList = new PrinterLockList();
        #endregion

        #region 定义业务逻辑实例
        /// <summary>
        /// 定义打印控制器
        /// </summary>
        private readonly BarTenderClient printClient;

        /// <summary>
        /// 
        /// </summary>
        private readonly BindingCounter countClient;

        /// <summary>
        /// 
        /// </summary>
        private readonly CameraWorker cameraClient;

        /// <summary>
        /// 
        /// </summary>
        private readonly SCMDeviceClient machineSCM;
        #endregion

        #region 定义的线程成员
        /// <summary>
        /// 定义一个退出线程的信号变量
        /// </summary>
        private bool ExitState;

        /// <summary>
        /// 
        /// </summary>
        private Thread printThread;

        /// <summary>
        /// 
        /// </summary>
        private Thread bindingThread;
        #endregion

        #region 定义对外的属性
        /// <summary>
        /// 
        /// </summary>
        public string FailedPictureFolder { get; set; }

        /// <summary>
        /// 失败图片是否保存标记
        /// </summary>
        public bool FailedPictureSaved { get; set; }

        /// <summary>
        /// 工作状态标记
        /// </summary>
        public bool WorkingState { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public BindingCounter Counter { get { return countClient; } }

        /// <summary>
        /// 
        /// </summary>
        public WorkOrderModel WorkTask { get; set; }

        /// <summary>
        /// 
        /// </summary>
        public HardwareModel Parameter { get; set; }
        #endregion

        #region 定义对外的事件处理器
        /// <summary>
        /// 
        /// </summary>
        private DataCheckEventArgs<string[][]> dataChecked;
        #endregion

        /// <summary>
        /// 
        /// </summary>
        public BindingProcess()
        {
            // Every helper object is created and wired here, so the events are connected before
            // OpenConnect opens any hardware.
            countClient = new BindingCounter();
            machineSCM = new SCMDeviceClient();
            machineSCM.OnReceivedEvent += MachineSCM_OnReceivedEvent;
            machineSCM.OnMessagedEvent += MachineSCM_OnMessagedEvent;
            printClient = new BarTenderClient();
            printClient.OnMessagedEvent += PrintClient_OnMessagedEvent;

            // The camera worker reads its settings from this JSON file under the given camera
            // name.
            cameraClient = new CameraWorker("CameraConfig.json", "盒码相机");
            // Removing a handler before adding it leaves exactly one subscription per handler.
            cameraClient.OnDecodingEvent -= CameraClient_OnDecodingEvent;
            cameraClient.OnDecodingEvent += CameraClient_OnDecodingEvent;
            cameraClient.OnReceivedEvent -= CameraClient_OnReceivedEvent;
            cameraClient.OnReceivedEvent += CameraClient_OnReceivedEvent;
            cameraClient.OnCompleteEvent -= CameraClient_OnCompleteEvent;
            cameraClient.OnCompleteEvent += CameraClient_OnCompleteEvent;
            cameraClient.OnMessagedEvent -= CameraClient_OnMessagedEvent;
            cameraClient.OnMessagedEvent += CameraClient_OnMessagedEvent;
            cameraClient.OnChangedEvent -= CameraClient_OnChangedEvent;
            cameraClient.OnChangedEvent += CameraClient_OnChangedEvent;
        }
    
        #region 定义的事件
        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<MessagedEventArgs> OnErrorMessagedEvent;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<CameraDecodingEventArgs> OnImageReceivedEvent;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<DataPrintEventArgs> OnPrintMessagedEvent;

        /// <summary>
        /// 数据检查事件
        /// </summary>
        public event EventHandler<DataCheckEventArgs<string[][]>> OnDataCheckingEvent;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<DataBindingEventArgs<string[]>> OnDataBindingEvent;
        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CameraClient_OnReceivedEvent(object sender, CameraReceivedEventArgs e)
        {
     
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CameraClient_OnDecodingEvent(object sender, CameraDecodingEventArgs e)
        {
            // The raw decoding result is forwarded to the UI before any counting.
            OnImageReceivedEvent?.Invoke(sender, e);
            // Every decoding attempt is counted here, so Lv1AllCounter always equals Lv1_OKCounter
            // plus Lv1_NGCounter.
            countClient.Lv1AllCounter++;

            // At least one barcode counts as a success; an empty array counts as a failure.
            if (e.Barcodes.Length > 0)
            {
                countClient.Lv1_OKCounter++; //一级解码次数
                DebugHelper.WriteLine("解码成功,数据内如下:");
                foreach (var it in e.Barcodes)
                {
                    DebugHelper.WriteLine(it);
                }
            }
            else
            {
                countClient.Lv1_NGCounter++; //一级解码失败次数
                //保存解码失败的图片
                if (FailedPictureSaved)
                {
                    // The image is cloned because it waits in a queue after this handler returns,
                    // and PrintJob disposes the clone once it is written. The file name carries a
                    // millisecond timestamp.
                    ImageSaveList.Param imgParam = new ImageSaveList.Param()
                    {
                        ImageData = (System.Drawing.Image)e.Source.Clone(),
                        FileName = string.Format("CAM#1-{0:yyyyMMddHHmmssfff}.jpg", DateTime.Now),
                        SaveFormat = ImageFormat.Jpeg
                    };
                    DebugHelper.WriteLine($"解码失败,保存失败图片:{imgParam.FileName}");
                    // Queuing keeps disk writes off the camera callback; the print thread saves
                    // the file later.
                    failedPicture.Add(imgParam);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CameraClient_OnMessagedEvent(object sender, MessagedEventArgs e)
        {
            OnErrorMessagedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CameraClient_OnCompleteEvent(object sender, CameraCompleteEventArgs e)
        {
            DebugHelper.WriteLine("收到相机完成解码数据.");

            //1、检查数据是否合格-由外部事件程序处理 
            dataChecked = new DataCheckEventArgs<string[][]>(countClient.GoodsCounter, e.Barcodes);
            // Result starts false, so with no subscriber, or one that leaves Result unset, the
            // group takes the reject branch.
            OnDataCheckingEvent?.Invoke(sender, dataChecked);

            //2、如果合格则通知打印并把绑定数据保存到线程队列里
            if (dataChecked.Result == true)
            {
                #region 打印数据准备好并且通知打印机
                machineSCM.SetCommand(0xB1);//通知打印
                countClient.PrinterCounter++;
                // The level-one count grows by the package ratio. With Lv1GradePackageNumbers = 6,
                // two approved groups give PrinterCounter 2, Lv2Counter 2 and Lv1Counter 12.
                // WorkTask must be set before an approved group arrives.
                countClient.Lv1Counter += WorkTask.Lv1GradePackageNumbers; //一级包装个数
                countClient.Lv2Counter++; //二级个数

                // A subscriber can set Value on these args; that value becomes the parent code of
                // the binding record. If nobody sets it, the parent code stays null.
                DataPrintEventArgs args = new DataPrintEventArgs(countClient.PrinterCounter, WorkTask.Lv1GradePackageNumbers);
                OnPrintMessagedEvent?.Invoke(this, args);

                #endregion

                #region 做绑定数据准备
                //获得子码解码信息
                var subcodes = new List<string>();
                // The per-image barcode arrays are flattened into one list, so [["a","b"],["c"]]
                // becomes ["a","b","c"].
                foreach (var its in e.Barcodes)
                {
                    subcodes.AddRange(its);
                }

                //组装发送绑定的数据包
                var param = new RelationLockList<string[]>.Param<string[]>()
                {
                    GroupFlag = GroupState.Value,
                    SubCode = subcodes.ToArray(),
                    ParentCode = args.Value,
                    IndexFlag = countClient.Lv2Counter
                };

                // The record is only queued here; BindingJob raises OnDataBindingEvent for it on
                // its own thread.
                Relationlist.Add(param);
                #endregion

                // The group flag alternates on each approved group. After StartJob resets it to 1,
                // the first approved group is tagged 1, the second 2, the third 1 again.
                if (GroupState.Value == 1)
                    GroupState.Value = 2;//第1组也是第1个数据是箱子子母关系
                else
                    GroupState.Value = 1;//第2组也是第2个数据是层子母关系
            }
            else
            {
                // A rejected group changes no counters here; only GoodsCounter, raised by the
                // board signal, has moved.
                machineSCM.SetCommand(0xB2);//通知剔除
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CameraClient_OnChangedEvent(object sender, CameraChangeEventArgs e)
        {
            // Camera state changes are only written to the debug log.
            DebugHelper.WriteLine(e.Message);
        }

        /// <summary>
        /// 打印错误
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrintClient_OnMessagedEvent(object sender, MessagedEventArgs e)
        {
            // Printer errors reach the same OnErrorMessagedEvent as camera and board errors.
            OnErrorMessagedEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MachineSCM_OnReceivedEvent(object sender, ReceivedEventArgs<int> e)
        {
            // Only the 0x1A signal is acted on; all other values from the board are ignored.
            if (e.Data == 0x1A)
            {
                // GoodsCounter is raised before TriggerComplete is called, and the completion
                // handler passes it as the check Index.
                countClient.GoodsCounter++;
                cameraClient.TriggerComplete();
                DebugHelper.WriteLine("收到一组拍照完成信号." + countClient.GoodsCounter.ToString());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MachineSCM_OnMessagedEvent(object sender, MessagedEventArgs e)
        {
            OnErrorMessagedEvent?.Invoke(sender, e);
        }

        #region 线程处理方法
        /// <summary>
        /// 条码打印处理线程
        /// </summary>
        private void PrintJob()
        {
            // The counter is reused for the print repeat loop below.
            int i = 0;
            do
            {
                //事务更新数据
                if (PrinterList.Count() > 0)
                {
                    // The head entry is read but not removed, so it still counts in Count() until
                    // all its copies have been sent.
                    var param = PrinterList.Get_Param(0);
                    for (i = 0; i < param.Count; i++)
                    {
                        // Results are not checked here; failures come back through the printer's
                        // message event, which is forwarded to OnErrorMessagedEvent. A Count of 0
                        // prints nothing, but the entry is still removed.
                        printClient.PrinterTemplate(param.KeyValues);
                    }
                    PrinterList.RemoveAt(0);
                }

                //事务写入未正确匹配的图片
                if (failedPicture.Count() > 0)
                {
                    // Each pass handles at most one print request and one failed image, then
                    // sleeps 10 ms.
                    var param = failedPicture.Get_Param(0);
                    try
                    {
                        if (!Directory.Exists(FailedPictureFolder))
                            Directory.CreateDirectory(FailedPictureFolder);

                        // The directory is created on first use, and the image is written with the
                        // format chosen when it was queued.
                        param.ImageData.Save(Path.Combine(FailedPictureFolder, param.FileName), param.SaveFormat);
                    }
                    catch (Exception e)
                    {
                        OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("保存失败图片失败!", e));
                    }
                    finally
                    {
                        // Whether the save works or fails, the image is disposed and dequeued, so
                        // a failed save drops that image after reporting it.
                        param.ImageData.Dispose();
                        failedPicture.RemoveAt(0);
                    }
                }

                //等待继续执行
                Thread.Sleep(10);
            } while (!ExitState);
        }
          
        /// <summary>
        /// 条码绑定变码线程
        /// </summary>
        private void BindingJob()
        {
            do
            {
                //事务更新数据
                if (Relationlist.Count() > 0)
                {
                    // Only the head entry is handled on each pass; the loop exits only when
                    // ExitState is set.
                    var param = Relationlist.Get_Param(0);
                    var args = new DataBindingEventArgs<string[]>(param.GroupFlag, param.IndexFlag, param.SubCode, param.ParentCode);
                    // The entry is removed before subscribers run.
                    Relationlist.RemoveAt(0);

                    // The event is raised on this background thread, so subscribers that touch
                    // WinForms controls must marshal to the UI thread.
                    OnDataBindingEvent?.Invoke(this, args);
                }

                //等待继续执行
                Thread.Sleep(10);
            } while (!ExitState);
        }
        #endregion

        #region 控制代码
        /// <summary>
        /// 
        /// </summary>
        /// <param name="argsMachine"></param>
        /// <param name="argsPrinter"></param>
        /// <returns></returns>
        public bool OpenConnect(ConnectArgs argsMachine, ConnectArgs argsPrinter)
        {
            // Any exception while opening hardware is reported and turns into a false result; the
            // worker threads are then not started.
            try
            {
                bool ret = true;
                #region 设备必须要先于相机打开

                #region 初始化控制器
                // The board is set up only when it is the configured connection type; other types
                // skip this block and leave ret true.
                if (ret == true && argsMachine.Type == ConnectType.码思特控制板)
                {
                    if (!machineSCM.OpenConnect(argsMachine.ComPort, argsMachine.Baudrate))
                    {
                        OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("控制板打开失败,请检查串口是否被占用!"));
                        ret = false;
                    }
                    else
                    {
                        // A short pause after opening the port comes before the first command is
                        // sent.
                        Thread.Sleep(10);
                        machineSCM.SetHostAddr(0x55);
                        if (!machineSCM.SetHostAddr(0x55))
                        {
                            OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("控制板设置失败,请检查串口和波特率是否正确!"));
                            ret = false;
                        }
                        else
                        {
                            //上电读取心跳包试试
                            if (!machineSCM.CheckOnline())
                            {
                                OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("控制板无响应,请检查串口和波特率是否正确!"));
                                ret = false;
                    }
                    else  machineSCM.StartJob();
                }
            }
        }
                #endregion

                #region 初始化相机
                // The camera is initialized only if the board step succeeded or was skipped.
                if (ret == true && !cameraClient.Initialize())
                {
                    OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("相机打开失败,请检查!"));
                    ret = false;
                }
                #endregion

                #region 初始化打印机
                // The printer is optional: a null argsPrinter, or a type other than BarTender
                // printing, skips it without failing.
                if (ret == true && argsPrinter != null && argsPrinter.Type == ConnectType.触发BarTender打印 &&
                    !printClient.Initialization(argsPrinter.PrinterName, argsPrinter.PrinterMode))
                {
                    OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("打印机初始化失败!"));
                    ret = false;
            }
                #endregion
                #endregion

                #region 开启业务线程
                // The worker threads start only when every step succeeded. ExitState is cleared
                // first so their loops keep running, and as background threads they do not keep
                // the process alive.
                if (ret == true)
                {
                    ExitState = false;
                    printThread = new Thread(PrintJob) { IsBackground = true };
                    printThread.Start();
                    bindingThread = new Thread(BindingJob) { IsBackground = true };
                    bindingThread.Start();
                }
                #endregion

            return ret;
        }
            catch (Exception e)
    {
                OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("打开硬件连接失败!", e));
                return false;
    }
        }

        /// <summary>
        /// 
        /// </summary>
        public void CloseConnect()
            {
            // Hardware is stopped first; the null-conditional calls keep this working even when
            // setup did not finish.
            machineSCM?.StopJob();
            machineSCM?.CloseConnect();
            cameraClient?.Dispose();


            ////退出线程
            ExitState = true;
            // Pending UI messages are pumped before blocking in Join.
            Application.DoEvents();
            // Each Join waits until its loop sees ExitState, which takes at most one pass plus the
            // 10 ms sleep. Threads never started by OpenConnect are null and skipped.
            printThread?.Join();
            bindingThread?.Join();
        }
        #endregion

        #region 设备通用业务逻辑代码
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool StartJob()
        {
            //复位全局变量
            GroupState.Value = 1;

            //开启相机IO触发
            Thread.Sleep(50);
            // UI messages are pumped before the camera starts triggering.
            Application.DoEvents();
            cameraClient.Start();                                              //开启相机

            // With no Parameter, all settings are skipped, but the camera and board are still
            // started.
            if (Parameter != null)
            {
                //1.机器型参数设置
                if (Parameter.PLCParameters.Count > 0)
                {
                    // PLC parameters are only logged; nothing is written to a device.
                    foreach (var it in Parameter.PLCParameters)
                    {
                        DebugHelper.WriteLine($"PLCSetting:{it.ToString()}");
                    }
                }

                //2.单片机参数设置 --- 先写固定的传感器参数再写抽屉式的参数
                if (Parameter.SCMParameters.Count > 0 && machineSCM.Connected)
                {
                    //2.1 写单个装箱比例
                    if (machineSCM.SetCommand(0xE7, WorkTask.Lv1GradePackageNumbers))
                    {
                        // A failed ratio write is logged but does not stop the job from starting.
                        DebugHelper.WriteLine($"包装比例{WorkTask.Lv1GradePackageNumbers.ToString()}" + ";写入成功!");
                    }
                    else
                    {
                        DebugHelper.WriteLine($"包装比例{WorkTask.Lv1GradePackageNumbers.ToString()}" + ";写入失败!");
                    }
                    Application.DoEvents();

                    //2.2 按顺序写进控制板参数
                    foreach (var it in Parameter.SCMParameters)
                    {
                    // Parameters are written one by one in list order, by address and value. A
                    // failed write is only logged.
                    if (machineSCM.SetCommand(it.Address, it.Value ))   
                    {
                            DebugHelper.WriteLine($"SBCSetting:" + it.ToString() + ";写入成功!");
                    }
                    else
                    {
                            DebugHelper.WriteLine($"SBCSetting:" + it.ToString() + ";写入失败!");
                        }
                        Application.DoEvents();
                    }
                }
            }

            // The start command is sent even when some writes failed; StartJob always returns
            // true.
            machineSCM.SetCommand(0xA1);                                       //开启控制
            WorkingState = true;
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        public void StopJob()
        {
            try
            {
                // WorkingState is cleared first, so it reads false even if stopping the hardware
                // throws.
                WorkingState = false;
            //停止相机IO触发
                cameraClient.Stop();
                // The board stop command is sent after the camera has stopped triggering.
                machineSCM.SetCommand(0xA2);
            }
            catch (Exception e)
            {
                OnErrorMessagedEvent?.Invoke(this, new MessagedEventArgs("停止作业失败!", e));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void SoftAlarm()
        {
            // Sends a single command byte to the board without checking the result.
            machineSCM.SetCommand(0xDE);
        }

        /// <summary>
        /// 
        /// </summary>
        public void SoftReset()
        {
            // Sends a single command byte to the board without checking the result.
            machineSCM.SetCommand(0xDF);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Level"></param>
        public void CameraSetting(int Level)
        {
            // Only level 1 opens the camera options; any other value does nothing.
            if (Level == 1) cameraClient.OptionSettings();
        }
        #endregion

        #region 设备自定义业务逻辑代码
        /// <summary>
        /// 打印一级喷印内容
        /// </summary>
        /// <param name="keyValues"></param>
        /// <param name="count"></param>
        public void PrintLevelCodeData(Dictionary<string, string> keyValues, int count = 1)
        {
            var param = new PrinterLockList.Param()
            {
                Value = null,
                Count = count,
                KeyValues = keyValues
            };
            // The request is only queued; PrintJob prints KeyValues Count times on its thread,
            // which runs only after a successful OpenConnect.
            PrinterList.Add(param);
        }
        #endregion
    }
}
