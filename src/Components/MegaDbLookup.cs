/*
 * Shows a modal pick-list over a DataTable and writes one column of the chosen row into a caller's
 * control. Execute filters the table through a DataView and builds one read-only grid column per
 * requested field. A double-click on a data row or the OK button closes the dialog with OK. The
 * current row's return field is then turned into text by DataLib.ObjectToString.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Winton.Jalbevik.Lib.CommonLib;

namespace Winton.Jalbevik.Components
{
    /// <summary>資料查詢開窗：列出資料表內容，將選取資料列的傳回欄位值寫入控制項</summary>
    public class MegaDbLookup : Component
    {
        /// <summary>開啟查詢視窗</summary>
        /// <param name="ACaption">視窗標題</param>
        /// <param name="AFields">顯示的欄位，以 ';' 分隔</param>
        /// <param name="ACaptions">欄位標題，以 ';' 分隔；空白時以欄位名稱為標題</param>
        /// <param name="ACondition">篩選條件；空白時不篩選</param>
        /// <param name="AReturnField">傳回的欄位</param>
        /// <param name="AControl">接收傳回值的控制項</param>
        /// <param name="ATable">查詢的資料表</param>
        /// <returns>有選取資料時為 true</returns>
        public bool Execute(string ACaption, string AFields, string ACaptions, string ACondition, string AReturnField, Control AControl, DataTable ATable)
        {
            DataView lView = new DataView(ATable);
            // RowFilter takes DataView expression syntax, for example "Status = 'A'", and narrows
            // only the view, not the table.
            if (!string.IsNullOrEmpty(ACondition)) lView.RowFilter = ACondition;
            string[] lFields = AFields.Split(';');
            // Captions pair with fields by position, so ACaptions needs at least as many ';' parts
            // as AFields.
            string[] lCaptions = string.IsNullOrEmpty(ACaptions) ? lFields : ACaptions.Split(';');
            using (Form lForm = new Form())
            {
                DataGridView lGrid = new DataGridView();
                lGrid.Dock = DockStyle.Fill;
                // The return field need not be among the shown columns, because it is read from
                // the bound DataRowView rather than from the grid.
                lGrid.AutoGenerateColumns = false;
                lGrid.ReadOnly = true;
                lGrid.AllowUserToAddRows = false;
                lGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                lGrid.MultiSelect = false;
                for (int i = 0; i < lFields.Length; i++)
                {
                    DataGridViewTextBoxColumn lColumn = new DataGridViewTextBoxColumn();
                    lColumn.DataPropertyName = lFields[i];
                    lColumn.HeaderText = lCaptions[i];
                    lGrid.Columns.Add(lColumn);
                }
                lGrid.DataSource = lView;
                // RowIndex is -1 for a double-click on the column header, which must not close the
                // dialog.
                lGrid.CellDoubleClick += delegate(object ASender, DataGridViewCellEventArgs AArgs) { if (AArgs.RowIndex >= 0) lForm.DialogResult = DialogResult.OK; };
                Button lOK = new Button();
                lOK.Text = "確定";
                lOK.Dock = DockStyle.Bottom;
                lOK.DialogResult = DialogResult.OK;
                lForm.Text = ACaption;
                lForm.StartPosition = FormStartPosition.CenterParent;
                lForm.AcceptButton = lOK;
                lForm.Controls.Add(lGrid);
                lForm.Controls.Add(lOK);
                if (lForm.ShowDialog(AControl.FindForm()) != DialogResult.OK || lGrid.CurrentRow == null) return false;
                AControl.Text = DataLib.ObjectToString(((DataRowView)lGrid.CurrentRow.DataBoundItem)[AReturnField]);
                return true;
            }
        }
    }
}
