/*
 * Exports the sample history to a new local Subversion repository with one commit per version,
 * checks the commit log and file contents through the svn command line, and then resumes with a
 * longer history. The last exported version is read back from the repository, so a new export with
 * a fresh working folder still starts after version 3. A repository URL that does not exist fails
 * to connect, reports -1, and fails Commit with an error naming the path.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using EvraRex.MarsOne.ExportHistory;
using Xunit;

namespace MarsOne.Tests
{
    public class SubversionExportTests
    {
        private static string NewRepository()
        {
            string repository = History.NewFolder();
            History.Run("svnadmin", "create \"" + repository + "\"");
            return new Uri(repository).AbsoluteUri;
        }

        [Fact]
        public void ExportCommitsEachChangesetThenResumesAfterIt()
        {
            string url = NewRepository();
            Export.RootPath = History.NewFolder();
            // The URL is passed with a trailing slash.
            ExportToSVN export = new ExportToSVN(History.Read(History.First), url + "/", "user", "secret");

            Assert.True(export.CanConnected());
            Assert.Equal(0, export.GetLastExportVersion());
            Assert.True(export.Commit(0), export.ErrorInfo);

            // Messages lists the newest commit first, so the three comments appear in the reverse
            // of the history's order.
            Assert.Equal(new[] { "删除视图", "修改表", "新建表和视图" }, Messages(url));
            Assert.EndsWith("CREATE TABLE Customer (Id int, Name nvarchar(50))", History.Run("svn", "cat " + url + "/SalesDB/Tables/Customer.sql"));
            // svn list exits with 0 and prints nothing, so the Views folder still exists but the
            // deleted view is gone.
            Assert.Equal("", History.Run("svn", "list " + url + "/SalesDB/Views"));
            Assert.Equal(3, export.GetLastExportVersion());

            Export.RootPath = History.NewFolder();
            ExportToSVN later = new ExportToSVN(History.Read(History.Later), url + "/", "user", "secret");
            // A fresh RootPath still gives 3, so the version comes from the repository and not
            // from local files.
            Assert.Equal(3, later.GetLastExportVersion());
            Assert.True(later.Commit(3), later.ErrorInfo);

            Assert.Equal("新建存储过程", Messages(url).First());
            // Four commits in all show that versions 1 to 3 were not committed again.
            Assert.Equal(4, Messages(url).Length);
            Assert.EndsWith("CREATE PROCEDURE GetCustomer AS SELECT 1", History.Run("svn", "cat " + url + "/SalesDB/StoredProcedures/GetCustomer.sql"));
            Assert.Equal(4, later.GetLastExportVersion());
        }

        [Fact]
        public void MissingRepositoryCannotBeConnectedAndFailsTheExport()
        {
            // The URL names a path that was never created as a repository.
            string url = new Uri(History.NewFolder()).AbsoluteUri + "/missing/";
            Export.RootPath = History.NewFolder();
            ExportToSVN export = new ExportToSVN(History.Read(History.First), url, "user", "secret");

            Assert.False(export.CanConnected());
            Assert.Equal(-1, export.GetLastExportVersion());
            Assert.False(export.Commit(0));
            Assert.Contains("missing", export.ErrorInfo);
        }

        /// <summary>
        /// The commit messages, newest first.
        /// </summary>
        private static string[] Messages(string url)
        {
            // The non-greedy pattern captures each message separately, and since . does not match
            // a newline only single-line messages are found.
            return Regex.Matches(History.Run("svn", "log --xml " + url), "<msg>(.*?)</msg>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
