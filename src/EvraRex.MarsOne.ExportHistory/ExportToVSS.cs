/*
 * Mirrors exported database scripts into a Visual SourceSafe project tree laid out as project,
 * then a subproject per database name, then a subproject per script type holding the files. The
 * database client is created only by CanConnected, so that call must come first; until then every
 * other operation does nothing and returns false or -1. Each later operation reopens the database
 * with the stored server path and credentials and closes it in a finally block, so no session
 * outlives a call. Items are found by walking child collections with GetVSSItem, matched by name,
 * rather than by full SourceSafe paths. Failures in the write operations are recorded in
 * ErrorInfo, logged as warnings and rethrown as a plain Exception carrying only the message.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using EvraRex.MarsOne.Framework;
using Microsoft.VisualStudio.SourceSafe.Interop;

namespace EvraRex.MarsOne.ExportHistory {
    class ExportToVSS :Export{

        /// <summary>
        /// Assigned only in CanConnected; while it is null, AddToControl, CheckIn, CheckOut and
        /// Delete return false or do nothing, and GetLastExportVersion returns -1.
        /// </summary>
        private VSSDatabaseClass vssClient;
        /// <summary>
        /// SourceSafe path of the project under which one subproject per database name is kept.
        /// </summary>
        private string projectPath = null;

        /// <summary>
        /// Only stores the connection settings; no connection is attempted until CanConnected.
        /// </summary>
        public ExportToVSS(ExportHistoryData historyData, string serverPath, string projectPath, string userName, string passWord) {
            this.HistoryData = historyData;
            this.ServerPath = serverPath;
            this.projectPath = projectPath;
            this.UserName = userName;
            this.PassWord = passWord;
        }

        /// <summary>
        /// Creates the client and tests the credentials by opening and closing the database; any
        /// exception, including a bad password, yields false, while the created client stays
        /// assigned so later calls can reopen it.
        /// </summary>
        public override bool CanConnected() {
            try {
                this.vssClient = new VSSDatabaseClass();
                vssClient.Open(ServerPath, UserName, PassWord);
                return true;
            } catch {
                return false;
            } finally {
                this.vssClient.Close();
            }
        }

        /// <summary>
        /// 添加到控制清单
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="fileType">文件类型</param>
        public override void AddToControl(string filePath, string fileType) {
            // The lookup descends three levels, database name, then file type, then file name; if
            // the database or type subproject is missing, the call silently does nothing.
            if (this.vssClient != null) {
                try {
                    this.vssClient.Open(ServerPath, UserName, PassWord);
                    VSSItem root = this.vssClient.get_VSSItem(projectPath, false);
                    if (root != null) {
                        string versionPath = HistoryData.Edition.MasterDataService.DBName;
                        IVSSItem dbItem = GetVSSItem(versionPath, root.Items[false]);
                        if (dbItem != null) {
                            IVSSItem dbTypeItem = GetVSSItem(fileType, dbItem.Items[false]);
                            if (dbTypeItem != null) {
                                IVSSItem fileItem = GetVSSItem(Path.GetFileName(filePath), dbTypeItem.Items[false]);
                                if (fileItem != null) {
                                    // A file previously marked deleted in SourceSafe is restored
                                    // first so the check-in lands on the existing history instead
                                    // of failing on a deleted item.
                                    if (fileItem.Deleted) {
                                        fileItem.Deleted = false;
                                    }
                                    fileItem.Checkin(string.Empty, filePath, 0);
                                } else {
                                    // No item with this name exists under the type subproject, so
                                    // the file is added as new.
                                    dbTypeItem.Add(filePath, string.Empty, 0);
                                }
                            }
                        }
                    }
                } catch (Exception ex) {
                    this.ErrorInfo = ex.Message;
                    LocalLogger.Logger.Warn(ex.Message, ex);
                    throw new Exception(ex.Message);
                } finally {
                    this.vssClient.Close();
                }
            }
        }

        /// <summary>
        /// 此处改为获得执行版本号
        /// </summary>
        /// <returns></returns>
        public override int GetLastExportVersion() {
            // Returns -1 when CanConnected was never called.
            if (this.vssClient == null) {
                return -1;
            }
            try {
                this.vssClient.Open(ServerPath, UserName, PassWord);
                string versionPath = HistoryData.Edition.MasterDataService.DBName;
                string rootPath = projectPath + "/" + versionPath + "/";
                try {
                    this.vssClient.get_VSSItem(rootPath, false);
                }
                catch (System.Runtime.InteropServices.COMException ex) {
                    // Only this specific COM error code is read as a missing database folder and
                    // returns 0; any other COM error is swallowed here and the lookups below
                    // proceed.
                    if (ex.ErrorCode == -2147166577)
                        return 0;
                }
                
                //1:已经建库，但未导出过脚本  -1版本查找失败 0：数据库不存在 >0 导出过脚本但缺少记录文件
                IVSSItem clientRoot = this.vssClient.get_VSSItem(projectPath, false);
                if (clientRoot != null) {
                    // A project still at version 1 has never had anything checked in beneath it,
                    // so 0 is returned before the version file is read.
                    int versionNo = clientRoot.VersionNumber;
                    if (versionNo == 1) {
                        return 0;
                    }
                }
                string versionFile = projectPath + "/" + versionPath + "/" + VersionFile;
                VSSItem lastVersionItem = this.vssClient.get_VSSItem(versionFile, false);
                if (lastVersionItem != null) {
                    //将数据放入临时文件中
                    string tempFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
                    tempFile += ".txt";
                    lastVersionItem.Get(ref tempFile, 0);
                    string fileContent = File.ReadAllText(tempFile);
                    FileInfo fileInfo = new FileInfo(tempFile);
                    //去除删除文件的时候只读属性
                    if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1) {
                        fileInfo.Attributes = FileAttributes.Normal;
                    }
                    File.Delete(tempFile);

                    int lastVersion = -1;
                    // int.TryParse accepts surrounding white space, so content "12" followed by a
                    // line break gives 12, while "v12" or an empty file gives -1.
                    if (int.TryParse(fileContent, out lastVersion)) {
                        return lastVersion;
                    }
                    return -1;
                }
            } catch (Exception ex) {
                // Any other failure is logged as an error and falls through to -1 instead of being
                // rethrown.
                LocalLogger.Logger.Error(ex.Message, ex);
            } finally {
                this.vssClient.Close();
            }
            return -1;
        }

        /// <summary>
        /// 提交版本
        /// </summary>
        /// <returns></returns>
        public override bool CheckIn(string comment) {
            if (this.vssClient != null) {
                try {
                    string versionPath = HistoryData.Edition.MasterDataService.DBName;
                    // The local export folder is the shared root path plus the database name, e.g.
                    // root "C:\exp" and database "Sales" give "C:\exp\Sales".
                    string exportPath = System.IO.Path.Combine(Export.RootPath, versionPath);

                    // Returns false without opening the database when nothing has been exported
                    // locally.
                    if (!Directory.Exists(exportPath)) {
                        return false;
                    }

                    this.vssClient.Open(ServerPath, UserName, PassWord);
                    VSSItem clientRoot = this.vssClient.get_VSSItem(projectPath, false);
                    if (clientRoot != null) {
                        IVSSItems dbItems = clientRoot.Items[false];
                        if (dbItems != null && dbItems.Count > 0) {
                            // The full local path is passed, but GetVSSItem compares only its last
                            // segment, so "C:\exp\Sales" matches the subproject "Sales".
                            IVSSItem dbItem = GetVSSItem(exportPath, dbItems);
                            if (dbItem != null) {
                                CheckInFullItems(dbItem, exportPath, comment);
                            } else {
                                AddFullItem(clientRoot, versionPath, exportPath, comment);
                            }
                        } else if (dbItems.Count == 0) {
                            AddFullItem(clientRoot, versionPath, exportPath, comment);
                        } 
                        // True is returned whether an existing subproject was checked in or a new
                        // one was created.
                        return true; 
                    } 
                } catch (Exception ex) {
                    this.ErrorInfo = ex.Message;
                    LocalLogger.Logger.Warn(ex.Message, ex);
                    throw new Exception(ex.Message);
                } finally {
                    this.vssClient.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Creates the database subproject and adds every file of the export folder's top level,
        /// then one subproject per direct child folder holding only its .sql files; folders nested
        /// deeper are not added.
        /// </summary>
        private void AddFullItem(IVSSItem projectItem,string dbName, string dbPath, string comment) {
            IVSSItem dbItem = projectItem.NewSubproject(dbName, string.Empty);
            // Setting LocalSpec binds the new subproject to the export folder so later check-ins
            // and checkouts use it as the working folder.
            dbItem.LocalSpec = dbPath;
            DirectoryInfo dbDirectoryInfo = new DirectoryInfo(dbPath);
            FileInfo[] dbFiles = dbDirectoryInfo.GetFiles();
            if (dbFiles.Length > 0) {
                foreach (FileInfo file in dbFiles) {
                    dbItem.Add(file.FullName, comment, 0);
                }
            }
            DirectoryInfo[] subDbDirectorys = dbDirectoryInfo.GetDirectories();
            if (subDbDirectorys.Length > 0) {
                foreach (DirectoryInfo subDbPath in subDbDirectorys) {
                    IVSSItem subDbItem = dbItem.NewSubproject(subDbPath.Name, string.Empty);
                    subDbItem.LocalSpec = subDbPath.FullName;
                    FileInfo[] subDbFiles = subDbPath.GetFiles("*.sql");
                    if (subDbFiles.Length > 0) {
                        foreach (FileInfo subFile in subDbFiles) {
                            subDbItem.Add(subFile.FullName, comment, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks in the database folder itself, then each direct child folder either as a new
        /// subproject or by checking in the existing one with the comment.
        /// </summary>
        private void CheckInFullItems(IVSSItem dbItem, string dbPath, string comment) {
            if (dbItem != null) {
                dbItem.LocalSpec = dbPath;
                dbItem.Checkin(string.Empty, dbPath, 0);
                
                DirectoryInfo dbDirectoryInfo = new DirectoryInfo(dbPath);
                DirectoryInfo[] subDbDirectorys = dbDirectoryInfo.GetDirectories();
                if (subDbDirectorys.Length > 0) {
                    foreach (DirectoryInfo subDbPath in subDbDirectorys) {
                        // Items[true] includes deleted items, so a deleted type subproject with
                        // this name is found and checked in instead of a duplicate being created.
                        IVSSItem subDbItem = GetVSSItem(subDbPath.Name, dbItem.Items[true]);
                        if (subDbItem == null) {
                            subDbItem = dbItem.NewSubproject(subDbPath.Name, string.Empty);
                            subDbItem.LocalSpec = subDbPath.FullName;
                            // A new type subproject receives every file of the folder, not only the
                            // .sql files taken in AddFullItem.
                            foreach (FileInfo subFile in subDbPath.GetFiles()) {
                                subDbItem.Add(subFile.FullName, comment, 0);
                            }
                        } else {
                            subDbItem.LocalSpec = subDbPath.FullName;
                            subDbItem.Checkin(comment, subDbPath.FullName, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first item whose name equals the last path segment of fileName, using
        /// case-sensitive ordinal comparison; an empty collection or no match gives null.
        /// </summary>
        private IVSSItem GetVSSItem(string fileName, IVSSItems items) {
            if (items.Count > 0) {
                foreach (IVSSItem item in items) {
                    if (item.Name.Equals(Path.GetFileName(fileName))) {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 签出文件
        /// </summary>
        public override bool CheckOut() {
            // The database subproject is checked out into the export folder, and each child
            // subproject into the export folder plus its own name, e.g. "C:\exp\Sales\Proc".
            if (this.vssClient != null) {
                try {
                    string versionPath = HistoryData.Edition.MasterDataService.DBName;
                    string exportPath = System.IO.Path.Combine(Export.RootPath, versionPath);
                    this.vssClient.Open(ServerPath, UserName, PassWord);
                    VSSItem clientRoot = this.vssClient.get_VSSItem(projectPath, false);
                    if (clientRoot != null) {
                        IVSSItem dbItem = GetVSSItem(versionPath, clientRoot.Items[false]);
                        if (dbItem != null) {
                            dbItem.Checkout(string.Empty, exportPath, 0);
                            IVSSItems subDbItems = dbItem.Items[false];
                            if (subDbItems != null) {
                                foreach (IVSSItem subItem in subDbItems) {
                                    // Only subprojects get their own checkout with a local folder;
                                    // plain files are covered by the checkout of the database
                                    // subproject.
                                    if (subItem.Type == (int)VSSItemType.VSSITEM_PROJECT) {
                                        string localSpec = Path.Combine(exportPath, subItem.Name);
                                        subItem.Checkout(string.Empty, localSpec, 0);
                                    }
                                }
                            }
                            // True as soon as the database subproject exists, even when it has no
                            // children.
                            return true;
                        }
                        // The database subproject does not exist under the project.
                        return false;
                    } 
                    return false;
                } catch (Exception ex) {
                    this.ErrorInfo = ex.Message;
                    LocalLogger.Logger.Warn(ex.Message, ex);
                    throw new Exception(ex.Message);
                } finally {
                    this.vssClient.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// 将文件从控制清单中删除
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="fileType">文件类型</param>
        public override bool Delete(string filePath, string fileType) {
            if (this.vssClient != null) {
                try {
                    this.vssClient.Open(ServerPath, UserName, PassWord);
                    VSSItem root = this.vssClient.get_VSSItem(projectPath, false);
                    if (root != null) {
                        string versionPath = HistoryData.Edition.MasterDataService.DBName;
                        IVSSItem dbItem = GetVSSItem(versionPath, root.Items[false]);
                        if (dbItem != null) {
                            IVSSItem dbTypeItem = GetVSSItem(fileType, dbItem.Items[false]);
                            if (dbTypeItem != null) {
                                if (!File.Exists(filePath)) {
                                    // When the file is gone locally it is assumed renamed: the new
                                    // name recorded for ReNameGuid is joined to the old directory,
                                    // e.g. missing "C:\exp\Sales\Proc\a.sql" with recorded name
                                    // "b.sql" becomes "C:\exp\Sales\Proc\b.sql".
                                    string fileName = HistoryData.FoundRenamedFileName(ReNameGuid);
                                    filePath = Path.Combine(Path.GetDirectoryName(filePath), fileName);
                                }

                                IVSSItem fileItem = GetVSSItem(Path.GetFileName(filePath), dbTypeItem.Items[false]);
                                if (fileItem != null) {
                                    // A file this user has checked out is checked in first; another
                                    // user's checkout is left to that user.
                                    if (fileItem.IsCheckedOut == (int)VSSFileStatus.VSSFILE_CHECKEDOUT_ME) {
                                        fileItem.Checkin(string.Empty, filePath, 0);
                                    }
                                    // Marking the item deleted keeps its history in SourceSafe,
                                    // and AddToControl can restore it later by clearing the flag.
                                    fileItem.Deleted = true;
                                }
                            }
                        }
                    }
                    //去除删除文件的时候只读属性
                    FileInfo fileInfo = new FileInfo(filePath);
                    // The local file is removed only when it carries the read-only flag; a
                    // writable local file is left in place.
                    if (fileInfo.Attributes.ToString().IndexOf("ReadOnly") != -1) {
                        fileInfo.Attributes = FileAttributes.Normal;
                        File.Delete(filePath);
                    }

                    // True is returned even when no matching SourceSafe item was found.
                    return true;
                } catch (Exception ex) {
                    this.ErrorInfo = ex.Message;
                    LocalLogger.Logger.Warn(ex.Message, ex);
                    throw new Exception(ex.Message);
                } finally {
                    this.vssClient.Close();
                }
            }
            return false;
        }
    }
} 
