/*
 * Defines a typed four-column DataTable for task entries. The constructor builds the columns, and
 * two of them must be filled before a row can be added. The column objects are cached in fields
 * that TasksRow reads through the Column* properties. GetRowType and NewRowFromBuilder make every
 * row a TasksRow, and Clone and Copy call InitVars to repoint those cached fields at the new
 * table's columns.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
namespace Pelbevex.DE.Model{
	/// <summary>
	/// 实体数据类 TasksDataEntity
	/// </summary>
	[Serializable]
	public class TasksDataEntity : DataTable,IEnumerable{
		//表及表的字段名称常量定义
		public const string TASKS_TABLE="Tasks";
		/// <summary>
		/// The field constants serve both as column names in BuilderTables and as lookup keys in
		/// InitVars.
		/// </summary>
		public const string IMAGEINDEX_FIELD="Imageindex";
		public const string DESCRIPTION_FIELD="Description";
		public const string DATEHANDLE_FIELD="DateHandle";
		public const string TITLE_FIELD="Title";
		//参数名称
		public const string IMAGEINDEX_PARM="@Imageindex";
		public const string DESCRIPTION_PARM="@Description";
		public const string DATEHANDLE_PARM="@DateHandle";
		public const string TITLE_PARM="@Title";


		//表中列对象变量
		private DataColumn columnImageindex;
		private DataColumn columnDescription;
		private DataColumn columnDateHandle;
		private DataColumn columnTitle;

		/// <summary>
		/// TasksDataEntity 构造函数
		/// </summary>
		public TasksDataEntity() : base(TASKS_TABLE){
			//构造表格及表格列
			this.BuilderTables();
		}

	

		/// <summary>
		/// Unlike Datacolumns, this table sets no primary key and no auto-number column.
		/// </summary>
		private void BuilderTables(){
			//生成Tasks表
			this.TableName="Tasks";

			//构建Tasks表中的列
			this.columnImageindex=new DataColumn(IMAGEINDEX_FIELD,typeof(int));
			// AllowDBNull false with no default means a row from NewRow has DBNull here. Rows.Add
			// throws NoNullAllowedException until Imageindex and Description are both assigned.
			this.columnImageindex.AllowDBNull=false;
			this.Columns.Add(this.columnImageindex);

			this.columnDescription=new DataColumn(DESCRIPTION_FIELD,typeof(string));
			this.columnDescription.AllowDBNull=false;
			this.Columns.Add(this.columnDescription);

			this.columnDateHandle=new DataColumn(DATEHANDLE_FIELD,typeof(DateTime));
			// DateTime.Now is evaluated once, when the table is built. A table built at 09:00
			// gives every new row 09:00, even rows created hours later.
			this.columnDateHandle.DefaultValue=DateTime.Now;
			this.Columns.Add(this.columnDateHandle);

			this.columnTitle=new DataColumn(TITLE_FIELD,typeof(string));
			this.columnTitle.DefaultValue="";
			this.Columns.Add(this.columnTitle);

		}
		
		//取回各列对象信息
		internal void InitVars(){
			// Refreshes the cached column references from this instance's Columns by name, which
			// Clone and Copy require before the returned table's rows are read.
			this.columnImageindex=this.Columns[IMAGEINDEX_FIELD];
			this.columnDescription=this.Columns[DESCRIPTION_FIELD];
			this.columnDateHandle=this.Columns[DATEHANDLE_FIELD];
			this.columnTitle=this.Columns[TITLE_FIELD];

		}

		//获取此表的行类型
	    protected override Type GetRowType(){
			return typeof(TasksRow);
        }
		//生成新行
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder){
            // Ensures every row this table produces is a TasksRow, so the casts in NewRow, the
            // indexer and Find hold.
            return new TasksRow(builder);
		}
		//创建此表的实例。
		public TasksDataEntity CreateInstance(){
			return new TasksDataEntity();
		}

		//克隆此表结构。
		public new TasksDataEntity Clone(){
			// Returns the structure without rows, with cached columns repointed by InitVars.
			TasksDataEntity cln=(TasksDataEntity)base.Clone(); 
			cln.InitVars();
            return cln;
        }
		//复制此表结构及数据。
		public new TasksDataEntity Copy(){
			TasksDataEntity cpy=(TasksDataEntity)base.Copy();
			// Returns structure and rows, with cached columns repointed so the copied rows read
			// the copy's columns.
			cpy.InitVars();
            return cpy;
        }
		//向此表中加入新行
		public void Add(TasksRow row){
			this.Rows.Add(row);
		}
		//从此表中移除行
		public void Remove(TasksRow row){
			this.Rows.Remove(row);
		}

		//从此表中移除行
		public void RemoveAt(int index){
			// Removes by position; the row leaves the collection rather than being marked Deleted.
			this.Rows.RemoveAt(index);
		}

        //按主键获取某一行
		public TasksRow Find(object primarykeyValue){
			return (TasksRow)this.Rows.Find(new object[]{primarykeyValue});
		}
				
		//定义新行
		public TasksRow NewRow(){
			// The returned row is detached, with DateHandle and Title defaulted. It must be given
			// Imageindex and Description before Add.
			return (TasksRow)base.NewRow();
		}

		//获取本表结构中的记录数。
		[Browsable(false)]
		public int Count{
			get{
				return this.Rows.Count;
			}
		}
		
		//获取本表结构中指定index位置的行。
		public TasksRow this[int index]{
			get{
				// Positional access into Rows; out-of-range positions throw.
				return (TasksRow)this.Rows[index];
			}
		}

		//------获取各列信息的属性
		public DataColumn ColumnImageindex{
			get{
				return this.columnImageindex;
			}
		}
	    public DataColumn ColumnDescription{
			get{
				return this.columnDescription;
			}
		}
	    public DataColumn ColumnDateHandle{
			get{
				return this.columnDateHandle;
			}
		}
	    public DataColumn ColumnTitle{
			get{
				return this.columnTitle;
			}
		}

		//构造实体行迭代器
		#region IEnumerable 成员
		public IEnumerator GetEnumerator(){
			// Lets foreach walk the table's rows directly, yielding TasksRow objects.
			return this.Rows.GetEnumerator();
		}
		#endregion

	}//表结束
}
