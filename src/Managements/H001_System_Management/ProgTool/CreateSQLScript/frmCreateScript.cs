/*
 * A Windows Forms wizard that connects to a SQL Server database, lists its user tables, views or
 * stored procedures, and asks TransSQL for script text for each object the user checks, logging
 * one result row per object. btnTest_Click builds the connection string and keeps it in _ConnStr,
 * and GetDataBySql uses it for every query, so the test must have run before any lookup or
 * listing. Entering the second tab validates the host and database fields, runs that test, loads
 * the lookup tables through GetCacheTable and creates the empty result table. btnQuery_Click then
 * fills bdsMaster. btnOK_Click narrows bdsMaster to checked rows, switches to pnlStep3 and appends
 * results to dttRunResult.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using Winton.Jalbevik.Components;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
namespace Winton.Jalbevik.Tools
{
    public partial class frmCreateScript : Form
    {
        /// <summary>
        /// Holds every status line shown in edtState; ShowState appends to it and rewrites the memo
        /// from the whole list each time.
        /// </summary>
        private List<String> _State = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Set by btnTest_Click from the four text boxes even when the test connection fails, and
        /// read by GetDataBySql; it stays empty until the test has run once.
        /// </summary>
        private String _ConnStr = string.Empty;
        private DataTable dttComp;//生管群組
        private DataTable dttUser;//生管人員
        /// <summary>
        /// Its MODULE_ID values also become sModuleCondi, the IN list that restricts the table
        /// lookup and the table listing.
        /// </summary>
        private DataTable dttModule;//功能模組設定

        /// <summary>
        /// Gets its five columns from an empty SELECT when the second tab is entered; btnOK_Click
        /// adds one row per processed object and binds it to bdsDetail.
        /// </summary>
        private DataTable dttRunResult; //用于展示的查询资料集
        /// <summary>
        /// TABLE001/TABLE002 pairs from NETTABLE, already limited by sModuleCondi; feeds the
        /// table-code lookup and its description boxes.
        /// </summary>
        private DataTable dttTABLE; //检核资料用户代號
        private DevExpress.XtraTab.XtraTabPage pnlStep2;
        private DevExpress.XtraTab.XtraTabPage tbpServer;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label1;
        internal DevExpress.XtraEditors.TextEdit edtConnectionTimeout;
        internal DevExpress.XtraEditors.TextEdit edtDbName;
        internal DevExpress.XtraEditors.TextEdit edtUserName;
        private System.Windows.Forms.Label label14;
        internal DevExpress.XtraEditors.TextEdit edtDbAdd;
        private System.Windows.Forms.Label label2;
        internal DevExpress.XtraEditors.TextEdit edtPassword;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraTab.XtraTabControl tbcMain;
        protected DevExpress.XtraEditors.SimpleButton btnTest;
        private DevExpress.XtraTab.XtraTabPage pnlStep3;
        protected DevExpress.XtraEditors.SimpleButton btnCancel;
        protected DevExpress.XtraEditors.SimpleButton btnOK;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label6;
        private JalbeVikTextEdit edtTABLE003EDesc;
        private System.Windows.Forms.Label label5;
        private JalbeVikTextEdit edtTABLE003BDesc;
        private JalbeVikButtonEdit edtTABLE003B;
        private JalbeVikButtonEdit edtTABLE003E;
        private JalbeVikTextEdit edtTABLE001EDesc;
        private JalbeVikTextEdit edtTABLE001BDesc;
        private JalbeVikButtonEdit edtTABLE001E;
        private JalbeVikButtonEdit edtTABLE001B;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        protected DevExpress.XtraEditors.SimpleButton btnQuery;
        private JalbeVikGridControl jalbeVikGridControl1;
        private JalbeVikGridView jalbeVikGridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private JalbeVikGridView jalbeVikGridView2;
        private JalbeVikGridControl jalbeVikGridControl2;
        private JalbeVikGridView jalbeVikGridView3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private JalbeVikGridView jalbeVikGridView4;
        private System.Windows.Forms.Panel panel2;
        protected DevExpress.XtraEditors.SimpleButton btnSelectNone;
        protected DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraEditors.MemoEdit edtState;
        private MegaDbLookup mlkBaseLookup;
        private JalbeVikBindingSource bdsMaster;
        private JalbeVikRadioGroup rgIndex;
        private JalbeVikBindingSource bdsDetail;
        protected Infragistics.Win.UltraWinStatusBar.UltraStatusBar stbStatus;
        /// <summary>
        /// Shared scratch text for GetCacheTable, the tab-change handler and btnQuery_Click; its
        /// value only matters right after it is assigned.
        /// </summary>
        private String sSQL = string.Empty;
        /// <summary>
        /// Either empty or " AND TABLE003 IN ( ... ) " as built in GetCacheTable; GetCondi appends
        /// it to the table listing condition.
        /// </summary>
        private String sModuleCondi = string.Empty;
        private System.ComponentModel.IContainer components = null;
        public frmCreateScript()
        {
            InitializeComponent();
        }
        //測試連線
        private void btnTest_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            try
            {
                // The button is disabled and DoEvents is called so the button state and first
                // status lines repaint before the blocking Open call.
                btnTest.Enabled = false;
                Application.DoEvents();
                bool lResult = true;
                ShowState(Winton.Jalbevik.Components.Big5GbConverter.ConvertToGb("資料庫連線測試中..."), false);
                ShowState(Winton.Jalbevik.Components.Big5GbConverter.ConvertToGb("資料庫位址:") + edtDbAdd.Text, false);

                // Values go in as typed, and the string is stored before the test, so later
                // queries use it even if the open below fails.
                _ConnStr = String.Format("Data Source={0};Initial Catalog={1};User ID={2};Password={3}",
                                                    this.edtDbAdd.Text,
                                                    this.edtDbName.Text,
                                                    this.edtUserName.Text,
                                                    this.edtPassword.Text);
                using (SqlConnection lConn = new SqlConnection(_ConnStr))
                {
                    try
                    {
                        // Opening is the whole test; the using block closes the connection at
                        // once. Exceptions are caught here, so the outer try only serves to
                        // re-enable the button.
                        lConn.Open();
                    }
                    catch (Exception E)
                    {
                        lResult = false;
                        ShowState(Winton.Jalbevik.Components.Big5GbConverter.ConvertToGb("資料庫連線測試失敗，訊息如下:"), false);
                        ShowState(E.Message, false);
                        // The short message is logged first, then the full exception text
                        // including its stack trace.
                        ShowState(E.ToString(), false);
                    }
                }
                if (lResult)
                {
                    this.ShowState(Winton.Jalbevik.Components.Big5GbConverter.ConvertToGb("資料庫連線測試成功"), false); 
                }
                Application.DoEvents();
            }
            finally
            {
                btnTest.Enabled = true;
            }
        }

        /// <summary>顯示程式執行狀態</summary>
        /// <param name="AText"> 顯示的訊息內容</param>
        /// <param name="AReplaceLastItem">是否替代最後的顯示內容;若為True則為替代</param>
        private void ShowState(string AText, bool AReplaceLastItem)
        {
            // When AReplaceLastItem is true the list must already hold a line, since RemoveAt on
            // an empty list throws; every call in this file passes false.
            if (AReplaceLastItem) _State.RemoveAt(_State.Count - 1);

            _State.Add(AText);
            // Lines is rebuilt from the full list, so the memo shows every message since the form
            // opened; DoEvents repaints it during long work.
            edtState.Lines = _State.ToArray();
            Application.DoEvents();
        }

        /// <summary>panel 跳步</summary>
        private void MovePanel()
        {
            // Jumps straight to the result page; btnOK_Click calls it after binding bdsDetail so
            // the results are visible while they are added.
            tbcMain.SelectedTabPage = pnlStep3;
        }


        /// <summary>
        /// 使用ADO.NET 方式取得資料
        /// </summary>
        /// <param name="ASql"></param>
        /// <returns></returns>
        public DataTable GetDataBySql(String ASql)
        {
            DataTable lTb = new DataTable();
            using (SqlConnection lConn = new SqlConnection(_ConnStr))
            {
                // Fill opens and closes the connection itself, so no explicit Open is needed here.
                SqlDataAdapter lAd = new SqlDataAdapter(ASql, lConn);
                try
                {
                    lAd.Fill(lTb);
                }
                catch (Exception)
                {
                    // On failure the partly filled table is cleared and the exception is rethrown;
                    // the callers catch it and show its message.
                    lTb.Clear();
                    throw;
                }
            }
            return lTb;
        }
        //動態將查詢條件值轉成說明值
        private void GetCacheTable()
        {
            //公司基本資料
            sSQL = " SELECT COMP001,COMP002,COMP003,COMP004, COMP014,COMP026 FROM OT00COMP";
            // Each query uses _ConnStr, so a connection error here propagates to the catch in
            // tbcMain_SelectedPageChanged and the later steps of this method are skipped.
            dttComp = GetDataBySql(sSQL);
            //人員基本檔
            sSQL = " SELECT BS41001,BS41002 FROM WBS41 ";
            dttUser = GetDataBySql(sSQL);
            //子系統別代號
            sSQL = " SELECT MODULE_ID,MODULE_NAME  FROM Module_LIST ";
            dttModule = GetDataBySql(sSQL);
            // For module IDs A1 and B'2 the builder ends as " AND TABLE003 IN (  'A1', 'B''2' ) "
            // once the trailing comma is removed; with no modules it stays empty and nothing is
            // restricted.
            StringBuilder strB = new StringBuilder();
            if (dttModule.Rows.Count > 0)
            {
                strB.Append(" AND TABLE003 IN ( ");
                foreach (DataRow r in dttModule.Rows)
                {
                    // Single quotes are doubled so each ID stays one SQL string literal.
                    strB.Append(String.Format(" '{0}',", r["MODULE_ID"].ToString().Replace("'", "''")));
                }
                strB.Remove(strB.Length - 1, 1).Append(" ) ");
            }
           sModuleCondi= strB.ToString();
            // WHERE 1>0 is always true and gives the optional " AND ..." fragment something to
            // attach to.
            sSQL = string.Format(" SELECT TABLE001,TABLE002  FROM NETTABLE WHERE 1>0 {0} ", sModuleCondi);
            dttTABLE = GetDataBySql(sSQL);
        }

        //查詢條件值轉成說明
        private String GetFieldDescValue(String AFieldName, String AFieldValue, String AFieldDescName, DataTable AdttTable)
        {
            string sFieldDescValue = string.Empty;
            // Returns empty for a blank field name or value, or a null table.
            if (string.IsNullOrEmpty(AFieldName) || string.IsNullOrEmpty(AFieldValue) || AdttTable == null) return sFieldDescValue;
            // The value's quotes are doubled for the DataTable.Select expression; e.g. MODULE_ID
            // A1 becomes MODULE_ID ='A1'. Only the first match is used, and no match leaves the
            // result empty.
            DataRow[] dataRow = AdttTable.Select(string.Format("{0} ='{1}'", AFieldName, AFieldValue.Replace("'", "''")));
            if (dataRow.Length > 0) sFieldDescValue = dataRow[0][AFieldDescName].ToString();
            return sFieldDescValue;
        }

        //組合查詢條件
        private String GetCondi()
        {
            // Each filled box adds one inclusive bound and either end of a range may be blank;
            // TABLE003 from A to C alone gives " and TABLE003 >= 'A' and TABLE003 <= 'C'". The
            // leading " and" means the result must follow an existing WHERE clause.
            StringBuilder strB = new StringBuilder("");

            if (!string.IsNullOrEmpty(edtTABLE003B.Text)) strB.Append(" and TABLE003 >= '" + edtTABLE003B.Text.Replace("'", "''") + "'");
            if (!string.IsNullOrEmpty(edtTABLE003E.Text)) strB.Append(" and TABLE003 <= '" + edtTABLE003E.Text.Replace("'", "''") + "'");
            if (!string.IsNullOrEmpty(edtTABLE001B.Text)) strB.Append(" and TABLE001 >= '" + edtTABLE001B.Text.Replace("'", "''") + "'");
            if (!string.IsNullOrEmpty(edtTABLE001E.Text)) strB.Append(" and TABLE001 <= '" + edtTABLE001E.Text.Replace("'", "''") + "'");
            // sModuleCondi is appended last and is only set once GetCacheTable has run.
            strB.Append(sModuleCondi);
           return strB.ToString();
        }

        //點擊確定按鈕前是否有填寫必填資料
        private bool DoCheckBeforeDo()
        {
            //主機狀態檢核
            if (string.IsNullOrEmpty(edtDbAdd.Text))
            {
                // Only host and database name are required, since user name and password may be
                // blank; checking stops at the first missing field and focuses it.
                System.Windows.Forms.MessageBox.Show("數據庫主機地址不能為空，請輸入！");
                this.edtDbAdd.Focus();
                return false;
            }

            //資料庫狀態檢核
            if (string.IsNullOrEmpty(this.edtDbName.Text))
            {
                System.Windows.Forms.MessageBox.Show("數據庫名稱不能為空，請輸入！");
                this.edtDbName.Focus();
                return false;
            }
            return true;
        }
        private void SelectALL(bool AChecked)
        {
            // Sets Checked on each row that bdsMaster currently lists; the column comes from the
            // Checked bit that every btnQuery_Click query returns.
            foreach (DataRowView vRow in bdsMaster)
            {
                vRow.Row["Checked"] = AChecked;
            }
            // ResetBindings makes the grid show the new check states.
            bdsMaster.ResetBindings(false);
        }

        /// <summary>
        /// 将DataTable的内容转换成Sql.
        /// </summary>
        /// <param name="AdttTable"></param>
        /// <param name="ACompID">公司代號 COMP001</param>
        /// <param name="AField001"></param>
        /// <param name="ASQL"></param>
        /// <returns></returns>
        private bool GetTableSQL(DataTable AdttTable, string ACompID, string AField001, out string ASQL)
        {
            // Joins the NAME column of each row: rows x and y give " x, y" after the trailing
            // comma is removed. An empty table returns false with ASQL empty.
            ASQL = string.Empty;
            StringBuilder strB;
            if (AdttTable.Rows.Count == 0) return false;
            strB = new StringBuilder();
            foreach (DataRow dataRow in AdttTable.Rows)
            {
                strB.Append(string.Format(" {0},", dataRow["NAME"]));
            }
            ASQL = strB.Remove(strB.Length - 1, 1).ToString();
            return true;
        }

        private void ShowProgressInfo(params object[] AParams)
        {
            // The first argument must be a string and becomes the hint text; each call advances
            // the progress bar by one step.
            stbStatus.Panels["sbHint"].Text = (string)AParams[0];
            this.stbStatus.Panels["sbProgress"].ProgressBarInfo.Value = this.stbStatus.Panels["sbProgress"].ProgressBarInfo.Value + 1;
            this.Refresh();
        }
        private void ReSetstbStatus()
        {
            // Clears the hint and sets the progress bar back to zero; called before and after each
            // run of btnOK_Click.
            stbStatus.Panels["sbHint"].Text = string.Empty;
            this.stbStatus.Panels["sbProgress"].ProgressBarInfo.Value = 0;
        }

        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            SelectALL(true);
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            SelectALL(false);
        }


        private void edtTABLE003B_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Shared by several button editors and dispatched on the editor's Name; the lookup
            // gets the editor as its target control and searches the matching cached table.
            // Unlisted names do nothing.
            JalbeVikButtonEdit lEd = (JalbeVikButtonEdit)sender;
            switch (lEd.Name)
            {
                case "edtTABLE003B":
                case "edtTABLE003E":
                    mlkBaseLookup.Execute("子系統別查詢", "MODULE_ID;MODULE_NAME", "系統別代號;系統別名稱", "", "MODULE_ID", (Control)sender, dttModule);
                    break;
                case "edtUsers":
                    mlkBaseLookup.Execute("預設新增用戶", "BS41001;BS41002", "", "", "BS41001", (Control)sender, dttModule);
                    break;
                case "edtTABLE001B":
                case "edtTABLE001E":
                    mlkBaseLookup.Execute("資料表代號查詢", "TABLE001;TABLE002", "資料表代號;資料表名稱", "", "TABLE001", (Control)sender, dttTABLE);
                    break;
                default:
                    break;
            }
        }

        private void edtTABLE003B_Leave(object sender, EventArgs e)
        {

            // On leaving an editor, the paired description box is refreshed from the cached
            // tables; an unknown code or empty text gives an empty description.
            JalbeVikButtonEdit lEd = (JalbeVikButtonEdit)sender;
            switch (lEd.Name)
            {
                case "edtTABLE003B":
                    edtTABLE003BDesc.Text = GetFieldDescValue("MODULE_ID", lEd.Text, "MODULE_NAME", dttModule);
                    break;
                case "edtTABLE003E":
                    edtTABLE003EDesc.Text = GetFieldDescValue("MODULE_ID", lEd.Text, "MODULE_NAME", dttModule);
                    break;
                case "edtTABLE001B":
                    edtTABLE001BDesc.Text = GetFieldDescValue("TABLE001", lEd.Text, "TABLE002", dttTABLE);
                    break;
                case "edtTABLE001E":
                    edtTABLE001EDesc.Text = GetFieldDescValue("TABLE001", lEd.Text, "TABLE002", dttTABLE);
                    break;
                default:
                    break;
            }
        }

      

        private void tbcMain_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Only entering page index 1 does any work, and it repeats on every entry: validation,
            // connection test, cache load and a new dttRunResult, which drops earlier results.
            switch (tbcMain.SelectedTabPageIndex)
            {
                case 1:                   
                        if (DoCheckBeforeDo())
                        {
                            // Runs first because it sets _ConnStr, which GetCacheTable needs; a
                            // failed test does not stop the steps after it, whose errors the catch
                            // below shows.
                            btnTest_Click(btnTest, EventArgs.Empty);
                            try
                            {
                                GetCacheTable();
                                // WHERE 1=0 returns no rows, leaving an empty table whose
                                // TABLE001, TABLE002, TABLE003, TABLE003Desc and Msg columns match
                                // what btnOK_Click writes.
                                sSQL = " SELECT '' TABLE001,'' TABLE002,'' TABLE003,'' TABLE003Desc,'成功' Msg WHERE 1=0 ";
                                dttRunResult = GetDataBySql(sSQL);
                            }
                            catch (Exception E)
                            {
                                System.Windows.Forms.MessageBox.Show(E.Message);
                            }
                        }      
                    break;
                case 2:
                    break;
                default:
                    break;
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            if (DoCheckBeforeDo())
            {

                // Index 0 lists user tables (xtype U) joined to NETTABLE for their names and
                // module codes; 1 lists views (V) and 2 stored procedures (P), both with
                // CATEGORY=0 and the object name in TABLE001 and TABLE002. Each query starts with
                // an unchecked Checked bit column.
                switch (this.rgIndex.SelectedIndex)
                {
                    case 0:
                        sSQL = string.Format(" SELECT  CAST (0 AS BIT) AS Checked,TABLE_CATALOG AS DB,TABLE_NAME AS TABLE001,C.TABLE002,C.TABLE003,'' AS TABLE003Desc  FROM INFORMATION_SCHEMA.TABLES  A  INNER JOIN sysobjects B on A.Table_name = B.[name]  LEFT  JOIN NETTABLE C ON C.TABLE001 = A.TABLE_NAME  WHERE xtype='U' AND TABLE_CATALOG='{0}' AND TABLE_TYPE='BASE TABLE'", this.edtDbName.Text.Trim().Replace("'", "''"));
                        // Only the table listing applies GetCondi. Tables with no NETTABLE row
                        // have a null TABLE003 and so drop out whenever sModuleCondi holds a
                        // module list.
                        sSQL += GetCondi();
                        sSQL += " ORDER BY C.TABLE003,A.TABLE_NAME ";
                        break;
                    case 1:
                        sSQL = string.Format(" SELECT CAST (0 AS BIT) AS Checked,TABLE_NAME TABLE001,TABLE_NAME TABLE002,'' TABLE003,''  TABLE003Desc FROM   INFORMATION_SCHEMA.TABLES A   INNER JOIN sysobjects B on A.TABLE_NAME = B.[name] WHERE xtype='V' AND CATEGORY=0 AND  TABLE_CATALOG='{0}'", this.edtDbName.Text.Trim().Replace("'", "''"));
                        sSQL += " ORDER BY TABLE_NAME";
                        break;
                    case 2:
                        sSQL = string.Format(" SELECT CAST (0 AS BIT) AS Checked,' ' TABLE003Desc,SPECIFIC_NAME TABLE002,' ' TABLE003,SPECIFIC_NAME AS TABLE001 FROM INFORMATION_SCHEMA.ROUTINES A  INNER JOIN sysobjects B on A.ROUTINE_NAME = B.[name] WHERE xtype='P' AND CATEGORY=0 AND  ROUTINE_CATALOG='{0}'", this.edtDbName.Text.Trim().Replace("'", "''"));
                        sSQL += " ORDER BY SPECIFIC_NAME ";
                        break;
                    default:
                        sSQL = string.Empty;
                        break;
                }
                DataTable dtTemp;
                try
                {
                    dtTemp = GetDataBySql(sSQL);
                }
                catch (Exception E)
                {
                    System.Windows.Forms.MessageBox.Show(E.Message);
                    return;
                }
                // The new table replaces the grid's source; btnOK is enabled only when rows came
                // back, and an empty result leaves it as it was.
                this.bdsMaster.DataSource = dtTemp;
                this.bdsMaster.ResetBindings(false);
                if (bdsMaster.Count > 0) btnOK.Enabled = true;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Disabled for the whole run and left disabled afterwards, so a new query is needed
            // before the next run.
            btnOK.Enabled = false;
            // Sorting and filtering make bdsMaster list only checked rows for the loop below; both
            // are removed at the end so the grid shows every row again.
            bdsMaster.Sort = " Checked";
            bdsMaster.Filter = "Checked =true";

            // Rows accumulate in dttRunResult across runs until entering the second tab recreates
            // it.
            bdsDetail.DataSource = dttRunResult;  

            MovePanel();
            
            Refresh();
            ReSetstbStatus();
            
            // One progress step per object plus one for the final message: 3 checked rows give a
            // maximum of 4.
            this.stbStatus.Panels["sbProgress"].ProgressBarInfo.Maximum = this.bdsMaster.Count+1;

            int TotalCount = 0;           
            // One TransSQL instance, built from the database name and the tested connection
            // string, serves every object in the loop.
            TransSQL lTransSQL = new TransSQL(edtDbName.Text, _ConnStr);
            String lScriptSQL = string.Empty;
            String lConstraintSQL = string.Empty;

            try
            {
                foreach (DataRowView vRow in this.bdsMaster)
                {
                    DataRow dataRow = dttRunResult.NewRow();
                    dataRow.BeginEdit();
                    dataRow["TABLE001"] = vRow["TABLE001"];
                    dataRow["TABLE002"] = vRow["TABLE002"];
                    dataRow["TABLE003"] = vRow["TABLE003"];
                    dataRow["TABLE003Desc"] = vRow["TABLE003Desc"];
                    // Msg starts as success and is replaced with the exception text only when the
                    // TransSQL call throws; a false return keeps the success text but is not
                    // counted.
                    dataRow["Msg"] = "異動成功！"; //状态
                    dataRow.EndEdit();

                    try
                    {
                        switch (this.rgIndex.SelectedIndex)
                        {
                            case 0:
                                this.ShowProgressInfo("異動資料表:[" + dataRow["TABLE002"].ToString() + "]中......");
                                // TotalCount counts only calls that return true.
                                if (lTransSQL.GetCreateTableSQL(vRow["TABLE001"].ToString(), out lScriptSQL, out lConstraintSQL)) TotalCount = TotalCount + 1;
                                break;
                            case 1:
                                this.ShowProgressInfo("異動視圖:[" + dataRow["TABLE002"].ToString() + "]中......");
                                if (lTransSQL.GetViewSQL(vRow["TABLE001"].ToString(), out lScriptSQL)) TotalCount = TotalCount + 1;
                                break;
                            case 2:
                                this.ShowProgressInfo("異動預存程式:[" + dataRow["TABLE002"].ToString() + "]中......");
                                if (lTransSQL.GetProcedureSQL(vRow["TABLE001"].ToString(), out lScriptSQL)) TotalCount = TotalCount + 1;
                                break;
                        }
                    }
                    catch (Exception E)
                    {

                        dataRow["Msg"] = E.Message;
                    }
                    finally
                    {
                        // The row is added whether or not the call threw, so each checked object
                        // gets one result line; AcceptChanges marks it unchanged.
                        this.dttRunResult.Rows.Add(dataRow);
                        dataRow.AcceptChanges();
                    }
                    // Refreshing after each object shows results as they arrive.
                    bdsDetail.ResetBindings(false);
                }
                // Success is reported if at least one object returned true, even when others
                // failed; their rows hold the details.
                if (TotalCount>0) 
                {
                    this.ShowProgressInfo("異動資料成功!");
                    System.Windows.Forms.MessageBox.Show("異動資料表成功!");
                }
                else 
                {
                    this.ShowProgressInfo("異動資料失敗!");
                    System.Windows.Forms.MessageBox.Show("異動資料表失敗!");
                }
            }
            catch (Exception E)
            {
                // Catches errors outside the per-object try, such as the progress or status
                // updates, and ends the loop early.
                System.Windows.Forms.MessageBox.Show("異動資料表失敗，原因如下:" + E.Message);
                this.ShowProgressInfo("異動資料失敗!");
            }
            finally
            {
                ReSetstbStatus();
                btnOK.Enabled = false; 
            }
            bdsMaster.RemoveSort();
            bdsMaster.RemoveFilter();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit dispose, not
            // from the finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
