/*
 * Provides a typed view of one row in the Datacolumns table: each property reads or writes one
 * cell through the column objects cached on the owning table. Getters follow two patterns. The
 * plain ones cast the stored value directly and fail with InvalidCastException when the cell is
 * DBNull. The guarded ones catch that failure and return the column's DefaultValue, throwing
 * StrongTypingException only when that default is itself DBNull. The Is*Null and Set*Null pairs
 * let callers test for DBNull and store it explicitly.
 */
using System;
using System.Data;
namespace Pelbevex.DE.Model{
	/// <summary>
	/// 实体行类 DatacolumnsRow。
	/// </summary>
	[Serializable]
	[System.Diagnostics.DebuggerStepThrough]
	public class DatacolumnsRow : DataRow {
		/// <summary>
		/// Captured once in the constructor, so every accessor goes through the owning table's
		/// Column* properties.
		/// </summary>
		private DatacolumnsDataEntity datacolumnsDataEntity;

		/// <summary>
		/// Internal, so rows come only from the table's NewRowFromBuilder. The cast holds because
		/// that table is a DatacolumnsDataEntity.
		/// </summary>
		internal DatacolumnsRow(DataRowBuilder rb) : base(rb) {
			datacolumnsDataEntity=(DatacolumnsDataEntity)this.Table;
		}

		//引用表属性
		public int Index{
			get{
				// Has no setter: Index is auto-numbered and read-only in the table.
				return (int)this[datacolumnsDataEntity.ColumnIndex];
			}
		}
	    public string Name{
			get{
				// A plain cast with no fallback. After SetNameNull the cell holds DBNull and this
				// getter throws InvalidCastException.
				return (string)this[datacolumnsDataEntity.ColumnName];
			}
			set{
				this[datacolumnsDataEntity.ColumnName]=value;
			}
		}
	    public string Id{
			get{
				return (string)this[datacolumnsDataEntity.ColumnId];
			}
			set{
				this[datacolumnsDataEntity.ColumnId]=value;
			}
		}
	    public string Columnid{
			get{
				return (string)this[datacolumnsDataEntity.ColumnColumnid];
			}
			set{
				this[datacolumnsDataEntity.ColumnColumnid]=value;
			}
		}
	    public string Types{
			get{
				return (string)this[datacolumnsDataEntity.ColumnTypes];
			}
			set{
				this[datacolumnsDataEntity.ColumnTypes]=value;
			}
		}
	    public int Length{
			get{
				// Length has no column default, so on a row where Length was never set this cast
				// meets DBNull and throws InvalidCastException. Check IsLengthNull first.
				return (int)this[datacolumnsDataEntity.ColumnLength];
			}
			set{
				this[datacolumnsDataEntity.ColumnLength]=value;
			}
		}
	    public bool Isnullable{
			get{
				return (bool)this[datacolumnsDataEntity.ColumnIsnullable];
			}
			set{
				this[datacolumnsDataEntity.ColumnIsnullable]=value;
			}
		}
	    public string Defaultvalue{
			get{
				try{
                  // When the cell is DBNull the cast throws. The catch then returns the column
                  // default instead: after SetDefaultvalueNull this getter yields "", while
                  // IsDefaultvalueNull reports true.
                  return (string)this[datacolumnsDataEntity.ColumnDefaultvalue];
                }catch (InvalidCastException e){
					// StrongTypingException is thrown only if the column's own default is DBNull.
					// With the default "" set by the table, that branch is not reached.
					if(System.DBNull.Value!=datacolumnsDataEntity.ColumnDefaultvalue.DefaultValue)
						return (string)datacolumnsDataEntity.ColumnDefaultvalue.DefaultValue;
					else
						throw new StrongTypingException("无法获取字段「Defaultvalue」的值，因为它是 DBNull。", e);
                }

			}
			set{
				this[datacolumnsDataEntity.ColumnDefaultvalue]=value;
			}
		}
	    public string Columnremark{
			get{
				try{
                  return (string)this[datacolumnsDataEntity.ColumnColumnremark];
                }catch (InvalidCastException e){
					if(System.DBNull.Value!=datacolumnsDataEntity.ColumnColumnremark.DefaultValue)
						return (string)datacolumnsDataEntity.ColumnColumnremark.DefaultValue;
					else
						throw new StrongTypingException("无法获取字段「Columnremark」的值，因为它是 DBNull。", e);
                }

			}
			set{
				this[datacolumnsDataEntity.ColumnColumnremark]=value;
			}
		}
	    public bool Identity{
			get{
				try{
                  // A DBNull cell makes this return the column default false, so false can mean
                  // either an explicit false or a null cell.
                  return (bool)this[datacolumnsDataEntity.ColumnIdentity];
                }catch (InvalidCastException e){
					if(System.DBNull.Value!=datacolumnsDataEntity.ColumnIdentity.DefaultValue)
						return (bool)datacolumnsDataEntity.ColumnIdentity.DefaultValue;
					else
						throw new StrongTypingException("无法获取字段「Identity」的值，因为它是 DBNull。", e);
                }

			}
			set{
				this[datacolumnsDataEntity.ColumnIdentity]=value;
			}
		}
	    public long Identityseed{
			get{
				try{
                  // The fallback casts the column's DefaultValue to long, matching the long column
                  // type.
                  return (long)this[datacolumnsDataEntity.ColumnIdentityseed];
                }catch (InvalidCastException e){
					if(System.DBNull.Value!=datacolumnsDataEntity.ColumnIdentityseed.DefaultValue)
						return (long)datacolumnsDataEntity.ColumnIdentityseed.DefaultValue;
					else
						throw new StrongTypingException("无法获取字段「Identityseed」的值，因为它是 DBNull。", e);
                }

			}
			set{
				this[datacolumnsDataEntity.ColumnIdentityseed]=value;
			}
		}
	    public int Identitystep{
			get{
				try{
                  // A DBNull cell reads as the column default 0, the same result as an explicit 0.
                  // Only IsIdentitystepNull tells the two apart.
                  return (int)this[datacolumnsDataEntity.ColumnIdentitystep];
                }catch (InvalidCastException e){
					if(System.DBNull.Value!=datacolumnsDataEntity.ColumnIdentitystep.DefaultValue)
						return (int)datacolumnsDataEntity.ColumnIdentitystep.DefaultValue;
					else
						throw new StrongTypingException("无法获取字段「Identitystep」的值，因为它是 DBNull。", e);
                }

			}
			set{
				this[datacolumnsDataEntity.ColumnIdentitystep]=value;
			}
		}
	    public bool Primarykey{
			get{
				// Unlike Identity, this boolean getter has no fallback, so a DBNull cell throws
				// even though the column default is false.
				return (bool)this[datacolumnsDataEntity.ColumnPrimarykey];
			}
			set{
				this[datacolumnsDataEntity.ColumnPrimarykey]=value;
			}
		}
	    public int Precisionvalue{
			get{
				try{
                  // Reads 0 for a DBNull cell, taken from the column default.
                  return (int)this[datacolumnsDataEntity.ColumnPrecisionvalue];
                }catch (InvalidCastException e){
					if(System.DBNull.Value!=datacolumnsDataEntity.ColumnPrecisionvalue.DefaultValue)
						return (int)datacolumnsDataEntity.ColumnPrecisionvalue.DefaultValue;
					else
						throw new StrongTypingException("无法获取字段「Precisionvalue」的值，因为它是 DBNull。", e);
                }

			}
			set{
				this[datacolumnsDataEntity.ColumnPrecisionvalue]=value;
			}
		}
	    public int Decimaldigitvalue{
			get{
				try{
                  return (int)this[datacolumnsDataEntity.ColumnDecimaldigitvalue];
                }catch (InvalidCastException e){
					if(System.DBNull.Value!=datacolumnsDataEntity.ColumnDecimaldigitvalue.DefaultValue)
						return (int)datacolumnsDataEntity.ColumnDecimaldigitvalue.DefaultValue;
					else
						throw new StrongTypingException("无法获取字段「Decimaldigitvalue」的值，因为它是 DBNull。", e);
                }

			}
			set{
				this[datacolumnsDataEntity.ColumnDecimaldigitvalue]=value;
			}
		}
	    public bool Datasearchselected{
			get{
				try{
                  // Reads false for a DBNull cell, taken from the column default.
                  return (bool)this[datacolumnsDataEntity.ColumnDatasearchselected];
                }catch (InvalidCastException e){
					if(System.DBNull.Value!=datacolumnsDataEntity.ColumnDatasearchselected.DefaultValue)
						return (bool)datacolumnsDataEntity.ColumnDatasearchselected.DefaultValue;
					else
						throw new StrongTypingException("无法获取字段「Datasearchselected」的值，因为它是 DBNull。", e);
                }

			}
			set{
				this[datacolumnsDataEntity.ColumnDatasearchselected]=value;
			}
		}
		

		//判断字段值是否为DBNull
	    public bool IsIndexNull(){
            // Each Is*Null method asks DataRow.IsNull about the cached column, which is the only
            // reliable test for the fields whose getters quietly substitute defaults.
            return this.IsNull(datacolumnsDataEntity.ColumnIndex);
        }
	    public bool IsNameNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnName);
        }
	    public bool IsIdNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnId);
        }
	    public bool IsColumnidNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnColumnid);
        }
	    public bool IsTypesNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnTypes);
        }
	    public bool IsLengthNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnLength);
        }
	    public bool IsIsnullableNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnIsnullable);
        }
	    public bool IsDefaultvalueNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnDefaultvalue);
        }
	    public bool IsColumnremarkNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnColumnremark);
        }
	    public bool IsIdentityNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnIdentity);
        }
	    public bool IsIdentityseedNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnIdentityseed);
        }
	    public bool IsIdentitystepNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnIdentitystep);
        }
	    public bool IsPrimarykeyNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnPrimarykey);
        }
	    public bool IsPrecisionvalueNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnPrecisionvalue);
        }
	    public bool IsDecimaldigitvalueNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnDecimaldigitvalue);
        }
	    public bool IsDatasearchselectedNull(){
            return this.IsNull(datacolumnsDataEntity.ColumnDatasearchselected);
        }

		//设置字段值为DBNull
	    public void SetIndexNull(){
			 this[datacolumnsDataEntity.ColumnIndex]=System.Convert.DBNull;
        }
	    public void SetNameNull(){
			 // Stores DBNull. For the plain-cast properties (Name, Id, Columnid, Types, Length,
			 // Isnullable, Primarykey) the getter then throws until a value is written again.
			 this[datacolumnsDataEntity.ColumnName]=System.Convert.DBNull;
        }
	    public void SetIdNull(){
			 this[datacolumnsDataEntity.ColumnId]=System.Convert.DBNull;
        }
	    public void SetColumnidNull(){
			 this[datacolumnsDataEntity.ColumnColumnid]=System.Convert.DBNull;
        }
	    public void SetTypesNull(){
			 this[datacolumnsDataEntity.ColumnTypes]=System.Convert.DBNull;
        }
	    public void SetLengthNull(){
			 this[datacolumnsDataEntity.ColumnLength]=System.Convert.DBNull;
        }
	    public void SetIsnullableNull(){
			 this[datacolumnsDataEntity.ColumnIsnullable]=System.Convert.DBNull;
        }
	    public void SetDefaultvalueNull(){
			 // After this, the Defaultvalue getter returns "" rather than null, so callers that
			 // must tell the two apart use IsDefaultvalueNull.
			 this[datacolumnsDataEntity.ColumnDefaultvalue]=System.Convert.DBNull;
        }
	    public void SetColumnremarkNull(){
			 this[datacolumnsDataEntity.ColumnColumnremark]=System.Convert.DBNull;
        }
	    public void SetIdentityNull(){
			 this[datacolumnsDataEntity.ColumnIdentity]=System.Convert.DBNull;
        }
	    public void SetIdentityseedNull(){
			 this[datacolumnsDataEntity.ColumnIdentityseed]=System.Convert.DBNull;
        }
	    public void SetIdentitystepNull(){
			 this[datacolumnsDataEntity.ColumnIdentitystep]=System.Convert.DBNull;
        }
	    public void SetPrimarykeyNull(){
			 this[datacolumnsDataEntity.ColumnPrimarykey]=System.Convert.DBNull;
        }
	    public void SetPrecisionvalueNull(){
			 this[datacolumnsDataEntity.ColumnPrecisionvalue]=System.Convert.DBNull;
        }
	    public void SetDecimaldigitvalueNull(){
			 this[datacolumnsDataEntity.ColumnDecimaldigitvalue]=System.Convert.DBNull;
        }
	    public void SetDatasearchselectedNull(){
			 this[datacolumnsDataEntity.ColumnDatasearchselected]=System.Convert.DBNull;
        }
	}
}
