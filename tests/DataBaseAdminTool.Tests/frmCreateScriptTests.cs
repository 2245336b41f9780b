using System;
using System.Collections;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Winton.Jalbevik.Tools.Tests
{
    /// <summary>建立 SQL 腳本精靈：以使用者的操作方式驅動表單</summary>
    public class frmCreateScriptTests : IDisposable
    {
        private const BindingFlags cMember = BindingFlags.NonPublic | BindingFlags.Instance;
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
        }
    }
}
