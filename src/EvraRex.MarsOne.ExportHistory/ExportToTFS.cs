/*
 * Implements the export hooks against Team Foundation version control. Every operation opens a new
 * server connection with the credential that CanConnected builds, and works in a workspace named
 * after the database. The server layout is projectPath/DBName/..., mapped to RootPath\DBName
 * locally. CheckOut maps and syncs the folders before files are written, and the add, edit and
 * delete hooks only pend changes. CheckIn commits all pending changes in the workspace, and
 * Dispose removes a mapping and deletes the workspace. The isFirst flag makes the first workspace
 * lookup delete old workspaces of the same name and create a fresh one.
 */
#region Using Directives

using System;
using System.IO;

using System.Net;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.VersionControl.Client;
using EvraRex.MarsOne.Framework;

#endregion

namespace EvraRex.MarsOne.ExportHistory
{
    internal class ExportToTFS : Export
    {
        /// <summary>
        /// Assigned only in CanConnected. Every later connection uses whatever this field holds.
        /// </summary>
        private NetworkCredential cred;
        private string projectPath;
        /// <summary>
        /// Stays true until this instance creates a workspace in GetWorkspace.
        /// </summary>
        private bool isFirst = true;


        /// <summary>
        /// initialized
        /// </summary>
        /// <param name="historyData"></param>
        /// <param name="serverPath"></param>
        /// <param name="projectPath"></param>
        public ExportToTFS(ExportHistoryData historyData, string serverPath, string projectPath, string userName, string passWord)
        {
            this.HistoryData = historyData;
            this.ServerPath = serverPath;
            this.projectPath = projectPath;
            this.UserName = userName;
            this.PassWord = passWord;
        }

        /// <summary>
        /// 判断是否可以连接服务器
        /// </summary>
        /// <returns></returns>
        public override bool CanConnected()
        {
            try
            {
                // Builds the credential from UserName and PassWord. Any failure to authenticate is
                // logged, and false is returned.
                cred = new NetworkCredential(this.UserName, this.PassWord);
                VersionControlServer vcs = GetVersionControlServer();

                if (vcs != null)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                LocalLogger.Logger.Warn(e.Message, e);
                return false;
            }

            return false;
        }

        /// <summary>
        /// 获取版本控制工具类
        /// </summary>
        /// <returns></returns>
        private VersionControlServer GetVersionControlServer()
        {
            // Opens a new connection on every call. EnsureAuthenticated throws if authentication
            // fails, and each caller handles that exception in its own way.
            TeamFoundationServer teamFoundationServer = new TeamFoundationServer(this.ServerPath, cred);
            teamFoundationServer.EnsureAuthenticated();

            VersionControlServer vcs = (VersionControlServer)teamFoundationServer.GetService(typeof(VersionControlServer));
            return vcs;
        }

        /// <summary>
        /// 获取版本控制工作空间
        /// </summary>
        private Workspace GetWorkspace()
        {
            VersionControlServer vcs = GetVersionControlServer();

            string workspaceName = this.HistoryData.Edition.MasterDataService.DBName;
            Workspace workspace = vcs.TryGetWorkspace(workspaceName);
            if (workspace == null)
            {
                try
                {
                    // Finds workspaces with this name owned by UserName on the current machine.
                    Workspace[] ws = vcs.QueryWorkspaces(workspaceName, this.UserName, System.Net.Dns.GetHostName());
                    if (ws.Length > 0)
                    {
                        // The first time, every matching workspace is deleted and a new one is
                        // created. After that the first match is reused.
                        if (this.isFirst)
                        {
                            foreach (Workspace w in ws)
                            {
                                vcs.DeleteWorkspace(w.Name, this.UserName);
                            }

                            workspace = vcs.CreateWorkspace(workspaceName);
                            this.isFirst = false;
                        }
                        else
                        {
                            return ws[0];
                        }
                    }
                    else
                    {
                        workspace = vcs.CreateWorkspace(workspaceName);
                        this.isFirst = false;
                    }
                }
                catch (Exception e)
                {
                    ErrorInfo = e.Message;
                    LocalLogger.Logger.Warn(e.Message, e);
                    // Rethrows so that the calling hook, and then Commit, stops on a workspace
                    // failure.
                    throw new Exception(e.Message);
                }
            }
            else
            {
                return workspace;
            }

            return workspace;
        }

        /// <summary>
        /// 获得上次导出的版本号
        /// </summary>
        /// <returns></returns>
        public override int GetLastExportVersion()
        {
            // Returns the parsed Id from the version file. It returns 0 when the database folder
            // or the version file is missing on the server. It returns -1 on an exception, on a
            // missing server item, or on content that is not an integer.
            try
            {
                VersionControlServer vcs = GetVersionControlServer();

                if (vcs != null)
                {
                    Item parentFolder = vcs.GetItem(projectPath);
                    if (parentFolder != null)
                    {
                        string projectName = this.HistoryData.Edition.MasterDataService.DBName;

                        Item projectItem = GetTfsItem(projectName, parentFolder.VersionControlServer.GetItems(projectPath, RecursionType.OneLevel));
                        if (projectItem != null)
                        {
                            string versionFile = this.projectPath + "/" + projectName + "/" + VersionFile;
                            // Lists one level under the database folder and matches the version
                            // file by name.
                            Item versionItem = GetTfsItem(VersionFile, projectItem.VersionControlServer.GetItems(versionFile, RecursionType.OneLevel));
                            if (versionItem != null)
                            {
                                string tempFile = Path.GetTempFileName();
                                vcs.DownloadFile(versionFile, tempFile);

                                string version = File.ReadAllText(tempFile);
                                FileInfo info = new FileInfo(tempFile);
                                // The downloaded file may be read-only, so that attribute is
                                // cleared before File.Delete.
                                if (info.Attributes.ToString().IndexOf("ReadOnly") != -1)
                                {
                                    info.Attributes = FileAttributes.Normal;
                                }
                                File.Delete(tempFile);

                                int lastVersion = -1;
                                // Example: content "42" returns 42, while content "abc" makes
                                // TryParse fail and falls through to -1.
                                if (int.TryParse(version, out lastVersion))
                                {
                                    return lastVersion;
                                }

                            }
                            else
                            {
                                return 0;
                            }
                        }
                        else
                        {
                            return 0;
                        }

                    }
                }

            }
            catch (Exception e)
            {
                LocalLogger.Logger.Warn(e.Message, e);
                return -1;
            }

            return -1;
        }

        /// <summary>
        /// Returns the first item whose server path ends with "/" plus the name, or null for a null
        /// set or no match. Example: "Db1" matches "$/Proj/Db1" but not "$/Proj/OtherDb1".
        /// </summary>
        private Item GetTfsItem(string itemName, ItemSet itemSet)
        {
            if (itemSet != null)
            {
                Item[] items = itemSet.Items;
                if (items.Length > 0)
                {
                    foreach (Item i in items)
                    {
                        // Matches the last segment of the item's server path.
                        if (i.ServerItem.EndsWith("/" + itemName))
                        {
                            return i;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 添加文件至版本控制系统中
        /// </summary>
        /// <param name="filePath">文件path</param>
        public override void AddToControl(string filePath)
        {
            VersionControlServer vcs = GetVersionControlServer();
            Workspace workspace = GetWorkspace();

            // Check if the file exists in the TFS system
            Item item = GetTfsItem(Path.GetFileName(filePath), vcs.GetItems(projectPath, RecursionType.OneLevel));
            if (item == null)
            {
                var serverItem = workspace.TryGetServerItemForLocalItem(filePath);
                if (serverItem == null)
                {
                    workspace.Map(projectPath, Export.RootPath);
                }
            }

            workspace.PendAdd(filePath);
        }

        /// <summary>
        /// 创建文件至版本控制系统中
        /// </summary>
        /// <param name="filePath">文件path</param>
        public override void AddToControl(string filePath, string fileType)
        {
            // The file type is ignored. Files and folders are added the same way.
            this.AddToControl(filePath);
        }

        /// <summary>
        /// An existing file is pended for edit before it is rewritten, so the change is recorded as
        /// an edit. A missing file is written and then pended as an add. typeDescript is not used.
        /// </summary>
        protected override void UpdateChangeType(string filePath, string typeDescript, string content)
        {
            Workspace workspace = GetWorkspace();
            if (File.Exists(filePath))
            {
                workspace.PendEdit(filePath);
                this.CreateDBFile(filePath, content);
            }
            else
            {
                this.CreateDBFile(filePath, content);
                this.AddToControl(filePath);
            }
        }

        /// <summary>
        /// CheckIn
        /// </summary>
        /// <returns></returns>
        public override bool CheckIn(string comment)
        {
            try
            {
                string projectName = this.HistoryData.Edition.MasterDataService.DBName;
                string projectLocalPath = Path.Combine(Export.RootPath, projectName);
                // Returns false without contacting the server when the local database folder does
                // not exist.
                if (!Directory.Exists(projectLocalPath))
                {
                    return false;
                }

                VersionControlServer vcs = GetVersionControlServer();
                Workspace workspace = GetWorkspace();
                Item item = vcs.GetItem(projectPath);

                if (item == null)
                {
                    return false;
                }

                string serverItemPath = this.projectPath + "/" + projectName;

                var localItem = workspace.TryGetLocalItemForServerItem(serverItemPath);

                // Returns false unless the server database folder maps exactly to RootPath\DBName,
                // compared as strings.
                if (localItem != projectLocalPath)
                {
                    return false;
                }

                // Checks in every pending change in the workspace, not only the files of this
                // changeset. The result is true only when the returned changeset number is above
                // 0.
                PendingChange[] changes = workspace.GetPendingChanges();
                int num = 0;

                if (changes.Length > 0)
                {
                    num = workspace.CheckIn(changes, comment);
                }

                return num > 0;
            }
            catch (Exception e)
            {
                ErrorInfo = e.Message;
                LocalLogger.Logger.Warn(e.Message, e);
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// True when any file item's server path ends with "/" plus the file name of the given
        /// path.
        /// </summary>
        private bool IsContains(string fileName, Item[] items)
        {
            foreach (Item item in items)
            {
                if (item.ItemType == ItemType.File && item.ServerItem.EndsWith("/" + Path.GetFileName(fileName)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// CheckOut
        /// </summary>
        /// <returns></returns>
        public override bool CheckOut()
        {
            try
            {
                string projectName = this.HistoryData.Edition.MasterDataService.DBName;
                string localPath = Path.Combine(Export.RootPath, projectName);
                // Creates the local database folder so it can be mapped and pended as an add.
                if (!Directory.Exists(localPath))
                {
                    Directory.CreateDirectory(localPath);
                }

                VersionControlServer vcs = GetVersionControlServer();
                Workspace workspace = GetWorkspace();
                Item item = vcs.GetItem(projectPath);

                if (item == null)
                {
                    return false;
                }

                string serverItemPath = this.projectPath + "/" + projectName;

                // When the database folder is not yet on the server, the project root is mapped to
                // RootPath if it is unmapped, and the local folder is pended as an add.
                Item projectItem = GetTfsItem(projectName, item.VersionControlServer.GetItems(projectPath, RecursionType.OneLevel));
                if (projectItem == null)
                {
                    var projectLocalItem = workspace.TryGetLocalItemForServerItem(projectPath);
                    if (projectLocalItem == null)
                    {
                        workspace.Map(projectPath, Export.RootPath);
                    }
                    workspace.PendAdd(localPath);
                }

                var localItem = workspace.TryGetLocalItemForServerItem(serverItemPath);
                // Remaps the database folder whenever its current local mapping differs from
                // RootPath\DBName.
                if (localItem != localPath)
                {
                    workspace.Map(serverItemPath, localPath);
                    workspace.PendAdd(localPath);
                }

                // Syncs the mapped folders from the server before files are written. Returns false
                // only when projectPath itself is missing, and throws on any error.
                workspace.Get();

                return true;
            }
            catch (Exception e)
            {
                ErrorInfo = e.Message;
                LocalLogger.Logger.Warn(e.Message, e);
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 删除至版本控制系统
        /// </summary>
        public override bool Delete(string filePath, string fileType)
        {
            VersionControlServer vcs = GetVersionControlServer();
            Workspace workspace = GetWorkspace();

            // When the file is not found under its current name, the name that HistoryData gives
            // for ReNameGuid is used instead, in the same folder.
            if (!File.Exists(filePath))
            {
                string name = this.HistoryData.FoundRenamedFileName(ReNameGuid);
                filePath = Path.Combine(Path.GetDirectoryName(filePath), name);
            }

            // Check if the file exists in the TFS system
            Item item = GetTfsItem(Path.GetFileName(filePath), vcs.GetItems(projectPath, RecursionType.OneLevel));
            if (item == null)
            {
                var serverItem = workspace.TryGetServerItemForLocalItem(filePath);
                if (serverItem == null)
                {
                    workspace.Map(projectPath, Export.RootPath);
                }
            }

            // The result is true only when at least one delete was pended.
            int num = workspace.PendDelete(filePath);
            return num > 0;
        }

        /// <summary>
        /// Removes only the first folder mapping, then deletes the workspace. The next GetWorkspace
        /// call therefore creates a new one.
        /// </summary>
        public override void Dispose()
        {
            VersionControlServer vcs = GetVersionControlServer();
            Workspace workspace = GetWorkspace();

            if (workspace != null)
            {
                if (workspace.Folders.Length > 0)
                {
                    workspace.DeleteMapping(workspace.Folders[0]);
                }
                vcs.DeleteWorkspace(workspace.Name, this.UserName);
            }
        }
    }
}
