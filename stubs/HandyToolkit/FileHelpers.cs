// Stands in for the maker's HandyToolkit FileHelpers: paths beside the program.
using System;
using System.IO;

namespace HandyToolkit
{
    public static class FileHelpers
    {
        /// <summary> 程序目录下的数据文件夹 AppData，不存在时创建 </summary>
        public static string AppDataPath
        {
            get
            {
                var path = GetAbsolutePath("AppData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary> 相对路径转为程序目录下的绝对路径，绝对路径原样返回 </summary>
        public static string GetAbsolutePath(string path)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path ?? "");
        }
    }
}
