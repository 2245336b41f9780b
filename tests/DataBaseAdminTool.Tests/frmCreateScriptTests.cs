using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinStatusBar;
using Winton.Jalbevik.Components;
using Xunit;

namespace Winton.Jalbevik.Tools.Tests
{
    /// <summary>建立 SQL 腳本精靈：以使用者的操作方式驅動表單</summary>
    public class frmCreateScriptTests : IDisposable
    {
        private const BindingFlags cMember = BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly string cScript = Application.StartupPath + "\\erp.sql";
        private frmCreateScript _Form = new frmCreateScript();

        public frmCreateScriptTests()
        {
            _Form.Show();
        }

        public void Dispose()
        {
            _Form.Dispose();
        }

        /// <summary>取表單的欄位</summary>
        private T Field<T>(string AName)
        {
            return (T)typeof(frmCreateScript).GetField(AName, cMember).GetValue(_Form);
        }

        /// <summary>執行動作；期間出現的對話框先交給 AOnDialog，再關閉。傳回訊息框的訊息</summary>
        private string WithDialog(Action AAction, Action<Form> AOnDialog = null)
        {
            string lText = null;
            Timer lTimer = new Timer();
            lTimer.Interval = 100;
            lTimer.Tick += delegate
            {
                foreach (Form lDialog in new ArrayList(Application.OpenForms))
                {
                    if (lDialog == _Form) continue;
                    lTimer.Stop();
                    FieldInfo lMessage = lDialog.GetType().GetField("msgbox_text", cMember);
                    if (lMessage != null) lText = (string)lMessage.GetValue(lDialog);
                    if (AOnDialog != null) AOnDialog(lDialog);
                    lDialog.Close();
                }
            };
            lTimer.Start();
            AAction();
            lTimer.Dispose();
            return lText;
        }

        /// <summary>填入 README 的連線資料（stubs/start.sh 建立的 erp）</summary>
        private void Connect(string APassword)
        {
            Field<TextBox>("edtDbAdd").Text = "127.0.0.1";
            Field<TextBox>("edtDbName").Text = "erp";
            Field<TextBox>("edtUserName").Text = "erp";
            Field<TextBox>("edtPassword").Text = APassword;
        }

        /// <summary>經由 SQL Server 替身執行語句（PostgreSQL 語法）</summary>
        private static void Sql(string ASql)
        {
            using (SqlConnection lConn = new SqlConnection("Data Source=127.0.0.1;Initial Catalog=erp;User ID=erp;Password=erp"))
            {
                lConn.Open();
                new SqlCommand(ASql, lConn).ExecuteNonQuery();
            }
        }

        /// <summary>建立測試物件（資料表 TST01、TST02，超過 4000 字的視圖 TSTV1 與預存程式 TSTP1，子系統 TS），不先測試連線即進入第二步</summary>
        private void Step2()
        {
            string lLong = new string('x', 4000);
            Sql("DROP VIEW IF EXISTS TSTV1; DROP TABLE IF EXISTS TST01, TST02; DROP PROCEDURE IF EXISTS TSTP1;"
                + "CREATE TABLE TST01 (T1 varchar(10) NOT NULL PRIMARY KEY, T2 int DEFAULT 5 UNIQUE, T3 char(4), T4 numeric(8,2), T5 text); CREATE TABLE TST02 (T1 int);"
                + "CREATE VIEW TSTV1 AS SELECT T1, '" + lLong + "' T9 FROM TST01; CREATE PROCEDURE TSTP1() LANGUAGE sql AS $$ SELECT '" + lLong + "'; DELETE FROM TST01 $$;"
                + "DELETE FROM Module_LIST; INSERT INTO Module_LIST VALUES ('TS', '測試模組');"
                + "DELETE FROM NETTABLE; INSERT INTO NETTABLE VALUES ('TST01', '測試表一', 'TS'), ('TST02', '測試表二', 'TS');");
            Connect("erp");
            Field<TabControl>("tbcMain").SelectedIndex = 1;
        }

        /// <summary>依類別查詢；類別 0 時以資料表代號範圍 TST01 至 TST01 篩選</summary>
        private string[] Query(int AIndex)
        {
            Field<JalbeVikRadioGroup>("rgIndex").SelectedIndex = AIndex;
            Field<TextBox>("edtTABLE001B").Text = "TST01";
            Field<TextBox>("edtTABLE001E").Text = "TST01";
            Field<Button>("btnQuery").PerformClick();
            return Field<BindingSource>("bdsMaster").Cast<DataRowView>().Select(r => r["TABLE001"].ToString()).ToArray();
        }

        [Fact]
        public void 測試連線成功與失敗()
        {
            Connect("erp");
            Field<Button>("btnTest").PerformClick();
            Assert.Equal(new[] { "资料库连线测试中...", "资料库位址:127.0.0.1", "资料库连线测试成功" }, Field<TextBox>("edtState").Lines);
            Connect("wrong");
            Field<Button>("btnTest").PerformClick();
            string[] lLines = Field<TextBox>("edtState").Lines;
            Assert.Equal("资料库连线测试失败，讯息如下:", lLines[5]);
            Assert.Contains("password authentication failed", lLines[6]);
        }

        [Fact]
        public void 資料庫名稱空白時不進入第二步()
        {
            Field<TextBox>("edtDbAdd").Text = "127.0.0.1";
            string lMessage = WithDialog(() => Field<TabControl>("tbcMain").SelectedIndex = 1);
            Assert.Equal("數據庫名稱不能為空，請輸入！", lMessage);
            Assert.Null(Field<DataTable>("dttModule"));
            TextBox lField = Field<TextBox>("edtTABLE003B");
            lField.Text = "TS";
            typeof(Control).GetMethod("OnLeave", cMember).Invoke(lField, new object[] { EventArgs.Empty });
            Assert.Equal("", Field<TextBox>("edtTABLE003BDesc").Text);
        }

        [Fact]
        public void 連線失敗時顯示訊息()
        {
            Connect("wrong");
            Assert.Contains("password authentication failed", WithDialog(() => Field<TabControl>("tbcMain").SelectedIndex = 1));
            Assert.Contains("password authentication failed", WithDialog(() => Field<Button>("btnQuery").PerformClick()));
        }
    
        [Fact]
        public void 範圍開窗填入代號離開時填入說明()
        {
            Step2();
            TextBox lField = Field<TextBox>("edtTABLE003B");
            WithDialog(() => ((Button)lField.Controls[0]).PerformClick(), lDialog =>
            {
                DataGridView lGrid = lDialog.Controls.OfType<DataGridView>().Single();
                lGrid.CurrentCell = lGrid.Rows[0].Cells[0];
                ((Button)lDialog.AcceptButton).PerformClick();
            });
            Assert.Equal("TS", lField.Text);
            typeof(Control).GetMethod("OnLeave", cMember).Invoke(lField, new object[] { EventArgs.Empty });
            Assert.Equal("測試模組", Field<TextBox>("edtTABLE003BDesc").Text);
        }

        [Fact]
        public void 查詢依類別列出物件()
        {
            Step2();
            Assert.Equal(new[] { "TST01" }, Query(0));
            Assert.Contains("TSTV1", Query(1));
            Assert.Contains("TSTP1", Query(2));
            Assert.True(Field<Button>("btnOK").Enabled);
        }

        [Fact]
        public void 全選與全不選()
        {
            Step2();
            Query(1);
            Field<Button>("btnSelectAll").PerformClick();
            Assert.All(Field<BindingSource>("bdsMaster").Cast<DataRowView>(), r => Assert.True((bool)r["Checked"]));
            Field<Button>("btnSelectNone").PerformClick();
            Assert.All(Field<BindingSource>("bdsMaster").Cast<DataRowView>(), r => Assert.False((bool)r["Checked"]));
        }

        /// <summary>全選後按確定；傳回結束訊息，AStatus 得到訊息出現時狀態列的提示與進度</summary>
        private string RunOK(string[] AStatus)
        {
            Field<Button>("btnSelectAll").PerformClick();
            return WithDialog(() => Field<Button>("btnOK").PerformClick(), lDialog =>
            {
                AStatus[0] = Field<UltraStatusBar>("stbStatus").Panels["sbHint"].Text;
                AStatus[1] = Field<UltraStatusBar>("stbStatus").Panels["sbProgress"].ProgressBarInfo.Value.ToString();
            });
        }

        [Fact]
        public void 確定寫出資料表腳本並列出結果()
        {
            Step2();
            Query(0);
            File.Delete(cScript);
            string[] lStatus = new string[2];
            Assert.Equal("異動資料表成功!", RunOK(lStatus));
            Assert.Equal(new[] { "異動資料成功!", "2" }, lStatus);
            string lScript = File.ReadAllText(cScript);
            Assert.Contains("Create Table TST01 (", lScript);
            Assert.Contains("T1 [varchar] (10)    NOT NULL ,", lScript);
            Assert.Contains("T3 [char] (4) ", lScript);
            Assert.Contains("T4 [decimal] (8,2) ", lScript);
            Assert.Contains("T5 [varchar] (max) ", lScript);
            Assert.Contains("CONSTRAINT PK_TST01 PRIMARY KEY ( T1))", lScript);
            Assert.Contains("CONSTRAINT [DF_TST01_T2] DEFAULT ((5)) FOR [T2]", lScript);
            DataRowView lResult = Field<BindingSource>("bdsDetail").Cast<DataRowView>().Single();
            Assert.Equal("TST01", lResult["TABLE001"]);
            Assert.Equal("異動成功！", lResult["Msg"]);
        }

        [Theory]
        [InlineData(1, "CREATE VIEW TSTV1 AS", "FROM tst01;")]
        [InlineData(2, "CREATE PROCEDURE TSTP1 AS", "DELETE FROM TST01 ")]
        public void 確定寫出視圖與預存程式腳本(int AIndex, string ACreate, string AEnd)
        {
            Step2();
            Query(AIndex);
            File.Delete(cScript);
            Assert.Equal("異動資料表成功!", RunOK(new string[2]));
            string lScript = File.ReadAllText(cScript);
            Assert.Contains(ACreate, lScript);
            Assert.Contains(AEnd, lScript);
        }

        [Fact]
        public void 寫檔失敗時列出錯誤訊息()
        {
            Step2();
            Query(0);
            File.Delete(cScript);
            Directory.CreateDirectory(cScript);
            try
            {
                Assert.Equal("異動資料表失敗!", RunOK(new string[2]));
                Assert.NotEqual("異動成功！", Field<BindingSource>("bdsDetail").Cast<DataRowView>().Single()["Msg"]);
            }
            finally
            {
                Directory.Delete(cScript);
            }
        }

        [Fact]
        public void 取消關閉精靈()
        {
            Field<Button>("btnCancel").PerformClick();
            Assert.True(_Form.IsDisposed);
        }
    }
}
