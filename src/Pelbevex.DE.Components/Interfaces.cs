namespace Pelbevex.DE.Components
{
	/// <summary>
	/// 主界面接口.
	/// </summary>
	public interface IMain
	{
		/// <summary>
		/// 浏览器模式.
		/// </summary>
		/// <param name="paintStyleName">模式名.</param>
		void SetPaintStyle(string paintStyleName);

		/// <summary>
		/// 关闭当前窗口.
		/// </summary>
		void CloseActivedForm();

		/// <summary>
		/// 关闭所有窗口.
		/// </summary>
		void CloseAllForm();

		/// <summary>
		/// 关闭除当前窗口的所有窗口.
		/// </summary>
		void CloseAllWithoutCurrent();
	

		/// <summary>
		/// 重启.
		/// </summary>
		void Reload();

		/// <summary>
		/// 打开系统设置.
		/// </summary>
		void Open系统设置(bool closePrev);

		/// <summary>
		/// 退出程序.
		/// </summary>
		void 退出();

		/// <summary>
		/// 创建新项目.
		/// </summary>
		void CreateNewProject();

		/// <summary>
		/// 关于Open AC System.
		/// </summary>
		void About();

		/// <summary>
		/// 在线帮助中心.
		/// </summary>
		void HelpCenter();

		/// <summary>
		/// 版本更新.
		/// </summary>
		void SoftUpgrade();

		void ContactAuthor();

		/// <summary>
		/// 推荐给朋友.
		/// </summary>
		void Recommend();

		/// <summary>
		/// 打开工作空间之前保存的一个方案.
		/// </summary>
		/// <param name="name">工作空间名.</param>
		void OpenScheme(string name);

		/// <summary>
		/// 最近更新内容.
		/// </summary>
		void LatestAbout();

		/// <summary>
		/// 打开更新窗口.
		/// </summary>
		void OpenUpgraderForm();



		/// <summary>
		/// 打开存储过程处理平台.
		/// </summary>
		/// <param name="closePrev">是否关闭之前已经打开的窗口.</param>
		void Open存储过程平台(bool closePrev);





		/// <summary>
		/// 生成代码.
		/// </summary>
		/// <param name="spList">存储过程单.</param>
		void GenerateCode(System.Collections.Generic.List<string> spList, GenerateCodeModes gcMode);




		/// <summary>
		/// 打开查询分析器.
		/// </summary>
		void Open查询分析器(bool closePrev, string procedureID, string procedureName, string tsqlContent);


		/// <summary>
		/// 载入代码.
		/// </summary>
		/// <param name="closePrev">是否关闭之前已经打开的窗口.</param>
		void Open载入代码(bool closePrev);

		/// <summary>
		/// 创作.
		/// </summary>
		/// <param name="closePrev">是否关闭之前已经打开的窗口.</param>
		void Open写入工程(bool closePrev);

		void OpenSQLCollector();

		/// <summary>
		/// 数据导出.
		/// </summary>
		/// <param name="table">表名.</param>
		void ExportDocument(string table);

		/// <summary>
		/// 带拾色器(成功已复制代码到剪切板).
		/// </summary>
		void ColorPick();

		/// <summary>
		/// 执行插件程序.
		/// </summary>
		void ExecPlugin(string plugID);

		/// <summary>
		/// 打开插件管理器.
		/// </summary>
		void PluginManager();

		void 创建表();

		/// <summary>
		/// Same signature as on Iworkaround. A class implementing both interfaces gets one shared
		/// method unless it implements them explicitly.
		/// </summary>
		void 清空数据库日志();

		void 收缩数据库();

		void 从存储过程创建代码();

		void 所有存储过程();

		void 搜索存储过程();

		void ShowOrHiddleForm();
	}

	/// <summary>
	/// 编辑存储过程接口.
	/// </summary>
	public interface IProcedureDesign
	{
		/// <summary>
		/// 刷新,重新加载当前打开的存储过程.
		/// </summary>
		void Refurbish();

		void SetPrimaryKey();
	}



	/// <summary>
	/// 编辑表结构接口.
	/// </summary>
	public interface ITableDesign
	{
		void 设置主键();
		void 插入列();
		void 删除选择();
		void 全选();
		/// <summary>
		/// Same name as on IDataViewer; a class implementing both needs explicit implementation to
		/// refresh differently for each.
		/// </summary>
		void 刷新();
		void 生成SQL();
		void 生成文档();
		void 保存数据表();
		void 另存数据表();


		/// <summary>
		/// Also declared on Iworkaround; one public method satisfies both interfaces unless
		/// implemented explicitly.
		/// </summary>
		void 载入临时列();
		void 保存临时列();

		void AddTempColumn_Checked();
	}



	/// <summary>
	/// 数据查看接口.
	/// </summary>
	public interface IDataViewer
	{
		/// <summary>
		/// 刷新当前表.
		/// </summary>
		void 刷新();

		/// <summary>
		/// 删除当前表.
		/// </summary>
		void 删除();

		/// <summary>
		/// 保存修改.
		/// </summary>
		void 保存();
	}


	/// <summary>
	/// 代码区.
	/// </summary>
	public interface ICode
	{
		/// <summary>
		/// 保存到方案.
		/// </summary>
		void SaveToSolution();

		/// <summary>
		/// Matches ICollector.SaveAs, so a class implementing both shares one method unless
		/// implemented explicitly.
		/// </summary>
		void SaveAs();

		void TextEditCopy();
		void TextEditCut();
		void TextEditPaste();

		/// <summary>
		/// 加载代码到代码区.
		/// </summary>
		void LoadCode();
	}


	/// <summary>
	/// 多功能工具插件管理器接口
	/// </summary>
	public interface IPlugins
	{
		/// <summary>
		/// 安装插件.
		/// </summary>
		void PluginSetup();

		/// <summary>
		/// 删除插件.
		/// </summary>
		void PluginRemove();

		/// <summary>
		/// 刷新.
		/// </summary>
		void Refurbish();
	}

	/// <summary>
	/// 右菜单收藏夹接口.
	/// </summary>
	public interface ICollector
	{
		/// <summary>
		/// 添加收藏分类.
		/// </summary>
		void Add();

		/// <summary>
		/// 删除选择分类.
		/// </summary>
		void Delete();

		/// <summary>
		/// 修改分类名.
		/// </summary>
		void Modify();

		/// <summary>
		/// 刷新分类.
		/// </summary>
		void Refurbish();

		/// <summary>
		/// 打开SQL文件.
		/// </summary>
		void Import();

		void SaveAs();

		void OpenWithIsqlw();

		void Open();

		/// <summary>
		/// 以浏览器模式打开SQL文件.
		/// </summary>
		void OpenWithBrowser();
	}


	/// <summary>
	/// 带插入选项的查询分析器接口.
	/// </summary>
	public interface ISqlmanager
	{
		void 分析();
		void 执行();
		void 取消();
		void 清空();
		void 插入字符(string chars);
		void 剪切();
		void 复制();
		void 粘贴();
		void 收藏();
		void 预览收藏();
		void 另存为();
		void 搜索();

		/// <summary>
		/// The mode is passed as free text; this signature sets no range of accepted values.
		/// </summary>
		void SetExecMode(string chars);
		void SetSPType(string chars);
	}

    /// <summary>
    /// Declares several members whose names and signatures match those on IMain and ITableDesign,
    /// listed below.
    /// </summary>
    public interface Iworkaround
    {
		/// <summary>
		/// 刷新.
		/// </summary>
		void Refurbish();

		/// <summary>
		/// 新建.
		/// </summary>
		void Create();

		/// <summary>
		/// 修改.
		/// </summary>
		void Modify();

		/// <summary>
		/// 删除.
		/// </summary>
		void Delete();

		/// <summary>
		/// 删除所有.
		/// </summary>
		void DeleteAll();

		/// <summary>
		/// 调试当前过程.
		/// </summary>
		void Debug();

		/// <summary>
		/// 查看当前对象.
		/// </summary>
		void View();

		/// <summary>
		/// Same signature as on IMain, so a class implementing both interfaces serves both with one
		/// public method unless it implements one explicitly.
		/// </summary>
		void 清空数据库日志();

		void 收缩数据库();

		void 生成文档();

		void 浏览数据结构();

		void 获取所有存储过程();

		void 为当前存储过程创建代码();
		void SearchProcedure();

		void CreateProcedure_Insert();
		void CreateProcedure_Update();
		void CreateProcedure_Delete();
		void CreateProcedure_Select();

		void 载入临时列();

		/// <summary>
		/// 设置存数过程类型.
		/// </summary>
		/// <param name="mt">成员类型.</param>
		void BindObjectParms(Pelbevex.DE.Common.MemberTypes mt);
    }

	/// <summary>
	/// 已存储过程树接口.
	/// </summary>
	public interface ISQLCollector
	{
		/// <summary>
		/// 刷新.
		/// </summary>
		void 刷新();

		/// <summary>
		/// 添加收藏分类.
		/// </summary>
		void 添加收藏分类();

		/// <summary>
		/// 修改分类.
		/// </summary>
		void 修改分类();

		/// <summary>
		/// 删除分类.
		/// </summary>
		void 删除分类();

		/// <summary>
		/// 添加SQL收藏.
		/// </summary>
		void 添加SQL收藏();

		/// <summary>
		/// 修改SQL.
		/// </summary>
		void 修改SQL();

		/// <summary>
		/// 删除SQL.
		/// </summary>
		void 删除SQL();

		/// <summary>
		/// 搜索.
		/// </summary>
		void 搜索();

		/// <summary>
		/// 在查询分器中打开.
		/// </summary>
		void 在查询分器中打开();
	}

	/// <summary>
	/// 创建类模式.
	/// </summary>
	public enum GenerateCodeModes
	{
		/// <summary>
		/// Values are 0, 1 and 2 in declaration order; reordering or inserting members changes the
		/// value of every later member.
		/// </summary>
		Simple, Relation, All
	}
}
