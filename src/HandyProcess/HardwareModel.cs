/*
 * Builds the built-in parameter set for the hardware: a named group holding PLC parameters,
 * addressed by string and write type, and MCU parameters, addressed by one byte. GetPresetsList
 * wraps a single group made by GetPresets, and every call builds fresh objects, so editing one
 * result never changes another. The Category, DefaultValue and Description attributes let a
 * property grid group and label the fields.
 */
using HandyModule;
using System.Collections.Generic;
using System.ComponentModel;

namespace HandyProcess
{
	public class HardwareModel
	{
		public static List<HardwareModel> GetPresetsList()
		{
			List<HardwareModel> presets = new List<HardwareModel>();

			// Only one preset exists, and its name feeds both Name and Data.
			presets.Add(GetPresets("Default"));

			return presets;
		}

		public static HardwareModel GetPresets(string name)
		{
			HardwareModel item = new HardwareModel();

			// Data and Name both take the argument, so any name gets the same values below under
			// that label.
			item.Data = name;
			item.Name = name;
			item.Description = "默认配置参数";
			// Per the descriptions these values count in 100 ms steps, so 100 means 10 seconds.
			item.PLCParameters = new List<PLCParameter>()
			{
				new PLCParameter{Id="1",Name="剔除延迟时间",Description="单位:100ms",Address="V12",Value=100,AddrType=PLCWriteType.DW },
				new PLCParameter{Id="2",Name="剔除动作时间",Description="单位:100ms",Address="V16",Value=100,AddrType=PLCWriteType.DW },
			};

			// Addresses run 0xE0 to 0xE6, then 0xE8 to 0xEC, then 0xFF; 0xE7 is not set here.
			item.SCMParameters = new List<SCMParameter>()
			{
				new SCMParameter { Id="1",Name="报警脉冲设定值",Description="",Address=0xE0,Value=500 },
				new SCMParameter { Id="2",Name="触发延时设定值",Description="",Address=0xE1,Value=10 },
				new SCMParameter { Id="3",Name="检测最大用时设定值",Description="",Address=0xE2,Value=500 },
				new SCMParameter { Id="4",Name="剔除延时设定值",Description="",Address=0xE3,Value=600 },
				new SCMParameter { Id="5",Name="剔除动作设定值",Description="",Address=0xE4,Value=200 },
				new SCMParameter { Id="6",Name="分组延时设定值",Description="",Address=0xE5,Value=700 },
				new SCMParameter { Id="7",Name="分组动作设定值",Description="",Address=0xE6,Value=300 },
				new SCMParameter { Id="8",Name="输入滤波设定值",Description="",Address=0xE8,Value=300 },
				new SCMParameter { Id="9",Name="每次触发拍照次数",Description="",Address=0xE9,Value=6 },
				new SCMParameter { Id="10",Name="拍照触发间隔时间",Description="",Address=0xEA,Value=300 },
				new SCMParameter { Id="11",Name="放行感应监测时间",Description="",Address=0xEB,Value=300 },
				new SCMParameter { Id="12",Name="阻挡感应监测时间",Description="",Address=0xEC,Value=300 },
				new SCMParameter { Id="13",Name="脉冲长度",Description="",Address=0xFF,Value=50 },
			};
			return item;
		}


		/// <summary>
		/// DefaultValue only informs designers and reset; the actual value comes from GetPresets.
		/// </summary>
		[System.ComponentModel.Category("Application"), DefaultValue("Default"), Description("参数组关联属性。")]
		public string Data { get; set; }
		[System.ComponentModel.Category("Application"), DefaultValue("Default"), Description("参数组名称。")]
		public string Name { get; set; }
		[System.ComponentModel.Category("Application"), DefaultValue("默认配置参数"), Description("参数组说明。")]
		public string Description { get; set; }
		[System.ComponentModel.Category("Application"), Description("PLC 参数。")]
		public List<PLCParameter> PLCParameters { get; set; }
		[System.ComponentModel.Category("Application"), Description("MCU 参数。")]
		public List<SCMParameter> SCMParameters { get; set; }

		/// <summary>
		/// Returns Name, so any string conversion of a group, such as a list display, shows the
		/// group name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}

	[Description("PLC-参数值")]
	public class PLCParameter 
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string Address { get; set; }
		public int Value { get; set; }
		public PLCWriteType AddrType { get; set; }

		public override string ToString()
		{
			return string.Format("参数：{0};说明：{1};地址：{2};参数值：{3};类型：{4}",Name, Description,Address,Value, AddrType.GetDescription());
		}
	}

	[Description("MCU-参数值")]
	public class SCMParameter
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public byte Address { get; set; }
		public int Value { get; set; }
		public override string ToString()
		{
			// The address prints as uppercase hex without a prefix, so 0xE0 shows as E0.
			return string.Format("参数：{0};说明：{1};地址：{2};参数值：{3}",Name, Description,Address.ToString("X"),Value);
		}
	}
}
