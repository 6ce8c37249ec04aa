/*
 * Runs a wizard that exports stored history to a chosen version-control target (Subversion, Team
 * Foundation Server or Visual SourceSafe) on a background thread. On load, the server drop-down is
 * filled from a locally saved list. Pressing Next on the server page, or the test button, runs
 * PageSelectServerIsPassed, which does the following in order: checks the fields, clears the old
 * working folder, normalises the paths, picks a fresh working folder, builds the exporter for the
 * chosen index, checks the connection, saves the server list and subscribes to progress. Showing
 * the exporting page starts the worker, which reads the last exported version and commits from it,
 * while Exported callbacks push progress to the UI through Invoke. The isCompleted flag and the
 * worker's CancellationPending flag decide how closing behaves.
 */
using EvraRex.MarsOne.Framework;
using EvraRex.MarsOne.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace EvraRex.MarsOne.ExportHistory
{
    /// <summary>
    /// Pages run welcome, server, exporting, completion, as set by Pages.AddRange in
    /// InitializeComponent rather than by the order the pages are added to Controls.
    /// </summary>
    public class FrmExport : SkinForm
    {
        private IContainer components;

        private DevExpress.XtraWizard.WizardControl wizardControl1;

        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;

        private DevExpress.XtraWizard.WizardPage pageSelectServer;

        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;

        private DevExpress.XtraWizard.WizardPage pageExporting;

        private DevExpress.XtraEditors.ComboBoxEdit cbServerType;

        private DevExpress.XtraEditors.LabelControl labelControl1;

        private DevExpress.XtraEditors.LabelControl labelControl2;

        private DevExpress.XtraEditors.LabelControl labelControl3;

        private DevExpress.XtraEditors.LabelControl labelControl4;

        private DevExpress.XtraEditors.TextEdit tbPassWord;

        private DevExpress.XtraEditors.TextEdit tbUserName;

        private DevExpress.XtraEditors.LabelControl labelControl8;

        private DevExpress.XtraEditors.LabelControl lblVersion;

        private DevExpress.XtraEditors.LabelControl lblItem;

        private DevExpress.XtraEditors.LabelControl labelControl10;

        private DevExpress.XtraEditors.ProgressBarControl proItem;

        private DevExpress.XtraEditors.ProgressBarControl proVersion;

        private DevExpress.XtraEditors.LabelControl lblItemCount;

        private DevExpress.XtraEditors.LabelControl lblVersionCount;

        private BackgroundWorker backgroundWorker1;

        private DevExpress.XtraEditors.PanelControl pnlProject;

        private DevExpress.XtraEditors.TextEdit tbProjectPath;

        private DevExpress.XtraEditors.LabelControl labelControl9;

        private DevExpress.XtraEditors.LabelControl labelControl11;

        private DevExpress.XtraEditors.LabelControl lblServerEx;

        private DevExpress.XtraEditors.SimpleButton btnTestConnected;

        private DevExpress.XtraEditors.MRUEdit cbServerPath;

        private ExportHistoryData historyData;

        /// <summary>
        /// 导出工具类
        /// </summary>
        private Export export;

        /// <summary>
        /// Set by Finish and by worker completion. While it is false, FormClosing asks for
        /// confirmation.
        /// </summary>
        private bool isCompleted;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. The target box starts on "Subversion" with the project
        /// panel hidden, which matches case 0 of cbServerType_SelectedIndexChanged. The target box
        /// disables free text, so only its three items can be chosen.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FrmExport));
            this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.pageSelectServer = new DevExpress.XtraWizard.WizardPage();
            this.cbServerPath = new DevExpress.XtraEditors.MRUEdit();
            this.btnTestConnected = new DevExpress.XtraEditors.SimpleButton();
            this.lblServerEx = new DevExpress.XtraEditors.LabelControl();
            this.pnlProject = new DevExpress.XtraEditors.PanelControl();
            this.tbProjectPath = new DevExpress.XtraEditors.TextEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.tbPassWord = new DevExpress.XtraEditors.TextEdit();
            this.tbUserName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cbServerType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.pageExporting = new DevExpress.XtraWizard.WizardPage();
            this.proItem = new DevExpress.XtraEditors.ProgressBarControl();
            this.proVersion = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblItem = new DevExpress.XtraEditors.LabelControl();
            this.lblVersion = new DevExpress.XtraEditors.LabelControl();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.lblItemCount = new DevExpress.XtraEditors.LabelControl();
            this.lblVersionCount = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.backgroundWorker1 = new BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.pageSelectServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbServerPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlProject)).BeginInit();
            this.pnlProject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbProjectPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPassWord.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbUserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServerType.Properties)).BeginInit();
            this.pageExporting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.proItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.proVersion.Properties)).BeginInit();
            base.SuspendLayout();
            this.wizardControl1.CancelText = "取消(&C)";
            this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl1.Controls.Add(this.pageSelectServer);
            this.wizardControl1.Controls.Add(this.completionWizardPage1);
            this.wizardControl1.Controls.Add(this.pageExporting);
            this.wizardControl1.Dock = DockStyle.Fill;
            this.wizardControl1.FinishText = "完成(&F)";
            this.wizardControl1.Image = (Image)componentResourceManager.GetObject("wizardControl1.Image");
            this.wizardControl1.ImageLayout = ImageLayout.Tile;
            this.wizardControl1.ImageWidth = 135;
            this.wizardControl1.Location = new Point(0, 0);
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.NextText = "下一步(&N) >";
            this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[]
            {
                this.welcomeWizardPage1,
                this.pageSelectServer,
                this.pageExporting,
                this.completionWizardPage1
            });
            this.wizardControl1.PreviousText = "< 上一步(&B)";
            this.wizardControl1.Size = new Size(531, 407);
            this.wizardControl1.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.wizardControl1_SelectedPageChanged);
            this.wizardControl1.FinishClick += new CancelEventHandler(this.wizardControl1_FinishClick);
            this.wizardControl1.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.wizardControl1_NextClick);
            this.welcomeWizardPage1.IntroductionText = "利用此向导可简单的将Source Safe for SQL Server\r\n的历史记录导入到多种版本控制系统(SVN，TFS，VSS)，以便您更好的管理数据库历史记录数据。";
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            this.welcomeWizardPage1.ProceedText = "如果要继续，请点击下一步";
            this.welcomeWizardPage1.Size = new Size(364, 274);
            this.welcomeWizardPage1.Text = "欢迎使用历史记录导出向导";
            this.pageSelectServer.Controls.Add(this.cbServerPath);
            this.pageSelectServer.Controls.Add(this.btnTestConnected);
            this.pageSelectServer.Controls.Add(this.lblServerEx);
            this.pageSelectServer.Controls.Add(this.pnlProject);
            this.pageSelectServer.Controls.Add(this.tbPassWord);
            this.pageSelectServer.Controls.Add(this.tbUserName);
            this.pageSelectServer.Controls.Add(this.labelControl4);
            this.pageSelectServer.Controls.Add(this.labelControl3);
            this.pageSelectServer.Controls.Add(this.labelControl2);
            this.pageSelectServer.Controls.Add(this.cbServerType);
            this.pageSelectServer.Controls.Add(this.labelControl1);
            this.pageSelectServer.DescriptionText = "将历史记录导出到目标版本控制系统，点击下一步，将开始导出";
            this.pageSelectServer.Name = "pageSelectServer";
            this.pageSelectServer.Size = new Size(499, 262);
            this.pageSelectServer.Text = "选择目标";
            this.cbServerPath.Location = new Point(110, 48);
            this.cbServerPath.Name = "cbServerPath";
            this.cbServerPath.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            });
            this.cbServerPath.Size = new Size(288, 21);
            this.cbServerPath.TabIndex = 8;
            this.btnTestConnected.Location = new Point(23, 219);
            this.btnTestConnected.Name = "btnTestConnected";
            this.btnTestConnected.Size = new Size(90, 28);
            this.btnTestConnected.TabIndex = 7;
            this.btnTestConnected.Text = "测试连接";
            this.btnTestConnected.Click += new EventHandler(this.btnTestConnected_Click);
            this.lblServerEx.Location = new Point(110, 75);
            this.lblServerEx.Name = "lblServerEx";
            this.lblServerEx.Size = new Size(202, 14);
            this.lblServerEx.TabIndex = 6;
            this.lblServerEx.Text = "如：https://TESTSERVER1/svn/test/";
            this.pnlProject.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlProject.Controls.Add(this.tbProjectPath);
            this.pnlProject.Controls.Add(this.labelControl11);
            this.pnlProject.Controls.Add(this.labelControl9);
            this.pnlProject.Location = new Point(23, 158);
            this.pnlProject.Name = "pnlProject";
            this.pnlProject.Size = new Size(383, 48);
            this.pnlProject.TabIndex = 6;
            this.pnlProject.Visible = false;
            this.tbProjectPath.EditValue = "$/";
            this.tbProjectPath.Location = new Point(87, 3);
            this.tbProjectPath.Name = "tbProjectPath";
            this.tbProjectPath.Size = new Size(288, 21);
            this.tbProjectPath.TabIndex = 7;
            this.labelControl11.Location = new Point(87, 28);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new Size(123, 14);
            this.labelControl11.TabIndex = 6;
            this.labelControl11.Text = "如：$/TESTPROJECT1";
            this.labelControl9.Location = new Point(8, 6);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new Size(60, 14);
            this.labelControl9.TabIndex = 6;
            this.labelControl9.Text = "项目路径：";
            this.tbPassWord.Location = new Point(110, 128);
            this.tbPassWord.Name = "tbPassWord";
            this.tbPassWord.Properties.PasswordChar = '*';
            this.tbPassWord.Size = new Size(288, 21);
            this.tbPassWord.TabIndex = 5;
            this.tbUserName.Location = new Point(110, 96);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new Size(288, 21);
            this.tbUserName.TabIndex = 4;
            this.labelControl4.Location = new Point(31, 130);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(36, 14);
            this.labelControl4.TabIndex = 3;
            this.labelControl4.Text = "密码：";
            this.labelControl3.Location = new Point(31, 99);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(48, 14);
            this.labelControl3.TabIndex = 2;
            this.labelControl3.Text = "用户名：";
            this.labelControl2.Location = new Point(31, 53);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(72, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "服务器地址：";
            this.cbServerType.EditValue = "Subversion";
            this.cbServerType.Location = new Point(110, 16);
            this.cbServerType.Name = "cbServerType";
            this.cbServerType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            });
            this.cbServerType.Properties.Items.AddRange(new object[]
            {
                "Subversion",
                "Team Foundation Server",
                "Visual SourceSafe"
            });
            this.cbServerType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbServerType.Size = new Size(288, 21);
            this.cbServerType.TabIndex = 1;
            this.cbServerType.SelectedIndexChanged += new EventHandler(this.cbServerType_SelectedIndexChanged);
            this.labelControl1.Location = new Point(31, 19);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(36, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "目标：";
            this.completionWizardPage1.AllowBack = false;
            this.completionWizardPage1.AllowCancel = false;
            this.completionWizardPage1.FinishText = "您已经成功将历史记录导入到版本控制系统";
            this.completionWizardPage1.Name = "completionWizardPage1";
            this.completionWizardPage1.ProceedText = "请点击完成，关闭此向导";
            this.completionWizardPage1.Size = new Size(364, 274);
            this.completionWizardPage1.Text = "历史记录导入成功";
            this.pageExporting.AllowBack = false;
            this.pageExporting.AllowNext = false;
            this.pageExporting.Controls.Add(this.proItem);
            this.pageExporting.Controls.Add(this.proVersion);
            this.pageExporting.Controls.Add(this.lblItem);
            this.pageExporting.Controls.Add(this.lblVersion);
            this.pageExporting.Controls.Add(this.labelControl10);
            this.pageExporting.Controls.Add(this.lblItemCount);
            this.pageExporting.Controls.Add(this.lblVersionCount);
            this.pageExporting.Controls.Add(this.labelControl8);
            this.pageExporting.DescriptionText = "正在导出，请您耐心等待，或者取消导出";
            this.pageExporting.Name = "pageExporting";
            this.pageExporting.Size = new Size(499, 262);
            this.pageExporting.Text = "正在导出历史记录";
            this.pageExporting.UseWaitCursor = true;
            this.proItem.Location = new Point(47, 178);
            this.proItem.Name = "proItem";
            this.proItem.Size = new Size(398, 22);
            this.proItem.TabIndex = 1;
            this.proItem.UseWaitCursor = true;
            this.proVersion.Location = new Point(47, 60);
            this.proVersion.Name = "proVersion";
            this.proVersion.Size = new Size(398, 22);
            this.proVersion.TabIndex = 1;
            this.proVersion.UseWaitCursor = true;
            this.lblItem.Location = new Point(136, 151);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new Size(35, 14);
            this.lblItem.TabIndex = 0;
            this.lblItem.Text = "object";
            this.lblItem.UseWaitCursor = true;
            this.lblVersion.Location = new Point(136, 35);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(7, 14);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = "1";
            this.lblVersion.UseWaitCursor = true;
            this.labelControl10.Location = new Point(47, 151);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new Size(84, 14);
            this.labelControl10.TabIndex = 0;
            this.labelControl10.Text = "正在导出对象：";
            this.labelControl10.UseWaitCursor = true;
            this.lblItemCount.Location = new Point(215, 206);
            this.lblItemCount.Name = "lblItemCount";
            this.lblItemCount.Size = new Size(33, 14);
            this.lblItemCount.TabIndex = 0;
            this.lblItemCount.Text = "0/100";
            this.lblItemCount.UseWaitCursor = true;
            this.lblVersionCount.Location = new Point(215, 88);
            this.lblVersionCount.Name = "lblVersionCount";
            this.lblVersionCount.Size = new Size(33, 14);
            this.lblVersionCount.TabIndex = 0;
            this.lblVersionCount.Text = "0/100";
            this.lblVersionCount.UseWaitCursor = true;
            this.labelControl8.Location = new Point(47, 35);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new Size(84, 14);
            this.labelControl8.TabIndex = 0;
            this.labelControl8.Text = "正在导出版本：";
            this.labelControl8.UseWaitCursor = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.ClientSize = new Size(531, 407);
            base.Controls.Add(this.wizardControl1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            base.LookAndFeel.SkinName = "Blue";
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmExport";
            this.Text = "历史记录导出向导";
            base.FormClosing += new FormClosingEventHandler(this.FrmExport_FormClosing);
            base.Load += new EventHandler(this.FrmExport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.pageSelectServer.ResumeLayout(false);
            this.pageSelectServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbServerPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlProject)).EndInit();
            this.pnlProject.ResumeLayout(false);
            this.pnlProject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbProjectPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbPassWord.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbUserName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbServerType.Properties)).EndInit();
            this.pageExporting.ResumeLayout(false);
            this.pageExporting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.proItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.proVersion.Properties)).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public FrmExport()
        {
            this.InitializeComponent();
        }

        public FrmExport(ExportHistoryData historyData)
        {
            this.InitializeComponent();
            // historyData is handed to whichever exporter validation builds. The parameterless
            // constructor leaves it null.
            this.historyData = historyData;
        }

        /// <summary>
        /// 面板加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmExport_Load(object sender, EventArgs e)
        {
            //从本地获取服务器MRU列表
            List<string> serverNames = Check.GetServers(Check.ExportServerPath);
            if (serverNames.Count >= 0)
            {
                // Saved servers are added in the order the list returns them, and they become the
                // drop-down items that are written back after a successful check.
                foreach (string serverName in serverNames)
                {
                    this.cbServerPath.Properties.Items.Add(serverName);
                }
            }
            // The handler is attached once, on load.
            this.cbServerPath.Properties.AddingMRUItem += Properties_AddingMRUItem;
        }

        void Properties_AddingMRUItem(object sender, DevExpress.XtraEditors.Controls.AddingMRUItemEventArgs e)
        {
            // Cancelling every AddingMRUItem keeps typed text out of the editor's own list. The
            // list is filled only from the saved servers at load, and the current entry is written
            // to disk only after a connection check succeeds.
            e.Cancel = true;
        }

        /// <summary>
        /// 向导面板点击下一步时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wizardControl1_NextClick(object sender, DevExpress.XtraWizard.WizardCommandButtonClickEventArgs e)
        {
            // Setting Handled keeps the wizard on the server page when validation fails. On
            // success, validation has already built this.export for the exporting page.
            if (e.Page == this.pageSelectServer)
            {
                if (!PageSelectServerIsPassed())
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 检查选择服务器面板是否符合通过规则
        /// </summary>
        private bool PageSelectServerIsPassed()
        {
            //检查服务器相关设置是否符合规则
            if (this.cbServerPath.Text.Length == 0)
            {
                // The checks run top to bottom and stop at the first failure, so each click shows
                // at most one warning.
                MsgBox.Warn(this, StringCollection.Export_ServerNull, StringCollection.Caption);
                return false;
            }

            if (this.tbUserName.Text.Length == 0)
            {
                MsgBox.Warn(this, StringCollection.Export_UserNameNull, StringCollection.Caption);
                return false;
            }

            if (this.tbPassWord.Text.Length == 0)
            {
                MsgBox.Warn(this, StringCollection.Export_PassWordNull, StringCollection.Caption);
                return false;
            }

            //如果非SVN服务器，检查项目路径是否符合规则
            if (this.cbServerType.SelectedIndex != 0)
            {
                //不能为空
                if (this.tbProjectPath.Text.Length == 0)
                {
                    // This block runs for every index other than 0, so TFS and VSS share the same
                    // project path rules.
                    MsgBox.Warn(this, StringCollection.Export_ProjectNull, StringCollection.Caption);
                    return false;
                }

                //必须以$/开头
                if (!this.tbProjectPath.Text.StartsWith(@"$/"))
                {
                    // For example, "$/Proj" passes this check, "Proj" fails it, and "$/a\b" passes
                    // it but fails the next one.
                    MsgBox.Warn(this, StringCollection.Exprot_ProjectName_1, StringCollection.Caption);
                    return false;
                }

                //不能包含“\”
                if (this.tbProjectPath.Text.Contains(@"\"))
                {
                    MsgBox.Warn(this, StringCollection.Exprot_ProjectName_2, StringCollection.Caption);
                    return false;
                }
            }
            //清除数据
            if (Directory.Exists(Export.RootDirectPath))
            {
                try
                {
                    // The previous working folder is removed with cmd's "rd /s /q". A failure is
                    // only shown as a warning; validation carries on.
                    ExecCmdDel(Export.RootDirectPath);
                }
                catch (Exception ex)
                {
                    MsgBox.Warn(this, ex.Message, StringCollection.Caption);
                }
            }

            //获取新服务器路径,确保符合要求;
            //获取新项目路径，确保符合要求
            string newServerPath = this.cbServerPath.Text;
            // Both values start as the raw text, and only the one that matters for the chosen
            // target is normalised below.
            string newProjectPath = this.tbProjectPath.Text;

            //传入不同参数构造Export对象
            if (this.cbServerType.SelectedIndex == 0)
            {
                // SVN normalises only the server path, because the SVN exporter takes no project
                // path.
                newServerPath = this.GetNewServerPath(this.cbServerPath.Text);
            }
            else
            {
                newProjectPath = this.GetNewProjectPath(this.tbProjectPath.Text);
                // A project path of only "$/" trims to "$", which names no project.
                if (newProjectPath == @"$")
                {
                    MsgBox.Warn(this, StringCollection.Exprot_ProjectName_3, StringCollection.Caption);
                    return false;
                }
            }

            // Each run works in a new, randomly named folder under RootDirectPath. It is assigned
            // before the exporter is constructed and before the connection check.
            Export.RootPath = Path.Combine(Export.RootDirectPath, Path.GetRandomFileName());

            // Index 1 (TFS) and index 2 (VSS) get the same five arguments, in the same order;
            // index 0 (SVN) gets no project path. The default branch leaves this.export as it was.
            switch (this.cbServerType.SelectedIndex)
            {
                case 0:
                    //SVN：历史记录，服务器路径，用户名，密码
                    this.export = new ExportToSVN(this.historyData, newServerPath, this.tbUserName.Text, this.tbPassWord.Text);
                    break;
                case 1:
                    //TFS：历史记录，服务器路径，项目路径，用户名，密码
                    this.export = new ExportToTFS(this.historyData, newServerPath, newProjectPath, this.tbUserName.Text, this.tbPassWord.Text);
                    break;
                case 2:
                    this.export = new ExportToVSS(this.historyData, newServerPath, newProjectPath, this.tbUserName.Text, this.tbPassWord.Text);
                    break;
                default:
                    break;
            }

            //判断能否连接到版本控制系统
            if (!export.CanConnected())
            {
                // A failure here returns after RootPath has been set and the exporter built, but
                // the wizard stays on the server page, so the exporting page is not reached with
                // this exporter.
                MsgBox.Warn(this, StringCollection.Export_CannotCon, StringCollection.Caption);
                return false;
            }

            //将服务器MRU保存到本地
            List<string> serverNames = new List<string>();
            // The current server is placed ahead of the entries already listed before the list is
            // saved.
            serverNames.Add(this.cbServerPath.Text);
            // The existing items follow in their current order; the list is not de-duplicated
            // here.
            if (this.cbServerPath.Properties.Items.Count > 0)
            {
                foreach (object item in this.cbServerPath.Properties.Items)
                {
                    serverNames.Add(item.ToString());
                }
            }
            Check.SaveServerName(serverNames, Check.ExportServerPath);

            //导出事件
            this.export.Exported -= this.export_Exported;
            // Removing the handler before adding it means each progress event reaches
            // export_Exported once, even if this exporter was already subscribed.
            this.export.Exported += this.export_Exported;

            return true;
        }

        /// <summary>
        /// 运行命令行，删除由属性指定路径创建的文件夹
        /// </summary>
        /// <param name="dirPath"></param>
        private void ExecCmdDel(string dirPath)
        {
            // Starts a hidden cmd.exe, sends it the delete command and exit on standard input,
            // then waits. The path is wrapped in quotes so folders with spaces work. The exit code
            // and standard error are never read, so the caller's catch sees only exceptions thrown
            // while starting or talking to the process.
            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardInput = true;
            p.StartInfo.RedirectStandardOutput = true;
            p.StartInfo.RedirectStandardError = true;
            p.StartInfo.CreateNoWindow = true;
            p.Start();

            //删除文件夹命令
            p.StandardInput.WriteLine("rd /s /q \"" + dirPath + "\"");

            //退出命令行
            p.StandardInput.WriteLine("exit");
            // Reading standard output to the end before waiting keeps cmd from stalling on a full
            // output pipe.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();   //等待完成
            p.Dispose();

        }

        /// <summary>
        /// 格式化项目路径
        /// <remarks>以//、\\结尾的则去除最后两个,以/、\结尾的则去除最后一个</remarks>
        /// </summary>
        /// <param name="oldProjectPath">原始路径</param>
        /// <returns></returns>
        private string GetNewProjectPath(string oldProjectPath)
        {
            // "$/Proj//" and "$/Proj/" both become "$/Proj". "$/" becomes "$", which the caller
            // rejects.
            if (oldProjectPath.EndsWith(@"\\") || oldProjectPath.EndsWith(@"//"))
            {
                // Only one level is removed: "$/Proj///" becomes "$/Proj/", and "$/Proj\\" becomes
                // "$/Proj".
                return oldProjectPath.Substring(0, oldProjectPath.Length - 2);
            }
            else if (oldProjectPath.EndsWith(@"\") || oldProjectPath.EndsWith(@"/"))
            {
                return oldProjectPath.Substring(0, oldProjectPath.Length - 1);
            }
            return oldProjectPath;
        }

        /// <summary>
        /// 格式化服务器路径，如果不以\结束，就在末尾补上/
        /// </summary>
        /// <param name="oldServerPath"></param>
        /// <returns></returns>
        private string GetNewServerPath(string oldServerPath)
        {
            if (!oldServerPath.EndsWith(@"\"))
                return oldServerPath.TrimEnd('/') + @"/";
            else
                return oldServerPath;
        }

        /// <summary>
        /// 检查导出面板是否符合通过规则
        /// </summary>
        /// <returns></returns>
        private bool PageExportingIsPassed()
        {
            // this.export is null only if validation never built an exporter. The result is then
            // false with no ErrorInfo to show.
            if (this.export != null)
            {
                //检查获取历史记录版本最大ID
                int maxID = this.export.GetLastExportVersion();
                // A negative version is treated as failure, and the message is stored in ErrorInfo
                // for the completion page. Zero or more is handed to Commit.
                if (maxID >= 0)
                {
                    //开始将历史记录入库
                    return this.export.Commit(maxID);
                }
                else
                {
                    // A negative version means the last exported version could not be read; this
                    // message replaces whatever ErrorInfo held before.
                    this.export.ErrorInfo = StringCollection.Export_msg2;
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 导出一个版本后，产生委托事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void export_Exported(object sender, ExportEventArgs e)
        {
            // Closing the wizard cancels the worker; the export then stops here, before it
            // touches the closed form.
            if (this.backgroundWorker1.CancellationPending)
            {
                throw new OperationCanceledException();
            }

            //跨线程修改界面原素
            this.Invoke(new EventHandler((o, a) =>
            {
                // Invoke blocks the worker until this lambda has run on the UI thread, so labels
                // and bars update in step with the export. The version label's denominator is
                // MaxVersionNum, while the version bar's maximum is SumVersionCount.
                lblVersion.Text = e.CurrentVersionIndex.ToString();
                this.proVersion.Position = e.CurrentVersionIndex;
                this.proVersion.Properties.Maximum = e.SumVersionCount;
                this.lblVersionCount.Text = string.Format("{0}/{1}", e.CurrentVersionIndex, e.MaxVersionNum);

                // Unlike the version row, the item row uses SumItemCount for both the bar maximum
                // and the label's denominator.
                this.lblItem.Text = e.DBObject;
                this.proItem.Position = e.CurrentItemIndex;
                this.proItem.Properties.Maximum = e.SumItemCount;
                this.lblItemCount.Text = string.Format("{0}/{1}", e.CurrentItemIndex, e.SumItemCount);
            }));

        }

        /// <summary>
        /// 向导面板完成按钮点击，正式退出导出向导
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wizardControl1_FinishClick(object sender, CancelEventArgs e)
        {
            //退出导出向导
            this.isCompleted = true;
            // isCompleted is set before Close so that FrmExport_FormClosing does not ask for
            // confirmation on a normal finish.
            this.Close();
        }

        /// <summary>
        /// 向导面板取消按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wizardControl1_CancelClick(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// 当向导面板切换面板时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void wizardControl1_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            if (e.Page == this.pageExporting)
            {
                // The export starts as soon as the exporting page is shown. That page allows
                // neither Back nor Next, so it is left only when the worker completes or the form
                // is closed.
                this.backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 后台异步导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // On failure the completion page is retitled and shows export.ErrorInfo.
            // RunWorkerCompleted still moves to that page, so success and failure end on the same
            // page.
            if (!PageExportingIsPassed() && !this.backgroundWorker1.CancellationPending)
            {
                // The completion page text is changed on the UI thread here. RunWorkerCompleted
                // runs after DoWork returns, so these values are in place before that page is
                // shown.
                this.Invoke(new EventHandler((o, a) =>
                {
                    this.completionWizardPage1.Text = StringCollection.Export_Fail;
                    this.completionWizardPage1.FinishText = this.export.ErrorInfo;
                }));
            }
        }

        /// <summary>
        /// 后台异步完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A closed wizard shows no page.
            if (this.backgroundWorker1.CancellationPending)
            {
                return;
            }
            // e.Error holds any exception DoWork let escape, such as one thrown from Commit. Its
            // message then replaces the completion text, overriding any ErrorInfo written by
            // DoWork. When cancellation is pending, the return above has already been taken, so an
            // OperationCanceledException from export_Exported never reaches this point.
            if (e.Error != null)
            {
                this.completionWizardPage1.Text = StringCollection.Export_Fail;
                this.completionWizardPage1.FinishText = e.Error.Message;
            }
            //完成，到最后一个面板
            this.wizardControl1.SelectedPage = this.completionWizardPage1;
            // Once the worker has finished, closing the form no longer asks for confirmation.
            this.isCompleted = true;
        }

        /// <summary>
        /// 向导面板，选择服务器类型改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbServerType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The project path panel is shown only for TFS and VSS. The example text under the
            // server box follows the chosen target.
            switch (this.cbServerType.SelectedIndex)
            {
                case 0:
                    this.pnlProject.Visible = false;
                    this.lblServerEx.Text = StringCollection.Export_ex_svn;
                    break;
                case 1:
                    this.pnlProject.Visible = true;
                    this.lblServerEx.Text = StringCollection.Export_ex_tfs;
                    break;
                case 2:
                    this.pnlProject.Visible = true;
                    this.lblServerEx.Text = StringCollection.Export_ex_vss;
                    break;
                default:
                    // This branch covers any index outside 0–2 and treats it like Subversion for
                    // display.
                    this.pnlProject.Visible = false;
                    this.lblServerEx.Text = StringCollection.Export_ex_svn;
                    break;
            }
        }

        /// <summary>
        /// 要求连接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTestConnected_Click(object sender, EventArgs e)
        {
            // The connection test runs the full validation, so it also deletes the working folder,
            // builds a new exporter and saves the server list, exactly as Next does.
            if (this.PageSelectServerIsPassed())
            {

                // This message appears only when every field check and the live connection check
                // have passed.
                MsgBox.Info(this, StringCollection.Export_Test_1, StringCollection.Caption);
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing before completion asks the user to confirm: answering No cancels the close,
            // and Yes cancels the export.
            if (!this.isCompleted)
            {
                // The prompt is owned by this form and uses the default DevExpress look and feel.
                // It also appears when closing from the welcome or server page, before any export
                // has started.
                DialogResult dlgResult = DevExpress.XtraEditors.XtraMessageBox.Show(
                        DevExpress.LookAndFeel.UserLookAndFeel.Default,
                        this,
                        StringCollection.Export_msg,
                        StringCollection.Caption,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Asterisk);
                if (dlgResult == DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    // CancelAsync only sets CancellationPending, and the form still closes. A
                    // running export stops at its next Exported callback, and RunWorkerCompleted
                    // then returns without changing the page. If the worker is not running, the
                    // flag has no further effect.
                    this.backgroundWorker1.CancelAsync();
                }
            }
        }
    }
}
