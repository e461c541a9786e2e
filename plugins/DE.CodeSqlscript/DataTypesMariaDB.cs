/*
 * Lists the MariaDB column types offered to the designer and the script generator, with their size
 * rules. Integer types are the only entries whose tenth constructor argument is true. Types that
 * take a size in parentheses are built through Lengthable, which passes the default, minimum and
 * maximum length and turns on AllowChangeLength. Every other type carries no size, so ColumnType
 * writes it bare.
 */
using System.Collections.Generic;
using Pelbevex.DE.IBase;

namespace Pelbevex.DE.CodeSqlscript
{
    /// <summary>
    /// MariaDB 的数据类型
    /// </summary>
    public class DataTypesMariaDB : DataTypeCollection
    {
        protected override List<ParmDatatype> InitDataType()
        {
            List<ParmDatatype> types = new List<ParmDatatype>();

            //整数：可为标识列（AUTO_INCREMENT）
            foreach (string name in new string[] { "tinyint", "smallint", "mediumint", "int", "bigint" })
            {
                types.Add(new ParmDatatype(name, false, 0, 0, 0, false, 0, 0, 0, true, 0, 0, 0));
            }

            types.Add(new ParmDatatype("decimal", true, 18, 65, 1, true, 0, 38, 0, false, 0, 0, 0));
            types.Add(new ParmDatatype("float", false, 0, 0, 0, false, 0, 0, 0, false, 0, 0, 0));
            types.Add(new ParmDatatype("double", false, 0, 0, 0, false, 0, 0, 0, false, 0, 0, 0));

            //长度可变的类型
            types.Add(Lengthable("bit", 1, 1, 64));
            types.Add(Lengthable("char", 10, 0, 255));
            types.Add(Lengthable("varchar", 50, 0, 16383));
            types.Add(Lengthable("binary", 10, 0, 255));
            types.Add(Lengthable("varbinary", 50, 0, 65532));

            // None of these get AllowChangeLength, so ColumnType emits just the name, e.g.
            // "longtext" or "datetime".
            foreach (string name in new string[] { "tinytext", "text", "mediumtext", "longtext"
                , "tinyblob", "blob", "mediumblob", "longblob", "date", "time", "datetime", "timestamp", "year" })
            {
                types.Add(new ParmDatatype(name, false, 0, 0, 0, false, 0, 0, 0, false, 0, 0, 0));
            }

            return types;
        }

        private static ParmDatatype Lengthable(string name, int defaultLength, int minLength, int maxLength)
        {
            ParmDatatype type = new ParmDatatype(name, false, 0, 0, 0, false, 0, 0, 0, false, defaultLength, minLength, maxLength);
            // AllowChangeLength lets the designer edit Length for the type and makes ColumnType
            // append "(n)".
            type.AllowChangeLength = true;
            return type;
        }
    }
}
