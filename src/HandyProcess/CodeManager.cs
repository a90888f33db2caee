/*
 * Builds product codes from a five-character date prefix, a fixed digit, the caller's line code
 * and a running number kept in a small text file under FileHelpers.AppDataPath. Each call reads
 * the stored number, increments it, restarts it at 1 once it no longer fits, writes it back and
 * then formats the code. A call that returns has therefore already stored its number.
 * GetLevelPureCode1 to 4 share one layout and differ only in counter file and digit.
 * GetLevelPureCode5 uses a year/day/product layout with a four-digit counter and a caller-supplied
 * index.
 */
using System;
using HandyToolkit;
using System.IO;

namespace HandyProcess
{
	/// <summary>
	/// 编码管理
	/// </summary>
	public class CodeManager
    {
		/// <summary>
		/// Returns exactly length characters when lineCode fits. With lineCode "AB" and length 20,
		/// remainingLength is 20 - 2 - 6 = 12, and the result is 5 date characters, "1", "AB" and
		/// the counter padded to 12 digits, 20 in all. A lineCode longer than length - 6 gives
		/// PadLeft a negative width, which throws after the counter file has already been written.
		/// </summary>
		public static string GetLevelPureCode1(string lineCode, int length = 20)
		{
			var now = DateTime.Now;
			// The 6 reserved characters are the five date characters plus the single digit added
			// in the return statement.
			var remainingLength = length - lineCode.Length - 6;//剩余可使用的编码长度
			if (!Directory.Exists(FileHelpers.AppDataPath))
				Directory.CreateDirectory(FileHelpers.AppDataPath);
			var index = 0;
			// Each method has its own counter file, so the four layouts count independently.
			var file = Path.Combine(FileHelpers.AppDataPath, "LevelPureCode1.dat");
			if (File.Exists(file))
			{
				try
				{
					using (var sr = new StreamReader(file, System.Text.Encoding.UTF8))
					{
						// A file that is empty or not a number throws here, and the error reaches the
						// caller rather than restarting the count and reissuing earlier codes.
						index = Convert.ToInt32(sr.ReadToEnd());
						sr.Close();
						sr.Dispose();
					}
				}
				catch (Exception ex)
				{
					throw;
				}
				index++;
				if (index > int.MaxValue)
					index = 1;
				// Restarts the counter once it has more digits than the space left for it. With
				// remainingLength 2, the value after 99 would be 100, so 1 is stored and used
				// instead.
				if (index.ToString().Length > remainingLength)
					index = 1;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(index);
					sw.Close();
					sw.Dispose();
				}
			}
			else
			{

				// With no file yet, the first number issued is 1 and the file is created holding
				// it.
				index++;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(index);
					sw.Close();
					sw.Dispose();
				}
			}

			// For present-day dates, the first five characters of the OLE Automation date string
			// are its whole-day digits, so codes made on the same day share this prefix.
			return now.ToOADate().ToString().Substring(0, 5) + "1" + lineCode + (index.ToString()).PadLeft(remainingLength, '0');
		}

		/// <summary>
		/// Same steps as GetLevelPureCode1, with its own counter file and the digit "2".
		/// </summary>
		public static string GetLevelPureCode2(string lineCode, int length = 20)
		{
			var now = DateTime.Now;
			var remainingLength = length - lineCode.Length - 6;//剩余可使用的编码长度
			if (!Directory.Exists(FileHelpers.AppDataPath))
				Directory.CreateDirectory(FileHelpers.AppDataPath);
			var index = 0;
			var file = Path.Combine(FileHelpers.AppDataPath, "LevelPureCode2.dat");
			if (File.Exists(file))
			{
				try
				{
					using (var sr = new StreamReader(file, System.Text.Encoding.UTF8))
					{
						index = Convert.ToInt32(sr.ReadToEnd());
						sr.Close();
						sr.Dispose();
					}
				}
				catch (Exception ex)
				{
					throw;
				}
				index++;
				if (index > int.MaxValue)
					index = 1;
				if (index.ToString().Length > remainingLength)
					index = 1;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(index);
					sw.Close();
					sw.Dispose();
				}
			}
			else
			{

				index++;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(index);
					sw.Close();
					sw.Dispose();
				}
			}

			return now.ToOADate().ToString().Substring(0, 5) + "2" + lineCode + (index.ToString()).PadLeft(remainingLength, '0');
		}

		/// <summary>
		/// Same steps as GetLevelPureCode1, with its own counter file and the digit "3".
		/// </summary>
		public static string GetLevelPureCode3(string lineCode, int length = 20)
		{
			var now = DateTime.Now;
			var remainingLength = length - lineCode.Length - 6;//剩余可使用的编码长度
			if (!Directory.Exists(FileHelpers.AppDataPath))
				Directory.CreateDirectory(FileHelpers.AppDataPath);
			var index = 0;
			var file = Path.Combine(FileHelpers.AppDataPath, "LevelPureCode3.dat");
			if (File.Exists(file))
			{
				try
				{
					using (var sr = new StreamReader(file, System.Text.Encoding.UTF8))
					{
						index = Convert.ToInt32(sr.ReadToEnd());
						sr.Close();
						sr.Dispose();
					}
				}
				catch (Exception ex)
				{
					throw;
				}
				index++;
				if (index > int.MaxValue)
					index = 1;
				if (index.ToString().Length > remainingLength)
					index = 1;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(index);
					sw.Close();
					sw.Dispose();
				}
			}
			else
			{

				index++;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(index);
					sw.Close();
					sw.Dispose();
				}
			}

			return now.ToOADate().ToString().Substring(0, 5) + "3" + lineCode + (index.ToString()).PadLeft(remainingLength, '0');
		}

		/// <summary>
		/// Same steps as GetLevelPureCode1, with its own counter file and the digit "4".
		/// </summary>
		public static string GetLevelPureCode4(string lineCode, int length = 20)
		{
			var now = DateTime.Now;
			var remainingLength = length - lineCode.Length - 6;//剩余可使用的编码长度
			if (!Directory.Exists(FileHelpers.AppDataPath))
				Directory.CreateDirectory(FileHelpers.AppDataPath);
			var index = 0;
			var file = Path.Combine(FileHelpers.AppDataPath, "LevelPureCode4.dat");
			if (File.Exists(file))
			{
				try
				{
					using (var sr = new StreamReader(file, System.Text.Encoding.UTF8))
					{
						index = Convert.ToInt32(sr.ReadToEnd());
						sr.Close();
						sr.Dispose();
					}
				}
				catch (Exception ex)
				{
					throw;
				}
				index++;
				if (index > int.MaxValue)
					index = 1;
				if (index.ToString().Length > remainingLength)
					index = 1;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(index);
					sw.Close();
					sw.Dispose();
				}
			}
			else
			{

				index++;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(index);
					sw.Close();
					sw.Dispose();
				}
			}

			return now.ToOADate().ToString().Substring(0, 5) + "4" + lineCode + (index.ToString()).PadLeft(remainingLength, '0');
		}

		/// <summary>
		/// Builds an 18-character code when index has at most four digits. It joins the last digit
		/// of the year, the three-digit day of year, two characters of lineCode, four of
		/// productCode, the four-digit serial and index padded to four. Short parts are left-padded
		/// with '0' and long ones keep their leading characters, so "7" becomes "07" and "123456"
		/// becomes "1234".
		/// </summary>
		public static string GetLevelPureCode5(string lineCode, string productCode, int index)
		{
			var now = DateTime.Now;
			if (!Directory.Exists(FileHelpers.AppDataPath))
				Directory.CreateDirectory(FileHelpers.AppDataPath);

			var serialNumber = 0;
			var file = Path.Combine(FileHelpers.AppDataPath, "LevelPureCode5.dat");
			if (File.Exists(file))
			{
				try
				{
					using (var sr = new StreamReader(file, System.Text.Encoding.UTF8))
					{
						serialNumber = Convert.ToInt32(sr.ReadToEnd());
						sr.Close();
						sr.Dispose();
					}
				}
				catch (Exception ex)
				{
					throw;
				}
				serialNumber++;
				if (serialNumber > int.MaxValue)
					serialNumber = 1;
				// After 9999 the serial restarts at 1, so it always fills its four-digit slot.
				if (serialNumber.ToString().Length > 4)
					serialNumber = 1;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(serialNumber);
					sw.Close();
					sw.Dispose();
				}
			}
			else
			{
				serialNumber++;
				using (var sw = new StreamWriter(file, false, System.Text.Encoding.UTF8))
				{
					sw.Write(serialNumber);
					sw.Close();
					sw.Dispose();
				}
			}

			// Substring(3, 1) takes the last digit of a four-digit year. An index above 9999 is
			// not cut, so it makes the code longer than 18.
			return now.Year.ToString().Substring(3, 1) + now.DayOfYear.ToString().PadLeft(3, '0') + lineCode.PadLeft(2, '0').Substring(0, 2) + productCode.PadLeft(4, '0').Substring(0, 4) + serialNumber.ToString().PadLeft(4, '0') + index.ToString().PadLeft(4, '0');
		}
	}
}
