/*
 * Gives typed access to one row of the Tasks table through the columns cached on the owning table.
 * Imageindex and Description cast straight from the cell. DateHandle and Title fall back to the
 * column default when the cell is DBNull; for DateHandle that default is the table's build time,
 * and DateTime.MinValue is used if the default is unset. The Is*Null and Set*Null methods test for
 * DBNull and store it.
 */
using System;
using System.Data;
namespace Pelbevex.DE.Model{
	/// <summary>
	/// 实体行类 TasksRow。
	/// </summary>
	[Serializable]
	[System.Diagnostics.DebuggerStepThrough]
	public class TasksRow : DataRow {
		private TasksDataEntity tasksDataEntity;

		internal TasksRow(DataRowBuilder rb) : base(rb) {
			// Rows come only from TasksDataEntity.NewRowFromBuilder, so the cast to the owning
			// table type holds.
			tasksDataEntity=(TasksDataEntity)this.Table;
		}

		//引用表属性
		public int Imageindex{
			get{
				// A plain cast: a row not yet given an Imageindex holds DBNull, and reading it
				// throws InvalidCastException.
				return (int)this[tasksDataEntity.ColumnImageindex];
			}
			set{
				this[tasksDataEntity.ColumnImageindex]=value;
			}
		}
	    public string Description{
			get{
				return (string)this[tasksDataEntity.ColumnDescription];
			}
			set{
				this[tasksDataEntity.ColumnDescription]=value;
			}
		}
	    public DateTime DateHandle{
			get{
				try{
                  // A DBNull cell throws here. The catch returns the column default, which is the
                  // table's build time, or DateTime.MinValue if that default is DBNull. Unlike
                  // Title, this getter never raises StrongTypingException.
                  return (DateTime)this[tasksDataEntity.ColumnDateHandle];
                }catch (InvalidCastException){
					if(System.DBNull.Value!=tasksDataEntity.ColumnDateHandle.DefaultValue)
						return (DateTime)tasksDataEntity.ColumnDateHandle.DefaultValue;
					else
						return DateTime.MinValue;
                }

			}
			set{
				this[tasksDataEntity.ColumnDateHandle]=value;
			}
		}
	    public string Title{
			get{
				try{
                  // A DBNull cell reads as the column default "", so "" can also mean the cell
                  // holds null.
                  return (string)this[tasksDataEntity.ColumnTitle];
                }catch (InvalidCastException e){
					if(System.DBNull.Value!=tasksDataEntity.ColumnTitle.DefaultValue)
						return (string)tasksDataEntity.ColumnTitle.DefaultValue;
					else
						throw new StrongTypingException("无法获取字段「Title」的值，因为它是 DBNull。", e);
                }

			}
			set{
				this[tasksDataEntity.ColumnTitle]=value;
			}
		}
		

		//判断字段值是否为DBNull
	    public bool IsImageindexNull(){
            return this.IsNull(tasksDataEntity.ColumnImageindex);
        }
	    public bool IsDescriptionNull(){
            return this.IsNull(tasksDataEntity.ColumnDescription);
        }
	    /// <summary>
	    /// The only way to tell a null DateHandle from one equal to the column default, because the
	    /// getter substitutes that default.
	    /// </summary>
	    public bool IsDateHandleNull(){
            return this.IsNull(tasksDataEntity.ColumnDateHandle);
        }
	    public bool IsTitleNull(){
            return this.IsNull(tasksDataEntity.ColumnTitle);
        }

		//设置字段值为DBNull
	    public void SetImageindexNull(){
			 // Imageindex and Description do not allow DBNull, so this store and
			 // SetDescriptionNull are refused with NoNullAllowedException on a row that belongs to
			 // the table.
			 this[tasksDataEntity.ColumnImageindex]=System.Convert.DBNull;
        }
	    public void SetDescriptionNull(){
			 this[tasksDataEntity.ColumnDescription]=System.Convert.DBNull;
        }
	    public void SetDateHandleNull(){
			 // After this, DateHandle still reads as a date, the column default, not as null.
			 this[tasksDataEntity.ColumnDateHandle]=System.Convert.DBNull;
        }
	    public void SetTitleNull(){
			 this[tasksDataEntity.ColumnTitle]=System.Convert.DBNull;
        }
	}
}
