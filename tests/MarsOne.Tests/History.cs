/*
 * Shared helpers for the tests. They hold sample history text, turn it into ExportHistoryData
 * through the example Program, make fresh temporary folders, and run external tools so that a
 * non-zero exit fails the test. Parallel runs are off for the whole assembly, so tests that set
 * the static Export.RootPath, the current directory or the shared log never overlap.
 */
using System;
using System.Diagnostics;
using System.IO;
using EvraRex.MarsOne.ExportHistory;
using MarsOne.Examples;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MarsOne.Tests
{
    /// <summary>
    /// A database's change history as the example program reads it: a table and a view added, the
    /// table updated, the view deleted under a new name; Later adds a stored procedure after it.
    /// </summary>
    internal static class History
    {
        /// <summary>
        /// Each line holds tab-separated fields: version, comment, object id, type, name, action
        /// and script. Rows with the same id refer to one object across versions, and the Delete
        /// row has an empty script.
        /// </summary>
        public const string First =
            "1\t新建表和视图\t3f2504e0-4f89-11d3-9a0c-0305e82c3301\tTable\tCustomer\tAdd\tCREATE TABLE Customer (Id int)\n" +
            "1\t新建表和视图\t3f2504e0-4f89-11d3-9a0c-0305e82c3302\tView\tCustomer:View\tAdd\tCREATE VIEW CustomerView AS SELECT Id FROM Customer\n" +
            "2\t修改表\t3f2504e0-4f89-11d3-9a0c-0305e82c3301\tTable\tCustomer\tUpdate\tCREATE TABLE Customer (Id int, Name nvarchar(50))\n" +
            "3\t删除视图\t3f2504e0-4f89-11d3-9a0c-0305e82c3302\tView\tRenamedView\tDelete\t\n";

        public const string Later = First +
            "4\t新建存储过程\t3f2504e0-4f89-11d3-9a0c-0305e82c3303\tStoredProcedure\tGetCustomer\tAdd\tCREATE PROCEDURE GetCustomer AS SELECT 1\n";

        public const string DBName = "SalesDB";

        public static ExportHistoryData Read(string history)
        {
            // GetTempFileName creates an empty file with a unique name, and the history text then
            // replaces its content.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, history);
            return Program.ReadHistory(DBName, file);
        }

        public static string NewFolder()
        {
            // A random name under a shared marsone-tests folder gives each call a new, empty
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "marsone-tests", Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// An empty workingDirectory makes the child start in the current directory.
        /// </summary>
        public static string Run(string fileName, string arguments, string workingDirectory = "")
        {
            using (Process p = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = workingDirectory }))
            {
                // Standard output is read to its end before WaitForExit, so a child that fills the
                // pipe cannot block both processes.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // On a non-zero exit the captured output becomes the failure message.
                Assert.True(p.ExitCode == 0, output);
                return output;
            }
        }
    }
}
