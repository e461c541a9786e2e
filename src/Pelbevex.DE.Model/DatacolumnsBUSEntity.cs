/*
 * Builds a DataSet that holds exactly one typed Datacolumns table and fixes the set-wide
 * comparison and constraint settings before that table is added. The order in the parameterless
 * constructor matters: settings come first, so the table added afterwards picks up the set's
 * locale and case rule. The serialization constructor builds the same empty shape before reading
 * stored content into it. Callers then reach the table through TableDatacolumnsDataEntity.
 */
using System;
using System.Data;
using System.ComponentModel;
namespace Pelbevex.DE.Model{
	/// <summary>
	/// 实体业务类 DatacolumnsBUSEntity。
	/// </summary>
	[Serializable]
	[DesignerCategory("Code")]
	public class DatacolumnsBUSEntity : DataSet{
		//数据实体属性声明
		private DatacolumnsDataEntity tableDatacolumnsDataEntity;

		/// <summary>
		/// Chains to the parameterless constructor, so GetSerializationData fills a set whose typed
		/// table and settings already exist.
		/// </summary>
		public DatacolumnsBUSEntity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context):this(){
			//先建好类型化的数据实体，再读入序列化的数据
			this.GetSerializationData(info, context);
		}

		/// <summary>
		/// 构造函数。
		/// </summary>
		public DatacolumnsBUSEntity(){
			//初始化数据集配置信息
			this.InitDataSetSettings();
			this.DataSetName = DS_DATASET;
			// Runs after InitDataSetSettings, so the new table takes on the set's zh-CN locale and
			// case-insensitive comparison.
			this.InitBusinessEntity_Datacolumns();
		}

		//DataSet数据集名称定义
		public static string DS_DATASET="DatacolumnsBUSEntity";

		//初始化数据集中的数据实体
		public void InitBusinessEntity_Datacolumns(){
			this.tableDatacolumnsDataEntity=new DatacolumnsDataEntity();
			this.Tables.Add(this.tableDatacolumnsDataEntity);
		}

		/// <summary>
		/// Adds another new table each time it is called. The table collection refuses a second
		/// table named Datacolumns, so a call succeeds only on a set that does not yet hold one.
		/// </summary>
		public void InitBusinessEntitys_(){
			this.InitBusinessEntity_Datacolumns();
		}

		//实体对象属性。
		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
		public DatacolumnsDataEntity TableDatacolumnsDataEntity{
			get{
				// Throws a plain Exception instead of handing back null when the table field is
				// unset.
				if(null == this.tableDatacolumnsDataEntity){ 
					throw new Exception("数据实体 DatacolumnsDataEntity 尚未初始化。");
				}
				return this.tableDatacolumnsDataEntity;
			}
		}

		//初始化数据集配置信息
		private void InitDataSetSettings(){
			this.Namespace="Galrelio";
			this.Locale = new System.Globalization.CultureInfo("zh-CN");
			// With case-insensitive comparison, string lookups, Select filters and unique checks
			// treat "ABC" and "abc" as equal.
			this.CaseSensitive=false;
			// Makes the table's unique and primary-key constraints take effect while the table
			// belongs to this set.
			this.EnforceConstraints=true;
		}
	}
}
