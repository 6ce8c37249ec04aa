/*
 * Exports the sample history to a Team Foundation server that these tests see as a local folder.
 * Each changeset's comment appears as $changesets/n.txt under it, the project's files appear under
 * Proj/SalesDB, and a LastExportVersion file there records the last exported version. The first
 * test commits versions 1 to 3, then resumes with version 4 from a new working folder. The second
 * runs with the working folder as the current directory, and the third covers a missing server and
 * an unreadable marker.
 */
using System;
using System.IO;
using System.Linq;
using EvraRex.MarsOne.ExportHistory;
using Xunit;

namespace MarsOne.Tests
{
    public class TeamFoundationExportTests
    {
        [Fact]
        public void ExportChecksInEachChangesetWithItsComment()
        {
            string server = History.NewFolder();
            // The Proj folder stands for the $/Proj server path that the export checks into.
            Directory.CreateDirectory(Path.Combine(server, "Proj"));
            Export.RootPath = History.NewFolder();
            ExportToTFS export = new ExportToTFS(History.Read(History.First), new Uri(server).AbsoluteUri, "$/Proj", "user", "secret");

            Assert.True(export.CanConnected());
            Assert.Equal(0, export.GetLastExportVersion());
            Assert.True(export.Commit(0), export.ErrorInfo);

            // Changesets 1 to 3 are read in order, and here their numbers match the history
            // versions.
            string[] comments = Enumerable.Range(1, 3).Select(n => File.ReadAllText(Path.Combine(server, "$changesets", n + ".txt"))).ToArray();
            Assert.Equal(new[] { "新建表和视图", "修改表", "删除视图" }, comments);
            // No fourth changeset shows that nothing beyond the history's last version was checked
            // in.
            Assert.False(File.Exists(Path.Combine(server, "$changesets", "4.txt")));
            string db = Path.Combine(server, "Proj", History.DBName);
            Assert.Equal("CREATE TABLE Customer (Id int, Name nvarchar(50))", File.ReadAllText(Path.Combine(db, "Tables", "Customer.sql")));
            // The Views folder exists but holds no files once the view's delete is checked in.
            Assert.Empty(Directory.GetFiles(Path.Combine(db, "Views")));
            // The marker holds the version as plain text, "3" here.
            Assert.Equal("3", File.ReadAllText(Path.Combine(db, "LastExportVersion")));
            Assert.Equal(3, export.GetLastExportVersion());

            // A later export works in a new folder and a new workspace, after the last changeset.
            Export.RootPath = History.NewFolder();
            ExportToTFS later = new ExportToTFS(History.Read(History.Later), new Uri(server).AbsoluteUri, "$/Proj", "user", "secret");
            Assert.True(later.CanConnected());
            Assert.True(later.Commit(later.GetLastExportVersion()), later.ErrorInfo);
            // The resumed export adds changeset 4 with the new version's comment and does not
            // repeat the first three.
            Assert.Equal("新建存储过程", File.ReadAllText(Path.Combine(server, "$changesets", "4.txt")));
            Assert.Equal("CREATE PROCEDURE GetCustomer AS SELECT 1", File.ReadAllText(Path.Combine(db, "StoredProcedures", "GetCustomer.sql")));
            Assert.Equal(4, later.GetLastExportVersion());
        }

        [Fact]
        public void ExportRunFromItsOwnFolderUsesTheWorkspaceFoundThere()
        {
            string server = History.NewFolder();
            Directory.CreateDirectory(Path.Combine(server, "Proj"));
            Export.RootPath = History.NewFolder();
            // The old current directory is kept and restored in finally, so a failed assert cannot
            // leave the rest of the run in the working folder.
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Export.RootPath;
            try
            {
                ExportToTFS export = new ExportToTFS(History.Read(History.First), new Uri(server).AbsoluteUri, "$/Proj", "user", "secret");
                Assert.True(export.CanConnected());
                Assert.True(export.Commit(0), export.ErrorInfo);
            }
            finally
            {
                Environment.CurrentDirectory = current;
            }
            // The marker still records 3 when the export ran from inside its own working folder.
            Assert.Equal("3", File.ReadAllText(Path.Combine(server, "Proj", History.DBName, "LastExportVersion")));
        }

        [Fact]
        public void MissingServerOrUnreadableMarkerGivesNoVersion()
        {
            string server = History.NewFolder();
            // Appending /missing points the URL at a folder that does not exist.
            ExportToTFS missing = new ExportToTFS(History.Read(History.First), new Uri(server).AbsoluteUri + "/missing", "$/Proj", "user", "secret");
            Assert.False(missing.CanConnected());

            Directory.CreateDirectory(Path.Combine(server, "Proj", History.DBName));
            // A marker whose text is not a number gives -1, although the server itself connects.
            File.WriteAllText(Path.Combine(server, "Proj", History.DBName, "LastExportVersion"), "three");
            ExportToTFS export = new ExportToTFS(History.Read(History.First), new Uri(server).AbsoluteUri, "$/Proj", "user", "secret");
            Assert.True(export.CanConnected());
            Assert.Equal(-1, export.GetLastExportVersion());
        }
    }
}
