namespace Pelbevex.DE.Resources
{
    /// <summary>
    /// 程序内置的文本资源
    /// </summary>
    public static class Res
    {
        /// <summary>
        /// 主菜单：每个 MenuItem 的 Type 为菜单项类型，Tag 为 FrmmainMainMenu 分派命令的标识，
        /// Group 为 True 时在该项前加分隔线；Tag 为 S 的「风格」菜单在运行时填入各界面风格，
        /// FS 填入各方案，P 之下追加各插件。
        /// </summary>
        public const string MainmenuChars = @"<?xml version=""1.0"" encoding=""utf-8""?>
<MainMenu>
  <MenuItem Type=""DevExpress.XtraBars.BarSubItem"" Caption=""文件(&amp;F)"" Group=""False"" Tag=""F"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"">
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""新建工程(&amp;N)"" Group=""False"" Tag=""F2"" Shortcut=""CtrlN"" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""系统设置(&amp;O)"" Group=""False"" Tag=""F1"" Shortcut=""F2"" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarSubItem"" Caption=""打开方案(&amp;S)"" Group=""True"" Tag=""FS"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""退出(&amp;X)"" Group=""True"" Tag=""F3"" Shortcut=""AltF4"" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
  </MenuItem>
  <MenuItem Type=""DevExpress.XtraBars.BarSubItem"" Caption=""工具(&amp;T)"" Group=""False"" Tag=""T"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"">
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""查询分析器(&amp;Q)"" Group=""False"" Tag=""T8"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""SQL收藏(&amp;C)"" Group=""False"" Tag=""T9"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""创建表(&amp;T)"" Group=""True"" Tag=""T1"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""导出文档(&amp;E)"" Group=""False"" Tag=""T2"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""从存储过程创建代码(&amp;G)"" Group=""True"" Tag=""T5"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""所有存储过程(&amp;P)"" Group=""False"" Tag=""T6"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""搜索存储过程(&amp;F)"" Group=""False"" Tag=""T7"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""清空数据库日志(&amp;L)"" Group=""True"" Tag=""T3"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""收缩数据库(&amp;R)"" Group=""False"" Tag=""T4"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""拾色器(&amp;K)"" Group=""True"" Tag=""T10"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
  </MenuItem>
  <MenuItem Type=""DevExpress.XtraBars.BarSubItem"" Caption=""插件(&amp;P)"" Group=""False"" Tag=""P"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"">
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""插件管理器(&amp;M)"" Group=""False"" Tag=""P1"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
  </MenuItem>
  <MenuItem Type=""DevExpress.XtraBars.BarSubItem"" Caption=""风格(&amp;S)"" Group=""False"" Tag=""S"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
  <MenuItem Type=""DevExpress.XtraBars.BarSubItem"" Caption=""窗口(&amp;W)"" Group=""False"" Tag=""W"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"">
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""关闭当前窗口(&amp;C)"" Group=""False"" Tag=""W2"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""关闭所有窗口(&amp;A)"" Group=""False"" Tag=""W3"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarMdiChildrenListItem"" Caption=""窗口列表(&amp;L)"" Group=""True"" Tag=""W1"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
  </MenuItem>
  <MenuItem Type=""DevExpress.XtraBars.BarSubItem"" Caption=""帮助(&amp;H)"" Group=""False"" Tag=""H"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"">
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""帮助中心(&amp;H)"" Group=""False"" Tag=""H1"" Shortcut=""F1"" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""最近更新(&amp;N)"" Group=""False"" Tag=""H6"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""软件升级(&amp;U)"" Group=""True"" Tag=""H2"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""联系作者(&amp;C)"" Group=""False"" Tag=""H3"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""推荐给朋友(&amp;R)"" Group=""False"" Tag=""H4"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
    <MenuItem Type=""DevExpress.XtraBars.BarButtonItem"" Caption=""关于(&amp;A)"" Group=""True"" Tag=""H5"" Shortcut="""" ImageIndex="""" Checked=""False"" Radio=""False"" Enabled=""True"" />
  </MenuItem>
</MainMenu>";

        /// <summary>
        /// 说明文档的 HTML 页面模板：{0} 为标题，{1} 为正文，以 Replace 替换（样式中的花括号使它不能用于 string.Format）
        /// </summary>
        public const string DocumentChars = @"<!DOCTYPE html>
<html>
<head>
<meta http-equiv=""Content-Type"" content=""text/html; charset=utf-8"" />
<title>{0}</title>
<style type=""text/css"">
body { font-family: Tahoma, ""宋体""; font-size: 12px; margin: 12px; }
h1 { font-size: 18px; }
table { border-collapse: collapse; margin-bottom: 16px; }
th, td { border: 1px solid #999999; padding: 2px 6px; text-align: left; }
th { background: #e0e0e0; }
</style>
</head>
<body>
<h1>{0}</h1>
{1}
</body>
</html>";
    }
}
