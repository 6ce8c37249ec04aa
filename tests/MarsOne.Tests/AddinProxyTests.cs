/*
 * Drives SsmsHost.Run with a host version string and a command name, and checks the status text
 * the add-in proxy reports. Version 2007.0100 is served only by the Addin2008 command and
 * 2009.0100 only by Addin2008R2. A host given an object that is not an add-in handles nothing and
 * appends the failure to the local log.
 */
using System.IO;
using EvraRex.MarsOne.Framework;
using MarsOne.Examples;
using Xunit;

namespace MarsOne.Tests
{
    public class AddinProxyTests
    {
        /// <summary>
        /// The text Run gives back when the proxy handled the command.
        /// </summary>
        private const string Handled = "status=3 handled=True";
        /// <summary>
        /// The text Run gives back when no build took the command.
        /// </summary>
        private const string Untouched = "status=vsCommandStatusUnsupported handled=False";

        [Fact]
        public void HostVersionChoosesTheBuild()
        {
            Assert.Equal(Handled, SsmsHost.Run("2007.0100", "EvraRex.MarsOne.Addin2008.Connect.Export"));
            Assert.Equal(Untouched, SsmsHost.Run("2007.0100", "EvraRex.MarsOne.Addin2008R2.Connect.Export"));
            Assert.Equal(Handled, SsmsHost.Run("2009.0100", "EvraRex.MarsOne.Addin2008R2.Connect.Export"));
            Assert.Equal(Untouched, SsmsHost.Run("2009.0100", "EvraRex.MarsOne.Addin2008.Connect.Export"));
        }

        [Fact]
        public void WrongAddInObjectLeavesTheProxyInertAndIsLogged()
        {
            // The log's length before the run is kept, so only text written by this run is
            // searched; it is 0 when the log does not exist yet.
            int logged = File.Exists(LocalLogger.LogFile) ? File.ReadAllText(LocalLogger.LogFile).Length : 0;

            Assert.Equal(Untouched, SsmsHost.Run(SsmsHost.CreateDte("2007.0100"), "not an add-in", "EvraRex.MarsOne.Addin2008.Connect.Export"));

            string log = File.ReadAllText(LocalLogger.LogFile).Substring(logged);
            Assert.Contains("Proxy For SSMS 2008 AND SSMS 2008 R2 Fail.", log);
            Assert.Contains("InvalidCastException", log);
        }
    }
}
