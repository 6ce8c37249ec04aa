/*
 * Registers and removes a Management Studio add-in descriptor as part of a setup package's install
 * actions. Install lets the base installer run first, then writes an .AddIn XML file into the
 * shared AddIns folder under common application data, pointing its Assembly element at the folder
 * this installer's assembly was loaded from. Uninstall and rollback both delete that same file, so
 * the path built in both helper methods must stay identical.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;

namespace EvraRex.MarsOne.InstallCompenent
{
    /// <summary>
    /// RunInstaller(true) lets installutil and setup custom actions discover and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class TimeInstaller : Installer
    {
        private System.ComponentModel.IContainer components;

        public TimeInstaller()
        {
            InitializeComponent();
        }

        protected override void OnAfterUninstall(IDictionary savedState)
        {
            this.DeleteAddinFile();
            base.OnAfterUninstall(savedState);
        }

        public override void Rollback(IDictionary savedState)
        {
            // Rollback can follow a failed Install before the file was written; the existence
            // check in DeleteAddinFile makes that harmless.
            this.DeleteAddinFile();
            base.Rollback(savedState);
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // Written only after base.Install succeeds, so a failure there throws before any file
            // exists.
            this.CreateAddinFile();
        }

        private void CreateAddinFile()
        {
            string addinFileElement = @"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""no""?>
                        <Extensibility xmlns=""http://schemas.microsoft.com/AutomationExtensibility"">
	                        <HostApplication>
		                        <Name>Microsoft SQL Server Management Studio</Name>
		                        <Version>*</Version>
	                        </HostApplication>
	                        <Addin>
		                        <FriendlyName>Source Safe for SQL Server</FriendlyName>
		                        <Description>Source Safe for SQL Server</Description>
		                        <Assembly>{0}\MarsOne.Addin2012.dll</Assembly>
		                        <FullClassName>EvraRex.MarsOne.Addin2012.Connect</FullClassName>
		                        <LoadBehavior>1</LoadBehavior>
		                        <CommandPreload>1</CommandPreload>
		                        <CommandLineSafe>0</CommandLineSafe>
	                        </Addin>
                        </Extensibility>";

            // Fills the single {0} placeholder; an assembly at C:\Tools\Setup.dll yields
            // C:\Tools\MarsOne.Addin2012.dll.
            addinFileElement = string.Format(addinFileElement, System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location));

            //默认安装路径
            string addinFilename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Microsoft\MSEnvShared\AddIns";
            // Does nothing when the folder already exists.
            Directory.CreateDirectory(addinFilename);//create directory.

            // Append is false, so reinstalling overwrites the file.
            using (StreamWriter sw = new StreamWriter(addinFilename + @"\EvraRex.SourceSafeforSQLServer.2012.AddIn", false))
            {
                sw.Write(addinFileElement);
            }
        }

        private void DeleteAddinFile()
        {
            string addinFilename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\Microsoft\MSEnvShared\AddIns\EvraRex.SourceSafeforSQLServer.2012.AddIn";
            if (File.Exists(addinFilename))
            {
                File.Delete(addinFilename);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
