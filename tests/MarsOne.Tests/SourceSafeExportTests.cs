/*
 * Exports the sample history into a file-based SourceSafe database, then opens that database
 * directly to check it. The result must hold each object's last script, the deleted view and the
 * changeset comments. A second export from a longer history resumes after the last exported
 * version. A missing srcsafe.ini reports -1 and no connection.
 */
using System.IO;
using System.Linq;
using EvraRex.MarsOne.ExportHistory;
using Microsoft.VisualStudio.SourceSafe.Interop;
using Xunit;

namespace MarsOne.Tests
{
    public class SourceSafeExportTests
    {
        [Fact]
        public void ExportLeavesEachObjectsLastContentAndTheComments()
        {
            string database = History.NewFolder();
            string ini = Path.Combine(database, "srcsafe.ini");
            // An empty srcsafe.ini and a data/Proj folder are the only setup the database folder
            // gets before ExportToVSS opens it.
            File.WriteAllText(ini, "");
            Directory.CreateDirectory(Path.Combine(database, "data", "Proj"));
            // The static RootPath is set to a new folder, so this export's working files start
            // empty.
            Export.RootPath = History.NewFolder();
            ExportToVSS export = new ExportToVSS(History.Read(History.First), ini, "$/Proj", "user", "secret");

            Assert.True(export.CanConnected());
            // A project that has never been exported reports 0, and Commit(0) then exports
            // versions 1 to 3.
            Assert.Equal(0, export.GetLastExportVersion());
            Assert.True(export.Commit(0), export.ErrorInfo);

            VSSDatabaseClass vss = new VSSDatabaseClass();
            vss.Open(ini, "user", "secret");
            string local = Path.Combine(History.NewFolder(), "Customer.sql");
            // Get copies the item's current content to the local path passed by reference.
            vss.get_VSSItem("$/Proj/SalesDB/Tables/Customer.sql", false).Get(ref local, 0);
            Assert.Equal("CREATE TABLE Customer (Id int, Name nvarchar(50))", File.ReadAllText(local));
            // Passing true includes deleted items, which the view now is. It lies under
            // CustomerView.sql, the name in its CREATE script, not the names in its history rows.
            Assert.True(vss.get_VSSItem("$/Proj/SalesDB/Views/CustomerView.sql", true).Deleted);
            vss.Close();

            // Comments are gathered from every .comment file anywhere under the database folder,
            // in whatever order GetFiles returns them.
            string comments = string.Join("\n", Directory.GetFiles(database, "*.comment", SearchOption.AllDirectories).Select(File.ReadAllText));
            Assert.Contains("新建表和视图", comments);
            Assert.Contains("修改表", comments);
            Assert.Contains("删除视图", comments);
            // After the export the last version reads 3, from the history's last record.
            Assert.Equal(3, export.GetLastExportVersion());

            Export.RootPath = History.NewFolder();
            ExportToVSS later = new ExportToVSS(History.Read(History.Later), ini, "$/Proj", "user", "secret");
            Assert.True(later.CanConnected());
            // Commit starts from the stored version 3, so only version 4's procedure is added.
            Assert.True(later.Commit(later.GetLastExportVersion()), later.ErrorInfo);
            vss.Open(ini, "user", "secret");
            vss.get_VSSItem("$/Proj/SalesDB/StoredProcedures/GetCustomer.sql", false).Get(ref local, 0);
            Assert.Equal("CREATE PROCEDURE GetCustomer AS SELECT 1", File.ReadAllText(local));
            vss.Close();
            Assert.Equal(4, later.GetLastExportVersion());
        }

        [Fact]
        public void MissingDatabaseCannotBeConnected()
        {
            ExportToVSS export = new ExportToVSS(History.Read(History.First), Path.Combine(History.NewFolder(), "srcsafe.ini"), "$/Proj", "user", "secret");
            // The version is asked for before any connection and is -1 because the ini does not
            // exist.
            Assert.Equal(-1, export.GetLastExportVersion());
            Assert.False(export.CanConnected());
        }
    }
}
