/*
 * Holds application-wide static state: the current data table's name, id and column DataSet, the
 * page index, the main MDI form and references to open tool forms. OnDefaultDataTableChanged is
 * the one place that switches or clears the current table. It refreshes column names in the SQL
 * manager and Isqlw forms when they are set, then notifies the main form, so MdiParent must be
 * assigned first. SchemePath and ProcedurePath build file paths from the current scheme and table
 * name.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Pelbevex.DE.DEAdjuvant
{
	/// <summary>
	/// DEConfigs 的摘要说明。
	/// </summary>
	internal sealed class DEConfigs
	{		
		//分页		
		static int pageIndex = 0;

		//窗口变量
		static FrmMain mdiParent = null;
			
		//Window
		static FrmWorkaround workaround = null;
		/// <summary>
		/// These two forms get refreshed column names when the table changes, and
		/// ResetEnvironmentVariables drops both references.
		/// </summary>
		static FrmSQLManager sqlManager = null;
		static FrmIsqlw isqlw = null;
		static FrmColorimpact colorimpact = null;

        //数据表ex
        public const string TableEx = ".tableex";

        public const string Keys_ApplicationUpdate = "ApplicationUpdate";
        public const string Keys_ApplicationUpdate_Reply_Yes = "ApplicationUpdate_Reply_Yes";
        public const string Keys_ApplicationUpdate_Reply_No = "ApplicationUpdate_Reply_No";
        public const string Keys_ApplicationActived = "ApplicationActived";

		#region 当前数据表

		/// <summary> 当前数据表 [表名] </summary>
        static string tablename = "";
        /// <summary>
        /// Starts as an empty string but becomes "0" once the table is cleared, so both values mean
        /// there is no current table.
        /// </summary>
        public static string TableID
        {
            get { return DEConfigs.tableID; }
        }
        
        public static string Tablename
		{
			get { return DEConfigs.tablename; }
		}

		/// <summary> 数据表字段表(DataSet) </summary>
		static DataSet dataColumns = null;
		public static DataSet DataColumns
		{
			get { return dataColumns; }
			set { dataColumns = value; }
		}

        /// <summary> 数据表id </summary>
        static string tableID = "";

		#endregion
																
		#region Property

		/// <summary>
		/// 当前分页
		/// </summary>
		public static int PageIndex
		{
			get{return pageIndex;}
			set{pageIndex = value;}
		}

		/// <summary>
		/// Form_Main
		/// </summary>
		public static FrmMain MdiParent	
		{
			get{return mdiParent;}
			set{mdiParent = value;}
		}

		#region Window

		/// <summary>
		/// 临时窗体
		/// </summary>
		public static FrmWorkaround Workaround
		{
			get{return workaround;}
			set{workaround = value;}
		}

		/// <summary>
		/// 色彩影像
		/// </summary>
		public static FrmColorimpact Colorimpact
		{
			get{return colorimpact;}
			set{colorimpact = value;}
		}

		/// <summary>
		/// sql管理平台
		/// </summary>
		public static FrmSQLManager SqlManager
		{			
			get
			{
				// Opens the form lazily through the main window and relies on that call to assign
				// this property; whatever the field holds after the call is returned.
				if(sqlManager == null)	MdiParent.Open存储过程平台(false);
				return sqlManager;
			}
			set{sqlManager = value;}
		}
		/// <summary>
		/// ISQLW
		/// </summary>
		public static FrmIsqlw Isqlw
		{
			get{return isqlw;}
			set{isqlw = value;}
		}

		#endregion
		
		#endregion

		#region Path
		/// <summary>
		/// 当前方案的路径
		/// </summary>
		public static string SchemePath
		{
			get
			{
				if(Configuration.DESchemes.CurrentScheme == null) return string.Empty;
				return Application.StartupPath+"/"+Configuration.DESchemes.CurrentScheme.Name;
			}		
		}

		/// <summary>
		/// 存储过程路径
		/// </summary>
		public static string ProcedurePath
		{
			// With scheme "Demo" and table "Orders" this gives StartupPath/Demo/Orders.xml; with
			// no current scheme SchemePath is empty and the result is just "/Orders.xml".
			get{return SchemePath+"/"+Tablename+".xml";}
		}
		#endregion

        #region 扫尾

        /// <summary>
        /// 重置环境变量
        /// </summary>
        public static void ResetEnvironmentVariables()
        {
            Pelbevex.DE.BLL.PluginManager.Dispose();

            isqlw = null;
            // Only these two form references are dropped; Workaround, Colorimpact and MdiParent
            // keep their values.
            sqlManager = null;

            OnDefaultDataTableChanged();
        }

        #endregion

		#region 事件
		/// <summary>
		/// 当前数据表发生变化时引发
		/// </summary>
		public static void OnDefaultDataTableChanged()
		{
			OnDefaultDataTableChanged(string.Empty,string.Empty,null);
		}

		/// <summary>
		/// 当前数据表发生变化时引发
		/// </summary>
		/// <param name="_table"> 表名 </param>
		/// <param name="_tableID"> 表id </param>
		/// <param name="_dataColumns"> 字段集 </param>
		public static void OnDefaultDataTableChanged(string _table , string _tableID , DataSet _dataColumns)
		{
			tablename = _table;

			// A name made only of spaces counts as no table: the id becomes "0" and the old column
			// DataSet is disposed and released. A null name throws here.
			if(_table.Trim().Length == 0)
			{
                tableID = "0";
				if(dataColumns != null) {dataColumns.Dispose();dataColumns = null;}
			}
			else
			{
                tableID = _tableID;
				dataColumns = _dataColumns;

				if(sqlManager != null) sqlManager.AddDataColumnNames();
				if(isqlw != null)	   isqlw.AddDataColumnNames();
			}
			
			// Throws if MdiParent has not been set.
			mdiParent.OnDefaultDataTableChanged(_table.Length > 0);
        }
        
        #endregion
    }
}
