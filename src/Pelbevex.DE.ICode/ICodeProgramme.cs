using System.Collections.Generic;
using System.Data;
using Pelbevex.DE.IBase;
using System;
using Pelbevex.DE.IDAL;

namespace Pelbevex.DE.ICode
{
    /// <summary>
    /// 单类生成代码接口
    /// </summary>
    public interface ICodeProgramme:IDisposable
    {
        /// <summary>
        /// 参数列表
        /// </summary>
        List<ParmGenerateCode> GenerateCodeList { get;}


        /// <summary>
        /// 代码生成器类型
        /// </summary>
        CodeTypes Codetype { get;}

        /// <summary>
        /// 代码文件扩展名
        /// </summary>
        string FileExtension { get;}

        /// <summary>
        /// 更改生成代码选项
        /// </summary>
        /// <param name="bllAbstract">比生成BLL啊</param>
        /// <param name="enableCaching">使用缓存</param>
        void OnOptionsChanged(bool bllAbstract, bool enableCaching);

        /// <summary>
        /// 更改生成代码选项
        /// </summary>
        /// <param name="bllAbstract"></param>
        /// <param name="enableCaching"></param>
        /// <param name="namingRulesList"></param>
        /// <param name="table"></param>
        /// <param name="tableTagPrefix"></param>
        void OnOptionsChanged(bool bllAbstract, bool enableCaching, SortedList<string,string> namingRulesList, string table,string tableTagPrefix);



        /// <summary>
        /// 生成数据层，业务层代码、临时字段表
        /// </summary>
        /// <param name="dataColumns">存储字段信息的数据表</param>
        /// <param name="table">表名</param>
        /// <param name="spList">创建的存储过程名称列表</param>
        /// <param name="namespaceList">命名空间列表</param>
        /// <param name="namingRulesList">命名空间列表</param>
        /// <param name="plugin_Dataaccess">访问数据插件</param>
        /// <param name="bllAbstract">不用抽象方法</param>
        /// <param name="enableCaching">不使用内存缓存</param>
        /// <param name="commonNamespace">常用命名空间</param>
        /// <param name="tableTagPrefix">表前缀</param>
        void Generate(DataSet dataColumns, string table, List<string> spList, SortedList<string, string> namespaceList,SortedList<string,string> namingRulesList, IDataaccess plugin_Dataaccess, bool bllAbstract,bool enableCaching,string commonNamespace,string tableTagPrefix);
    }
}
