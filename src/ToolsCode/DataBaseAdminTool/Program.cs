/*
 * Starts the database admin tool with frmCreateScript as its main form.
 */
using System;
using System.Windows.Forms;

namespace Winton.Jalbevik.Tools
{
    static class Program
    {
        /// <summary>DataBaseAdminTool 程式進入點：開啟建立 SQL 腳本精靈</summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new frmCreateScript());
        }
    }
}
