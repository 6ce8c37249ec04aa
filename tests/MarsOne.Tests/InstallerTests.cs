/*
 * Runs Mono's installutil on the install component and checks the .AddIn file it leaves in common
 * application data. An install writes the file with the assembly path built from the folder it ran
 * in, and an uninstall deletes the file. A Chinese folder name is read back through an XML parser
 * to show that the path survives unchanged. A rollback with no earlier install must finish without
 * leaving a file.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Xml;
using EvraRex.MarsOne.InstallCompenent;
using Xunit;

namespace MarsOne.Tests
{
    public class InstallerTests
    {
        /// <summary>
        /// This is the one .AddIn file that every test here inspects.
        /// </summary>
        private static readonly string AddinFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Microsoft", "MSEnvShared", "AddIns", "EvraRex.SourceSafeforSQLServer.2012.AddIn");

        /// <summary>
        /// A fixed path to the Mono 4.5 installutil, run through mono.
        /// </summary>
        private const string InstallUtil = "/usr/lib/mono/4.5/installutil.exe";

        [Fact]
        public void InstallWritesTheAddInFileAndUninstallRemovesIt()
        {
            // Mono's installutil takes an argument that begins with / for a switch, so the assembly
            // is named from its own folder.
            string folder = Path.GetDirectoryName(typeof(TimeInstaller).Assembly.Location);
            History.Run("mono", InstallUtil + " EvraRex.MarsOne.InstallCompenent.dll", folder);
            // The path is the run folder joined to the add-in DLL name with a backslash, whatever
            // the platform's separator.
            Assert.Contains("<Assembly>" + folder + @"\MarsOne.Addin2012.dll</Assembly>", File.ReadAllText(AddinFile));

            History.Run("mono", InstallUtil + " /u EvraRex.MarsOne.InstallCompenent.dll", folder);
            Assert.False(File.Exists(AddinFile));

            // A folder with Chinese characters reads back as it was written.
            string chinese = Path.Combine(History.NewFolder(), "数据库工具");
            Directory.CreateDirectory(chinese);
            File.Copy(Path.Combine(folder, "EvraRex.MarsOne.InstallCompenent.dll"), Path.Combine(chinese, "EvraRex.MarsOne.InstallCompenent.dll"));
            History.Run("mono", InstallUtil + " EvraRex.MarsOne.InstallCompenent.dll", chinese);
            XmlDocument addin = new XmlDocument();
            // Loading the file as XML checks that the non-ASCII path was written in an encoding
            // the parser reads back exactly.
            addin.Load(AddinFile);
            Assert.Equal(chinese + @"\MarsOne.Addin2012.dll", addin.GetElementsByTagName("Assembly")[0].InnerText);
            History.Run("mono", InstallUtil + " /u EvraRex.MarsOne.InstallCompenent.dll", chinese);
        }

        [Fact]
        public void RollbackWithNoFileCompletes()
        {
            // A fresh installer with an empty saved state runs Rollback directly, without
            // installutil.
            new TimeInstaller { Context = new InstallContext() }.Rollback(new Hashtable());
            Assert.False(File.Exists(AddinFile));
        }
    }
}
