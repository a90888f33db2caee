/*
 * Checks the level codes made by CodeGeneration and CodeManager, which give the same result for
 * the same input in every case here, and the default parameter preset from HardwareModel. Each
 * level keeps its counter as plain text in LevelPureCodeN.dat under FileHelpers.AppDataPath, and
 * both classes use that same file. The constructor and Dispose delete all five files so each test
 * starts without them, and a test may seed a file with a number to set where counting resumes.
 * Level and Level5 send an owner name and level to the matching static method, so one theory
 * covers both classes.
 */
using System;
using System.IO;
using System.Linq;
using HandyModule;
using HandyToolkit;
using Xunit;

namespace HandyProcess.Tests
{
    /// <summary> Code generation: CodeGeneration and CodeManager count on in LevelPureCode1..5.dat under AppData. </summary>
    public class CodeTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the counters are cleared before every
        /// test.
        /// </summary>
        public CodeTests() => DeleteCounters();

        public void Dispose() => DeleteCounters();

        private static void DeleteCounters()
        {
            for (int level = 1; level <= 5; level++)
                File.Delete(Counter(level));
        }

        private static string Counter(int level) => Path.Combine(FileHelpers.AppDataPath, $"LevelPureCode{level}.dat");

        private static string Level(string owner, int level, string lineCode, int length)
        {
            // The key joins owner and level, such as CodeManager3; an unknown pair throws, so a
            // bad data row fails its test.
            switch (owner + level)
            {
                case "CodeGeneration1": return CodeGeneration.GetLevelPureCode1(lineCode, length);
                case "CodeGeneration2": return CodeGeneration.GetLevelPureCode2(lineCode, length);
                case "CodeGeneration3": return CodeGeneration.GetLevelPureCode3(lineCode, length);
                case "CodeGeneration4": return CodeGeneration.GetLevelPureCode4(lineCode, length);
                case "CodeManager1": return CodeManager.GetLevelPureCode1(lineCode, length);
                case "CodeManager2": return CodeManager.GetLevelPureCode2(lineCode, length);
                case "CodeManager3": return CodeManager.GetLevelPureCode3(lineCode, length);
                case "CodeManager4": return CodeManager.GetLevelPureCode4(lineCode, length);
                default: throw new ArgumentException(owner + level);
            }
        }

        private static string Level5(string owner, string lineCode, string productCode, int index) =>
            owner == "CodeManager"
                ? CodeManager.GetLevelPureCode5(lineCode, productCode, index)
                : CodeGeneration.GetLevelPureCode5(lineCode, productCode, index);

        /// <summary> The day part: the whole days since the OLE epoch, five digits. </summary>
        private static string Day => ((int)DateTime.Now.ToOADate()).ToString();

        [Theory]
        [InlineData("CodeGeneration", 1)]
        [InlineData("CodeGeneration", 2)]
        [InlineData("CodeGeneration", 3)]
        [InlineData("CodeGeneration", 4)]
        [InlineData("CodeManager", 1)]
        [InlineData("CodeManager", 2)]
        [InlineData("CodeManager", 3)]
        [InlineData("CodeManager", 4)]
        public void LevelCodeIsDayLevelLineAndACounterThatCountsOnInItsFile(string owner, int level)
        {
            // Trace for level 2, line AB, length 20: five day digits, then 2, then AB, then a
            // counter padded to 20 - 5 - 1 - 2 = 12 digits, starting at 1.
            Assert.Equal(Day + level + "AB" + "000000000001", Level(owner, level, "AB", 20));
            Assert.Equal(Day + level + "AB" + "000000000002", Level(owner, level, "AB", 20));
            // The file holds the last number issued, unpadded, and only this level's file exists
            // afterwards.
            Assert.Equal("2", File.ReadAllText(Counter(level)));
            for (int other = 1; other <= 5; other++)
                Assert.Equal(other == level, File.Exists(Counter(other)));
        }

        [Theory]
        [InlineData("CodeGeneration")]
        [InlineData("CodeManager")]
        public void Level5CodeIsYearDayLineProductCounterAndIndex(string owner)
        {
            var now = DateTime.Now;
            // The last digit of a four-digit year, taken by Substring(3, 1), followed by the day
            // of the year as three digits.
            string date = now.Year.ToString().Substring(3, 1) + now.DayOfYear.ToString("000");

            // The line is padded to 2 characters, the product cut to its first 4, the index padded to 4.
            Assert.Equal(date + "07" + "ABCD" + "0001" + "0003", Level5(owner, "7", "ABCDE", 3));
            // The second call moves the counter on to 0002, while the index is simply the value
            // passed in.
            Assert.Equal(date + "07" + "ABCD" + "0002" + "0004", Level5(owner, "7", "ABCDE", 4));
            Assert.Equal("2", File.ReadAllText(Counter(5)));
        }

        /// <summary>
        /// The counter file is what a later start reads: a number left by an earlier run is carried on,
        /// and a counter that outgrows its digits wraps to 1.
        /// </summary>
        [Theory]
        [InlineData("CodeGeneration", 1, "41", 20, "AB000000000042")]
        [InlineData("CodeManager", 4, "41", 20, "AB000000000042")]
        [InlineData("CodeGeneration", 3, "99", 10, "AB01")]
        [InlineData("CodeManager", 2, "99", 10, "AB01")]
        public void CounterFileDecidesTheNextNumber(string owner, int level, string left, int length, string tail)
        {
            // Seeding 41 makes the next code end in 42. With length 10, the counter gets 10 - 5 -
            // 1 - 2 = 2 digits, so after 99 the next value, 100, does not fit; it wraps to 01 and
            // the file then holds 1.
            File.WriteAllText(Counter(level), left);

            string code = Level(owner, level, "AB", length);

            Assert.Equal(Day + level + tail, code);
            Assert.Equal(length, code.Length);
            Assert.Equal(int.Parse(tail.Substring(2)).ToString(), File.ReadAllText(Counter(level)));
        }

        /// <summary> A counter file that holds no number fails the call and stays as it was, instead of restarting the count and issuing earlier codes again. </summary>
        [Theory]
        [InlineData("CodeGeneration", 2, "")]
        [InlineData("CodeManager", 3, "not a number")]
        [InlineData("CodeGeneration", 1, "not a number")]
        [InlineData("CodeManager", 4, "")]
        public void CounterFileWithoutANumberFailsTheCall(string owner, int level, string left)
        {
            File.WriteAllText(Counter(level), left);

            // The FormatException comes out of the call, and the file keeps exactly what was
            // written.
            Assert.Throws<FormatException>(() => Level(owner, level, "AB", 20));
            Assert.Equal(left, File.ReadAllText(Counter(level)));
        }

        [Theory]
        [InlineData("CodeGeneration")]
        [InlineData("CodeManager")]
        public void Level5CounterWrapsAfterFourDigits(string owner)
        {
            // Level 5's counter has four digits, so after 9999 it wraps to 0001. Substring(10)
            // skips the 4 date characters, the 2 line characters and the 4 product characters.
            File.WriteAllText(Counter(5), "9999");

            Assert.Equal("0001" + "0009", Level5(owner, "12", "P001", 9).Substring(10));
            Assert.Equal("1", File.ReadAllText(Counter(5)));
        }
    }

    /// <summary> HardwareModel: the default parameter set. </summary>
    public class PresetTests
    {
        [Fact]
        public void PresetsListHoldsTheDefaultParameterSet()
        {
            // The list holds exactly one preset.
            var preset = Assert.Single(HardwareModel.GetPresetsList());

            Assert.Equal("Default", preset.Name);
            Assert.Equal("Default", preset.Data);
            Assert.Equal("默认配置参数", preset.Description);
            // PLC parameters are compared as address=value pairs, and every one has type DW.
            Assert.Equal(new[] { "V12=100", "V16=100" }, preset.PLCParameters.Select(p => p.Address + "=" + p.Value));
            Assert.All(preset.PLCParameters, p => Assert.Equal(PLCWriteType.DW, p.AddrType));
            Assert.Equal(new[] { "E0=500", "E1=10", "E2=500", "E3=600", "E4=200", "E5=700", "E6=300", "E8=300", "E9=6", "EA=300", "EB=300", "EC=300", "FF=50" },
                preset.SCMParameters.Select(p => p.Address.ToString("X") + "=" + p.Value));
            // Ids are the strings 1 to 13 in list order.
            Assert.Equal(Enumerable.Range(1, 13).Select(i => i.ToString()), preset.SCMParameters.Select(p => p.Id));
        }

        [Fact]
        public void EachCallGivesItsOwnNamedCopy()
        {
            // GetPresets sets both Name and Data to the name it is given.
            var line = HardwareModel.GetPresets("Line2");
            line.SCMParameters[0].Value = 1;

            Assert.Equal("Line2", line.Name);
            Assert.Equal("Line2", line.Data);
            // Changing the first preset's first SCM value leaves a new call's value at 500, so
            // each call returns its own parameter objects.
            Assert.Equal(500, HardwareModel.GetPresets("Line2").SCMParameters[0].Value);
        }
    }
}
