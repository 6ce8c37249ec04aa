/*
 * GetServers gives an empty list for a file whose folder does not exist yet. SaveServerName
 * creates that file and drops duplicates, keeping the order in which each server first appears.
 */
using System.Collections.Generic;
using System.IO;
using EvraRex.MarsOne.Framework;
using Xunit;

namespace MarsOne.Tests
{
    public class ServerListTests
    {
        [Fact]
        public void ServersAreKeptOnceInTheOrderGiven()
        {
            string file = Path.Combine(History.NewFolder(), "servers", "ExportServers.txt");
            Assert.Empty(Check.GetServers(file));

            Check.SaveServerName(new List<string> { "svn://b/", "svn://a/", "svn://b/" }, file);
            Assert.Equal(new[] { "svn://b/", "svn://a/" }, Check.GetServers(file));
        }
    }
}
