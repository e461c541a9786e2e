/*
 * Defines a typed DataTable with sixteen columns describing column definitions. The constructor
 * builds those columns, and the Index column is the auto-numbered primary key. Each column object
 * is cached in a private field; the Column* properties expose those fields, and DatacolumnsRow
 * reads and writes its cells through them. GetRowType and NewRowFromBuilder make every row this
 * table creates a DatacolumnsRow, which is what lets the casting accessors (NewRow, the indexer,
 * Find) work. Clone and Copy call InitVars so the cached fields point at the new table's own
 * columns.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Data;
namespace Pelbevex.DE.Model{
	/// <summary>
	/// 实体数据类 DatacolumnsDataEntity
	/// </summary>
	[Serializable]
	public class DatacolumnsDataEntity : DataTable,IEnumerable{
		//表及表的字段名称常量定义
		public const string DATACOLUMNS_TABLE="Datacolumns";
		/// <summary>
		/// Each field constant is used as a column name when the table is built and again by
		/// InitVars to look the column up, so a renamed constant changes both in step.
		/// </summary>
		public const string INDEX_FIELD="Index";
		public const string NAME_FIELD="Name";
		public const string ID_FIELD="Id";
		public const string COLUMNID_FIELD="Columnid";
		public const string TYPES_FIELD="Types";
		public const string LENGTH_FIELD="Length";
		public const string ISNULLABLE_FIELD="Isnullable";
		public const string DEFAULTVALUE_FIELD="Defaultvalue";
		public const string COLUMNREMARK_FIELD="Columnremark";
		public const string IDENTITY_FIELD="Identity";
		public const string IDENTITYSEED_FIELD="Identityseed";
		public const string IDENTITYSTEP_FIELD="Identitystep";
		public const string PRIMARYKEY_FIELD="Primarykey";
		public const string PRECISIONVALUE_FIELD="Precisionvalue";
		public const string DECIMALDIGITVALUE_FIELD="Decimaldigitvalue";
		public const string DATASEARCHSELECTED_FIELD="Datasearchselected";
		//参数名称
		public const string INDEX_PARM="@Index";
		/// <summary>
		/// Each parameter constant is the matching field name with an "@" prefix.
		/// </summary>
		public const string NAME_PARM="@Name";
		public const string ID_PARM="@Id";
		public const string COLUMNID_PARM="@Columnid";
		public const string TYPES_PARM="@Types";
		public const string LENGTH_PARM="@Length";
		public const string ISNULLABLE_PARM="@Isnullable";
		public const string DEFAULTVALUE_PARM="@Defaultvalue";
		public const string COLUMNREMARK_PARM="@Columnremark";
		public const string IDENTITY_PARM="@Identity";
		public const string IDENTITYSEED_PARM="@Identityseed";
		public const string IDENTITYSTEP_PARM="@Identitystep";
		public const string PRIMARYKEY_PARM="@Primarykey";
		public const string PRECISIONVALUE_PARM="@Precisionvalue";
		public const string DECIMALDIGITVALUE_PARM="@Decimaldigitvalue";
		public const string DATASEARCHSELECTED_PARM="@Datasearchselected";


		//表中列对象变量
		private DataColumn columnIndex;
		/// <summary>
		/// These cached column references are the single route the Column* properties and
		/// DatacolumnsRow use to reach a cell, so they must belong to this table instance.
		/// </summary>
		private DataColumn columnName;
		private DataColumn columnId;
		private DataColumn columnColumnid;
		private DataColumn columnTypes;
		private DataColumn columnLength;
		private DataColumn columnIsnullable;
		private DataColumn columnDefaultvalue;
		private DataColumn columnColumnremark;
		private DataColumn columnIdentity;
		private DataColumn columnIdentityseed;
		private DataColumn columnIdentitystep;
		private DataColumn columnPrimarykey;
		private DataColumn columnPrecisionvalue;
		private DataColumn columnDecimaldigitvalue;
		private DataColumn columnDatasearchselected;

		/// <summary>
		/// DatacolumnsDataEntity 构造函数
		/// </summary>
		public DatacolumnsDataEntity() : base(DATACOLUMNS_TABLE){
			//构造表格及表格列
			this.BuilderTables();
		}

	

		/// <summary>
		/// Adds the columns in a fixed order, so a column's position equals its place in this
		/// sequence.
		/// </summary>
		private void BuilderTables(){
			//生成Datacolumns表
			this.TableName="Datacolumns";

			//构建Datacolumns表中的列
			this.columnIndex=new DataColumn(INDEX_FIELD,typeof(int));
			// Auto-increment seed 1 and step 1 give the first three rows made by NewRow Index
			// values 1, 2 and 3. Unique and ReadOnly keep those numbers distinct and stop callers
			// from editing them.
			this.columnIndex.Unique=true;
			this.columnIndex.AutoIncrement=true;
			this.columnIndex.AutoIncrementSeed=1;
			this.columnIndex.AutoIncrementStep=1;
			this.columnIndex.ReadOnly=true;
			this.Columns.Add(this.columnIndex);
			// Setting Index as the primary key is what Find searches on.
			this.PrimaryKey=new DataColumn[]{this.columnIndex};

			this.columnName=new DataColumn(NAME_FIELD,typeof(string));
			// An empty-string default means a new row starts with "" rather than DBNull, so the
			// row's direct string cast succeeds until someone sets the cell to null.
			this.columnName.DefaultValue="";
			this.Columns.Add(this.columnName);

			this.columnId=new DataColumn(ID_FIELD,typeof(string));
			this.columnId.DefaultValue="";
			this.Columns.Add(this.columnId);

			this.columnColumnid=new DataColumn(COLUMNID_FIELD,typeof(string));
			this.columnColumnid.DefaultValue="";
			this.Columns.Add(this.columnColumnid);

			this.columnTypes=new DataColumn(TYPES_FIELD,typeof(string));
			this.columnTypes.DefaultValue="";
			this.Columns.Add(this.columnTypes);

			// Length is the only column here with no DefaultValue, so it stays DBNull on a new row
			// until it is assigned.
			this.columnLength=new DataColumn(LENGTH_FIELD,typeof(int));
			this.Columns.Add(this.columnLength);

			this.columnIsnullable=new DataColumn(ISNULLABLE_FIELD,typeof(bool));
			// Isnullable starts true on new rows, while the other boolean columns start false.
			this.columnIsnullable.DefaultValue=true;
			this.Columns.Add(this.columnIsnullable);

			this.columnDefaultvalue=new DataColumn(DEFAULTVALUE_FIELD,typeof(string));
			this.columnDefaultvalue.DefaultValue="";
			this.Columns.Add(this.columnDefaultvalue);

			this.columnColumnremark=new DataColumn(COLUMNREMARK_FIELD,typeof(string));
			this.columnColumnremark.DefaultValue="";
			this.Columns.Add(this.columnColumnremark);

			this.columnIdentity=new DataColumn(IDENTITY_FIELD,typeof(bool));
			this.columnIdentity.DefaultValue=false;
			this.Columns.Add(this.columnIdentity);

			this.columnIdentityseed=new DataColumn(IDENTITYSEED_FIELD,typeof(long));
			this.columnIdentityseed.DefaultValue=0;
			this.Columns.Add(this.columnIdentityseed);

			this.columnIdentitystep=new DataColumn(IDENTITYSTEP_FIELD,typeof(int));
			this.columnIdentitystep.DefaultValue=0;
			this.Columns.Add(this.columnIdentitystep);

			this.columnPrimarykey=new DataColumn(PRIMARYKEY_FIELD,typeof(bool));
			this.columnPrimarykey.DefaultValue=false;
			this.Columns.Add(this.columnPrimarykey);

			this.columnPrecisionvalue=new DataColumn(PRECISIONVALUE_FIELD,typeof(int));
			this.columnPrecisionvalue.DefaultValue=0;
			this.Columns.Add(this.columnPrecisionvalue);

			this.columnDecimaldigitvalue=new DataColumn(DECIMALDIGITVALUE_FIELD,typeof(int));
			this.columnDecimaldigitvalue.DefaultValue=0;
			this.Columns.Add(this.columnDecimaldigitvalue);

			this.columnDatasearchselected=new DataColumn(DATASEARCHSELECTED_FIELD,typeof(bool));
			this.columnDatasearchselected.DefaultValue=false;
			this.Columns.Add(this.columnDatasearchselected);

		}
		
		//取回各列对象信息
		internal void InitVars(){
			// Looks each cached column up again by name in this instance's Columns. Clone and Copy
			// need this so the fields, and every row accessor that uses them, refer to the
			// returned table's columns and not the source table's. A name that is not found leaves
			// the field null.
			this.columnIndex=this.Columns[INDEX_FIELD];
			this.columnName=this.Columns[NAME_FIELD];
			this.columnId=this.Columns[ID_FIELD];
			this.columnColumnid=this.Columns[COLUMNID_FIELD];
			this.columnTypes=this.Columns[TYPES_FIELD];
			this.columnLength=this.Columns[LENGTH_FIELD];
			this.columnIsnullable=this.Columns[ISNULLABLE_FIELD];
			this.columnDefaultvalue=this.Columns[DEFAULTVALUE_FIELD];
			this.columnColumnremark=this.Columns[COLUMNREMARK_FIELD];
			this.columnIdentity=this.Columns[IDENTITY_FIELD];
			this.columnIdentityseed=this.Columns[IDENTITYSEED_FIELD];
			this.columnIdentitystep=this.Columns[IDENTITYSTEP_FIELD];
			this.columnPrimarykey=this.Columns[PRIMARYKEY_FIELD];
			this.columnPrecisionvalue=this.Columns[PRECISIONVALUE_FIELD];
			this.columnDecimaldigitvalue=this.Columns[DECIMALDIGITVALUE_FIELD];
			this.columnDatasearchselected=this.Columns[DATASEARCHSELECTED_FIELD];

		}

		//获取此表的行类型
	    protected override Type GetRowType(){
			// Together with NewRowFromBuilder, this makes rows created by NewRow or by loading
			// data DatacolumnsRow instances, which the casts in NewRow, the indexer and Find rely
			// on.
			return typeof(DatacolumnsRow);
        }
		//生成新行
		protected override DataRow NewRowFromBuilder(DataRowBuilder builder){
            return new DatacolumnsRow(builder);
		}
		//创建此表的实例。
		public DatacolumnsDataEntity CreateInstance(){
			// Returns a fresh table that has the full column set but no rows.
			return new DatacolumnsDataEntity();
		}

		//克隆此表结构。
		public new DatacolumnsDataEntity Clone(){
			// base.Clone copies structure only. The result comes back with no rows and its fields
			// refreshed by InitVars.
			DatacolumnsDataEntity cln=(DatacolumnsDataEntity)base.Clone(); 
			cln.InitVars();
            return cln;
        }
		//复制此表结构及数据。
		public new DatacolumnsDataEntity Copy(){
			// base.Copy copies structure and rows. InitVars then repoints the cached columns so
			// rows in the copy read their own table's columns.
			DatacolumnsDataEntity cpy=(DatacolumnsDataEntity)base.Copy();
			cpy.InitVars();
            return cpy;
        }
		//向此表中加入新行
		public void Add(DatacolumnsRow row){
			// The row must come from this table's NewRow. A row whose Index is already present
			// breaks the unique key and raises a ConstraintException.
			this.Rows.Add(row);
		}
		//从此表中移除行
		public void Remove(DatacolumnsRow row){
			// Rows.Remove takes the row out of the collection entirely rather than leaving it
			// marked Deleted, so the table keeps no record of the removal.
			this.Rows.Remove(row);
		}

		//从此表中移除行
		public void RemoveAt(int index){
			// Removes by current position. An index outside 0..Count-1 throws.
			this.Rows.RemoveAt(index);
		}

        //按主键获取某一行
		public DatacolumnsRow Find(object primarykeyValue){
			// Wraps the single value in a one-element key array because the primary key has one
			// column, Index. Returns null when no row has that key.
			return (DatacolumnsRow)this.Rows.Find(new object[]{primarykeyValue});
		}
				
		//定义新行
		public DatacolumnsRow NewRow(){
			// Hides DataTable.NewRow to return the typed row. The new row is detached, holds the
			// column defaults and its next Index value, and must still be passed to Add.
			return (DatacolumnsRow)base.NewRow();
		}

		//获取本表结构中的记录数。
		[Browsable(false)]
		public int Count{
			get{
				// Counts every entry in Rows, including rows marked Deleted that have not yet been
				// accepted.
				return this.Rows.Count;
			}
		}
		
		//获取本表结构中指定index位置的行。
		public DatacolumnsRow this[int index]{
			get{
				// Indexes by position in Rows, not by the Index key value. Row 0 is not
				// necessarily the row whose Index is 1.
				return (DatacolumnsRow)this.Rows[index];
			}
		}

		//------获取各列信息的属性
		public DataColumn ColumnIndex{
			get{
				return this.columnIndex;
			}
		}
	    public DataColumn ColumnName{
			get{
				return this.columnName;
			}
		}
	    public DataColumn ColumnId{
			get{
				return this.columnId;
			}
		}
	    public DataColumn ColumnColumnid{
			get{
				return this.columnColumnid;
			}
		}
	    public DataColumn ColumnTypes{
			get{
				return this.columnTypes;
			}
		}
	    public DataColumn ColumnLength{
			get{
				return this.columnLength;
			}
		}
	    public DataColumn ColumnIsnullable{
			get{
				return this.columnIsnullable;
			}
		}
	    public DataColumn ColumnDefaultvalue{
			get{
				return this.columnDefaultvalue;
			}
		}
	    public DataColumn ColumnColumnremark{
			get{
				return this.columnColumnremark;
			}
		}
	    public DataColumn ColumnIdentity{
			get{
				return this.columnIdentity;
			}
		}
	    public DataColumn ColumnIdentityseed{
			get{
				return this.columnIdentityseed;
			}
		}
	    public DataColumn ColumnIdentitystep{
			get{
				return this.columnIdentitystep;
			}
		}
	    public DataColumn ColumnPrimarykey{
			get{
				return this.columnPrimarykey;
			}
		}
	    public DataColumn ColumnPrecisionvalue{
			get{
				return this.columnPrecisionvalue;
			}
		}
	    public DataColumn ColumnDecimaldigitvalue{
			get{
				return this.columnDecimaldigitvalue;
			}
		}
	    public DataColumn ColumnDatasearchselected{
			get{
				return this.columnDatasearchselected;
			}
		}

		//构造实体行迭代器
		#region IEnumerable 成员
		public IEnumerator GetEnumerator(){
			// Enumerates Rows, so a foreach over the table yields DatacolumnsRow objects typed as
			// object, in collection order.
			return this.Rows.GetEnumerator();
		}
		#endregion

	}//表结束
}
