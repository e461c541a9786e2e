/*
 * Keeps a library of saved SQL snippets and their categories in one static DataSet that lives for
 * the whole process and is persisted as SQLCollector.xml beside the executable. The static
 * constructor builds the two-table schema and then loads the file, so the tables exist before any
 * member is used. Category rows are parents of SQL rows through RELATION_Category, which also puts
 * a unique constraint on Category.id and a foreign key on SQL.categoryID. Callers edit the tables
 * directly and call SaveData to write the whole set back, while the remove and clear methods
 * commit their changes at once.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace Pelbevex.DE.DEAdjuvant
{
	/// <summary>
	/// SQL片段收集器。
	/// </summary>
	public class SQLCollector
	{
		/// <summary>
		/// All state and members are static; an instance carries nothing.
		/// </summary>
		public SQLCollector()
		{
		}

		#region 常量

		//数据表
		const string TABLE_Category=	"Category";
		const string TABLE_SQL =		"SQL";

		//数据关系
		/// <summary> SQL ---> Category </summary>
        public const string RELATION_Category = "Relation_Category";
        
		#endregion

		/// <summary>
		/// Fixed from the startup folder when the type initialises; loading and saving both use it.
		/// </summary>
		static string path = Application.StartupPath + "/SQLCollector.xml";
		static DataSet dataSQLCollector = null;
		#region Property

		/// <summary>
		/// 收集的片段分类表
		/// </summary>
		public static DataTable CategoryDataTable
		{
			get{return dataSQLCollector.Tables[TABLE_Category];}
		}

		/// <summary>
		/// 收集的SQL表
		/// </summary>
		public static DataTable SQLDataTable
		{
			get{return dataSQLCollector.Tables[TABLE_SQL];}
		}

		/// <summary>
		/// 收集的数据DataSet
		/// </summary>
		public static DataSet DataSQLCollector
		{
			get{return dataSQLCollector;}
		}

		#endregion

		/// <summary>
		/// The schema must exist before LoadData, which adds rows into these tables.
		/// </summary>
		static SQLCollector()
		{
			InitDataSet();

			LoadData();		//加载数据
		}
		
		#region 初始化数据集

		/// <summary>
		/// 初始化数据集
		/// </summary>
		static void InitDataSet()
		{
			DataTable table = null;
			DataColumn column = null;

			#region Category(表)：片段分类

			dataSQLCollector = new DataSet("SQLCollector");

			//分类表
			table = new DataTable(TABLE_Category);
			
			// Ids count up from 1 and are read-only once a row is in the table.
			column = new DataColumn("id",typeof(int));			//编号
			column.AllowDBNull = false;
			column.ReadOnly = true;
			column.AutoIncrement = true;
			column.AutoIncrementSeed = 1;
			column.AutoIncrementStep = 1;
			table.Columns.Add(column);

			column = new DataColumn("orderID",typeof(int));	//排序
			column.AllowDBNull = false;
			column.DefaultValue = 1;
			table.Columns.Add(column);

			column = new DataColumn("name",typeof(string));	//名称
			column.AllowDBNull = false;
			column.DefaultValue = string.Empty;
			table.Columns.Add(column);

			dataSQLCollector.Tables.Add(table);
				
			#endregion

			#region SQL(表)：片段sql

			//SQL表
			table = new DataTable(TABLE_SQL);

			column = new DataColumn("id", typeof(int));		//编号
			column.AllowDBNull = false;
			column.ReadOnly = true;
			column.AutoIncrement = true;
			column.AutoIncrementSeed = 1;
			column.AutoIncrementStep = 1;
			table.Columns.Add(column);

			column = new DataColumn("title", typeof(string));	//标题
			column.AllowDBNull = false;
			column.DefaultValue = string.Empty;
			table.Columns.Add(column);

			column = new DataColumn("categoryID", typeof(int));//分类编号
			column.AllowDBNull = false;
			// A snippet with no category goes into category 1, which must exist for the foreign
			// key to accept the row.
			column.DefaultValue = 1;
			table.Columns.Add(column);

			column = new DataColumn("keywords", typeof(string));//关键字
			column.DefaultValue = string.Empty;
			table.Columns.Add(column);

			column = new DataColumn("dateCreated", typeof(DateTime));//日期
			column.AllowDBNull = false;
			// DateTime.Now is evaluated once here, so rows without a date get the time the schema
			// was built, not the time they were added.
			column.DefaultValue = DateTime.Now;
			table.Columns.Add(column);

			column = new DataColumn("content", typeof(string));//sql内容
			column.AllowDBNull = false;
			column.DefaultValue = string.Empty;
			table.Columns.Add(column);

			dataSQLCollector.Tables.Add(table);

			#endregion

			//添加数据关系
			dataSQLCollector.Relations.Add(RELATION_Category,
				CategoryDataTable.Columns["id"],
				SQLDataTable.Columns["categoryID"]);

		}

		#endregion

		#region 加载...保存...数据

		/// <summary>
		/// 加载数据
		/// </summary>
		public static void LoadData()
		{
			// A missing file leaves the tables empty and raises no error.
			if(!System.IO.File.Exists(path)) return;

			XmlDocument xmlDoc = null;
            XmlNodeList categorys = null;
			XmlNodeList sqls = null;
			DataRow dRow;

			xmlDoc = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the file are not fetched.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(path);
			
			#region Category(Table)
            // Only direct children of the root named Category or SQL are read, matching what
            // SaveData writes.
            categorys = xmlDoc.DocumentElement.SelectNodes(TABLE_Category);

			if(categorys!=null && categorys.Count>0)
			{
				foreach(XmlNode node in categorys)
				{
					dRow = CategoryDataTable.NewRow();
					
					// Attribute text is converted to the column type on assignment, so a
					// non-numeric id throws; an absent attribute keeps the column default, such as
					// orderID 1.
					if(node.Attributes["id"]!=null)         dRow["id"] = node.Attributes["id"].Value.Trim();					//编号
					if(node.Attributes["orderID"] != null ) dRow["orderID"] = node.Attributes["orderID"].Value.Trim();	//排序
					if(node.Attributes["name"]!=null)       dRow["name"] = node.Attributes["name"].Value.Trim();				//名称
				
					CategoryDataTable.Rows.Add(dRow);
				}	
			}

			#endregion

			#region SQL(Table)
            // Categories are loaded first so each SQL row's categoryID already has a parent when
            // the foreign key checks it.
            sqls = xmlDoc.DocumentElement.SelectNodes(TABLE_SQL);

			if(sqls!=null && sqls.Count>0)
			{
				foreach(XmlNode node in sqls)
				{
					dRow = SQLDataTable.NewRow();
					
					if(node.Attributes["id"]!=null)	            dRow["id"] = node.Attributes["id"].Value.Trim();                //编号
					if(node.Attributes["categoryID"]!=null)     dRow["categoryID"] = node.Attributes["categoryID"].Value.Trim();//分类编号
					if(node.Attributes["title"] != null )       dRow["title"] = node.Attributes["title"].Value.Trim();          //标题
					if(node.Attributes["keywords"]!=null)       dRow["keywords"] = node.Attributes["keywords"].Value.Trim();    //关键字
					if(node.Attributes["dateCreated"]!=null)    dRow["dateCreated"] = node.Attributes["dateCreated"].Value.Trim();//日期
					if(node.Attributes["content"]!=null)	    dRow["content"] = node.Attributes["content"].Value.Trim();      //sql内容
				
					SQLDataTable.Rows.Add(dRow);
				}	
			}

			#endregion
			
			// Marks every loaded row as unchanged so the tables start with no pending edits.
			dataSQLCollector.AcceptChanges();

		}

		/// <summary>
		/// 保存数据
		/// </summary>
		public static void SaveData()
		{
			XmlDocument xmlDoc = null;
			XmlNode Root = null;
			XmlNode node = null;
			XmlAttribute attr = null;

			xmlDoc = new XmlDocument();
			// Each save rebuilds the file and overwrites it, writing categories first so the order
			// matches what LoadData needs.
			Root = xmlDoc.CreateElement("SQLCollector");
			xmlDoc.AppendChild(Root);
			
			//CategoryDataTable
			foreach(DataRow dRow in CategoryDataTable.Rows)
			{
				node = xmlDoc.CreateElement(TABLE_Category);

				attr = xmlDoc.CreateAttribute("id");			//编号
				attr.Value = dRow["id"].ToString().Trim();
				node.Attributes.Append(attr);

				attr = xmlDoc.CreateAttribute("orderID");		//排序
				attr.Value = dRow["orderID"].ToString().Trim();
				node.Attributes.Append(attr);

				attr = xmlDoc.CreateAttribute("name");			//名称
				attr.Value = dRow["name"].ToString().Trim();
				node.Attributes.Append(attr);

				Root.AppendChild(node);
			}
			
			//SQLDataTable
			foreach(DataRow dRow in SQLDataTable.Rows)
			{
				node = xmlDoc.CreateElement(TABLE_SQL);
				
				attr = xmlDoc.CreateAttribute("id");			//编号
				attr.Value = dRow["id"].ToString().Trim();
				node.Attributes.Append(attr);

				attr = xmlDoc.CreateAttribute("categoryID");	//分类编号
				attr.Value = dRow["categoryID"].ToString().Trim();
				node.Attributes.Append(attr);

				attr = xmlDoc.CreateAttribute("title");			//标题
				attr.Value = dRow["title"].ToString().Trim();
				node.Attributes.Append(attr);

				attr = xmlDoc.CreateAttribute("keywords");		//关键字
				attr.Value = dRow["keywords"].ToString().Trim();
				node.Attributes.Append(attr);
				
				attr = xmlDoc.CreateAttribute("dateCreated");	//日期
				// Dates are written with DateTime.ToString, so the stored text follows the current
				// culture's format.
				attr.Value = dRow["dateCreated"].ToString().Trim();
				node.Attributes.Append(attr);

				attr = xmlDoc.CreateAttribute("content");		//sql内容
				// Content is trimmed on save and again on load, so a snippet's leading and
				// trailing whitespace is not kept.
				attr.Value = dRow["content"].ToString().Trim();
				node.Attributes.Append(attr);
		
				Root.AppendChild(node);
			}	

			xmlDoc.Save(path);			
		}

		#endregion
	
		#region 清除...删除数据

		/// <summary>
		/// 清除记录
		/// </summary>
		public static void Clear()
		{
			// SQL rows are cleared before categories so no category disappears while snippet rows
			// still refer to it.
			SQLDataTable.Rows.Clear();
			CategoryDataTable.Rows.Clear();
			dataSQLCollector.AcceptChanges();
		}

		/// <summary>
		/// 删除分类记录
		/// </summary>
		/// <param name="id"> 编号 </param>
		public static void RemoveCategory(string id)
		{
			foreach(DataRow dRow in CategoryDataTable.Rows)
			{
				if(dRow["id"].ToString().Trim()==id.Trim())
				{
					// Deleting a category also deletes its SQL rows, because the relation's
					// foreign key cascades deletes by default. The loop stops at the first match
					// so the collection is not enumerated after the change.
					dRow.Delete();
					break;
				}
			}	
			// Commits the delete so the row leaves the collection; ids are compared as trimmed
			// text, and an unknown id changes nothing.
			CategoryDataTable.AcceptChanges();
		}

		/// <summary>
		/// 删除SQL记录
		/// </summary>
		/// <param name="id"> 编号 </param>
		public static void RemoveSQL(string id)
		{
			foreach(DataRow dRow in SQLDataTable.Rows)
			{
				if(dRow["id"].ToString().Trim()==id.Trim())
				{
					dRow.Delete();
					break;
				}
			}	
			SQLDataTable.AcceptChanges();
		}
		#endregion

	}
}
