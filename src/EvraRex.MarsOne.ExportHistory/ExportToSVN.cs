/*
 * Carries out the export steps against a Subversion repository by running the svn client once per
 * step. Every call goes through Svn, which puts the credentials first, quotes each argument and
 * turns a non-zero exit into an exception after logging it and storing it in ErrorInfo. The
 * working copy sits at Export.RootPath, with one folder per database under the repository root and
 * a VersionFile marker inside it. GetLastExportVersion reads that marker, CheckOut prepares the
 * copy, AddToControl and Delete stage changes, and CheckIn commits them.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using EvraRex.MarsOne.Framework;

#endregion

namespace EvraRex.MarsOne.ExportHistory
{
    /// <summary>
    /// Subversion implementation through the svn command-line client, every call non-interactive
    /// with the user name and password.
    /// </summary>
    internal class ExportToSVN : Export
    {
        /// <summary>
        /// initialized
        /// </summary>
        /// <param name="historyData"></param>
        /// <param name="serverPath"></param>
        public ExportToSVN(ExportHistoryData historyData, string serverPath, string userName, string passWord)
        {
            this.HistoryData = historyData;
            this.ServerPath = serverPath;
            this.UserName = userName;
            this.PassWord = passWord;
        }

        /// <summary>
        /// 运行 svn 命令，失败时记录并抛出错误信息
        /// </summary>
        private string Svn(params string[] args)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = "svn";
                // For Svn("info", url) the line becomes "--non-interactive" "--no-auth-cache"
                // "--username" "u" "--password" "p" "info" "url". Quoting keeps a path with spaces
                // as one argument, and --non-interactive makes svn fail rather than wait for a
                // prompt.
                p.StartInfo.Arguments = string.Join(" ", new[] { "--non-interactive", "--no-auth-cache", "--username", this.UserName, "--password", this.PassWord }.Concat(args).Select(Quote));
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.RedirectStandardError = true;
                p.StartInfo.StandardOutputEncoding = Encoding.UTF8;
                p.StartInfo.CreateNoWindow = true;
                using (p)
                {
                    p.Start();
                    // Stderr is drained asynchronously while stdout is read to the end, so neither
                    // pipe can fill up and block the child.
                    var error = p.StandardError.ReadToEndAsync();
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                    {
                        // The exception text is svn's trimmed stderr.
                        throw new Exception(error.Result.Trim());
                    }
                    return output;
                }
            }
            catch (Exception e)
            {
                // Any failure, including svn not starting, is stored and logged, then rethrown as
                // a plain Exception that carries only the message.
                ErrorInfo = e.Message;
                LocalLogger.Logger.Warn(e.Message, e);
                throw new Exception(e.Message);
            }
        }

        private static string Quote(string arg)
        {
            // Example: a"b becomes "a\"b". A null argument, such as an unset user name, throws
            // here and ends up in the catch of Svn.
            return "\"" + arg.Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// 服务器上的路径
        /// </summary>
        private string ServerUrl(params string[] names)
        {
            return string.Join("/", new[] { this.ServerPath.TrimEnd('/', '\\') }.Concat(names));
        }

        private string DBName
        {
            get { return this.HistoryData.Edition.MasterDataService.DBName; }
        }

        /// <summary>
        /// 判断是否可以连接服务器
        /// </summary>
        public override bool CanConnected()
        {
            try
            {
                // Bad credentials, an unreachable server or a missing client all count as not
                // connected.
                Svn("info", ServerUrl());
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获得上次导出的版本号
        /// </summary>
        public override int GetLastExportVersion()
        {
            // svn list marks folders with a trailing slash, hence DBName + "/"; lines are trimmed
            // so that a carriage return does not stop a match.
            try
            {
                // Returns 0 when no marker or database folder exists (export everything) and -1
                // on any failure or unparsable marker.
                if (!Svn("list", ServerUrl()).Split('\n').Any(line => line.Trim() == DBName + "/")
                    || !Svn("list", ServerUrl(DBName)).Split('\n').Any(line => line.Trim() == VersionFile))
                {
                    return 0;
                }
                int lastVersion;
                // TryParse allows surrounding whitespace, so a trailing newline still parses,
                // while any other text falls through to -1.
                if (int.TryParse(Svn("cat", ServerUrl(DBName, VersionFile)), out lastVersion))
                {
                    return lastVersion;
                }
            }
            catch
            {
                return -1;
            }
            return -1;
        }

        /// <summary>
        /// 第一次签出到 RootPath，之后更新
        /// </summary>
        public override bool CheckOut()
        {
            // A .svn folder at the root marks an existing working copy, which is updated in place;
            // otherwise the root is checked out into RootPath. Failures throw from Svn, so the
            // method only ever returns true.
            if (Directory.Exists(Path.Combine(Export.RootPath, ".svn")))
            {
                Svn("update", Path.GetFullPath(Export.RootPath));
            }
            else
            {
                Svn("checkout", ServerUrl(), Path.GetFullPath(Export.RootPath));
            }
            return true;
        }

        /// <summary>
        /// 添加文件或文件夹至版本控制系统中，已受控的不再添加
        /// </summary>
        public override void AddToControl(string filePath)
        {
            // --force skips paths already under version control instead of failing, and --depth
            // empty adds a folder without its contents, so each file needs its own call.
            Svn("add", "--force", "--depth", "empty", Path.GetFullPath(filePath));
        }

        public override void AddToControl(string filePath, string fileType)
        {
            // fileType plays no part for Subversion.
            this.AddToControl(filePath);
        }

        /// <summary>
        /// 删除至版本控制系统
        /// </summary>
        public override bool Delete(string filePath, string fileType)
        {
            // A missing file is taken as renamed: the name comes from the object whose id is
            // ReNameGuid, in the same folder. If no such name exists, Path.Combine throws on the
            // null.
            if (!File.Exists(filePath))
            {
                string name = this.HistoryData.FoundRenamedFileName(ReNameGuid);
                filePath = Path.Combine(Path.GetDirectoryName(filePath), name);
            }
            Svn("delete", "--force", Path.GetFullPath(filePath));
            return true;
        }

        /// <summary>
        /// 提交工作副本，注释为该次提交的注释
        /// </summary>
        public override bool CheckIn(string comment)
        {
            // Returns false, committing nothing, while the database folder is absent from the
            // working copy.
            if (!Directory.Exists(Path.Combine(Export.RootPath, DBName)))
            {
                return false;
            }
            // The message goes through a temporary file, written without a byte-order mark to
            // match --encoding UTF-8, so line breaks and Chinese text reach svn intact. The
            // finally removes the file even when the commit throws, and a null comment gives an
            // empty message.
            string messageFile = Path.GetTempFileName();
            try
            {
                File.WriteAllText(messageFile, comment ?? string.Empty, new UTF8Encoding(false));
                Svn("commit", "--encoding", "UTF-8", "-F", messageFile, Path.GetFullPath(Export.RootPath));
            }
            finally
            {
                File.Delete(messageFile);
            }
            return true;
        }
    }
}
