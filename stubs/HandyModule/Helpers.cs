// Stands in for the maker's HandyModule helpers: program paths, the forms' icon and the enum/string extensions.
using HandyToolkit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

namespace HandyModule
{
    public static class Helpers
    {
        /// <summary> 程序数据文件夹，不存在时创建 </summary>
        public static string AppDataPath => FileHelpers.AppDataPath;

        /// <summary> 窗体图标 </summary>
        public static Icon Icon => SystemIcons.Application;

        /// <summary> 相对路径转为程序目录下的绝对路径 </summary>
        public static string GetAbsolutePath(string path)
        {
            return FileHelpers.GetAbsolutePath(path);
        }
    }

    public static class Extensions
    {
        /// <summary> 枚举值的 [Description] 文本，没有时为名称 </summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
        }

        /// <summary> 相对路径转为程序目录下的绝对路径 </summary>
        public static string GetAbsolutePath(this string path)
        {
            return FileHelpers.GetAbsolutePath(path);
        }

        /// <summary> 文件夹中指定扩展名（如 ".btw"、"btw"、"*.btw"，多个用 | , ; 分隔）的文件名，按名称排序 </summary>
        public static List<string> GetFileNamesByExtensions(this string folder, string extensions)
        {
            var wanted = (extensions ?? "").Split(new[] { '|', ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(e => "." + e.Trim().TrimStart('*', '.')).ToList();
            if (wanted.Count == 0 || !Directory.Exists(folder))
                return new List<string>();
            return Directory.GetFiles(folder)
                .Where(f => wanted.Any(e => string.Equals(Path.GetExtension(f), e, StringComparison.OrdinalIgnoreCase)))
                .Select(Path.GetFileName).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToList();
        }
    }
}
