/*
 * Defines printer template variables and two fixed preset sets: a ten-entry custom set and a
 * fifteen-entry standard set, plus single-item shortcuts that match the first entry of each. Each
 * preset's Name equals its PrinterDataType member name, every preset starts enabled, and each call
 * builds new instances, so callers can change them without affecting later calls.
 */
using HandyModule;
using System;
using System.ComponentModel;

namespace HandyProcess
{
	/// <summary>
	/// One variable in a printer template: its name, data kind, on/off state, an optional format
	/// string and a description.
	/// </summary>
	public class PrinterVariable
	{
		/// <summary>
		/// The Description attributes supply the display labels for these properties.
		/// </summary>
		[Description("名称")]
		public string Name { get; set; }
		[Description("类型")]
		public PrinterDataType Type { get; set; }

		/// <summary>
		/// Every preset sets Enable to true; nothing here switches it off.
		/// </summary>
		[Description("状态")]
		public bool Enable { get; set; }

		[Description("格式")]
		public string Format { get; set; }

		[Description("描述")]
		public string Description { get; set; }

		/// <summary>
		/// Returns a lone object with the same Name and Type as GetCustomPresets()[0].
		/// </summary>
		public static PrinterVariable GetCustomPreset()
		{
			PrinterVariable param = new PrinterVariable();
			param.Name = "Barcode";
			param.Type = PrinterDataType.Barcode;
			param.Enable = true;
			param.Format = "";
			param.Description = "箱码变量";

			return param;
		}
		/// <summary>
		/// Fills all ten slots explicitly; the array length must stay in step with the assignments,
		/// or any unfilled slot stays null.
		/// </summary>
		public static PrinterVariable[] GetCustomPresets()
		{
			// Slot order follows the assignments below, from Barcode at 0 to Speccode at 9.
			PrinterVariable[] result=new PrinterVariable[10];

			// Each slot gets a fresh object set field by field; Name, Type and Description
			// identify it, and Enable starts true.
			result[0] = new PrinterVariable();
			result[0].Name = "Barcode";
			result[0].Type = PrinterDataType.Barcode;
			result[0].Enable = true;
			result[0].Format = "";
			result[0].Description = "条码";

			// Per their descriptions, Type holds the barcode kind and Code the project code.
			result[1] = new PrinterVariable();
			result[1].Name = "Type";
			result[1].Type = PrinterDataType.Type;
			result[1].Enable = true;
			result[1].Format = "";
			result[1].Description = "条码类型";

			result[2] = new PrinterVariable();
			result[2].Name = "Code";
			result[2].Type = PrinterDataType.Code;
			result[2].Enable = true;
			result[2].Format = "";
			result[2].Description = "项目代码";

			result[3] = new PrinterVariable();
			result[3].Name = "Name";
			result[3].Type = PrinterDataType.Name;
			result[3].Enable = true;
			result[3].Format = "";
			result[3].Description = "项目名称";

			result[4] = new PrinterVariable();
			result[4].Name = "Lotnum";
			result[4].Type = PrinterDataType.Lotnum;
			result[4].Enable = true;
			result[4].Format = "";
			result[4].Description = "生产批号";

			result[5] = new PrinterVariable();
			result[5].Name = "Firstdate";
			result[5].Type = PrinterDataType.Firstdate;
			result[5].Enable = true;
			result[5].Format = "";
			result[5].Description = "生产日期";

			result[6] = new PrinterVariable();
			result[6].Name = "Lastdate";
			result[6].Type = PrinterDataType.Lastdate;
			result[6].Enable = true;
			result[6].Format = "";
			result[6].Description = "有效期最后一天";

			// Entries 7 to 9 carry the yyyy-MM-dd pattern in Format.
			result[7] = new PrinterVariable();
			result[7].Name = "Validmonth";
			result[7].Type = PrinterDataType.Validmonth;
			result[7].Enable = true;
			result[7].Format = "yyyy-MM-dd";
			// The description says 12 means one year and 18 a year and a half, so this value
			// counts months.
			result[7].Description = "有效月数。12表示一年，18表示一年半";

			result[8] = new PrinterVariable();
			result[8].Name = "Seqnum";
			result[8].Type = PrinterDataType.Seqnum;
			result[8].Enable = true;
			result[8].Format = "yyyy-MM-dd";
			result[8].Description = "流水号（即 序列号）";

			result[9] = new PrinterVariable();
			result[9].Name = "Speccode";
			result[9].Type = PrinterDataType.Speccode;
			result[9].Enable = true;
			result[9].Format = "yyyy-MM-dd";
			result[9].Description = "包装规格代码";

			return result;
		}

		/// <summary>
		/// Returns a lone object with the same Name, Type and Description as GetPresets()[0].
		/// </summary>
		public static PrinterVariable GetPreset()
		{
			PrinterVariable param = new PrinterVariable();
			param.Name = "Lv2Code";
			param.Type = PrinterDataType.Lv2Code;
			param.Enable = true;
			param.Format = "";
			param.Description = "箱码变量";

			return param;
		}
		/// <summary>
		/// Builds fifteen entries, from Lv2Code at 0 through PrintDate at 14.
		/// </summary>
		public static PrinterVariable[] GetPresets()
		{
			PrinterVariable[] result=new PrinterVariable[15];

			result[0] = new PrinterVariable();
			result[0].Name = "Lv2Code";
			result[0].Type = PrinterDataType.Lv2Code;
			result[0].Enable = true;
			result[0].Format = "";
			result[0].Description = "箱码变量";

			// Per its description this is the box code with a URL, beside the plain box code at
			// index 0.
			result[1] = new PrinterVariable();
			result[1].Name = "Lv2Code_URL";
			result[1].Type = PrinterDataType.Lv2Code_URL;
			result[1].Enable = true;
			result[1].Format = "";
			result[1].Description = "带URL的箱码变量";

			result[2] = new PrinterVariable();
			result[2].Name = "Lv2Number";
			result[2].Type = PrinterDataType.Lv2Number;
			result[2].Enable = true;
			result[2].Format = "";
			result[2].Description = "此箱编号";

			result[3] = new PrinterVariable();
			result[3].Name = "OrderNo";
			result[3].Type = PrinterDataType.OrderNo;
			result[3].Enable = true;
			result[3].Format = "";
			result[3].Description = "工单编号";

			result[4] = new PrinterVariable();
			result[4].Name = "BatchNo";
			result[4].Type = PrinterDataType.BatchNo;
			result[4].Enable = true;
			result[4].Format = "";
			result[4].Description = "批次编号";

			result[5] = new PrinterVariable();
			result[5].Name = "ProductCode";
			result[5].Type = PrinterDataType.ProductCode;
			result[5].Enable = true;
			result[5].Format = "";
			result[5].Description = "产品代码";

			result[6] = new PrinterVariable();
			result[6].Name = "ProductName";
			result[6].Type = PrinterDataType.ProductName;
			result[6].Enable = true;
			result[6].Format = "";
			result[6].Description = "产品名称";

			// In this set only ProduceDate and ExpiredDate, at 7 and 8, set a Format pattern;
			// PrintDate leaves it empty.
			result[7] = new PrinterVariable();
			result[7].Name = "ProduceDate";
			result[7].Type = PrinterDataType.ProduceDate;
			result[7].Enable = true;
			result[7].Format = "yyyy-MM-dd";
			result[7].Description = "生产日期";

			result[8] = new PrinterVariable();
			result[8].Name = "ExpiredDate";
			result[8].Type = PrinterDataType.ExpiredDate;
			result[8].Enable = true;
			result[8].Format = "yyyy-MM-dd";
			result[8].Description = "有效日期";

			result[9] = new PrinterVariable();
			result[9].Name = "CompanyCode";
			result[9].Type = PrinterDataType.CompanyCode;
			result[9].Enable = true;
			result[9].Format = "";
			result[9].Description = "公司代码";

			// Entries 9 to 13 hold the company, factory, shop, line and station codes, in that
			// order.
			result[10] = new PrinterVariable();
			result[10].Name = "FactoryCode";
			result[10].Type = PrinterDataType.FactoryCode;
			result[10].Enable = true;
			result[10].Format = "";
			result[10].Description = "工厂代码";

			result[11] = new PrinterVariable();
			result[11].Name = "ShopCode";
			result[11].Type = PrinterDataType.ShopCode;
			result[11].Enable = true;
			result[11].Format = "";
			result[11].Description = "车间代码";

			result[12] = new PrinterVariable();
			result[12].Name = "LineCode";
			result[12].Type = PrinterDataType.LineCode;
			result[12].Enable = true;
			result[12].Format = "";
			result[12].Description = "产线代码";

			result[13] = new PrinterVariable();
			result[13].Name = "Station";
			result[13].Type = PrinterDataType.Station;
			result[13].Enable = true;
			result[13].Format = "";
			result[13].Description = "工位代码";

			result[14] = new PrinterVariable();
			result[14].Name = "PrintDate";
			result[14].Type = PrinterDataType.PrintDate;
			result[14].Enable = true;
			result[14].Format = "";
			result[14].Description = "打印日期";

			return result;
		}
	}


}
