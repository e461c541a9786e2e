/*
 * Generates layered C# source for one database table: an entity class, a data-access class that
 * calls the table's stored procedures through MySqlConnector, and a business-logic class on top of
 * it. When business logic is abstracted, it also produces an interface and a factory method that
 * is merged into one shared factory class. OnOptionsChanged rebuilds the layer descriptors that
 * the host reads through GenerateCodeList. Generate then resolves names and namespaces, reads
 * columns and procedures into instance fields, and fills each layer's Code. The code writers only
 * read that shared state, so they are valid only after Generate has filled it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Text;
using Microsoft.CSharp;
using Pelbevex.DE.IBase;
using Pelbevex.DE.ICode;
using Pelbevex.DE.IDAL;

namespace Pelbevex.DE.CodeCSharp
{
    /// <summary>
    /// 仿 PetShop 的分层 C# 代码：每层（Caption）一个文件。
    /// Model 为数据行的实体类，DAL 以 ADO.NET（MySqlConnector）调用数据表的存储过程，BLL 在 DAL 之上；
    /// 抽象业务逻辑时另有 IDAL（DAL 的接口）与 DALFactory（各表汇总为一个类，批量生成时 SaveBySelf 为 false）。
    /// </summary>
    [PluginInfo("C# 分层代码（PetShop）", "1.0", "", "Pelbevex", "", "仿 PetShop 的分层 C# 代码：Model、IDAL、DAL（MariaDB 存储过程）、DALFactory、BLL")]
    public class CSharpPetShop : ICodeProgramme
    {
        #region 常量
        /// <summary>
        /// Layer captions are the keys that Layer, Rule and the host's namespace and naming lists
        /// use to find a layer. Renaming one changes which user rules apply to it.
        /// </summary>
        public const string ModelLayer = "Model";
        public const string IDALLayer = "IDAL";
        public const string DALLayer = "DAL";
        public const string DALFactoryLayer = "DALFactory";
        public const string BLLLayer = "BLL";
        /// <summary>
        /// This line break is written into every generated file, and End relies on it to trim
        /// trailing blank lines.
        /// </summary>
        private const string NL = "\r\n";

        /// <summary>
        /// 各层的 Caption、默认命名空间与默认命名规则
        /// </summary>
        private static readonly string[,] layers = {
            { ModelLayer, "<数据库>.Model", "<表名>Info" },
            { IDALLayer, "<数据库>.IDAL", "I<表名>" },
            { DALLayer, "<数据库>.MariaDBDAL", "<表名>" },
            { DALFactoryLayer, "<数据库>.DALFactory", "DataAccess" },
            { BLLLayer, "<数据库>.BLL", "<表名>" } };

        /// <summary>
        /// 数据库类型 -> C# 类型、读取表达式（{0} 为值）、DbType
        /// </summary>
        private static readonly string[,] types = {
            { "int", "Convert.ToInt32({0})", "Int32" },
            { "long", "Convert.ToInt64({0})", "Int64" },
            { "short", "Convert.ToInt16({0})", "Int16" },
            { "bool", "Convert.ToBoolean({0})", "Boolean" },
            { "decimal", "Convert.ToDecimal({0})", "Decimal" },
            { "float", "Convert.ToSingle({0})", "Single" },
            { "double", "Convert.ToDouble({0})", "Double" },
            { "DateTime", "Convert.ToDateTime({0})", "DateTime" },
            { "byte[]", "(byte[]){0}", "Binary" },
            { "string", "Convert.ToString({0})", "String" } };

        /// <summary>
        /// DALFactory 中汇总各表创建方法的位置
        /// </summary>
        private const string BittyMark = "/*<数据访问类的创建方法>*/";
        #endregion

        #region 成员
        private string caption = string.Empty;
        private string version = string.Empty;
        /// <summary>
        /// Each OnOptionsChanged replaces this list with a new one, so a reference obtained earlier
        /// from GenerateCodeList does not see later option changes.
        /// </summary>
        private List<ParmGenerateCode> generateCodeList = new List<ParmGenerateCode>();
        /// <summary>
        /// This provider is used only by Identifier, where CreateValidIdentifier prefixes C#
        /// keywords such as class with an underscore.
        /// </summary>
        private static readonly CSharpCodeProvider provider = new CSharpCodeProvider();

        //生成时的上下文
        private string table = string.Empty;
        /// <summary>
        /// This is the cache expression emitted into BLL code when caching is on. The global::
        /// prefix keeps it resolvable even inside a generated namespace that has its own System
        /// segment.
        /// </summary>
        private string cacheClass = "global::System.Web.HttpRuntime.Cache";
        private string commonNamespace = string.Empty;
        private bool bllAbstract;
        private bool enableCaching;
        /// <summary>
        /// Each entry is { column name, property name, C# type, remark }. ReadColumns fills it, and
        /// every code writer and Column read it.
        /// </summary>
        private List<string[]> columns;
        /// <summary>
        /// Each entry is one stored procedure, and it becomes a method with the same signature in
        /// the IDAL, DAL and BLL output, in this order.
        /// </summary>
        private List<SchemaFunction> functions;
        #endregion

        public CSharpPetShop(string caption, string version)
        {
            this.caption = caption;
            this.version = version;
            // The default layer list is built at once, so GenerateCodeList is populated before any
            // generation; the interface and factory layers are left out.
            OnOptionsChanged(false, false);
        }

        #region ICodeProgramme
        public List<ParmGenerateCode> GenerateCodeList
        {
            get { return generateCodeList; }
        }

        public CodeTypes Codetype
        {
            get { return CodeTypes.CSharp; }
        }

        public string FileExtension
        {
            get { return ".cs"; }
        }

        /// <summary>
        /// 按选项重建各层，命名空间与类名为默认的规则
        /// </summary>
        public void OnOptionsChanged(bool bllAbstract, bool enableCaching)
        {
            this.bllAbstract = bllAbstract;
            this.enableCaching = enableCaching;
            // A fresh list discards names and namespaces resolved by a previous Generate, so every
            // run starts from the defaults in layers.
            generateCodeList = new List<ParmGenerateCode>();
            for (int i = 0; i < layers.GetLength(0); i++)
            {
                // Without abstraction, the BLL creates the DAL class directly, so no interface or
                // factory layer is listed. IDALCode and FactoryCode are reached only when
                // bllAbstract is true, which matches this.
                if (!bllAbstract && (layers[i, 0] == IDALLayer || layers[i, 0] == DALFactoryLayer))
                {
                    continue;
                }
                ParmGenerateCode item = new ParmGenerateCode(layers[i, 0]);
                item.Namdspace = layers[i, 1];
                item.ClassName = layers[i, 2];
                // Each table's factory method is not saved as its own file. Code holds the class
                // shell containing BittyMark, BittyCodeReplacemen names that mark, and BittyCode
                // carries this table's method.
                if (item.Caption == DALFactoryLayer)
                {
                    //各表的创建方法汇总到一个类中
                    item.SaveBySelf = false;
                    item.BittyCodeReplacemen = BittyMark;
                }
                generateCodeList.Add(item);
            }
        }

        /// <summary>
        /// 按选项重建各层，并按命名规则（&lt;表名&gt;为去掉前缀的表名）设置数据表的类名
        /// </summary>
        public void OnOptionsChanged(bool bllAbstract, bool enableCaching, SortedList<string, string> namingRulesList, string table, string tableTagPrefix)
        {
            OnOptionsChanged(bllAbstract, enableCaching);
            // Only the first matching prefix is removed. For example, table "tb_Order" with
            // prefixes "t_|tb_" gives "Order", so the model rule "<表名>Info" yields OrderInfo.
            string name = TrimPrefix(table == null ? string.Empty : table.Trim(), tableTagPrefix);
            foreach (ParmGenerateCode item in generateCodeList)
            {
                // A non-blank user rule for the caption overrides the default, and the result is
                // turned into an identifier. A null table makes "<表名>" empty, so that rule alone
                // becomes "_".
                item.ClassName = Identifier(Rule(namingRulesList, item.Caption, item.ClassName).Replace("<表名>", name));
            }
        }

        public void Generate(DataSet dataColumns, string table, List<string> spList, SortedList<string, string> namespaceList, SortedList<string, string> namingRulesList, IDataaccess plugin_Dataaccess, bool bllAbstract, bool enableCaching, string commonNamespace, string tableTagPrefix)
        {
            // Rebuilding here replaces any names the host set on the descriptors before this call
            // with the rules from namingRulesList.
            OnOptionsChanged(bllAbstract, enableCaching, namingRulesList, table, tableTagPrefix);
            // Unlike the naming step above, this line requires table to be non-null.
            this.table = table.Trim();
            // Without a data-access plugin, "<数据库>" becomes empty and ReadFunctions yields no
            // methods.
            string database = plugin_Dataaccess == null ? string.Empty : plugin_Dataaccess.CurrentDatabase;
            foreach (ParmGenerateCode item in generateCodeList)
            {
                List<string> parts = new List<string>();
                // Each dot-separated part is sanitised on its own, and empty parts are dropped.
                // For example, "<数据库>.Model" with database "my-db" gives "my_db.Model", and with
                // no database it gives "Model".
                foreach (string part in Rule(namespaceList, item.Caption, item.Namdspace).Replace("<数据库>", database).Split('.'))
                {
                    if (part.Trim().Length > 0) parts.Add(Identifier(part.Trim()));
                }
                item.Namdspace = string.Join(".", parts.ToArray());
            }
            //方案中的是 Common 层的命名空间：BLL 引用它，数据缓存用 System.Web 的 HttpRuntime.Cache
            this.commonNamespace = commonNamespace == null ? string.Empty : commonNamespace.Trim();
            // Columns are read after the class names are final, because the model class name is
            // reserved against property names.
            columns = ReadColumns(dataColumns);
            // Procedures are read after columns, because Function looks up insert and update
            // parameters in columns.
            functions = ReadFunctions(spList, plugin_Dataaccess);

            // Every writer reads columns, functions and the resolved names, so these calls must
            // stay after the reads above.
            Layer(ModelLayer).Code = ModelCode();
            Layer(DALLayer).Code = DALCode();
            Layer(BLLLayer).Code = BLLCode();
            if (bllAbstract)
            {
                Layer(IDALLayer).Code = IDALCode();
                ParmGenerateCode factory = Layer(DALFactoryLayer);
                factory.Code = FactoryCode();
                factory.BittyCode = FactoryBittyCode();
            }
        }

        public void Dispose()
        {
            // The shared list is cleared in place, so descriptors already handed out through
            // GenerateCodeList are emptied as well.
            generateCodeList.Clear();
            columns = null;
            functions = null;
        }
        #endregion

        #region 读取字段与存储过程
        /// <summary>
        /// 字段：名称、属性名、C# 类型、说明
        /// </summary>
        private List<string[]> ReadColumns(DataSet dataColumns)
        {
            List<string[]> list = new List<string[]>();
            List<string> used = new List<string>();
            // The model class name is reserved first, because a C# member cannot share its
            // enclosing type's name. A column named like the class gets a numeric suffix, for
            // example OrderInfo1.
            used.Add(Layer(ModelLayer).ClassName);
            // With no DataSet or no tables the list is empty, and the entity gets no properties.
            if (dataColumns == null || dataColumns.Tables.Count == 0)
            {
                return list;
            }
            foreach (DataRow row in dataColumns.Tables[0].Rows)
            {
                // Deleted rows are skipped, because reading their current values throws.
                if (row.RowState == DataRowState.Deleted) continue;
                string name = Str(row, "name");
                if (name.Length == 0) continue;
                string type = CsType(Str(row, "types"));
                //可空列的值类型为可空类型：可存取 NULL
                if (Str(row, "isnullable") == bool.TrueString && type != "string" && type != "byte[]") type += "?";
                // Property names go through Identifier and then Unique, so columns "order-id" and
                // "order_id" become order_id and order_id1.
                list.Add(new string[] { name, Unique(Identifier(name), used), type, Str(row, "columnremark") });
            }
            return list;
        }

        /// <summary>
        /// 数据表的存储过程（spList 为空时为数据表的全部存储过程），每个存储过程为数据访问类的一个方法
        /// </summary>
        private List<SchemaFunction> ReadFunctions(List<string> spList, IDataaccess dal)
        {
            List<SchemaFunction> list = new List<SchemaFunction>();
            // Without a data-access plugin no procedures are read, and every layer gets no
            // methods.
            if (dal == null) return list;

            // This maps procedure names to IDs, case-insensitively, and is filled only when
            // procedures are listed from the database. Names passed in spList fall back to their
            // own name as ID.
            SortedList<string, string> ids = new SortedList<string, string>(StringComparer.OrdinalIgnoreCase);
            List<string> names = spList;
            // A null spList means all of the table's procedures, while an empty non-null list
            // yields no methods at all.
            if (names == null)
            {
                names = new List<string>();
                List<ParmGenerateProcedure> procedures = dal.GetProcedures(table, string.Empty);
                if (procedures != null)
                {
                    foreach (ParmGenerateProcedure p in procedures)
                    {
                        names.Add(p.Name);
                        ids[p.Name] = p.ID;
                    }
                }
            }
            if (names.Count == 0) return list;

            // Details are fetched for all names in one call. Matching below is case-insensitive,
            // and a name without details gets a bare descriptor.
            List<ParmGenerateProcedure> infos = dal.GetProcedures(names);
            List<string> used = new List<string>();
            // The DAL and BLL class names are reserved so that no method takes its class's name.
            // The same list keeps method names unique across procedures.
            used.Add(Layer(DALLayer).ClassName);
            used.Add(Layer(BLLLayer).ClassName);
            foreach (string name in names)
            {
                ParmGenerateProcedure gp = null;
                foreach (ParmGenerateProcedure p in infos == null ? new List<ParmGenerateProcedure>() : infos)
                {
                    if (string.Compare(p.Name, name, true) == 0) { gp = p; break; }
                }
                if (gp == null) gp = new ParmGenerateProcedure(name, string.Empty);
                // A type left at None is derived by BIUtility from the table and procedure name. A
                // mode left at None becomes a reader for selects and a non-query for everything
                // else.
                if (gp.SPType == SPTypes.None) gp.SPType = BIUtility.GetProcedureType(table, name);
                if (gp.ExecMode == ExecModes.None)
                {
                    gp.ExecMode = IsSelect(gp.SPType) ? ExecModes.ExecuteReaderOrDataSet : ExecModes.ExecuteNonQuery;
                }
                string id = gp.ID;
                // The ID is taken from the details first, then from the table listing, and
                // otherwise the name itself is used.
                if (id == null || id.Length == 0) id = ids.ContainsKey(name) ? ids[name] : name;
                list.Add(Function(gp, dal.GetObjectMembers(id), used));
            }
            return list;
        }

        /// <summary>
        /// 由存储过程及其参数（name、types、length、isoutparamstring）建立方法：
        /// 插入、更新时与字段同名的参数（p_ + 列名）取自实体，其余参数为方法的参数
        /// </summary>
        private SchemaFunction Function(ParmGenerateProcedure gp, DataSet members, List<string> used)
        {
            SchemaFunction sf = new SchemaFunction();
            sf.ParmGP = gp;
            sf.Procedure = gp.Name;
            sf.ExecMode = gp.ExecMode;
            sf.Summary = gp.Comment != null && gp.Comment.Trim().Length > 0 ? gp.Comment.Trim() : "调用存储过程 " + gp.Name;
            string model = TypeName(ModelLayer);
            // The return type follows the mode. A non-query returns the affected-row int, a scalar
            // returns object, a select by primary key returns one entity, and other reads return a
            // list.
            if (gp.ExecMode == ExecModes.ExecuteNonQuery) sf.Type = "int";
            else if (gp.ExecMode == ExecModes.ExecuteScalar) sf.Type = "object";
            else if (gp.SPType == SPTypes.SelectByPrimary) sf.Type = model;
            else sf.Type = "IList<" + model + ">";

            string method = gp.Name;
            // A procedure with the table's standard name for its type is named after the type, so
            // SelectByPrimary becomes SelectByPrimaryKey. Other names only lose an UP_ prefix, so
            // UP_GetTop becomes GetTop.
            if (string.Compare(gp.Name, BIUtility.GetProcedureName(gp.SPType, table), true) == 0)
            {
                method = gp.SPType.ToString().Replace("ByPrimary", "ByPrimaryKey");
            }
            else if (method.StartsWith("UP_", StringComparison.OrdinalIgnoreCase))
            {
                method = method.Substring(3);
            }
            sf.Name = Unique(Identifier(method), used);

            // Only insert and update procedures take an entity, and their parameters that match a
            // column are read from it.
            bool byInfo = gp.SPType == SPTypes.Insert || gp.SPType == SPTypes.Update || gp.SPType == SPTypes.UpdateByPrimary;
            List<string> args = new List<string>();
            // Seeding "info" stops a plain parameter from taking the entity parameter's name:
            // p_info becomes info1.
            args.Add("info");
            // Without member metadata, the method has no parameters at all, not even the entity.
            if (members == null || members.Tables.Count == 0) return sf;
            foreach (DataRow row in members.Tables[0].Rows)
            {
                string name = Str(row, "name");
                if (name.Length == 0) continue;
                // The leading @ and a p_ prefix are stripped before matching a column, so @p_Name
                // matches column Name.
                string bare = name.TrimStart('@');
                if (bare.StartsWith("p_", StringComparison.OrdinalIgnoreCase)) bare = bare.Substring(2);
                string direction = Str(row, "isoutparamstring").ToUpper();
                // The direction text may be English (OUT, INOUT) or the labels produced by
                // DALMariaDB.GetObjectMembers. Both 输出 and 输入/输出 contain 输出, so both count as
                // output.
                bool isOut = direction.Contains("OUT") || direction.Contains("输出");
                string[] column = byInfo ? Column(bare) : null;
                string value;
                if (column != null)
                {
                    value = "info." + column[1];
                    // The entity parameter is inserted at the front only once, however many
                    // columns match.
                    if (sf.GetParm("info") == null) sf.ParmList.Insert(0, new ParmSchemaFunction("info", model, false, "实体"));
                }
                else
                {
                    // Other parameters become lower-camel, sanitised and unique argument names, so
                    // p_UserId becomes userId.
                    value = Unique(Identifier(bare.Length > 0 ? bare.Substring(0, 1).ToLower() + bare.Substring(1) : bare), args);
                    sf.ParmList.Add(new ParmSchemaFunction(value, CsType(Str(row, "types")), isOut, name));
                }
                // A missing or null length column gives 0.
                int length = row.Table.Columns.Contains("length") && row["length"] != DBNull.Value ? Convert.ToInt32(row["length"]) : 0;
                // The database parameter keeps p_ but drops @. Its value is either info.Property
                // or the method argument, and its type is the column's type when the parameter is
                // bound to the entity.
                sf.DBParmList.Add(new ParmDBParameter(name.TrimStart('@'), value, column != null ? column[2] : CsType(Str(row, "types")), length, isOut));
            }
            return sf;
        }
        #endregion

        #region 各层代码
        private string ModelCode()
        {
            ParmGenerateCode layer = Layer(ModelLayer);
            StringBuilder sb = new StringBuilder();
            sb.Append("using System;" + NL + NL);
            sb.Append("namespace " + layer.Namdspace + NL + "{" + NL);
            Summary(sb, "    ", "数据表 " + table + " 的实体类");
            sb.Append("    [Serializable]" + NL);
            sb.Append("    public class " + layer.ClassName + NL + "    {" + NL);
            foreach (string[] column in columns)
            {
                // Each column yields a backing field _Property and a property whose summary is the
                // column remark, or the column name when there is no remark.
                sb.Append("        private " + column[2] + " _" + column[1] + ";" + NL);
                Summary(sb, "        ", column[3].Length > 0 ? column[3] : column[0]);
                sb.Append("        public " + column[2] + " " + column[1] + NL + "        {" + NL);
                sb.Append("            get { return _" + column[1] + "; }" + NL);
                sb.Append("            set { _" + column[1] + " = value; }" + NL + "        }" + NL + NL);
            }
            return End(sb);
        }

        private string IDALCode()
        {
            ParmGenerateCode layer = Layer(IDALLayer);
            StringBuilder sb = new StringBuilder();
            sb.Append("using System;" + NL + "using System.Collections.Generic;" + NL + NL);
            sb.Append("namespace " + layer.Namdspace + NL + "{" + NL);
            Summary(sb, "    ", "数据表 " + table + " 的数据访问接口");
            sb.Append("    public interface " + layer.ClassName + NL + "    {" + NL);
            foreach (SchemaFunction sf in functions)
            {
                Summary(sb, "        ", sf.Summary);
                // Signatures use the same Parameters text as the DAL and BLL, so the DAL class
                // matches this interface member for member.
                sb.Append("        " + sf.Type + " " + sf.Name + "(" + Parameters(sf) + ");" + NL + NL);
            }
            return End(sb);
        }

        private string DALCode()
        {
            ParmGenerateCode layer = Layer(DALLayer);
            StringBuilder sb = new StringBuilder();
            sb.Append("using System;" + NL + "using System.Collections.Generic;" + NL + "using System.Configuration;" + NL);
            sb.Append("using System.Data;" + NL + "using MySqlConnector;" + NL + NL);
            sb.Append("namespace " + layer.Namdspace + NL + "{" + NL);
            Summary(sb, "    ", "数据表 " + table + " 的数据访问类：以 ADO.NET 调用存储过程（MariaDB）");
            // The DAL implements the interface only in abstract mode, where the factory casts the
            // created instance to it.
            sb.Append("    public class " + layer.ClassName + (bllAbstract ? " : " + TypeName(IDALLayer) : string.Empty) + NL + "    {" + NL);
            Summary(sb, "        ", "数据库连接字符串（配置文件 appSettings 中的 ConnectionString）");
            sb.Append("        public static string ConnectionString = ConfigurationManager.AppSettings[\"ConnectionString\"];" + NL + NL);
            foreach (SchemaFunction sf in functions)
            {
                Summary(sb, "        ", sf.Summary);
                sb.Append("        public " + sf.Type + " " + sf.Name + "(" + Parameters(sf) + ")" + NL + "        {" + NL);
                // Each generated method opens and disposes its own connection.
                sb.Append("            using (MySqlConnection _conn = new MySqlConnection(ConnectionString))" + NL + "            {" + NL);
                sb.Append("                MySqlCommand _cmd = new MySqlCommand(\"" + sf.Procedure + "\", _conn);" + NL);
                sb.Append("                _cmd.CommandType = CommandType.StoredProcedure;" + NL);
                for (int i = 0; i < sf.DBParmList.Count; i++)
                {
                    ParmDBParameter p = sf.DBParmList[i];
                    // A pure output bound to a method argument sends DBNull as Output. An output
                    // mapped to an entity property sends the property's value as InputOutput.
                    bool toArg = p.Isoutparam && !p.Value.StartsWith("info.");
                    // The (object) cast with ?? sends DBNull for null references and for nullable
                    // values without a value.
                    sb.Append("                MySqlParameter _p" + i + " = _cmd.Parameters.AddWithValue(\"" + p.Name + "\", " + (toArg ? "DBNull.Value" : "(object)" + p.Value + " ?? DBNull.Value") + ");" + NL);
                    if (p.Isoutparam)
                    {
                        // Output parameters get an explicit DbType from the types table, and
                        // unknown types fall back to String.
                        sb.Append("                _p" + i + ".DbType = DbType." + types[TypeIndex(p.Type), 2] + ";" + NL);
                        sb.Append("                _p" + i + ".Direction = ParameterDirection." + (toArg ? "Output" : "InputOutput") + ";" + NL);
                    }
                }
                sb.Append("                _conn.Open();" + NL);
                if (sf.ExecMode == ExecModes.ExecuteNonQuery)
                {
                    sb.Append("                int _result = _cmd.ExecuteNonQuery();" + NL);
                }
                else if (sf.ExecMode == ExecModes.ExecuteScalar)
                {
                    sb.Append("                object _result = _cmd.ExecuteScalar();" + NL);
                }
                else
                {
                    // A select by primary key returns the first row or null, while other reads
                    // collect every row.
                    bool single = sf.Type == TypeName(ModelLayer);
                    sb.Append("                " + sf.Type + " _result = " + (single ? "null" : "new List<" + TypeName(ModelLayer) + ">()") + ";" + NL);
                    sb.Append("                using (MySqlDataReader _reader = _cmd.ExecuteReader())" + NL + "                {" + NL);
                    sb.Append("                    " + (single ? "if (_reader.Read()) _result = ReadInfo(_reader);" : "while (_reader.Read()) _result.Add(ReadInfo(_reader));") + NL);
                    sb.Append("                }" + NL);
                }
                for (int i = 0; i < sf.DBParmList.Count; i++)
                {
                    ParmDBParameter p = sf.DBParmList[i];
                    if (!p.Isoutparam) continue;
                    // Output values are copied back after execution, and entity-bound outputs are
                    // written into the entity. For example, an int? output becomes
                    // Convert.ToInt32(_p0.Value), or null when the server returns NULL.
                    string read = string.Format(types[TypeIndex(p.Type), 1], "_p" + i + ".Value");
                    sb.Append("                " + p.Value + " = _p" + i + ".Value == null || _p" + i + ".Value == DBNull.Value ? default(" + p.Type + ") : " + read + ";" + NL);
                }
                sb.Append("                return _result;" + NL + "            }" + NL + "        }" + NL + NL);
            }
            //读取数据行：只读取结果集中有的列
            Summary(sb, "        ", "由数据行创建实体");
            // ReadInfo matches result columns by lower-cased name and skips NULL and unknown
            // columns, so a procedure may return any subset of the table's columns.
            sb.Append("        private static " + TypeName(ModelLayer) + " ReadInfo(IDataRecord record)" + NL + "        {" + NL);
            sb.Append("            " + TypeName(ModelLayer) + " info = new " + TypeName(ModelLayer) + "();" + NL);
            sb.Append("            for (int i = 0; i < record.FieldCount; i++)" + NL + "            {" + NL);
            sb.Append("                if (record.IsDBNull(i)) continue;" + NL);
            sb.Append("                switch (record.GetName(i).ToLower())" + NL + "                {" + NL);
            foreach (string[] column in columns)
            {
                // Column names are escaped for use inside a C# string literal.
                sb.Append("                    case \"" + column[0].ToLower().Replace("\\", "\\\\").Replace("\"", "\\\"") + "\": info." + column[1] + " = "
                    + string.Format(types[TypeIndex(column[2]), 1], "record[i]") + "; break;" + NL);
            }
            sb.Append("                }" + NL + "            }" + NL + "            return info;" + NL + "        }" + NL);
            return End(sb);
        }

        private string FactoryCode()
        {
            ParmGenerateCode layer = Layer(DALFactoryLayer);
            StringBuilder sb = new StringBuilder();
            sb.Append("using System;" + NL + "using System.Configuration;" + NL + "using System.Reflection;" + NL + NL);
            sb.Append("namespace " + layer.Namdspace + NL + "{" + NL);
            Summary(sb, "    ", "数据访问类的工厂：从配置文件 appSettings 中 DAL 所指的程序集（默认为与数据访问层命名空间同名的程序集）创建数据访问类");
            sb.Append("    public sealed class " + layer.ClassName + NL + "    {" + NL);
            // The DAL assembly name comes from the appSettings key DAL and defaults to the DAL
            // layer's namespace.
            sb.Append("        private static readonly string path = ConfigurationManager.AppSettings[\"DAL\"] ?? \"" + Layer(DALLayer).Namdspace + "\";" + NL);
            // The mark is left inside the class body, and End closes the class after it.
            sb.Append(BittyMark);
            return End(sb);
        }

        private string FactoryBittyCode()
        {
            StringBuilder sb = new StringBuilder(NL);
            Summary(sb, "        ", "创建数据表 " + table + " 的数据访问类");
            // The name Create plus the DAL class name is the same one BLLCode calls, so the two
            // must change together.
            sb.Append("        public static " + TypeName(IDALLayer) + " Create" + Layer(DALLayer).ClassName + "()" + NL + "        {" + NL);
            // Substring(8) drops "global::", because CreateInstance needs a plain full type name.
            sb.Append("            return (" + TypeName(IDALLayer) + ")Assembly.Load(path).CreateInstance(\"" + TypeName(DALLayer).Substring(8) + "\");" + NL);
            sb.Append("        }" + NL);
            return sb.ToString();
        }

        private string BLLCode()
        {
            ParmGenerateCode layer = Layer(BLLLayer);
            StringBuilder sb = new StringBuilder();
            sb.Append("using System;" + NL + "using System.Collections.Generic;" + NL);
            // The common namespace is imported only when caching is on and a namespace was given.
            if (enableCaching && commonNamespace.Length > 0) sb.Append("using " + commonNamespace + ";" + NL);
            sb.Append(NL + "namespace " + layer.Namdspace + NL + "{" + NL);
            Summary(sb, "    ", "数据表 " + table + " 的业务逻辑类");
            sb.Append("    public class " + layer.ClassName + NL + "    {" + NL);
            if (bllAbstract)
            {
                // In abstract mode the DAL comes from the factory through the interface; otherwise
                // the BLL creates the concrete DAL class.
                sb.Append("        private static readonly " + TypeName(IDALLayer) + " _dal = " + TypeName(DALFactoryLayer) + ".Create" + Layer(DALLayer).ClassName + "();" + NL + NL);
            }
            else
            {
                sb.Append("        private static readonly " + TypeName(DALLayer) + " _dal = new " + TypeName(DALLayer) + "();" + NL + NL);
            }
            foreach (SchemaFunction sf in functions)
            {
                List<string> args = new List<string>();
                bool hasOut = false;
                foreach (ParmSchemaFunction p in sf.ParmList)
                {
                    // Output parameters are passed on to the DAL call as out arguments.
                    args.Add((p.Isoutparam ? "out " : string.Empty) + p.Name);
                    hasOut |= p.Isoutparam;
                }
                string call = "_dal." + sf.Name + "(" + string.Join(", ", args.ToArray()) + ")";
                Summary(sb, "        ", sf.Summary);
                sb.Append("        public " + sf.Type + " " + sf.Name + "(" + Parameters(sf) + ")" + NL + "        {" + NL);
                // Caching skips int results (non-query counts) and methods with out parameters. A
                // cache hit returns early, and C# requires every out parameter to be assigned
                // before returning.
                if (enableCaching && sf.Type != "int" && !hasOut)
                {
                    //查询结果存入数据缓存，以方法与参数为键
                    string key = "\"" + layer.Namdspace + "." + layer.ClassName + "." + sf.Name + "\"";
                    // The key is namespace.class.method followed by each argument after a "|", for
                    // example "Shop.BLL.Order.GetList" + "|" + id. An entity argument contributes
                    // its ToString.
                    foreach (ParmSchemaFunction p in sf.ParmList) key += " + \"|\" + " + p.Name;
                    sb.Append("            string _key = " + key + ";" + NL);
                    sb.Append("            object _cached = " + cacheClass + ".Get(_key);" + NL);
                    sb.Append("            if (_cached != null) return (" + sf.Type + ")_cached;" + NL);
                    sb.Append("            " + sf.Type + " _result = " + call + ";" + NL);
                    // Null results are not cached, so a lookup that finds nothing is repeated on
                    // the next call.
                    sb.Append("            if (_result != null) " + cacheClass + ".Insert(_key, _result);" + NL);
                    sb.Append("            return _result;" + NL);
                }
                else
                {
                    sb.Append("            return " + call + ";" + NL);
                }
                sb.Append("        }" + NL + NL);
            }
            return End(sb);
        }
        #endregion

        #region 辅助方法
        private ParmGenerateCode Layer(string caption)
        {
            return BIUtility.GetParmGenerateCode(caption, generateCodeList);
        }

        /// <summary>
        /// 层中类的完整名称
        /// </summary>
        private string TypeName(string caption)
        {
            ParmGenerateCode layer = Layer(caption);
            // For example, namespace Shop.Model and class OrderInfo give
            // global::Shop.Model.OrderInfo, and an empty namespace gives global::OrderInfo.
            return "global::" + (layer.Namdspace.Length > 0 ? layer.Namdspace + "." : string.Empty) + layer.ClassName;
        }

        private static string Parameters(SchemaFunction sf)
        {
            List<string> list = new List<string>();
            foreach (ParmSchemaFunction p in sf.ParmList)
            {
                list.Add((p.Isoutparam ? "out " : string.Empty) + p.Type + " " + p.Name);
            }
            return string.Join(", ", list.ToArray());
        }

        /// <summary>
        /// 类与命名空间的结尾
        /// </summary>
        private static string End(StringBuilder sb)
        {
            while (sb.ToString().EndsWith(NL + NL)) sb.Length -= NL.Length;
            // Trailing blank lines have been cut down to a single line break before the class and
            // namespace braces are closed.
            return sb.Append("    }" + NL + "}" + NL).ToString();
        }

        private static void Summary(StringBuilder sb, string indent, string text)
        {
            // Line breaks become spaces to keep the doc comment on one line, and <, >, &, and
            // quotes are XML-escaped.
            text = SecurityElement.Escape(text.Replace("\r", " ").Replace("\n", " "));
            sb.Append(indent + "/// <summary>" + NL + indent + "/// " + text + NL + indent + "/// </summary>" + NL);
        }

        private string[] Column(string name)
        {
            foreach (string[] column in columns)
            {
                // Column names are matched case-insensitively, so parameter "userid" finds column
                // "UserId".
                if (string.Compare(column[0], name, true) == 0) return column;
            }
            return null;
        }

        private static bool IsSelect(SPTypes spType)
        {
            return spType == SPTypes.Select || spType == SPTypes.SelectByPrimary || spType == SPTypes.SelectPaging;
        }

        /// <summary>
        /// 方案中该层的规则，未设置时为默认规则
        /// </summary>
        private static string Rule(SortedList<string, string> list, string caption, string defaultRule)
        {
            string value;
            // A rule that is blank after trimming counts as unset.
            if (list != null && list.TryGetValue(caption, out value) && value.Trim().Length > 0)
            {
                return value.Trim();
            }
            return defaultRule;
        }

        /// <summary>
        /// 去掉表名的前缀（多个前缀以|分隔）
        /// </summary>
        public static string TrimPrefix(string table, string tableTagPrefix)
        {
            if (tableTagPrefix == null) return table;
            foreach (string prefix in tableTagPrefix.Split('|'))
            {
                string p = prefix.Trim();
                // Prefixes are trimmed and tried in the listed order. A table named exactly like a
                // prefix keeps its name, because the name must be longer than the prefix.
                if (p.Length > 0 && table.Length > p.Length && table.StartsWith(p, StringComparison.OrdinalIgnoreCase))
                {
                    return table.Substring(p.Length);
                }
            }
            return table;
        }

        /// <summary>
        /// 合法的 C# 标识符
        /// </summary>
        private static string Identifier(string name)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in name)
            {
                // Every character other than a letter, digit or _ becomes _, and a leading digit
                // gets a _ prefix, so "2nd-col" becomes "_2nd_col".
                sb.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            }
            if (sb.Length == 0 || char.IsDigit(sb[0])) sb.Insert(0, '_');
            return provider.CreateValidIdentifier(sb.ToString());
        }

        private static string Unique(string name, List<string> used)
        {
            string result = name;
            // Unique appends 1, 2 and so on until the name is free, then records it. With used =
            // {Name, Name1}, Name gives Name2. The comparison is case-sensitive.
            for (int i = 1; used.Contains(result); i++) result = name + i;
            used.Add(result);
            return result;
        }

        /// <summary>
        /// MariaDB 类型对应的 C# 类型
        /// </summary>
        private static string CsType(string dbType)
        {
            // "unsigned" and any bracketed size are removed, so "INT(10) UNSIGNED" gives int and
            // "varchar(50)" gives string. Unlisted types such as text, time or enum fall to
            // string.
            string t = dbType.ToLower().Replace("unsigned", string.Empty).Trim();
            if (t.IndexOf('(') > 0) t = t.Substring(0, t.IndexOf('(')).Trim();
            switch (t)
            {
                case "int": case "integer": case "mediumint": case "year": return "int";
                case "bigint": return "long";
                case "tinyint": case "smallint": return "short";
                case "bit": case "bool": case "boolean": return "bool";
                case "decimal": case "numeric": case "dec": case "fixed": return "decimal";
                case "float": return "float";
                case "double": case "real": return "double";
                case "date": case "datetime": case "timestamp": return "DateTime";
                case "binary": case "varbinary": case "tinyblob": case "blob": case "mediumblob": case "longblob": return "byte[]";
                default: return "string";
            }
        }

        private static int TypeIndex(string csType)
        {
            for (int i = 0; i < types.GetLength(0); i++)
            {
                // The ? nullable mark is ignored, and an unknown type uses the last row, string.
                if (types[i, 0] == csType.TrimEnd('?')) return i;
            }
            return types.GetLength(0) - 1;
        }

        private static string Str(DataRow row, string column)
        {
            // A missing column gives an empty string, and so does DBNull, because Convert.ToString
            // returns an empty string for it.
            return row.Table.Columns.Contains(column) ? Convert.ToString(row[column]).Trim() : string.Empty;
        }
        #endregion
    }
}
