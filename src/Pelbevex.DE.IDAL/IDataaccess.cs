using System.Collections.Generic;
using System.Data;
using Pelbevex.DE.IBase;
using Pelbevex.DE.Model;

namespace Pelbevex.DE.IDAL
{
    /// <summary>
    /// 数据访问接口：由数据访问插件实现
    /// </summary>
    public interface IDataaccess
    {
        /// <summary>
        /// 测试连接字符串是否能连接到数据库
        /// </summary>
        bool DBConnect(string connectionString);

        /// <summary>
        /// 当前数据库名称
        /// </summary>
        string CurrentDatabase { get; }

        /// <summary>
        /// 所有数据表：Tables[0]，列 name、id
        /// </summary>
        DataSet GetTables();

        /// <summary>
        /// 所有视图：Tables[0]，列 name、id
        /// </summary>
        DataSet GetViews();

        /// <summary>
        /// 所有自定义函数：Tables[0]，列 name、id
        /// </summary>
        DataSet GetFunctions();

        /// <summary>
        /// 存储过程：table 为空时为全部，否则为该表的；keywords 不为空时按名称搜索
        /// </summary>
        List<ParmGenerateProcedure> GetProcedures(string table, string keywords);

        /// <summary>
        /// 按名称获取存储过程，并读回其执行方式、类型与说明
        /// </summary>
        List<ParmGenerateProcedure> GetProcedures(List<string> procedureNames);

        /// <summary>
        /// 数据表的字段
        /// </summary>
        DatacolumnsBUSEntity GetColumns(string table);

        /// <summary>
        /// 存储过程的参数、视图的列、函数的参数与返回值：Tables[0]，列 name、types、length、isoutparamstring
        /// </summary>
        DataSet GetObjectMembers(string objectId);

        /// <summary>
        /// 存储过程、视图或函数的可重新执行的文本，未找到时为空字符串
        /// </summary>
        string GetComments(string objectNameOrId);

        /// <summary>
        /// 数据表的说明，[0] 为表的说明
        /// </summary>
        List<string> GetTableDescription(string table);

        /// <summary>
        /// 数据表参与的外键关系：Tables[0]，列 fkeyTableName、rkeyTableName
        /// </summary>
        DataSet GetPrimaryConstraint(string table);

        /// <summary>
        /// The Drop methods take object names, not the ids that GetTables, GetViews and
        /// GetFunctions also return. Every name in the list is passed on to the database.
        /// </summary>
        void DropTable(List<string> names);

        void DropView(List<string> names);

        void DropFunction(List<string> names);

        /// <summary>
        /// Procedure names work the same way as in the other Drop methods. GetProcedures returns
        /// ParmGenerateProcedure items, so callers must extract the names before passing them here.
        /// </summary>
        void DropProcedures(List<string> names);

        /// <summary>
        /// 清空数据库日志并收缩数据库
        /// </summary>
        void ClearDBLog();

        /// <summary>
        /// 执行 SQL 脚本；parseOnly 为 true 时只检查脚本而不执行
        /// </summary>
        bool ExecuteNonQuery(string sql, bool parseOnly);

        /// <summary>
        /// 执行 SQL 脚本，返回所创建或修改的对象类型及其名称
        /// </summary>
        ObjectXTypes ExecuteNonQueryConfirm(string sql, ref string status, ref string objectName);

        /// <summary>
        /// 执行查询，返回各结果集；ExtendedProperties["RecordsAffected"] 为所影响的行数
        /// </summary>
        DataSet ExecuteDataSet(string sql);

        /// <summary>
        /// 将数据表 table 中的更改（新增、修改、删除的行）保存到数据库
        /// </summary>
        int UpdateDataSet(DataSet data, string table);
    }
}
