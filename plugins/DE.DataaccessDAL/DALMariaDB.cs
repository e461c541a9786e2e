/*
 * Implements the host's data-access interface for MariaDB through MySqlConnector, while its own
 * fields and signatures use only provider-neutral ADO.NET types. Each operation opens a fresh
 * connection through Open, runs information_schema queries or statements with positional @p
 * parameters, and disposes the connection before returning. Metadata is returned as DataSets or
 * entities with the column names the code generators read, such as name, types, length and
 * isoutparamstring. Scripts are split into statements by a small lexer. In parse-only mode each
 * statement is prepared, or created under a temporary name and then dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using MySqlConnector;
using Pelbevex.DE.IBase;
using Pelbevex.DE.IDAL;
using Pelbevex.DE.Model;

namespace Pelbevex.DE.DataaccessDAL
{
    /// <summary>
    /// 类说明：MariaDB 数据访问插件（基于 MySqlConnector）。
    /// 每次调用使用各自的连接（界面会在多个线程中调用）；对象的 id 即对象名称。
    /// 插件由 Assembly.LoadFile 载入，所依赖的程序集从插件所在目录解析；
    /// 因此本类的字段与成员签名中不出现 MySqlConnector 的类型。
    /// </summary>
    [PluginInfo("MariaDB 数据访问", "1.0", "", "Pelbevex", "", "MariaDB 数据访问插件")]
    public class DALMariaDB : IDataaccess
    {
        /// <summary>
        /// This string is set by the constructor or by a successful DBConnect, and every call to
        /// Open without arguments uses it.
        /// </summary>
        private string connectionString;

        /// <summary>
        /// 脚本开头的注释与空白
        /// </summary>
        private const string Lead = @"^(?:\s+|--[^\n]*|#[^\n]*|/\*[\s\S]*?\*/)*";

        /// <summary>
        /// 创建、修改或删除对象的语句：verb、kind、name
        /// </summary>
        private static readonly Regex DdlStatement = new Regex(Lead
            + @"(?<verb>CREATE|ALTER|DROP)\s+(?:OR\s+REPLACE\s+)?"
            + @"(?:(?:ONLINE|IGNORE|TEMPORARY|AGGREGATE|ALGORITHM\s*=\s*\w+|DEFINER\s*=\s*\S+|SQL\s+SECURITY\s+\w+)\s+)*"
            + @"(?<kind>TABLE|VIEW|PROCEDURE|FUNCTION|TRIGGER|EVENT)\s+(?:IF\s+(?:NOT\s+)?EXISTS\s+)?"
            + @"(?:(?<schema>`(?:[^`]|``)+`|[\w$]+)\s*\.\s*)?(?<name>`(?:[^`]|``)+`|[\w$]+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// This matches a body line such as "-- Execute：&lt;ExecuteScalar&gt;", with an ASCII or
        /// full-width colon. Group 1 is the enum name.
        /// </summary>
        private static readonly Regex ExecModeLine = new Regex(@"--\s*Execute\s*[：:]\s*<([^>]+)>", RegexOptions.IgnoreCase);

        /// <summary>
        /// Works the same way as ExecModeLine, but for "-- SPType：&lt;…&gt;".
        /// </summary>
        private static readonly Regex SPTypeLine = new Regex(@"--\s*SPType\s*[：:]\s*<([^>]+)>", RegexOptions.IgnoreCase);

        /// <summary>
        /// This matches a DEFINER clause whose user and host parts are each backquoted,
        /// single-quoted or bare, together with its trailing spaces.
        /// </summary>
        private static readonly Regex Definer = new Regex(@"\bDEFINER\s*=\s*(?:`(?:[^`]|``)*`|'[^']*'|\w+)@(?:`(?:[^`]|``)*`|'[^']*'|[\w.%-]+)\s*", RegexOptions.IgnoreCase);

        /// <summary>
        /// This matches a leading CREATE that is not already followed by OR REPLACE, so GetComments
        /// never doubles the phrase.
        /// </summary>
        private static readonly Regex CreateHead = new Regex(@"^\s*CREATE\s+(?!OR\s+REPLACE\b)", RegexOptions.IgnoreCase);

        /// <summary>
        /// 静态构造：从插件目录解析所依赖的程序集（MySqlConnector 及其依赖，按简单名称，不论版本）
        /// </summary>
        static DALMariaDB()
        {
            // The handler is registered once per AppDomain, before any instance can be created.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolvePluginAssembly);
        }

        private static Assembly ResolvePluginAssembly(object sender, ResolveEventArgs args)
        {
            // The handler looks for <simple name>.dll next to this assembly and ignores the
            // requested version. Returning null leaves resolution to other handlers or the normal
            // failure.
            string file = Path.Combine(Path.GetDirectoryName(typeof(DALMariaDB).Assembly.Location), new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }

        /// <summary>
        /// 构造函数：“测试连接”时使用，连接字符串由 DBConnect 给出
        /// </summary>
        public DALMariaDB()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connectionString">数据库连接字符串</param>
        public DALMariaDB(string connectionString)
        {
            this.connectionString = connectionString;
        }

        #region 连接与命令

        private static DbProviderFactory Factory()
        {
            return MySqlConnectorFactory.Instance;
        }

        /// <summary>
        /// 打开一个新连接（允许脚本中使用 @变量）
        /// </summary>
        private static DbConnection Open(string connString)
        {
            DbConnectionStringBuilder builder = Factory().CreateConnectionStringBuilder();
            builder.ConnectionString = connString;
            // Without this option, MySqlConnector treats @name in a script as a parameter that was
            // never supplied.
            builder["Allow User Variables"] = true;
            DbConnection conn = Factory().CreateConnection();
            conn.ConnectionString = builder.ConnectionString;
            try
            {
                conn.Open();
            }
            catch
            {
                // A connection that fails to open is disposed before the exception is rethrown, so
                // callers only ever receive open connections.
                conn.Dispose();
                throw;
            }
            return conn;
        }

        private DbConnection Open()
        {
            return Open(this.connectionString);
        }

        /// <summary>
        /// 命令，参数依次为 @p0、@p1 …
        /// </summary>
        private static DbCommand Command(DbConnection conn, string sql, params string[] values)
        {
            // Values are bound as strings, in order, to @p0, @p1 and so on. A placeholder may
            // appear several times in the SQL, as @p0 does in GetComments.
            DbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parm = cmd.CreateParameter();
                parm.ParameterName = "@p" + i;
                parm.Value = values[i];
                cmd.Parameters.Add(parm);
            }
            return cmd;
        }

        /// <summary>
        /// 查询，结果为 Tables[0]
        /// </summary>
        private DataSet Query(string sql, params string[] values)
        {
            using (DbConnection conn = Open())
            {
                // The connection is disposed after Fill, so the returned DataSet is fully loaded
                // and disconnected.
                return Fill(Command(conn, sql, values));
            }
        }

        private static DataSet Fill(DbCommand cmd)
        {
            DataSet ds = new DataSet();
            DbDataAdapter adapter = Factory().CreateDataAdapter();
            adapter.SelectCommand = cmd;
            // Several result sets fill Table, Table1 and so on; callers here use Tables[0].
            adapter.Fill(ds);
            return ds;
        }

        private static string Quote(string name)
        {
            // Backquotes are doubled, so a`b becomes `a``b`.
            return "`" + name.Replace("`", "``") + "`";
        }

        private static string Unquote(string name)
        {
            // Unquote reverses Quote for names captured by DdlStatement, whose backquoted form
            // always ends in a backquote. Bare names are returned unchanged.
            return name.StartsWith("`") ? name.Substring(1, name.Length - 2).Replace("``", "`") : name;
        }

        /// <summary>
        /// 参数占位列表 @p{first},@p{first+1}…
        /// </summary>
        private static string ParmList(int first, int count)
        {
            // For example, first = 2 and count = 3 give "@p2,@p3,@p4".
            string[] names = new string[count];
            for (int i = 0; i < count; i++)
            {
                names[i] = "@p" + (first + i);
            }
            return string.Join(",", names);
        }

        #endregion

        /// <summary>
        /// 测试连接字符串能否连接到数据库；连接失败时抛出数据库异常（其消息说明原因）
        /// </summary>
        public bool DBConnect(string connectionString)
        {
            // The string is stored only after Open succeeds. On failure the provider's exception
            // propagates, and the previous string stays in place.
            using (DbConnection conn = Open(connectionString))
            {
                this.connectionString = connectionString;
                return conn.State == ConnectionState.Open;
            }
        }

        /// <summary>
        /// 当前数据库名称（连接字符串中的 Database）
        /// </summary>
        public string CurrentDatabase
        {
            get
            {
                // The Database value is read from the connection string without opening a
                // connection.
                using (DbConnection conn = Factory().CreateConnection())
                {
                    conn.ConnectionString = this.connectionString;
                    return conn.Database;
                }
            }
        }

        #region 对象列表

        /// <summary>
        /// 数据表：Tables[0] 列 name、id（id 即名称）
        /// </summary>
        public DataSet GetTables()
        {
            // Both name and id are TABLE_NAME, because ids are names in this plugin. Only base
            // tables of the current database are listed.
            return Query("SELECT TABLE_NAME AS name, TABLE_NAME AS id FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME");
        }

        /// <summary>
        /// 视图：Tables[0] 列 name、id
        /// </summary>
        public DataSet GetViews()
        {
            return Query("SELECT TABLE_NAME AS name, TABLE_NAME AS id FROM information_schema.VIEWS WHERE TABLE_SCHEMA = DATABASE() ORDER BY TABLE_NAME");
        }

        /// <summary>
        /// 自定义函数：Tables[0] 列 name、id
        /// </summary>
        public DataSet GetFunctions()
        {
            return Query("SELECT ROUTINE_NAME AS name, ROUTINE_NAME AS id FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_TYPE = 'FUNCTION' ORDER BY ROUTINE_NAME");
        }

        /// <summary>
        /// 存储过程：table、keywords 均为空时为全部；table 不为空时为该表的存储过程（BIUtility.GetProcedureName 为该表所起的名称）；
        /// keywords 不为空时按名称搜索
        /// </summary>
        public List<ParmGenerateProcedure> GetProcedures(string table, string keywords)
        {
            List<string> values = new List<string>();
            string sql = "SELECT ROUTINE_NAME FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_TYPE = 'PROCEDURE'";
            if (keywords != null && keywords.Trim().Length > 0)
            {
                sql += " AND ROUTINE_NAME LIKE @p0";
                // Backslash, % and _ are escaped with backslash, MariaDB's default LIKE escape, so
                // keyword "a_b" becomes %a\_b% and matches literally.
                values.Add("%" + keywords.Trim().Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%");
            }
            if (table != null && table.Trim().Length > 0)
            {
                // The table's placeholders follow the keyword placeholder if there is one, so they
                // start at @p1 when a keyword is given.
                int first = values.Count;
                foreach (SPTypes spType in Enum.GetValues(typeof(SPTypes)))
                {
                    string name = BIUtility.GetProcedureName(spType, table.Trim());
                    // Empty names and duplicate names from the SPTypes values are skipped.
                    if (name.Length > 0 && !values.Contains(name)) values.Add(name);
                }
                sql += " AND ROUTINE_NAME IN (" + ParmList(first, values.Count - first) + ")";
            }
            List<ParmGenerateProcedure> list = new List<ParmGenerateProcedure>();
            foreach (DataRow row in Query(sql + " ORDER BY ROUTINE_NAME", values.ToArray()).Tables[0].Rows)
            {
                string name = row[0].ToString();
                // Because the id is the name, GetObjectMembers and GetComments can take either.
                list.Add(new ParmGenerateProcedure(name, name));
            }
            return list;
        }

        /// <summary>
        /// 按名称获取存储过程：执行方式与类型取自过程体中的“-- Execute：&lt;…&gt;”“-- SPType：&lt;…&gt;”行，说明取自 COMMENT
        /// </summary>
        public List<ParmGenerateProcedure> GetProcedures(List<string> procedureNames)
        {
            List<ParmGenerateProcedure> list = new List<ParmGenerateProcedure>();
            if (procedureNames == null || procedureNames.Count == 0) return list;

            // All names are bound in one IN list. Names that are not found produce no entry, and
            // the list follows the server's row order.
            string sql = "SELECT ROUTINE_NAME, ROUTINE_DEFINITION, ROUTINE_COMMENT FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_TYPE = 'PROCEDURE' AND ROUTINE_NAME IN (" + ParmList(0, procedureNames.Count) + ")";
            foreach (DataRow row in Query(sql, procedureNames.ToArray()).Tables[0].Rows)
            {
                string name = row["ROUTINE_NAME"].ToString();
                string body = row["ROUTINE_DEFINITION"].ToString();
                ParmGenerateProcedure pgp = new ParmGenerateProcedure(name, name);
                // Headers that are missing or unreadable leave None, which CSharpPetShop then
                // derives from the procedure name.
                pgp.ExecMode = (ExecModes)ParseHeader(typeof(ExecModes), ExecModeLine.Match(body), ExecModes.None);
                pgp.SPType = (SPTypes)ParseHeader(typeof(SPTypes), SPTypeLine.Match(body), SPTypes.None);
                pgp.Comment = row["ROUTINE_COMMENT"].ToString();
                list.Add(pgp);
            }
            return list;
        }

        /// <summary>
        /// 头注释中的枚举名称，不认识的为 none
        /// </summary>
        private static object ParseHeader(Type enumType, Match match, object none)
        {
            if (!match.Success) return none;
            try
            {
                // Parsing is case-insensitive. A numeric text such as "99" parses but is not
                // defined in the enum, so it also gives none.
                object value = Enum.Parse(enumType, match.Groups[1].Value.Trim(), true);
                return Enum.IsDefined(enumType, value) ? value : none;
            }
            catch (ArgumentException)
            {
                return none;
            }
        }

        #endregion

        #region 对象成员

        /// <summary>
        /// 数据表的字段：Tables[0] 为 Datacolumns，Tables[1] 为 information_schema.COLUMNS 的原始信息
        /// </summary>
        public DatacolumnsBUSEntity GetColumns(string table)
        {
            DatacolumnsBUSEntity entity = new DatacolumnsBUSEntity();
            DataTable raw = new DataTable("COLUMNS");
            using (DbConnection conn = Open())
            {
                DbDataAdapter adapter = Factory().CreateDataAdapter();
                // @@auto_increment_offset and @@auto_increment_increment are server-wide settings
                // repeated on every row, and they serve as the identity seed and step.
                adapter.SelectCommand = Command(conn, "SELECT COLUMN_NAME, ORDINAL_POSITION, DATA_TYPE, COLUMN_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, DATETIME_PRECISION, IS_NULLABLE, COLUMN_DEFAULT, COLUMN_KEY, EXTRA, COLUMN_COMMENT, @@auto_increment_offset AS IDENTITY_SEED, @@auto_increment_increment AS IDENTITY_STEP FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @p0 ORDER BY ORDINAL_POSITION", table);
                adapter.Fill(raw);
            }
            entity.Tables.Add(raw);

            DatacolumnsDataEntity columns = entity.TableDatacolumnsDataEntity;
            foreach (DataRow r in raw.Rows)
            {
                DatacolumnsRow row = columns.NewRow();
                // An EXTRA value containing auto_increment marks the identity column.
                bool identity = r["EXTRA"].ToString().ToLower().IndexOf("auto_increment") >= 0;
                string defaultValue = r["COLUMN_DEFAULT"].ToString();
                row.Name = r["COLUMN_NAME"].ToString();
                row.Id = table;
                row.Columnid = r["ORDINAL_POSITION"].ToString();
                row.Types = r["DATA_TYPE"].ToString();
                row.Length = ToInt(r["CHARACTER_MAXIMUM_LENGTH"]);
                row.Isnullable = r["IS_NULLABLE"].ToString() == "YES";
                //MariaDB 对可空且无默认值的列给出 NULL
                row.Defaultvalue = defaultValue == "NULL" ? string.Empty : defaultValue;
                row.Columnremark = r["COLUMN_COMMENT"].ToString();
                row.Identity = identity;
                // Seed and step are 0 for non-identity columns.
                row.Identityseed = identity ? Convert.ToInt64(r["IDENTITY_SEED"]) : 0;
                row.Identitystep = identity ? ToInt(r["IDENTITY_STEP"]) : 0;
                row.Primarykey = r["COLUMN_KEY"].ToString() == "PRI";
                // Temporal columns have a NULL NUMERIC_PRECISION, so they take DATETIME_PRECISION
                // instead.
                row.Precisionvalue = ToInt(r["NUMERIC_PRECISION"] is DBNull ? r["DATETIME_PRECISION"] : r["NUMERIC_PRECISION"]);
                row.Decimaldigitvalue = ToInt(r["NUMERIC_SCALE"]);
                columns.Add(row);
            }
            // The rows are marked unchanged, so the entity reads as freshly loaded.
            entity.AcceptChanges();
            return entity;
        }

        /// <summary>
        /// 数值转为 int：空为 0，超出 int 的（如 longtext 的长度）取 int.MaxValue
        /// </summary>
        private static int ToInt(object value)
        {
            if (value == null || value is DBNull) return 0;
            decimal d = Convert.ToDecimal(value);
            // A value such as longtext's length 4294967295 gives int.MaxValue.
            return d > int.MaxValue ? int.MaxValue : (int)d;
        }

        /// <summary>
        /// 存储过程、函数的参数（函数的返回值为名称为空的一行），或视图的列：Tables[0] 列 name、types、length、isoutparamstring
        /// </summary>
        public DataSet GetObjectMembers(string objectId)
        {
            if (objectId == null) return null;
            using (DbConnection conn = Open())
            {
                // Any routine with that name, procedure or function, selects the parameter query;
                // otherwise the name is treated as a table or view.
                bool routine = Convert.ToInt32(Command(conn, "SELECT COUNT(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_NAME = @p0", objectId).ExecuteScalar()) > 0;
                // Lengths are capped to the int range in SQL. PARAMETER_MODE becomes labels that
                // CSharpPetShop recognises by 输出, and a function's return row has no mode and gets
                // 返回值.
                string sql = routine
                    ? "SELECT IFNULL(PARAMETER_NAME, '') AS name, DATA_TYPE AS types, LEAST(IFNULL(CHARACTER_MAXIMUM_LENGTH, 0), 2147483647) AS length, CASE PARAMETER_MODE WHEN 'IN' THEN '输入' WHEN 'OUT' THEN '输出' WHEN 'INOUT' THEN '输入/输出' ELSE '返回值' END AS isoutparamstring FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @p0 ORDER BY ORDINAL_POSITION"
                    : "SELECT COLUMN_NAME AS name, DATA_TYPE AS types, LEAST(IFNULL(CHARACTER_MAXIMUM_LENGTH, 0), 2147483647) AS length, '' AS isoutparamstring FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @p0 ORDER BY ORDINAL_POSITION";
                return Fill(Command(conn, sql, objectId));
            }
        }

        /// <summary>
        /// 存储过程、函数或视图（按名称或 id）的可重新执行的文本：CREATE OR REPLACE …，去掉 DEFINER；未找到时为空字符串
        /// </summary>
        public string GetComments(string objectNameOrId)
        {
            if (objectNameOrId == null) return string.Empty;
            using (DbConnection conn = Open())
            {
                // Routines and views with the name are collected. ORDER BY 1 DESC ranks VIEW
                // before PROCEDURE before FUNCTION, and ExecuteScalar takes the first, so a view
                // wins a name clash.
                object kind = Command(conn, "SELECT ROUTINE_TYPE FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE() AND ROUTINE_NAME = @p0 UNION ALL SELECT 'VIEW' FROM information_schema.VIEWS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @p0 ORDER BY 1 DESC", objectNameOrId).ExecuteScalar();
                // An unknown name yields an empty string.
                if (kind == null || kind is DBNull) return string.Empty;

                // kind is the server's own ROUTINE_TYPE or the literal VIEW, so the statement is,
                // for example, SHOW CREATE PROCEDURE `name`.
                DataTable show = Fill(Command(conn, "SHOW CREATE " + kind + " " + Quote(objectNameOrId))).Tables[0];
                //SHOW CREATE VIEW 的文本在第 2 列，PROCEDURE/FUNCTION 的在第 3 列
                string text = show.Rows.Count == 0 ? string.Empty : show.Rows[0][kind.ToString() == "VIEW" ? 1 : 2].ToString();
                // Only the first DEFINER clause is removed.
                text = Definer.Replace(text, string.Empty, 1);
                // "CREATE PROCEDURE p()" becomes "CREATE OR REPLACE PROCEDURE p()", so the text
                // can be run again over the existing object.
                return CreateHead.Replace(text, "CREATE OR REPLACE ", 1);
            }
        }

        /// <summary>
        /// 数据表的说明：[0] 为表的注释
        /// </summary>
        public List<string> GetTableDescription(string table)
        {
            List<string> list = new List<string>();
            // An unknown table gives an empty list.
            foreach (DataRow row in Query("SELECT TABLE_COMMENT FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @p0", table).Tables[0].Rows)
            {
                list.Add(row[0].ToString());
            }
            return list;
        }

        /// <summary>
        /// 数据表参与的外键关系：Tables[0] 列 name、fkeyTableName（引用表）、rkeyTableName（被引用表）
        /// </summary>
        public DataSet GetPrimaryConstraint(string table)
        {
            // The table may be on either side of the foreign key.
            return Query("SELECT CONSTRAINT_NAME AS name, TABLE_NAME AS fkeyTableName, REFERENCED_TABLE_NAME AS rkeyTableName FROM information_schema.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_SCHEMA = DATABASE() AND (TABLE_NAME = @p0 OR REFERENCED_TABLE_NAME = @p0)", table);
        }

        #endregion

        #region 删除与维护

        /// <summary>
        /// 删除数据表（名称列表），出错时抛出异常
        /// </summary>
        public void DropTable(List<string> names)
        {
            Drop("TABLE", names, true);
        }

        /// <summary>
        /// 删除视图（名称列表），出错时抛出异常
        /// </summary>
        public void DropView(List<string> names)
        {
            Drop("VIEW", names, true);
        }

        /// <summary>
        /// 删除自定义函数（名称列表），出错时抛出异常
        /// </summary>
        public void DropFunction(List<string> names)
        {
            Drop("FUNCTION", names, false);
        }

        /// <summary>
        /// 删除存储过程（名称列表），出错时抛出异常
        /// </summary>
        public void DropProcedures(List<string> names)
        {
            Drop("PROCEDURE", names, false);
        }

        /// <summary>
        /// 删除对象；数据表与视图一条语句删除多个，存储过程与函数逐个删除
        /// </summary>
        private void Drop(string kind, List<string> names, bool oneStatement)
        {
            if (names == null || names.Count == 0) return;
            // Every name is backquoted, so names containing spaces or backquotes are dropped as
            // written.
            List<string> quoted = names.ConvertAll<string>(Quote);
            // Tables and views accept a comma list in one DROP; routines do not, so they are
            // joined as "DROP PROCEDURE `a`;DROP PROCEDURE `b`" and sent as one command. A failure
            // part-way leaves the earlier drops done.
            string sql = oneStatement
                ? "DROP " + kind + " " + string.Join(", ", quoted.ToArray())
                : "DROP " + kind + " " + string.Join(";DROP " + kind + " ", quoted.ToArray());
            using (DbConnection conn = Open())
            {
                Command(conn, sql).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 清空数据库日志并收缩数据库：FLUSH LOGS（关闭并重新打开各日志文件）；
        /// 开启二进制日志时 PURGE BINARY LOGS 删除旧的二进制日志；OPTIMIZE TABLE 重建当前数据库的各数据表以回收空间
        /// </summary>
        public void ClearDBLog()
        {
            using (DbConnection conn = Open())
            {
                Command(conn, "FLUSH LOGS").ExecuteNonQuery();
                // @@log_bin is 1 when binary logging is on, and PURGE … BEFORE NOW() then removes
                // the older binary logs.
                if (Convert.ToInt32(Command(conn, "SELECT @@log_bin").ExecuteScalar()) == 1)
                {
                    Command(conn, "PURGE BINARY LOGS BEFORE NOW()").ExecuteNonQuery();
                }

                List<string> tables = new List<string>();
                foreach (DataRow row in Fill(Command(conn, "SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE'")).Tables[0].Rows)
                {
                    tables.Add(Quote(row[0].ToString()));
                }
                // With no base tables there is nothing to optimise.
                if (tables.Count == 0) return;

                //OPTIMIZE TABLE 以结果行报告各表的错误
                foreach (DataRow row in Fill(Command(conn, "OPTIMIZE TABLE " + string.Join(", ", tables.ToArray()))).Tables[0].Rows)
                {
                    // Notes and status rows are ignored. The first error row is raised with its
                    // table name and message.
                    if (row["Msg_type"].ToString().ToLower() == "error")
                    {
                        throw new Exception(row["Table"] + "：" + row["Msg_text"]);
                    }
                }
            }
        }

        #endregion

        #region 执行脚本

        /// <summary>
        /// 执行脚本；parseOnly 为 true 时只检查而不执行（“分析”）。
        /// MariaDB 没有只分析的模式：脚本按语句拆分后，一般语句由服务器预编译（PREPARE，检查语法及所引用的表和列，不执行）；
        /// 存储过程与函数不能预编译，以临时名称创建其副本后立即删除，脚本中的对象不被改动；
        /// 触发器与事件无法在不改动数据表的情况下检查，略过；服务器不支持预编译的语句（如 SHOW、FLUSH）亦略过。
        /// </summary>
        public bool ExecuteNonQuery(string sql, bool parseOnly)
        {
            using (DbConnection conn = Open())
            {
                if (!parseOnly)
                {
                    // Without parse-only mode, the whole script is sent as one command.
                    Command(conn, sql).ExecuteNonQuery();
                    return true;
                }
                foreach (string statement in SplitStatements(sql))
                {
                    Match m = DdlStatement.Match(statement);
                    string kind = m.Success ? m.Groups["kind"].Value.ToUpper() : string.Empty;
                    // Triggers and events are skipped.
                    if (kind == "TRIGGER" || kind == "EVENT") continue;
                    // Only CREATE of a procedure or function is checked by copy; ALTER or DROP of
                    // routines and every other statement go to Prepare.
                    if (m.Success && m.Groups["verb"].Value.ToUpper() == "CREATE" && (kind == "PROCEDURE" || kind == "FUNCTION"))
                    {
                        ParseRoutine(conn, statement, kind, m.Groups["schema"], m.Groups["name"]);
                    }
                    else
                    {
                        Prepare(conn, statement);
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 以临时名称创建存储过程或函数的副本，然后删除（副本在脚本所指定的数据库中）
        /// </summary>
        private static void ParseRoutine(DbConnection conn, string statement, string kind, Group schema, Group name)
        {
            // A random GUID-based name keeps the copy from clashing with existing routines.
            string scratch = Quote("de_parse_" + Guid.NewGuid().ToString("N"));
            try
            {
                // Only the name is replaced, keeping any schema qualifier and the body, so CREATE
                // PROCEDURE db.p() becomes CREATE PROCEDURE db.`de_parse_…`().
                Command(conn, statement.Substring(0, name.Index) + scratch + statement.Substring(name.Index + name.Length)).ExecuteNonQuery();
            }
            finally
            {
                // The drop runs in finally with IF EXISTS, so it also runs when creation failed.
                // Creation errors still reach the caller.
                Command(conn, "DROP " + kind + " IF EXISTS " + (schema.Success ? schema.Value + "." : string.Empty) + scratch).ExecuteNonQuery();
            }
        }

        private static void Prepare(DbConnection conn, string statement)
        {
            try
            {
                // Prepare sends the statement to the server without running it, and syntax or
                // reference errors surface as exceptions.
                Command(conn, statement).Prepare();
            }
            catch (MySqlException ex)
            {
                //ER_UNSUPPORTED_PS：该语句不能预编译，无法检查
                if (ex.Number != 1295) throw;
            }
        }

        /// <summary>
        /// 执行脚本，返回脚本（最后）创建、修改或删除的对象的类型及名称；status 为执行结果的说明
        /// </summary>
        public ObjectXTypes ExecuteNonQueryConfirm(string sql, ref string status, ref string objectName)
        {
            int rows;
            using (DbConnection conn = Open())
            {
                // The script runs first; the loop below only inspects its text.
                rows = Command(conn, sql).ExecuteNonQuery();
            }
            // rows is the count the provider reports, and 0 or -1 gives the plain message.
            status = rows > 0 ? "命令已成功完成，所影响的行数为 " + rows + " 行。" : "命令已成功完成。";

            ObjectXTypes type = ObjectXTypes.None;
            // Each DDL statement overwrites type and objectName, so the last one wins. A trigger
            // or event sets type to None but still sets the name.
            foreach (string statement in SplitStatements(sql))
            {
                Match m = DdlStatement.Match(statement);
                if (!m.Success) continue;
                switch (m.Groups["kind"].Value.ToUpper())
                {
                    case "TABLE": type = ObjectXTypes.Table; break;
                    case "VIEW": type = ObjectXTypes.View; break;
                    case "PROCEDURE": type = ObjectXTypes.Procedure; break;
                    case "FUNCTION": type = ObjectXTypes.Function; break;
                    default: type = ObjectXTypes.None; break;
                }
                objectName = Unquote(m.Groups["name"].Value);
            }
            return type;
        }

        /// <summary>
        /// 将脚本按分号拆分为语句：引号、注释中的分号，以及 BEGIN…END、CASE…END 之中的分号不拆分；略去只有注释的部分
        /// </summary>
        private static List<string> SplitStatements(string sql)
        {
            List<string> list = new List<string>();
            // depth counts open BEGIN and CASE blocks. code records whether the current segment
            // has anything besides whitespace and comments.
            int depth = 0, start = 0, i = 0;
            bool code = false;
            while (i < sql.Length)
            {
                char c = sql[i];
                // # starts a line comment, and so does -- when it is followed by whitespace or the
                // end of the text; 5--3 stays code.
                if (c == '#' || (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-' && (i + 2 == sql.Length || char.IsWhiteSpace(sql[i + 2]))))
                {
                    int end = sql.IndexOf('\n', i);
                    // The newline itself is left to be read as whitespace.
                    i = end < 0 ? sql.Length : end;
                    continue;
                }
                if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2);
                    i = end < 0 ? sql.Length : end + 2;
                    continue;
                }
                // code is set before quotes are skipped, so a segment that contains only a literal
                // still counts as a statement.
                if (!char.IsWhiteSpace(c)) code = true;
                if (c == '\'' || c == '"' || c == '`')
                {
                    i = SkipQuoted(sql, i);
                    continue;
                }
                // @ names are skipped whole, so a variable such as @end cannot change depth.
                if (c == '@')
                {
                    //@变量、@@系统变量的名称不是关键字
                    while (i < sql.Length && sql[i] == '@') i++;
                    i = Word(sql, i);
                    continue;
                }
                if (char.IsLetter(c) || c == '_')
                {
                    int j = Word(sql, i);
                    string word = sql.Substring(i, j - i).ToUpper();
                    string next = NextToken(sql, j);
                    // BEGIN opens a block except in its transaction forms: "BEGIN;", "BEGIN WORK",
                    // or BEGIN at the end of the text.
                    if (word == "CASE" || (word == "BEGIN" && next != ";" && next != "" && next != "WORK"))
                    {
                        depth++;
                    }
                    else if (word == "END" && depth > 0)
                    {
                        //END IF / END LOOP / END WHILE / END REPEAT / END FOR 不结束 BEGIN；END CASE 结束 CASE
                        if (next == "IF" || next == "LOOP" || next == "WHILE" || next == "REPEAT" || next == "FOR" || next == "CASE")
                        {
                            while (char.IsWhiteSpace(sql[j])) j++;
                            // The second keyword is consumed, so the CASE in END CASE is not
                            // counted again as an opening.
                            j = Word(sql, j);
                        }
                        // END IF, END LOOP, END WHILE, END REPEAT and END FOR leave depth
                        // unchanged, while END and END CASE close one level.
                        if (next != "IF" && next != "LOOP" && next != "WHILE" && next != "REPEAT" && next != "FOR") depth--;
                    }
                    i = j;
                    continue;
                }
                // A semicolon at depth 0 ends a segment. Segments holding only comments or
                // whitespace, as in ";;", are dropped.
                if (c == ';' && depth == 0)
                {
                    if (code) list.Add(sql.Substring(start, i - start));
                    start = i + 1;
                    code = false;
                }
                i++;
            }
            // A last statement without a closing semicolon is kept.
            if (code) list.Add(sql.Substring(start));
            return list;
        }

        private static int SkipQuoted(string sql, int i)
        {
            char quote = sql[i];
            for (i++; i < sql.Length; i++)
            {
                // A backslash escapes the next character in '…' and "…", but not in backquoted
                // names. A doubled quote, as in 'it''s', is part of the literal.
                if (sql[i] == '\\' && quote != '`') { i++; continue; }
                if (sql[i] != quote) continue;
                if (i + 1 < sql.Length && sql[i + 1] == quote) { i++; continue; }
                return i + 1;
            }
            // An unterminated quote runs to the end of the text.
            return sql.Length;
        }

        private static int Word(string sql, int i)
        {
            while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$')) i++;
            // This returns the index just past a run of letters, digits, _ and $; it stays at i
            // when no such character is there.
            return i;
        }

        /// <summary>
        /// 位置 i 之后（跳过空白）的单词（大写）或符号；到结尾时为空字符串
        /// </summary>
        private static string NextToken(string sql, int i)
        {
            while (i < sql.Length && char.IsWhiteSpace(sql[i])) i++;
            if (i == sql.Length) return string.Empty;
            // For example, after END in "END  IF;" this gives "IF", and a following ";" gives ";".
            return char.IsLetter(sql[i]) ? sql.Substring(i, Word(sql, i) - i).ToUpper() : sql[i].ToString();
        }

        #endregion

        #region 查询与保存数据

        /// <summary>
        /// 执行查询，返回各结果集（查询分析器、数据浏览器）；ExtendedProperties["RecordsAffected"] 为所影响的行数（没有增删改时为 -1）
        /// </summary>
        public DataSet ExecuteDataSet(string sql)
        {
            DataSet ds = new DataSet();
            using (DbConnection conn = Open())
            using (DbDataReader reader = Command(conn, sql).ExecuteReader())
            {
                // ReaderAdapter exposes DbDataAdapter's protected Fill overload, which reads each
                // result set in turn into Table, Table1 and so on. startRecord 0 and maxRecords 0
                // mean all rows.
                new ReaderAdapter().Fill(ds, reader);
                // RecordsAffected is read after Fill has consumed every result set.
                ds.ExtendedProperties["RecordsAffected"] = reader.RecordsAffected;
            }
            return ds;
        }

        /// <summary>
        /// 如 DataAdapter.Fill 从读取器填充各结果集（Table、Table1 …），读取器随后给出所影响的行数
        /// </summary>
        private class ReaderAdapter : DbDataAdapter
        {
            public int Fill(DataSet ds, IDataReader reader)
            {
                // Results are named Table, Table1 and so on, as DataAdapter.Fill names them.
                return Fill(ds, "Table", reader, 0, 0);
            }
        }

        /// <summary>
        /// 将 data 中的数据表（名为 table 的，否则 Tables[0]）新增、修改、删除的行保存到数据表 table；返回所影响的行数
        /// </summary>
        public int UpdateDataSet(DataSet data, string table)
        {
            // The first table is used when none is named table, and a DataSet without tables
            // throws here.
            DataTable dt = data.Tables.Contains(table) ? data.Tables[table] : data.Tables[0];
            using (DbConnection conn = Open())
            {
                DbDataAdapter adapter = Factory().CreateDataAdapter();
                adapter.SelectCommand = Command(conn, "SELECT * FROM " + Quote(table));
                DbCommandBuilder builder = Factory().CreateCommandBuilder();
                builder.DataAdapter = adapter;
                // The command builder derives INSERT, UPDATE and DELETE from the SELECT on the
                // quoted table and its key. Update sends one command per added, modified or
                // deleted row and returns the total.
                return adapter.Update(dt);
            }
        }

        #endregion
    }
}
