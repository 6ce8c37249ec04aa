/*
 * Writes the change history of database objects as .sql files under a local root folder, and hands
 * each file to version-control hooks. Commit sorts the changesets by Id and skips those at or
 * below minVersion. For each remaining changeset it calls CheckOut, then adds, rewrites or deletes
 * one file per object change, records the changeset Id in a version file, and calls CheckIn.
 * Dispose runs once after the loop. The base hooks do nothing or return false or -1, so a subclass
 * supplies the real behaviour. RootPath is static and shared by every instance, and ReNameGuid
 * carries the deleted object's ID into Delete.
 */
#region Using Directives

using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using EvraRex.MarsOne.Framework;

#endregion

namespace EvraRex.MarsOne.ExportHistory
{
    public class Export
    {
        /// <summary>
        /// Static, so every instance and ExportToTFS read the same root. Commit creates the folder
        /// if it is missing.
        /// </summary>
        public static string RootPath = string.Empty;
        /// <summary>
        /// Sits under the machine-wide common application data folder rather than a per-user
        /// folder.
        /// </summary>
        public static readonly string RootDirectPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"EvraRex\MarsOne\Export");

        /// <summary>
        /// Name of the file kept in each database folder that holds the last exported changeset Id.
        /// ExportToTFS reads the file of the same name on the server.
        /// </summary>
        public readonly string VersionFile = "LastExportVersion";

        public Export()
        {
        }

        /// <summary>
        /// 获取或者设置历史记录数据
        /// </summary>
        public ExportHistoryData HistoryData { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord { get; set; }

        public string ServerPath { get; set; }

        /// <summary>
        /// Commit sets this to the deleted object's ID just before calling Delete, so an override
        /// can look up the file under a renamed name.
        /// </summary>
        public Guid ReNameGuid { get; set; }

        /// <summary>
        /// Holds the message of the most recent exception caught by Commit, CreateDBFile or an
        /// override.
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// Raised once per changeset with the changeset as sender, then once per object change with
        /// that change as sender.
        /// </summary>
        public event EventHandler<ExportEventArgs> Exported;

        /// <summary>
        /// 比较ChangeSet设置，按照Changeset的Id 从小到大排序
        /// </summary>
        /// <param name="item1"></param>
        /// <param name="item2"></param>
        /// <returns></returns>
        private int Compare(ObjectChangeSet item1, ObjectChangeSet item2)
        {
            // For non-string Ids the comparer falls back to default comparison, so the numeric Ids
            // sort in ascending order.
            return new System.Collections.CaseInsensitiveComparer().Compare(item1.Id, item2.Id);
        }
        /// <summary>
        /// 判断服务器路径是否可以连接
        /// </summary>
        /// <returns></returns>
        public virtual bool CanConnected()
        {
            // The base class has no server to test, so it reports that it cannot connect.
            return false;
        }

        /// <summary>
        /// 获取上一次导出版本
        /// </summary>
        /// <returns></returns>
        public virtual int GetLastExportVersion()
        {
            // The base class has no stored version, so it returns -1.
            return -1;
        }

        /// <summary>
        /// 提交
        /// </summary>
        /// <param name="minVersion"></param>
        /// <returns></returns>
        public bool Commit(int minVersion)
        {
            // HistoryData must be set before calling. A null list returns false before any folder
            // is created.
            List<ObjectChangeSet> exportList = HistoryData.ChangeSetList;

            if (exportList == null)
            {
                return false;
            }

            // Any exception here ends the whole commit, including those rethrown by CreateDBFile
            // and the overrides. ErrorInfo is set and false returned. Changesets checked in before
            // the failure stay checked in, and Dispose is skipped.
            try
            {
                //将资源按照Changeset的Id 排序，从小到大
                exportList.Sort(this.Compare);

                if (!Directory.Exists(RootPath))
                {
                    Directory.CreateDirectory(RootPath);
                }

                int allVersionNum = exportList.Count;
                // Counts the changesets after minVersion, so Ids with gaps give the right remaining
                // count, and the index starts at the number already exported.
                int sumVersionCount = exportList.FindAll(changeSet => changeSet.Id > minVersion).Count;
                // Example: 10 changesets with 4 Ids above minVersion starts the index at 6, so the
                // events report versions 7 to 10 out of 10.
                int currentVersionIndex = allVersionNum - sumVersionCount;

                foreach (ObjectChangeSet changeSet in exportList)
                {
                    if (changeSet.Id <= minVersion)
                    {
                        continue;
                    }
                    currentVersionIndex++;

                    // The per-changeset event passes item index 0, item count 0 and an empty
                    // object name.
                    if (Exported != null)
                    {
                        // This event and the per-object events below report the running version index.
                        Exported(changeSet, new ExportEventArgs(currentVersionIndex, allVersionNum, sumVersionCount, 0, 0, string.Empty));
                    }

                    // Checks out before any file of this changeset is written, so the workspace
                    // mapping exists when files are added or edited.
                    this.CheckOut();

                    // Layout is RootPath\DBName\TypeDescription\ObjectName.sql. Example: a table
                    // described as "Table" named "Orders" becomes
                    // RootPath\DBName\Table\Orders.sql.
                    string dbDirPath = Path.Combine(RootPath, HistoryData.Edition.MasterDataService.DBName);
                    string currentVersionFile = Path.Combine(dbDirPath, VersionFile);

                    // A folder is registered with version control only when it is created here. An
                    // existing folder is assumed to be registered already.
                    if (!Directory.Exists(dbDirPath))
                    {
                        Directory.CreateDirectory(dbDirPath);
                        this.AddToControl(dbDirPath);
                    }

                    IList<ObjectChange> changes = HistoryData.Edition.GetObjectChangeFromSetID(changeSet.Id);
                    int sumItemCount = changes.Count;
                    int currentItemIndex = 0;

                    foreach (ObjectChange objectChange in changes)
                    {
                        string typeDescript = Util.GetDescription(objectChange.ObjectType);
                        string typeDirPath = Path.Combine(dbDirPath, typeDescript);
                        if (!Directory.Exists(typeDirPath))
                        {
                            Directory.CreateDirectory(typeDirPath);
                            this.AddToControl(typeDirPath);
                        }

                        string objectName = IllegalChar.Remove(objectChange.ObjectName);
                        string fileName = Path.Combine(typeDirPath, objectName);
                        fileName = fileName + ".sql";

                        // A change type other than Delete, Update or Add writes nothing, but it is
                        // still counted and still raises the event.
                        if (objectChange.ChangeType == ChangeType.Delete)
                        {
                            // Must be set before Delete, which reads it when the file no longer
                            // exists under its current name.
                            ReNameGuid = objectChange.ObjectID;
                            Delete(fileName, typeDescript);
                        }
                        else if (objectChange.ChangeType == ChangeType.Update)
                        {
                            UpdateChangeType(fileName, typeDescript, objectChange.Content);
                        }
                        else if (objectChange.ChangeType == ChangeType.Add)
                        {
                            // Add writes through FileMode.Create, so a file left from an earlier
                            // run is overwritten before it is registered.
                            CreateDBFile(fileName, objectChange.Content);
                            this.AddToControl(fileName, typeDescript);
                        }

                        currentItemIndex++;
                        if (Exported != null)
                        {
                            Exported(objectChange, new ExportEventArgs(currentVersionIndex, allVersionNum, sumVersionCount, currentItemIndex, sumItemCount, objectChange.ObjectName));
                        }
                    }

                    // Records the changeset ID of the first object change. This is the value
                    // GetLastExportVersion later parses to resume the export.
                    if (File.Exists(currentVersionFile))
                    {
                        this.UpdateChangeType(currentVersionFile, null, changes[0].ChangeSetID.ToString());
                    }
                    else
                    {
                        this.CreateDBFile(currentVersionFile, changes[0].ChangeSetID.ToString());
                        this.AddToControl(currentVersionFile, null);
                    }
                    // CheckIn receives the changeset's own comment. Its return value is ignored,
                    // so a false result does not stop the loop.
                    this.CheckIn(changeSet.Comment);
                }
                this.Dispose();
            }
            catch (Exception e)
            {
                ErrorInfo = e.Message;
                LocalLogger.Logger.Warn(e.Message, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 修改文件，默认创建文件
        /// </summary>
        /// <param name="filePath">文件path</param>
        /// <param name="typeDescript"></param>
        /// <param name="content"></param>
        protected virtual void UpdateChangeType(string filePath, string typeDescript, string content)
        {
            // In the base class an update behaves exactly like an add: it rewrites the file and
            // registers it.
            CreateDBFile(filePath, content);
            this.AddToControl(filePath, typeDescript);
        }

        protected void CreateDBFile(string filePath, string content)
        {
            try
            {
                // FileMode.Create truncates any existing file. StreamWriter with Encoding.UTF8
                // writes a UTF-8 byte order mark before the content.
                using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
                    {
                        writer.Write(content);
                    }
                }

            }
            catch (Exception e)
            {
                // Write errors are logged and rethrown, so Commit stops before checking in a
                // stale or missing file.
                ErrorInfo = e.Message;
                LocalLogger.Logger.Warn(e.Message, e);
                // Only the message is carried in the new exception. The original exception goes to
                // the log on the line above.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 添加文件至版本控制系统中
        /// </summary>
        /// <param name="filePath">文件path</param>
        public virtual void AddToControl(string filePath)
        {

        }

        /// <summary>
        /// 添加文件至版本控制系统中
        /// </summary>
        /// <param name="filePath">文件path</param>
        public virtual void AddToControl(string filePath, string fileType)
        {

        }

        /// <summary>
        /// CheckIn
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckIn(string comment)
        {
            return false;
        }

        /// <summary>
        /// CheckOut
        /// </summary>
        /// <returns></returns>
        public virtual bool CheckOut()
        {
            return false;
        }

        /// <summary>
        /// 删除至版本控制系统
        /// </summary>
        public virtual bool Delete(string filePath, string fileType)
        {
            return false;
        }

        public virtual void Dispose()
        {

        }
    }
}
