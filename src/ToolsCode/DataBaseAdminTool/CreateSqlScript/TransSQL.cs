/*
 * Builds SQL Server script text for one database's tables, views and stored procedures by querying
 * INFORMATION_SCHEMA and sysobjects through the connection string given to the constructor.
 * GetTable lists object names for one object kind. GetCreateTableSQL, GetViewSQL and
 * GetProcedureSQL each look up one object by name, return its script through out parameters and
 * append that script to a .sql file via WriteToFile. Every query goes through GetDataBySql, which
 * opens a new connection for each call. The sSQL field holds only the most recent query text, and
 * each method sets it before use.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Winton.Jalbevik.Lib.CommonLib;

namespace Winton.Jalbevik.Tools
{
    class TransSQL
    {
        private string _DBName = string.Empty;
        /// <summary>
        /// 建構子
        /// </summary>
        /// <param name="ADBName">數據庫名稱</param>
        /// <param name="AConnStr">連接字符</param>
        public TransSQL(string ADBName, string AConnStr)
        {
            _DBName = ADBName;
            _ConnStr = AConnStr;
        }
        private string _ConnStr = string.Empty;
        /// <summary>
        /// Scratch field for query text; it is reassigned before every GetDataBySql call, so no
        /// value carries over between methods.
        /// </summary>
        private string sSQL = string.Empty;
        /// <summary>
        /// 獲取表的Create語句
        /// </summary>
        /// <param name="ATableName">表名稱</param>
        /// <param name="ATableSQL">表的SQL語句</param>
        /// <returns>表名稱為空時返回false</returns>
        ///<remarks>
        /// 沒有處理到Foreign key狀態
        /// </remarks>
        public bool GetCreateTableSQL(string ATableName, out string ATableSQL, out string ACONSTRAINT)
        {
            // Both out parameters must be set before the early return, so they start empty.
            ATableSQL = string.Empty; ACONSTRAINT = string.Empty;
            if (string.IsNullOrEmpty(ATableName)) return false;
            bool ISPK = false;

            sSQL = " SELECT COLUMN_NAME,DATA_TYPE,CHARACTER_MAXIMUM_LENGTH,NUMERIC_PRECISION,NUMERIC_SCALE,  COLLATION_NAME,IS_NULLABLE,COLUMN_DEFAULT FROM INFORMATION_SCHEMA.COLUMNS  WHERE TABLE_NAME=@TableName";
            DataTable dt = GetDataBySql(sSQL, new SqlParameter("@TableName", ATableName));
            StringBuilder sb = new StringBuilder(11);
            sb.Append(string.Format("----------------------------生成資料表{0}的腳本-----------------------------\n\t", ATableName));
            sb.Append(string.Format(" Create Table {0} ( ", ATableName));


            StringBuilder sb1 = new StringBuilder(11);
            sb1.Append(string.Format(" Alter Table {0} Add ", ATableName));
            // stlen is the length of the bare "Alter Table X Add" prefix; a longer builder later
            // means at least one default constraint was added.
            int stlen = sb1.Length;
            foreach (DataRow dr in dt.Rows)
            {
                // Each column line ends with a comma that is trimmed later. For example, column Id
                // of type int, no collation, not nullable gives "Id [int]   ... NOT NULL ,",
                // because GetTypeLength returns a blank for int.
                sb.Append(string.Format(" \n\t {0} [{1}] {2} {3} {4} ,", dr["COLUMN_NAME"], dr["DATA_TYPE"], GetTypeLength(dr), DataLib.HasStringValue(dr["COLLATION_NAME"]) ? "COLLATE " + dr["COLLATION_NAME"].ToString() : " ", DataLib.ObjectToString(dr["IS_NULLABLE"]).Trim().ToUpper() == "NO" ? " NOT NULL" : "NULL"));
                if (DataLib.HasStringValue(dr["COLUMN_DEFAULT"]))
                {
                    // The constraint is named DF_<table>_<column>, and the catalog's default
                    // expression text is inserted as it stands.
                    sb1.Append(string.Format(" \n\t CONSTRAINT [DF_{0}_{1}] DEFAULT {2} FOR [{1}] ,", ATableName, dr["COLUMN_NAME"], dr["COLUMN_DEFAULT"]));
                }
            }
            // Drops the trailing comma of the last constraint and ends the batch with Go; with no
            // defaults, ACONSTRAINT stays empty.
            if (stlen != sb1.Length) ACONSTRAINT = sb1.ToString().Substring(0, sb1.Length - 1) + " \n\t Go \n\t";
            sSQL = "SELECT K.CONSTRAINT_NAME,K.COLUMN_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE K INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS C ON C.CONSTRAINT_NAME=K.CONSTRAINT_NAME WHERE K.TABLE_NAME=@TableName AND C.CONSTRAINT_TYPE='PRIMARY KEY' ORDER BY K.ORDINAL_POSITION";
            DataTable dt1 = GetDataBySql(sSQL, new SqlParameter("@TableName", ATableName));
            // The PK clause follows the last column's comma, so that comma now separates the
            // columns from the constraint. Key columns are listed in ORDINAL_POSITION order.
            if (dt1.Rows.Count > 0)
            {
                //主建 
                sb.Append(string.Format(" CONSTRAINT PK_{0} PRIMARY KEY ( ", ATableName));

                foreach (DataRow dr in dt1.Rows)
                {
                    sb.Append(string.Format("{0},", dr["COLUMN_NAME"]));
                }

                ISPK = true;
            }

            // Removes the final character, which is the last column's comma, or the last key
            // column's comma when a PK exists. For table T with columns A and B and a PK on A, the
            // result ends "B ... , CONSTRAINT PK_T PRIMARY KEY ( A))". If the name matches no
            // columns, the result is an empty column list and true is still returned.
            ATableSQL = sb.ToString().Substring(0, sb.Length - 1);
            ATableSQL += ISPK ? "))  \n\t  Go \n\t" : ")  \n\t  Go \n\t";
            //寫表
            WriteToFile(ATableSQL + ACONSTRAINT);
            return true;

        }
        /// <summary>
        /// 欄位型別的長度：字元與二進位型別為(長度)，-1 為(max)；decimal、numeric 為(精度,小數位數)
        /// </summary>
        /// <param name="ADr">INFORMATION_SCHEMA.COLUMNS 的資料列</param>
        /// <returns>無長度的型別返回空白</returns>
        private string GetTypeLength(DataRow ADr)
        {
            // Types are compared in lower case. For example, decimal(18,2) gives "(18,2)",
            // nvarchar 50 gives "(50)", and varbinary with length -1 gives "(max)". Types such as
            // int or text give a blank.
            string lType = DataLib.ObjectToString(ADr["DATA_TYPE"]).Trim().ToLower();
            if (lType == "decimal" || lType == "numeric") return "(" + ADr["NUMERIC_PRECISION"].ToString() + "," + ADr["NUMERIC_SCALE"].ToString() + ")";
            // Only names ending in "char" or "binary" get a length, which covers char, varchar,
            // nchar, nvarchar, binary and varbinary.
            if (!lType.EndsWith("char") && !lType.EndsWith("binary")) return " ";
            return "(" + (ADr["CHARACTER_MAXIMUM_LENGTH"].ToString() == "-1" ? "max" : ADr["CHARACTER_MAXIMUM_LENGTH"].ToString()) + ")";
        }
        /// <summary>
        /// 寫文件
        /// </summary>
        /// <param name="AWriteStr">寫文件</param>
        public void WriteToFile(string AWriteStr)
        {
            // The file is opened in append mode, so each call adds to <DBName>.sql in the startup
            // folder and earlier output is kept.
            System.IO.StreamWriter SW = new System.IO.StreamWriter(System.Windows.Forms.Application.StartupPath + "\\" + _DBName + ".sql", true);
            SW.WriteLine(AWriteStr);

            SW.WriteLine("");
            SW.Close();
        }

        /// <summary>
        /// 返回數據表
        /// </summary>
        /// <param name="ASql"></param>
        /// <returns></returns>
        public DataTable GetDataBySql(string ASql)
        {
            // Passes an empty parameter array, so the overload below adds no parameters.
            return GetDataBySql(ASql, new SqlParameter[0]);
        }

        /// <summary>
        /// 返回數據表(帶參數)
        /// </summary>
        /// <param name="ASql"></param>
        /// <param name="AParams">SQL參數</param>
        /// <returns></returns>
        public DataTable GetDataBySql(string ASql, params SqlParameter[] AParams)
        {
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(_ConnStr))
            {
                SqlDataAdapter sda = new SqlDataAdapter(ASql, conn); 
                // Guards the case where a caller passes null explicitly as the params array.
                if (AParams != null)
                    sda.SelectCommand.Parameters.AddRange(AParams);
                try
                {
                    sda.Fill(dt);
                }
                catch (Exception )
                {
                    // Partly loaded rows are cleared before the exception is rethrown, so the
                    // caller gets the exception and no table.
                    dt.Clear(); throw;
                }
            }
            return dt;
        }

        /// <summary>
        /// 獲取Create view的語句
        /// </summary>
        /// <param name="AName">View的名稱</param>
        /// <param name="AViewSQL">返回Create view 的SQL語句</param>
        /// <returns></returns>
        public bool GetViewSQL(string AName, out string AViewSQL)
        {
            AViewSQL = string.Empty;
            if (string.IsNullOrEmpty(AName))return false;

            sSQL = "SELECT OBJECT_DEFINITION(OBJECT_ID(TABLE_NAME)) AS VIEW_DEFINITION FROM INFORMATION_SCHEMA.VIEWS  WHERE  TABLE_CATALOG=@DBName AND TABLE_NAME=@Name";
            // A null _DBName becomes DBNull, and a comparison with NULL matches no row, so the
            // method then returns false.
            DataTable dt = GetDataBySql(sSQL, new SqlParameter("@DBName", (object)_DBName ?? DBNull.Value), new SqlParameter("@Name", AName));
            if (dt.Rows.Count > 0)
            {
                // OBJECT_DEFINITION returns the stored CREATE VIEW text. Only the first matching
                // row is used.
                AViewSQL = DataLib.ObjectToString(dt.Rows[0]["VIEW_DEFINITION"]) + "\n\t GO \n\t";
                WriteToFile(AViewSQL);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 生成Procedure的SQL
        /// </summary>
        /// <param name="AName">Proc的名稱</param>
        /// <param name="AProcSQL">返回SQL</param>
        /// <returns></returns>
        public bool GetProcedureSQL(string AName, out string AProcSQL)
        {
            AProcSQL = string.Empty ;
            if (string.IsNullOrEmpty(AName))return false;

            sSQL = " SELECT OBJECT_DEFINITION(OBJECT_ID(ROUTINE_NAME)) AS ROUTINE_DEFINITION FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_CATALOG=@DBName AND  ROUTINE_NAME=@Name";
            DataTable dt = GetDataBySql(sSQL, new SqlParameter("@DBName", (object)_DBName ?? DBNull.Value), new SqlParameter("@Name", AName));
            if (dt.Rows.Count > 0)
            {
                // Gets the routine's stored definition text in the same way as GetViewSQL, and
                // appends GO so the file can be run batch by batch.
                AProcSQL = DataLib.ObjectToString(dt.Rows[0]["ROUTINE_DEFINITION"]) + "\n\t GO \n\t ";
                WriteToFile(AProcSQL);
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// 返回一個datatable的數據 包含表名
        /// </summary>
        /// <param name="ANum">1:視圖
        /// 2：存儲過程
        /// 其他：表
        /// </param>
        /// <returns></returns>
        public DataTable GetTable(int ANum)
        {  
            // 1 selects views and 2 selects procedures (xtype 'P'). Any other value selects user
            // tables (xtype 'U'). All three filter on the catalog given by _DBName.
            switch (ANum)
            {
                case 1:
                    sSQL = " SELECT  TABLE_CATALOG AS DB,TABLE_NAME AS TableName  FROM INFORMATION_SCHEMA.TABLES A INNER JOIN sysobjects B on A.TABLE_NAME = B.[name] WHERE TABLE_CATALOG=@DBName AND TABLE_TYPE='VIEW' AND CATEGORY=0 ";
                    break;
                case 2:
                    // This branch returns a different column set from the other two, including a
                    // Checked bit column that starts at 0.
                    sSQL = " SELECT CAST (0 AS BIT) AS Checked,' ' TABLE003Desc,SPECIFIC_NAME TABLE002,' ' TABLE003,SPECIFIC_NAME AS TABLE001 FROM INFORMATION_SCHEMA.ROUTINES A INNER JOIN sysobjects B on A.ROUTINE_NAME = B.[name] WHERE xtype='P' AND CATEGORY=0 AND ROUTINE_CATALOG=@DBName";
                    break;
                default:
                    sSQL = " SELECT  TABLE_CATALOG AS DB,TABLE_NAME AS TableName  FROM INFORMATION_SCHEMA.TABLES  A INNER JOIN sysobjects B on A.Table_name = B.[name] WHERE xtype='U' AND TABLE_CATALOG=@DBName AND TABLE_TYPE='BASE TABLE' ";
                    break;
            }

            return GetDataBySql(sSQL, new SqlParameter("@DBName", (object)_DBName ?? DBNull.Value));
        }

    }
}
