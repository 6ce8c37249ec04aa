/*
 * Command-line entry that picks a verb from the first argument and runs one piece of the product
 * with the remaining arguments. localize prints the text the Active localizers give for each
 * Enum.Name id. skin prints a skin's info. ssms drives the add-in proxy through SsmsHost. export
 * opens the export window on a history read from a tab-separated file. Main returns 0 once a verb
 * has run, and 2 with a usage line when the verb is unknown or when ssms or export lacks exactly
 * two more arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit.Localization;
using EvraRex.MarsOne.ExportHistory;
using EvraRex.MarsOne.Framework;

namespace MarsOne.Examples
{
    /// <summary>
    /// Starts each part as its users do: localize ID..., skin, ssms VERSION COMMAND,
    /// export DBNAME HISTORYFILE.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The export verb runs a Windows Forms message loop, which needs a single-threaded
        /// apartment.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // With no arguments FirstOrDefault gives null, which matches no case and falls to the
            // usage line.
            switch (args.FirstOrDefault())
            {
                case "localize":
                    // Runs before the lookups, so every Localize call reads the Active localizers
                    // as Initialize leaves them.
                    GarroRel.DXLocalActive.Initialize();
                    foreach (string id in args.Skip(1))
                    {
                        Console.WriteLine(id + " = " + Localize(id));
                    }
                    return 0;
                case "skin":
                    Console.WriteLine(string.Join(" ", new DevExpress.UserSkins.Office2013().SkinInfo1));
                    return 0;
                // The when guard sends "ssms 2008" with no command to default, giving the usage
                // line and 2 rather than an index error.
                case "ssms" when args.Length == 3:
                    Console.WriteLine(SsmsHost.Run(args[1], args[2]));
                    return 0;
                case "export" when args.Length == 3:
                    // ReadHistory runs first, so a malformed file throws before any window opens;
                    // Application.Run returns only when the form closes.
                    Application.Run(new FrmExport(ReadHistory(args[1], args[2])));
                    return 0;
                default:
                    Console.Error.WriteLine("usage: localize Enum.Name... | skin | ssms VERSION COMMAND | export DBNAME HISTORYFILE");
                    return 2;
            }
        }

        /// <summary>
        /// The text that the Active localizer of the id's enum gives, for an id such as StringId.OK.
        /// </summary>
        public static string Localize(string id)
        {
            // For StringId.OK, parts is ["StringId", "OK"]; text after a second dot is ignored,
            // and an id with no dot throws IndexOutOfRangeException at parts[1].
            string[] parts = id.Split('.');
            switch (parts[0])
            {
                case nameof(StringId):
                    // Enum.Parse is case-sensitive and throws ArgumentException for a name the
                    // enum lacks.
                    return Localizer.Active.GetLocalizedString((StringId)Enum.Parse(typeof(StringId), parts[1]));
                case nameof(AccStringId):
                    return AccLocalizer.Active.GetLocalizedString((AccStringId)Enum.Parse(typeof(AccStringId), parts[1]));
                case nameof(RichEditExtensionsStringId):
                    return RichEditExtensionsLocalizer.Active.GetLocalizedString((RichEditExtensionsStringId)Enum.Parse(typeof(RichEditExtensionsStringId), parts[1]));
                default:
                    throw new ArgumentException("unknown id " + id);
            }
        }

        /// <summary>
        /// Reads a tab-separated history: changeset id, comment, object id, object type, object
        /// name, change type, content; one object change a line.
        /// </summary>
        public static ExportHistoryData ReadHistory(string dbName, string historyFile)
        {
            List<ObjectChangeSet> changeSets = new List<ObjectChangeSet>();
            List<ObjectChange> changes = new List<ObjectChange>();
            // Blank lines are skipped. A line with fewer than seven fields throws at the first
            // missing index, and anything after a seventh tab is dropped, so content cannot hold a
            // tab.
            foreach (string[] fields in File.ReadAllLines(historyFile).Where(line => line.Length > 0).Select(line => line.Split('\t')))
            {
                int id = int.Parse(fields[0]);
                // A changeset is registered on its first line only: its comment comes from that
                // line, and sets keep first-appearance order.
                if (!changeSets.Any(changeSet => changeSet.Id == id))
                {
                    changeSets.Add(new ObjectChangeSet { Id = id, Comment = fields[1] });
                }
                changes.Add(new ObjectChange
                {
                    ChangeSetID = id,
                    ObjectID = Guid.Parse(fields[2]),
                    ObjectType = (ObjectType)Enum.Parse(typeof(ObjectType), fields[3]),
                    ObjectName = fields[4],
                    ChangeType = (ChangeType)Enum.Parse(typeof(ChangeType), fields[5]),
                    Content = fields[6]
                });
            }
            // The changes reach the Edition in file order, which is the order
            // GetObjectChangeFromSetID later returns.
            return new ExportHistoryData(changeSets, new Edition(new MasterDataService { DBName = dbName }, changes));
        }
    }
}
