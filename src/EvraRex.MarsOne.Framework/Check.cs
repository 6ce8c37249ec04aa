/*
 * Keeps the servers the export wizard has used in one text file under the shared application data
 * folder, one server per line. GetServers gives an empty list when the file is missing and skips
 * blank lines. SaveServerName creates the folder if needed and rewrites the whole file.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

#endregion

namespace EvraRex.MarsOne.Framework
{
    /// <summary>
    /// 记住导出向导用过的服务器：一行一个服务器的文本文件
    /// </summary>
    public static class Check
    {
        public static readonly string ExportServerPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "EvraRex", "MarsOne", "Servers", "ExportServers.txt");

        public static List<string> GetServers(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return new List<string>();
            }
            return File.ReadAllLines(filePath).Where(line => line.Length > 0).ToList();
        }

        /// <summary>
        /// 保存服务器列表，每个服务器只保存一次，保持给定的顺序
        /// </summary>
        public static void SaveServerName(List<string> serverNames, string filePath)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            // Distinct keeps the first of each duplicate, so [a, b, a] is saved as a, b; the
            // comparison is case-sensitive, so A and a both stay.
            File.WriteAllLines(filePath, serverNames.Distinct());
        }
    }
}
