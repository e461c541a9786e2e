using System.Data;

using Pelbevex.DE.IDAL;
using Pelbevex.DE.IBase;

namespace Pelbevex.DE.ICode
{
    /// <summary>
    /// SQL脚本生成器
    /// </summary>
    public interface ICodeSqlscript
    {
        /// <summary>
        /// 生成创建数据库插入存储过程脚本
        /// </summary>
        /// <param name="parm">参数模型</param>
        /// <returns></returns>
        string Create_Procedure_Insert(ParmGenerateProcedure parm);

        /// <summary>
        /// 生成创建数据库更新存储过程脚本
        /// </summary>
        /// <param name="parm">参数模型</param>
        /// <returns></returns>
        string Create_Procedure_Update(ParmGenerateProcedure parm);

        /// <summary>
        /// 生成创建数据库删除存储过程脚本
        /// </summary>
        /// <param name="parm">参数模型</param>
        /// <returns></returns>
        string Create_Procedure_Delete(ParmGenerateProcedure parm);

        /// <summary>
        /// 生成创建数据库获取数据存储过程脚本
        /// </summary>
        /// <param name="parm">参数模型</param>
        /// <returns></returns>
        string Create_Procedure_Select(ParmGenerateProcedure parm);

        /// <summary>
        /// 生成分页创建数据库获取数据存储过程脚本
        /// </summary>
        /// <param name="parm">参数模型</param>
        /// <returns></returns>
        string Create_Procedure_Select_Paging(ParmGenerateProcedure parm);

        /// <summary>
        /// 生成创建数据库函数脚本
        /// </summary>
        /// <returns></returns>
        string Create_Function();

        /// <summary>
        /// 生成创建数据库视图脚本
        /// </summary>
        /// <returns></returns>
        string Create_View();


        /// <summary>
        /// 获取定义字段列的Sql
        /// </summary>
        /// <param name="dataColumns">字段数据集</param>
        /// <param name="table">表名</param>
        /// <returns></returns>
        string GetCreateTableSQL(DataSet dataColumns, string table);


        /// <summary>
        /// 生成Html代码
        /// </summary>
        /// <param name="dataColumns">字段属性字典</param>
        /// <param name="table">表名</param>
        /// <returns></returns>
        string GetHtml(DataSet dataColumns,string table);


        /// <summary>
        /// 设计数据表的实例
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="created">是否新建</param>
        /// <returns></returns>
        AbstractTableDesign TableDesignInstance(string table, bool created);


        /// <summary>
        /// 显示数据（表或视图）的实例
        /// </summary>
        /// <param name="table">表名或视图名称</param>
        /// <returns></returns>
        AbstractDataViewer TableViewInstance(string table);


        /// <summary>
        /// 是否可以新建表
        /// </summary>
        bool EditorTableable { get; }
    }
}
