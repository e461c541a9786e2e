/*
 * A DevExpress user control that lists the installed plugins of one kind in a flat tree list and
 * lets the user install, remove, mark and refresh them. The constructor stores the kind and the
 * bar manager. It then builds the designer controls and calls Initialize, which creates the popup
 * menu and runs BindPlugins. BindPlugins picks the DEPlugins list and the interface full name for
 * that kind and appends one node per entry, with the entry kept in the node's Tag. PluginSetup and
 * PluginRemove edit that list, rebind the tree and save the plugin configuration.
 * MarkApplyedPlugin and UnMarkAllPlugins only change node image indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using Pelbevex.DE.Resources;
using System.IO;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.Common;
using Pelbevex.DE.IBase;
using System.Reflection;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 插件管理控件
    /// </summary>
    public class UCPlugins : XtraUserControl, IPlugins
    {
        #region 字段、属性

        /// <summary>
        /// Image index of an unmarked node, counted in the image list assigned in Initialize;
        /// BindPlugins and UnMarkAllPlugins set every node to it.
        /// </summary>
        private const int IMAGEINDEX = 0;

        /// <summary>
        /// 已应用插件的图片索引
        /// </summary>
        private const int APPLYED_IMAGEINDEX = 6;

        /// <summary>
        /// 插件接口字符串
        /// </summary>
        private string pluginInterface = string.Empty;

        /// <summary>
        /// Passed to the popup menu in Initialize, so the constructor must assign it before
        /// Initialize runs.
        /// </summary>
        private BarManager currentBarManager;

        /// <summary>
        /// Stays null until Initialize creates it, and stays null if InitializeComponent throws
        /// first.
        /// </summary>
        private PMPlugins pmPlugins;

        /// <summary>
        /// 插件类型
        /// </summary>
        private PluginTypes pluginType;

        /// <summary>
        /// 当前插件
        /// </summary>
        private List<ParmPluginsinfo> currentList;

        /// <summary>
        /// The fields are set before InitializeComponent and Initialize because BindPlugins reads
        /// pluginType and the popup menu receives currentBarManager. Any failure is reported in a
        /// message box instead of being thrown, so the control can exist half-built.
        /// </summary>
        public UCPlugins(BarManager currentBarManager, PluginTypes pluginType)
        {
            try
            {
                this.currentBarManager = currentBarManager;
                this.pluginType = pluginType;
                InitializeComponent();
                Initialize();
            }
            catch (Exception ex)
            {
                // The menu exists here only if the failure came from BindPlugins; it is then
                // disabled so its commands cannot run on a partly bound list.
                if (pmPlugins != null)
                {
                    pmPlugins.Enabled = false;
                }

                Msgbox.Instance.Error("初始化插件时发生错误：" + ex.Message, "初始化插件时出错");
            }
        }

        #endregion

        #region IPlugins成员

        /// <summary>
        /// 获取始化插件管理控件的导航条
        /// </summary>
        public BarManager CurrentBarManager
        {
            get { return currentBarManager; }
            // Only replaces the field; the popup menu built in Initialize already received the
            // earlier value.
            set { currentBarManager = value; }
        }

        #endregion

        /// <summary>
        /// 初始化插件管理控件
        /// </summary>
        private void Initialize()
        {
            treeList1.SelectImageList = Imgs.Instance.ImageList16;

            //初始化弹出菜单
            pmPlugins = new PMPlugins(this, currentBarManager, treeList1);
            //绑定插件
            BindPlugins();
        }

        /// <summary>
        /// 绑定插件
        /// </summary>
        private void BindPlugins()
        {
            // Clearing first lets install, remove and refresh call this again without duplicating
            // nodes; it also drops every applied mark.
            treeList1.Nodes.Clear();

            // For a kind not listed here, currentList and pluginInterface keep their previous
            // values, which are null and empty on the first call, so the tree stays empty.
            switch (pluginType)
            {
                case PluginTypes.DataAccess:
                    currentList = DEPlugins.DataaccessList;
                    pluginInterface = "Pelbevex.DE.IDAL.IDataaccess";
                    break;
                case PluginTypes.CodeProgramme:
                    currentList = DEPlugins.CodeprogrammeList;
                    pluginInterface = "Pelbevex.DE.ICode.ICodeProgramme";
                    break;
                case PluginTypes.CodeSQLScript:
                    currentList = DEPlugins.CodesqlscriptList;
                    pluginInterface = "Pelbevex.DE.ICode.ICodeSqlscript";
                    break;
                case PluginTypes.CodeOther:
                    currentList = DEPlugins.CodeotherList;
                    pluginInterface = "Pelbevex.DE.ICode.ICodeOther";
                    break;
            }

            // With no entries the tree is left empty.
            if (currentList == null || currentList.Count == 0)
            {
                return;
            }

            string strRemark = string.Empty;

            foreach (ParmPluginsinfo item in currentList)
            {
                // Reset for each entry so every node's remark holds only that plugin's nine lines.
                strRemark = string.Empty;

                strRemark += "软件名称：" + item.Name + Environment.NewLine;
                strRemark += "引用文件：" + item.AssemblyName + ".dll" + Environment.NewLine;
                strRemark += "类型全名：" + item.FullClassName + Environment.NewLine;
                strRemark += "实现接口：" + pluginInterface + Environment.NewLine;
                strRemark += "软件版本：" + item.Version + Environment.NewLine;
                strRemark += "作    者：" + item.Author + Environment.NewLine;
                strRemark += "主    页：" + item.Webpage + Environment.NewLine;
                strRemark += "版    权：" + item.Copyright + Environment.NewLine;
                strRemark += "备    注：" + item.Description + Environment.NewLine;

                // The value order matches the column order, name then remark; the null parent
                // makes every node top-level, so the list is flat.
                TreeListNode node = treeList1.AppendNode(new object[] { item.Name, strRemark }, null);
                // MarkApplyedPlugin and PluginRemove read the entry back from this Tag.
                node.Tag = item;
                node.ImageIndex = IMAGEINDEX;
            }
        }

        #region IPlugins成员

        /// <summary>
        /// 获取插件管理控件弹出菜单
        /// </summary>
        public PMPlugins PopupMemu_Plugins
        {
            get { return pmPlugins; }
        }

        /// <summary>
        /// 标记当前方案下应用的插件
        /// </summary>
        /// <param name="scheme"></param>
        public void MarkApplyedPlugin(Scheme scheme)
        {
            // Existing marks are not cleared here; call UnMarkAllPlugins first to drop marks from
            // an earlier scheme.
            if (scheme == null)
            {
                return;
            }

            // Only three handler IDs are collected, so a CodeOther plugin is never marked.
            List<string> pluginsList = new List<string>();
            pluginsList.Add(scheme.Handlers_DataAccess_PluginsID);
            pluginsList.Add(scheme.Handlers_CodeProgramme_PluginsID);
            pluginsList.Add(scheme.Handlers_CodeSQLScript_PluginsID);

            ParmPluginsinfo pluginInfo;
            foreach (TreeListNode node in treeList1.Nodes)
            {
                if (node.Tag != null)
                {
                    pluginInfo = (ParmPluginsinfo)node.Tag;
                    foreach (string plugin in pluginsList)
                    {
                        // Both sides are trimmed, so an ID " abc" matches "abc"; the first match
                        // ends the inner loop.
                        if (pluginInfo.ID.Trim() == plugin.Trim())
                        {
                            node.ImageIndex = APPLYED_IMAGEINDEX;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 取消已有的标记
        /// </summary>
        public void UnMarkAllPlugins()
        {
            // Walking only the top-level nodes covers all of them, because BindPlugins appends
            // every node without a parent.
            foreach (TreeListNode node in treeList1.Nodes)
            {
                node.ImageIndex = IMAGEINDEX;
            }
        }

        /// <summary>
        /// 安装插件
        /// </summary>
        public void PluginSetup()
        {
            string pluginFullPath = string.Empty;                   //插件绝对路径（完整路径及文件名）
            string pluginDefaultPath = string.Empty;                //插件默认目录
            string pluginNewFullPath = string.Empty;                //新的插件绝对路径（如果路径不一样，则移动到默认安装目录）

            bool isValid = false;                                   //判定文件是否为插件

            PluginInfoAttribute plugin = null;

            try
            {
                using (OpenFileDialog fileDialog = new OpenFileDialog())
                {
                    fileDialog.Filter = "(*.dll)|*.dll";
                    // Cancelling leaves the list and files untouched.
                    if (fileDialog.ShowDialog() != DialogResult.OK) { return; }
                    pluginFullPath = fileDialog.FileName;
                }

                #region 安装插件

                //开始检测是否为合法的插件
                pluginDefaultPath = Path.Combine(Application.StartupPath, ConfigManager.PluginPath.Trim());
                //将文件拷贝到默认的文件目录下
                if (pluginDefaultPath != Path.GetDirectoryName(pluginFullPath).Trim())
                {
                    // Compared as plain strings, so a trailing separator or different letter case
                    // counts as another folder and the file is copied. When the folders match, the
                    // file is loaded where it is.
                    pluginNewFullPath = Path.Combine(pluginDefaultPath, Path.GetFileName(pluginFullPath));

                    if (File.Exists(pluginNewFullPath))
                    {
                        DialogResult result = Msgbox.Instance.Question("在插件目录下发现同名文件「" + Path.GetFileName(pluginFullPath) + "」，是否覆盖？", "发现同名文件");
                        if (result != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    // Overwrite is true because either no file existed or the user agreed to
                    // replace it. The path is then switched so that loading and the stored
                    // assembly name use the copy.
                    File.Copy(pluginFullPath, pluginNewFullPath, true);
                    pluginFullPath = pluginNewFullPath;
                }

                //开始载入插件
                Assembly assembly = System.Reflection.Assembly.LoadFile(pluginFullPath);
                // GetTypes may throw a ReflectionTypeLoadException for an assembly with missing
                // dependencies; the outer catch reports it.
                foreach (Type type in assembly.GetTypes())
                {
                    // Matching is by interface full name rather than type identity, so a plugin
                    // built against another copy of the interface assembly still qualifies.
                    if (IsValidPlugin(type, pluginInterface))
                    {
                        // Inherit is false, so the attribute must be declared on the type itself;
                        // the first PluginInfoAttribute found is used.
                        object[] objs = type.GetCustomAttributes(typeof(PluginInfoAttribute), false);
                        foreach (object custAttr in objs)
                        {
                            if (custAttr is PluginInfoAttribute)
                            {
                                plugin = (PluginInfoAttribute)custAttr;
                                break;
                            }
                        }

                        // A type that implements the interface but lacks the attribute is skipped
                        // without a message.
                        if (plugin != null)
                        {
                            //判断当前插件是否已经存在
                            if (DEPlugins.PluginIsExists(type.ToString(), currentList))
                            {
                                // Declining skips only this type; other qualifying types in the
                                // same assembly are still processed.
                                DialogResult result = Msgbox.Instance.Question("插件「" + plugin.Name + "」已经存在，是否覆盖？", "覆盖插件确认");
                                if (result != DialogResult.Yes)
                                {
                                    // plugin is shared across loop iterations, so it is reset to
                                    // stop a later type without the attribute from reusing this
                                    // one's.
                                    plugin = null;
                                    continue;
                                }

                                //删除已经存在的同名和全名插件
                                for (int i = currentList.Count - 1; i >= 0; i--)
                                {
                                    // Only the first entry with the same full class name is
                                    // removed before the new one is added.
                                    if ((currentList[i]).FullClassName.Trim() == type.ToString().Trim())
                                    {
                                        currentList.RemoveAt(i);
                                        break;
                                    }
                                }
                            }


                            // Becomes true once any type is added; if none qualifies, the method
                            // ends with no message and nothing saved.
                            isValid = true;

                            // Each install gets a new GUID, so a reinstalled plugin no longer
                            // matches scheme handler IDs that held its old ID. The assembly name
                            // is the file name without extension, e.g. "Foo.dll" gives "Foo",
                            // which BindPlugins shows again with ".dll".
                            ParmPluginsinfo plugin_info = new ParmPluginsinfo(Guid.NewGuid().ToString(), plugin.Name, plugin.Copyright, plugin.Version, plugin.Author, plugin.Webpage, plugin.Description, type.ToString(), Path.GetFileNameWithoutExtension(pluginFullPath));
                            currentList.Add(plugin_info);

                            plugin = null;
                        }
                    }
                }


                // The tree is rebound before saving, and the success message appears only after
                // the save returns.
                if (isValid)
                {
                    //重新绑定插件
                    this.BindPlugins();

                    //将插件配置写入文件
                    ConfigManager.SaveDEPlugins();

                    //显示安装成功
                    Msgbox.Instance.Information("ok，插件已经安装成功。", "安装插件成功");
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Copy, load, reflection and save failures all end here, leaving any entries
                // already added in memory.
                Msgbox.Instance.Error("Sorry，安装插件失败。\n" + ex.Message, "安装插件失败");
            }
        }

        /// <summary>
        /// 检查类型type是否是接口类型interfaceType的实现
        /// </summary>
        /// <param name="t"></param>
        /// <param name="interfaceType"></param>
        /// <returns></returns>
        private bool IsValidPlugin(Type t, string interfaceType)
        {
            // GetInterfaces also returns interfaces gained through base classes or inherited
            // interfaces, so such types count as implementations.
            Type[] ts = t.GetInterfaces();

            foreach (Type ti in ts)
            {
                if (ti.FullName.Trim() == interfaceType.Trim())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 移除插件
        /// </summary>
        public void PluginRemove()
        {
            // Without a focused node or a bound list there is nothing to remove.
            if (treeList1.FocusedNode == null || currentList == null)
            {
                return;
            }

            if (DialogResult.Yes != Msgbox.Instance.Question("你将要删除当前选择的插件，是否确定？", "删除插件确认"))
            {
                return;
            }

            try
            {
                //先移除在配置节中的记点
                ParmPluginsinfo info = (ParmPluginsinfo)treeList1.FocusedNode.Tag;
                // A node without a Tag casts to null and ends the method after the confirmation.
                if (info == null)
                {
                    return;
                }
                for (int i = currentList.Count - 1; i >= 0; i--)
                {
                    // Entries are matched by ID, and only the first match is removed.
                    if (currentList[i].ID.Trim() == info.ID.Trim())
                    {
                        currentList.RemoveAt(i);
                        break;
                    }
                }

                //判断是否为当前方案中已选择的插件，如果是则删除
                if (info.ID.Trim() == DESchemes.CurrentScheme.Handlers_DataAccess_PluginsID.Trim())
                {
                    // Only the first matching handler field is cleared, and the scheme
                    // configuration is saved immediately in each branch.
                    DESchemes.CurrentScheme.Handlers_DataAccess_PluginsID = string.Empty;
                    ConfigManager.SaveDESchemes();
                }
                else if (info.ID.Trim() == DESchemes.CurrentScheme.Handlers_CodeSQLScript_PluginsID.Trim())
                {
                    DESchemes.CurrentScheme.Handlers_CodeSQLScript_PluginsID = string.Empty;
                    ConfigManager.SaveDESchemes();
                }
                else if (info.ID.Trim() == DESchemes.CurrentScheme.Handlers_CodeProgramme_PluginsID.Trim())
                {
                    DESchemes.CurrentScheme.Handlers_CodeProgramme_PluginsID = string.Empty;
                    ConfigManager.SaveDESchemes();
                }

                //重新绑定插件
                this.BindPlugins();

                //将插件配置写入文件
                ConfigManager.SaveDEPlugins();

                //显示删除成功
                Msgbox.Instance.Information("ok，已成功删除当前插件。", "删除插件成功");
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("Sorry，，删除插件失败。\n" + ex.Message, "删除插件失败");
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public void Refurbish()
        {
            // Rebuilding the nodes also resets every image index, so applied marks must be set
            // again.
            this.BindPlugins();
        }
        #endregion

        #region 非设计器代码（仅是为了将"columnName.FixedWidth = true;"设置为不可修改）
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container before the base control disposes its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码 

        /// <summary> 
        /// 设计器支持所需的方法 - 不要 
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.columnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.columnDescription = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemMemoExEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.columnName, this.columnDescription });
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsMenu.EnableColumnMenu = false;
            this.treeList1.OptionsMenu.EnableFooterMenu = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowRoot = false;
            this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemMemoExEdit1 });
            this.treeList1.Size = new System.Drawing.Size(436, 239);
            this.treeList1.TabIndex = 1;
            // 
            // columnName
            // 
            this.columnName.Caption = "插件名称";
            this.columnName.FieldName = "插件名称";
            this.columnName.Name = "columnName";
            this.columnName.OptionsColumn.AllowEdit = false;
            this.columnName.OptionsColumn.FixedWidth = true;
            this.columnName.VisibleIndex = 0;
            this.columnName.Width = 150;
            // 
            // columnDescription
            // 
            this.columnDescription.Caption = "备注";
            this.columnDescription.ColumnEdit = this.repositoryItemMemoExEdit1;
            this.columnDescription.FieldName = "备注";
            this.columnDescription.Name = "columnDescription";
            this.columnDescription.OptionsColumn.FixedWidth = true;
            this.columnDescription.VisibleIndex = 1;
            this.columnDescription.Width = 200;
            // 
            // repositoryItemMemoExEdit1
            // 
            this.repositoryItemMemoExEdit1.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.repositoryItemMemoExEdit1.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.repositoryItemMemoExEdit1.Appearance.Options.UseFont = true;
            this.repositoryItemMemoExEdit1.Appearance.Options.UseForeColor = true;
            this.repositoryItemMemoExEdit1.AutoHeight = false;
            this.repositoryItemMemoExEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
            this.repositoryItemMemoExEdit1.PopupStartSize = new System.Drawing.Size(420, 180);
            this.repositoryItemMemoExEdit1.ReadOnly = true;
            this.repositoryItemMemoExEdit1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.repositoryItemMemoExEdit1.ShowIcon = false;
            // 
            // UCPlugins
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList1);
            this.Name = "UCPlugins";
            this.Size = new System.Drawing.Size(436, 239);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoExEdit1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private IContainer components;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnDescription;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit repositoryItemMemoExEdit1;
        /// <summary>
        /// The list that BindPlugins fills and whose focused node PluginRemove deletes.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeList1;
        #endregion
    }
}
