using System.Data;
using System.Collections.Generic;
using Pelbevex.DE.IBase;
using Pelbevex.DE.IDAL;

namespace Pelbevex.DE.ICode
{
    /// <summary>
    /// 单表代码生成接口
    /// </summary>
    public interface ICodeOther
    {

        /// <summary>
        /// 代码生成器类型
        /// </summary>
        CodeTypes Codetype{get;}

        /// <summary>
        /// 代码文件扩展名
        /// </summary>
       string FileExtension{get;}

        
        /// <summary>
        /// 参数列表
        /// </summary>
        List<ParmGenerateCode> GenerateCodeList {get;}

        /// <summary>
        /// 生成单表代码
        /// </summary>
        /// <param name="dataColumns">数据表字段属性</param>
        /// <param name="table">数据表名</param>
       /// <param name="plugin_Dataaccess">访问数据的插件</param>
        void Generate(DataSet dataColumns, string table,IDataaccess plugin_Dataaccess);
    }
}
