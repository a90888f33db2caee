/*
 * Builds barcode strings from the current date, a line or product code and a serial number that
 * each method keeps as plain decimal text in its own .dat file under Helpers.AppDataPath. Each
 * call reads the stored number, increments it, writes it back and then uses the new value. The
 * counter therefore survives restarts, and each method numbers its codes on its own.
 * GetLevelPureCode1 to 4 share one layout and differ only in the counter file and the single digit
 * after the date. GetLevelPureCode5 uses a year digit, a day-of-year prefix and fixed-width
 * fields. Any I/O or parse error reaches the caller.
 */
using HandyModule;
using System;
using System.IO;
using System.Text;

namespace HandyProcess
{
    public class CodeGeneration
    {
        /// <summary>
        /// PURE CODE1，生成条码
        /// </summary>
        /// <param name="lineCode">线体编码，长度小于等于6位</param>
        /// <param name="length">条码长度</param>
        public static string GetLevelPureCode1(string lineCode, int length = 20)
        {
            DateTime now = DateTime.Now;
            // Digits left for the serial after the 5 date characters and the 1 level digit. With
            // the default length 20 and a 3-character lineCode this is 20 - 3 - 6 = 11, which
            // gives a 20-character result. A lineCode longer than length - 6 makes this negative,
            // and PadLeft then throws ArgumentOutOfRangeException after the counter has already
            // advanced. A null lineCode throws here, before any file is touched.
            int suffixLength = length - lineCode.Length - 6;
            // Creating the folder first lets the StreamWriter below open the counter file on the
            // very first run.
            if (!Directory.Exists(Helpers.AppDataPath))
            {
                Directory.CreateDirectory(Helpers.AppDataPath);
            }
            var serialNumber = 0;
            // Counter file used only by this method; its only content is the last serial number
            // issued.
            var fullName = Path.Combine(Helpers.AppDataPath, "LevelPureCode1.dat");
            if (File.Exists(fullName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fullName, System.Text.Encoding.UTF8))
                    {
                        // The whole file content must parse as an Int32; text that doesn't makes
                        // Convert.ToInt32 throw FormatException, which the catch passes on
                        // unchanged.
                        serialNumber = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                // The issued number is one past the stored one: a file holding 41 yields 42, and
                // 42 is written back.
                ++serialNumber;
                if (serialNumber > int.MaxValue)
                {
                    serialNumber = 1;
                }
                // Restarts at 1 once the number no longer fits the suffix. With a 10-character
                // lineCode, suffixLength is 4, so after 9999 the next value, 10000, has 5 digits
                // and 1 is issued instead.
                if (serialNumber.ToString().Length > suffixLength)
                {
                    serialNumber = 1;
                }
                // Passing false for append overwrites the file, so it always holds exactly one
                // number.
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                // No counter file yet: the first code uses serial 1, and the file is created
                // holding 1.
                ++serialNumber;
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            // ToOADate gives the OLE Automation date, a day count with the time of day as a
            // fraction. Its first five characters are the whole-day count while that count has
            // five digits, so 45000.25 becomes "45000". The level digit, lineCode and the
            // zero-padded serial follow, e.g. "45000" + "1" + "L01" + "00000000042".
            return now.ToOADate().ToString().Substring(0, 5) + "1" + lineCode + serialNumber.ToString().PadLeft(suffixLength, '0');
        }

        /// <summary>
        /// PURE CODE2，生成条码
        /// </summary>
        /// <param name="lineCode">线体编码，长度小于等于6位</param>
        /// <param name="length">条码长度</param>
        public static string GetLevelPureCode2(string lineCode, int length = 20)
        {
            DateTime now = DateTime.Now;
            int suffixLength = length - lineCode.Length - 6;
            if (!Directory.Exists(Helpers.AppDataPath))
            {
                Directory.CreateDirectory(Helpers.AppDataPath);
            }
            var serialNumber = 0;
            // Same steps as GetLevelPureCode1 but with its own counter file, so level-1 and
            // level-2 serials advance independently.
            var fullName = Path.Combine(Helpers.AppDataPath, "LevelPureCode2.dat");
            if (File.Exists(fullName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fullName, System.Text.Encoding.UTF8))
                    {
                        serialNumber = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                ++serialNumber;
                if (serialNumber > int.MaxValue)
                {
                    serialNumber = 1;
                }
                if (serialNumber.ToString().Length > suffixLength)
                {
                    serialNumber = 1;
                }
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                ++serialNumber;
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            // Same layout as level 1 except that the digit after the date is 2. Codes built on the
            // same day with equal lineCode and serial therefore still differ.
            return now.ToOADate().ToString().Substring(0, 5) + "2" + lineCode + serialNumber.ToString().PadLeft(suffixLength, '0');
        }

        /// <summary>
        /// PURE CODE3，生成条码
        /// </summary>
        /// <param name="lineCode">线体编码，长度小于等于6位</param>
        /// <param name="length">条码长度</param>
        public static string GetLevelPureCode3(string lineCode, int length = 20)
        {
            DateTime now = DateTime.Now;
            int suffixLength = length - lineCode.Length - 6;
            if (!Directory.Exists(Helpers.AppDataPath))
            {
                Directory.CreateDirectory(Helpers.AppDataPath);
            }
            var serialNumber = 0;
            // Separate counter file for level 3; deleting it restarts this level's serials at 1
            // without affecting the others.
            var fullName = Path.Combine(Helpers.AppDataPath, "LevelPureCode3.dat");
            if (File.Exists(fullName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fullName, System.Text.Encoding.UTF8))
                    {
                        serialNumber = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                ++serialNumber;
                if (serialNumber > int.MaxValue)
                {
                    serialNumber = 1;
                }
                if (serialNumber.ToString().Length > suffixLength)
                {
                    serialNumber = 1;
                }
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                ++serialNumber;
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            // Level digit 3 in an otherwise identical layout; the serial field width still depends
            // on lineCode length.
            return now.ToOADate().ToString().Substring(0, 5) + "3" + lineCode + serialNumber.ToString().PadLeft(suffixLength, '0');
        }

        /// <summary>
        /// PURE CODE4，生成条码
        /// </summary>
        /// <param name="lineCode">线体编码，长度小于等于6位</param>
        /// <param name="length">条码长度</param>
        public static string GetLevelPureCode4(string lineCode, int length = 20)
        {
            DateTime now = DateTime.Now;
            int suffixLength = length - lineCode.Length - 6;
            if (!Directory.Exists(Helpers.AppDataPath))
            {
                Directory.CreateDirectory(Helpers.AppDataPath);
            }
            var serialNumber = 0;
            // Counter file for level 4, read and rewritten on every call just as for the other
            // levels.
            var fullName = Path.Combine(Helpers.AppDataPath, "LevelPureCode4.dat");
            if (File.Exists(fullName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fullName, System.Text.Encoding.UTF8))
                    {
                        serialNumber = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                ++serialNumber;
                if (serialNumber > int.MaxValue)
                {
                    serialNumber = 1;
                }
                if (serialNumber.ToString().Length > suffixLength)
                {
                    serialNumber = 1;
                }
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                ++serialNumber;
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            // Level digit 4; the result length equals the length argument only while suffixLength
            // is at least the serial's digit count.
            return now.ToOADate().ToString().Substring(0, 5) + "4" + lineCode + serialNumber.ToString().PadLeft(suffixLength, '0');
        }

        /// <summary>
        /// PURE CODE5，生成条码
        /// </summary>
        /// <param name="lineCode">线体编码，取前2位</param>
        /// <param name="productCode">产品编码，取前4位</param>
        /// <param name="index">序号</param>
        public static string GetLevelPureCode5(string lineCode, string productCode, int index)
        {
            DateTime now = DateTime.Now;
            if (!Directory.Exists(Helpers.AppDataPath))
            {
                Directory.CreateDirectory(Helpers.AppDataPath);
            }
            var serialNumber = 0;
            // Counter file for level 5; its width limit is fixed at 4 digits below rather than
            // derived from a length argument.
            var fullName = Path.Combine(Helpers.AppDataPath, "LevelPureCode5.dat");
            if (File.Exists(fullName))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fullName, System.Text.Encoding.UTF8))
                    {
                        serialNumber = Convert.ToInt32(sr.ReadToEnd());
                        sr.Close();
                        sr.Dispose();
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                ++serialNumber;
                if (serialNumber > int.MaxValue)
                {
                    serialNumber = 1;
                }
                // Fixed 4-digit serial field, so the counter runs from 1 to 9999 and 10000
                // restarts it at 1, whatever the lengths of lineCode or productCode.
                if (serialNumber.ToString().Length > 4)
                {
                    serialNumber = 1;
                }
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            else
            {
                ++serialNumber;
                using (StreamWriter sw = new StreamWriter(fullName, false, System.Text.Encoding.UTF8))
                {
                    sw.Write(serialNumber);
                    sw.Close();
                    sw.Dispose();
                }
            }
            // Gives 18 characters while index is below 10000. The parts are the last year digit,
            // Substring(3,1) of a 4-digit year, then the day of year padded to 3 ("045" for day
            // 45). Next comes lineCode, left-padded with '0' and cut to 2 ("7" -> "07", "ABC" ->
            // "AB"), then productCode the same way to 4 ("12" -> "0012"). The serial and index,
            // each padded to 4, close it; an index of 10000 or more widens the code. A null
            // lineCode or productCode throws only here, after the counter has already advanced.
            return now.Year.ToString().Substring(3, 1) + now.DayOfYear.ToString().PadLeft(3, '0') + lineCode.PadLeft(2, '0').Substring(0, 2) + productCode.PadLeft(4, '0').Substring(0, 4) + serialNumber.ToString().PadLeft(4, '0') + index.ToString().PadLeft(4, '0');
        }
    }
}
