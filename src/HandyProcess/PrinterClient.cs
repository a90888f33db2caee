/*
 * Keeps a printer name and a label template read from a file, then fills the template with values
 * and sends it through the driver. OpenConnect must succeed before SendMethod is used; open
 * failures raise OnMessagedEvent and return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using HandyModule;
using HandyModule.Printer;

namespace HandyProcess
{
	public class PrinterClient
	{
		private string printer;
		private string template;
		private ConnectType type;

		private bool isReady;
		public bool IsReady { get { return isReady; } }

		public PrinterClient()
		{
		}

		public event EventHandler<MessagedEventArgs> OnMessagedEvent;

		public bool OpenConnect(ConnectArgs args)
		{
			// Other connection types return false and leave the current state as it is.
			if (args.Type == ConnectType.NetDriver)
				return OpenConnect(args.PrinterName,args.PrinterMode);

			return false;
		}

		public bool OpenConnect(string printerName, string printerPath)
		{
			bool result = false;
			type = ConnectType.NetDriver;

			try
			{
				result = Driver.GetDriverStatus(printerName)&&File.Exists(printerPath);
				
				if (result)
				{
					printer = printerName;
					template=File.ReadAllText(printerPath);
					// An empty template file counts as not ready.
					result = template.Length > 0;
				}
			}
			catch (Exception e)
			{
				OnMessagedEvent?.Invoke(this, new MessagedEventArgs("打开设备失败", e));
				result = false;
			}

			isReady=result;
			return result;
		}

		public void CloseConnect()
		{
			printer=string.Empty;
			template=string.Empty;
			isReady = false;
		}

		public bool SendMethod(Dictionary<string,string> valuePairs)
		{
			string sendString =template;
			// Each key is replaced everywhere in dictionary order, so a value that contains a
			// later key is replaced again; for example {"@A":"x"} turns "N=@A" into "N=x".
			foreach(var item in valuePairs)
			{
				sendString=sendString.Replace(item.Key,item.Value);
			}

			bool result=Driver.SendStringToPrinter(printer,sendString,out int writedNum,out int lastError);
			if(!result)
			{
				OnMessagedEvent?.Invoke(this, new MessagedEventArgs(string.Format("发送数据{0}到打印有误,错误代码：{1}",writedNum,lastError)));
				DebugHelper.WriteLine(sendString);
			}

			return result;
		}
	}
}
