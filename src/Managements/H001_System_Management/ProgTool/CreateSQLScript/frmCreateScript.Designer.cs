using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Winton.Jalbevik.Components;

namespace Winton.Jalbevik.Tools
{
    partial class frmCreateScript
    {
        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            this.tbcMain = new DevExpress.XtraTab.XtraTabControl();
            this.tbpServer = new DevExpress.XtraTab.XtraTabPage();
            this.label1 = new Label();
            this.edtDbAdd = new TextEdit();
            this.label2 = new Label();
            this.edtDbName = new TextEdit();
            this.label3 = new Label();
            this.edtUserName = new TextEdit();
            this.label4 = new Label();
            this.edtPassword = new TextEdit();
            this.btnTest = new SimpleButton();
            this.edtState = new MemoEdit();
            this.pnlStep2 = new DevExpress.XtraTab.XtraTabPage();
            this.rgIndex = new JalbeVikRadioGroup();
            this.label5 = new Label();
            this.edtTABLE003B = new JalbeVikButtonEdit();
            this.edtTABLE003BDesc = new JalbeVikTextEdit();
            this.label6 = new Label();
            this.edtTABLE003E = new JalbeVikButtonEdit();
            this.edtTABLE003EDesc = new JalbeVikTextEdit();
            this.label7 = new Label();
            this.edtTABLE001B = new JalbeVikButtonEdit();
            this.edtTABLE001BDesc = new JalbeVikTextEdit();
            this.label8 = new Label();
            this.edtTABLE001E = new JalbeVikButtonEdit();
            this.edtTABLE001EDesc = new JalbeVikTextEdit();
            this.btnQuery = new SimpleButton();
            this.btnSelectAll = new SimpleButton();
            this.btnSelectNone = new SimpleButton();
            this.jalbeVikGridControl1 = new JalbeVikGridControl();
            this.bdsMaster = new JalbeVikBindingSource();
            this.jalbeVikGridView1 = new JalbeVikGridView();
            this.gridColumn1 = new GridColumn();
            this.repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            this.gridColumn2 = new GridColumn();
            this.gridColumn3 = new GridColumn();
            this.gridColumn4 = new GridColumn();
            this.pnlStep3 = new DevExpress.XtraTab.XtraTabPage();
            this.jalbeVikGridControl2 = new JalbeVikGridControl();
            this.bdsDetail = new JalbeVikBindingSource();
            this.jalbeVikGridView3 = new JalbeVikGridView();
            this.gridColumn5 = new GridColumn();
            this.gridColumn6 = new GridColumn();
            this.gridColumn7 = new GridColumn();
            this.gridColumn8 = new GridColumn();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.stbStatus = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.mlkBaseLookup = new MegaDbLookup();
            this.tbcMain.SuspendLayout();
            this.SuspendLayout();
            this.tbcMain.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tbcMain.Location = new Point(0, 0);
            this.tbcMain.Size = new Size(640, 415);
            this.tbcMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tbpServer,
            this.pnlStep2,
            this.pnlStep3});
            this.tbcMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tbcMain_SelectedPageChanged);
            this.tbpServer.Controls.Add(this.label1);
            this.tbpServer.Controls.Add(this.edtDbAdd);
            this.tbpServer.Controls.Add(this.label2);
            this.tbpServer.Controls.Add(this.edtDbName);
            this.tbpServer.Controls.Add(this.label3);
            this.tbpServer.Controls.Add(this.edtUserName);
            this.tbpServer.Controls.Add(this.label4);
            this.tbpServer.Controls.Add(this.edtPassword);
            this.tbpServer.Controls.Add(this.btnTest);
            this.tbpServer.Controls.Add(this.edtState);
            this.tbpServer.Text = "1.資料庫主機";
            this.label1.Location = new Point(20, 23);
            this.label1.Text = "資料庫位址:";
            this.edtDbAdd.Location = new Point(120, 20);
            this.edtDbAdd.Size = new Size(200, 21);
            this.label2.Location = new Point(20, 53);
            this.label2.Text = "資料庫名稱:";
            this.edtDbName.Location = new Point(120, 50);
            this.edtDbName.Size = new Size(200, 21);
            this.label3.Location = new Point(20, 83);
            this.label3.Text = "使用者名稱:";
            this.edtUserName.Location = new Point(120, 80);
            this.edtUserName.Size = new Size(200, 21);
            this.label4.Location = new Point(20, 113);
            this.label4.Text = "密碼:";
            this.edtPassword.Location = new Point(120, 110);
            this.edtPassword.PasswordChar = '*';
            this.edtPassword.Size = new Size(200, 21);
            this.btnTest.Location = new Point(340, 108);
            this.btnTest.Size = new Size(90, 25);
            this.btnTest.Text = "測試連線";
            this.btnTest.Click += new EventHandler(this.btnTest_Click);
            this.edtState.Location = new Point(20, 145);
            this.edtState.ReadOnly = true;
            this.edtState.Size = new Size(590, 230);
            this.pnlStep2.Controls.Add(this.rgIndex);
            this.pnlStep2.Controls.Add(this.label5);
            this.pnlStep2.Controls.Add(this.edtTABLE003B);
            this.pnlStep2.Controls.Add(this.edtTABLE003BDesc);
            this.pnlStep2.Controls.Add(this.label6);
            this.pnlStep2.Controls.Add(this.edtTABLE003E);
            this.pnlStep2.Controls.Add(this.edtTABLE003EDesc);
            this.pnlStep2.Controls.Add(this.label7);
            this.pnlStep2.Controls.Add(this.edtTABLE001B);
            this.pnlStep2.Controls.Add(this.edtTABLE001BDesc);
            this.pnlStep2.Controls.Add(this.label8);
            this.pnlStep2.Controls.Add(this.edtTABLE001E);
            this.pnlStep2.Controls.Add(this.edtTABLE001EDesc);
            this.pnlStep2.Controls.Add(this.btnQuery);
            this.pnlStep2.Controls.Add(this.btnSelectAll);
            this.pnlStep2.Controls.Add(this.btnSelectNone);
            this.pnlStep2.Controls.Add(this.jalbeVikGridControl1);
            this.pnlStep2.Name = "pnlStep2";
            this.pnlStep2.Text = "2.選擇物件";
            this.rgIndex.Items = new string[] {
            "資料表",
            "視圖",
            "預存程式"};
            this.rgIndex.Location = new Point(20, 10);
            this.rgIndex.SelectedIndex = 0;
            this.rgIndex.Size = new Size(410, 30);
            this.label5.Location = new Point(20, 53);
            this.label5.Text = "子系統別起:";
            this.edtTABLE003B.Location = new Point(120, 50);
            this.edtTABLE003B.Name = "edtTABLE003B";
            this.edtTABLE003B.Size = new Size(120, 21);
            this.edtTABLE003B.ButtonClick += new ButtonPressedEventHandler(this.edtTABLE003B_ButtonClick);
            this.edtTABLE003B.Leave += new EventHandler(this.edtTABLE003B_Leave);
            this.edtTABLE003BDesc.Location = new Point(250, 50);
            this.edtTABLE003BDesc.ReadOnly = true;
            this.edtTABLE003BDesc.Size = new Size(180, 21);
            this.label6.Location = new Point(20, 83);
            this.label6.Text = "子系統別迄:";
            this.edtTABLE003E.Location = new Point(120, 80);
            this.edtTABLE003E.Name = "edtTABLE003E";
            this.edtTABLE003E.Size = new Size(120, 21);
            this.edtTABLE003E.ButtonClick += new ButtonPressedEventHandler(this.edtTABLE003B_ButtonClick);
            this.edtTABLE003E.Leave += new EventHandler(this.edtTABLE003B_Leave);
            this.edtTABLE003EDesc.Location = new Point(250, 80);
            this.edtTABLE003EDesc.ReadOnly = true;
            this.edtTABLE003EDesc.Size = new Size(180, 21);
            this.label7.Location = new Point(20, 113);
            this.label7.Text = "資料表代號起:";
            this.edtTABLE001B.Location = new Point(120, 110);
            this.edtTABLE001B.Name = "edtTABLE001B";
            this.edtTABLE001B.Size = new Size(120, 21);
            this.edtTABLE001B.ButtonClick += new ButtonPressedEventHandler(this.edtTABLE003B_ButtonClick);
            this.edtTABLE001B.Leave += new EventHandler(this.edtTABLE003B_Leave);
            this.edtTABLE001BDesc.Location = new Point(250, 110);
            this.edtTABLE001BDesc.ReadOnly = true;
            this.edtTABLE001BDesc.Size = new Size(180, 21);
            this.label8.Location = new Point(20, 143);
            this.label8.Text = "資料表代號迄:";
            this.edtTABLE001E.Location = new Point(120, 140);
            this.edtTABLE001E.Name = "edtTABLE001E";
            this.edtTABLE001E.Size = new Size(120, 21);
            this.edtTABLE001E.ButtonClick += new ButtonPressedEventHandler(this.edtTABLE003B_ButtonClick);
            this.edtTABLE001E.Leave += new EventHandler(this.edtTABLE003B_Leave);
            this.edtTABLE001EDesc.Location = new Point(250, 140);
            this.edtTABLE001EDesc.ReadOnly = true;
            this.edtTABLE001EDesc.Size = new Size(180, 21);
            this.btnQuery.Location = new Point(450, 48);
            this.btnQuery.Size = new Size(90, 25);
            this.btnQuery.Text = "查詢";
            this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
            this.btnSelectAll.Location = new Point(450, 78);
            this.btnSelectAll.Size = new Size(90, 25);
            this.btnSelectAll.Text = "全選";
            this.btnSelectAll.Click += new EventHandler(this.btnSelectAll_Click);
            this.btnSelectNone.Location = new Point(450, 108);
            this.btnSelectNone.Size = new Size(90, 25);
            this.btnSelectNone.Text = "全不選";
            this.btnSelectNone.Click += new EventHandler(this.btnSelectNone_Click);
            this.jalbeVikGridView1.Columns.AddRange(new GridColumn[] {
            this.gridColumn1,
            this.gridColumn2,
            this.gridColumn3,
            this.gridColumn4});
            this.gridColumn1.Caption = "選取";
            this.gridColumn1.ColumnEdit = this.repositoryItemCheckEdit1;
            this.gridColumn1.FieldName = "Checked";
            this.gridColumn2.Caption = "代號";
            this.gridColumn2.FieldName = "TABLE001";
            this.gridColumn3.Caption = "名稱";
            this.gridColumn3.FieldName = "TABLE002";
            this.gridColumn4.Caption = "子系統別";
            this.gridColumn4.FieldName = "TABLE003";
            this.jalbeVikGridControl1.DataSource = this.bdsMaster;
            this.jalbeVikGridControl1.Location = new Point(20, 175);
            this.jalbeVikGridControl1.MainView = this.jalbeVikGridView1;
            this.jalbeVikGridControl1.Name = "jalbeVikGridControl1";
            this.jalbeVikGridControl1.Size = new Size(590, 205);
            this.pnlStep3.Controls.Add(this.jalbeVikGridControl2);
            this.pnlStep3.Name = "pnlStep3";
            this.pnlStep3.Text = "3.執行結果";
            this.jalbeVikGridView3.Columns.AddRange(new GridColumn[] {
            this.gridColumn5,
            this.gridColumn6,
            this.gridColumn7,
            this.gridColumn8});
            this.gridColumn5.Caption = "代號";
            this.gridColumn5.FieldName = "TABLE001";
            this.gridColumn6.Caption = "名稱";
            this.gridColumn6.FieldName = "TABLE002";
            this.gridColumn7.Caption = "子系統別";
            this.gridColumn7.FieldName = "TABLE003";
            this.gridColumn8.Caption = "執行結果";
            this.gridColumn8.FieldName = "Msg";
            this.jalbeVikGridControl2.DataSource = this.bdsDetail;
            this.jalbeVikGridControl2.Dock = DockStyle.Fill;
            this.jalbeVikGridControl2.MainView = this.jalbeVikGridView3;
            this.jalbeVikGridControl2.Name = "jalbeVikGridControl2";
            this.btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnOK.Enabled = false;
            this.btnOK.Location = new Point(440, 420);
            this.btnOK.Size = new Size(90, 25);
            this.btnOK.Text = "確定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.Location = new Point(540, 420);
            this.btnCancel.Size = new Size(90, 25);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            ultraStatusPanel1.Key = "sbHint";
            ultraStatusPanel1.Spring = true;
            ultraStatusPanel1.TextAlign = ContentAlignment.MiddleLeft;
            ultraStatusPanel2.AutoSize = false;
            ultraStatusPanel2.Key = "sbProgress";
            ultraStatusPanel2.Width = 200;
            this.stbStatus.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2});
            this.ClientSize = new Size(640, 475);
            this.Controls.Add(this.tbcMain);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.stbStatus);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "建立 SQL 腳本";
            this.tbcMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
