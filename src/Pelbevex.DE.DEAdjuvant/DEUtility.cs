/*
 * Static helpers for the designer's main window. They close MDI document windows and keep a
 * per-table XML file of stored-procedure settings (create, update, read back, delete). They also
 * save and load text files, map code types to editor highlighting, delete a table's config files,
 * merge extra column rows from a serialized file, and add a generated file to the nearest project
 * file. SaveParms hands off to CreateFile or ModifyFile, and InitDataColumns reads the stored
 * attributes back into the same column DataSet. The shared state all lives in DEConfigs
 * (MdiParent, ProcedurePath, SchemePath, Tablename).
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Data;
using Pelbevex.DE.IBase;
using Pelbevex.DE.Common;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Resources;
using ICSharpCode.TextEditor;
using Pelbevex.DE.Configuration;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace Pelbevex.DE.DEAdjuvant
{
    /// <summary>
    /// 工具类。
    /// </summary>
    sealed class DEUtility
    {
        /// <summary>
        /// 关闭全部文档窗口，工作区窗口除外。
        /// </summary>
        public static void CloseAll()
        {
            // MdiChildren returns an array, so closing forms inside the loop does not disturb the
            // enumeration. Every child must derive from AbstractMDIChildFrm, or the cast throws
            // InvalidCastException.
            foreach (Form form in DEConfigs.MdiParent.MdiChildren)
            {
                AbstractMDIChildFrm frm = (AbstractMDIChildFrm)form;
                if (frm is FrmWorkaround)
                {
                    continue;
                }
                // The flag is cleared on each document form before Close is called; the workspace
                // form is skipped above and keeps its state.
                frm.frmClosedConfirm = false;
                frm.Close();
                //系统配置等模式对话框打开时 Mono 不处理 WM_CLOSE，窗口仍在：释放它
                frm.Dispose();
            }
        }

        /// <summary>
        /// 关闭全部文档窗口，除了当前激活的窗口和工作区窗口。
        /// </summary>
        public static void CloseAllWithoutCurrent()
        {
            // ActiveMdiChild is null when no child is active; the null cast is allowed, and in
            // that case every non-workspace child is closed.
            AbstractMDIChildFrm currentForm = (AbstractMDIChildFrm)DEConfigs.MdiParent.ActiveMdiChild;
            foreach (Form form in DEConfigs.MdiParent.MdiChildren)
            {
                AbstractMDIChildFrm frm = (AbstractMDIChildFrm)form;
                if (frm is FrmWorkaround || frm == currentForm)
                {
                    continue;
                }
                frm.frmClosedConfirm = false;
                frm.Close();
            }
        }

        /// <summary>
        /// 初始化字段信息。
        /// </summary>
        /// <param name="name">配置信息中存储过程的名称</param>
        /// <param name="dataColumns">数据集</param>
        /// <param name="spType">存储过程类型引用</param>
        /// <param name="execMode">存储过程访问方式引用</param>
        /// <param name="description">存储过程描述信息引用</param>
        public static void InitDataColumns(string name, DataSet dataColumns, ref SPTypes spType, ref ExecModes execMode, ref string description)
        {
            // With no procedure file the ref arguments and the DataSet stay exactly as the caller
            // passed them.
            if (!File.Exists(DEConfigs.ProcedurePath))
            {
                return;
            }
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(DEConfigs.ProcedurePath);
            // Every Procedure child is checked, so if two share a name (case-insensitive), the
            // later one's values overwrite the earlier one's.
            foreach (XmlNode procedureNode in xmldoc.DocumentElement.ChildNodes)
            {
                if (procedureNode.Attributes["Name"].Value.Trim().ToLower() == name.Trim().ToLower())
                {
                    if (procedureNode.Attributes["Type"] != null)
                    {
                        // The stored type is matched case-insensitively against the enum names; an
                        // unknown value leaves spType unchanged.
                        foreach (string _spType in Enum.GetNames(typeof(SPTypes)))
                        {
                            if (_spType.Trim().ToLower() == procedureNode.Attributes["Type"].Value.Trim().ToLower())
                            {
                                spType = (SPTypes)Enum.Parse(typeof(SPTypes), _spType);
                                break;
                            }
                        }
                    }
                    if (procedureNode.Attributes["ExecMode"] != null)
                    {
                        // The spaced text is matched exactly (after Trim) and mapped to
                        // ExecuteReaderOrDataSet, because that enum name has no spaces. Any other
                        // value goes through the case-insensitive name match below, and an unknown
                        // value leaves execMode unchanged.
                        if ("ExecuteReader Or DataSet" == procedureNode.Attributes["ExecMode"].Value.Trim())
                        {
                            execMode = ExecModes.ExecuteReaderOrDataSet;
                        }
                        else
                        {
                            foreach (string _execMode in Enum.GetNames(typeof(ExecModes)))
                            {
                                if (_execMode.Trim().ToLower() == procedureNode.Attributes["ExecMode"].Value.Trim().ToLower())
                                {
                                    execMode = (ExecModes)Enum.Parse(typeof(ExecModes), _execMode);
                                    break;
                                }
                            }
                        }
                    }
                    if (procedureNode.Attributes["Description"] != null)
                    {
                        description = procedureNode.Attributes["Description"].Value.Trim();
                    }
                    // When the Description attribute is absent, the caller's own description is
                    // run through XMLDataRevivification here. Trim is called on it, so description
                    // must not be null. SaveParms applies XMLDataTransferred before writing, so
                    // the two calls sit at the two ends of the round trip.
                    if (description.Trim().Length > 0)
                    {
                        description = Utility.XMLDataRevivification(description);
                    }
                    // Each row is paired with the child element whose tag equals the row's "name"
                    // value, ignoring case. Rows without a matching element keep their current
                    // values, and only the attributes present are copied.
                    foreach (DataRow dr in dataColumns.Tables[0].Rows)
                    {
                        foreach (XmlNode parmsNode in procedureNode.ChildNodes)
                        {
                            if (parmsNode.Name.Trim().ToLower() == dr["name"].ToString().Trim().ToLower())
                            {
                                if (parmsNode.Attributes["Set"] != null)
                                {
                                    // Only the text "true" in any case gives true; for example
                                    // "True" (as CreateFile writes bool.ToString()) gives true,
                                    // while "1" or "yes" give false.
                                    dr["set"] = parmsNode.Attributes["Set"].Value.Trim().ToLower() == "true" ? true : false;
                                }
                                if (parmsNode.Attributes["Selected"] != null)
                                {
                                    dr["select"] = parmsNode.Attributes["Selected"].Value.Trim().ToLower() == "true" ? true : false;
                                }
                                if (parmsNode.Attributes["Where"] != null)
                                {
                                    dr["where"] = parmsNode.Attributes["Where"].Value.Trim().ToLower() == "true" ? true : false;
                                }
                                if (parmsNode.Attributes["Condition"] != null)
                                {
                                    dr["condition"] = parmsNode.Attributes["Condition"].Value.Trim();
                                }
                                if (parmsNode.Attributes["Isnullable"] != null)
                                {
                                    dr["paramIsnullable"] = parmsNode.Attributes["Isnullable"].Value.Trim().ToLower() == "true" ? true : false;
                                }
                                if (parmsNode.Attributes["sort"] != null)
                                {
                                    dr["sort"] = parmsNode.Attributes["sort"].Value.Trim();
                                }
                                if (parmsNode.Attributes["sortDirection"] != null)
                                {
                                    dr["sortDirection"] = parmsNode.Attributes["sortDirection"].Value.Trim();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存存储过程的创建参数。
        /// </summary>
        /// <param name="dataColumns">数据集</param>
        /// <param name="filePath">存储过程配置文件</param>
        /// <param name="spType">存储过程类型引用</param>
        /// <param name="execMode">存储过程访问方式引用</param>
        public static void SaveParms(DataSet dataColumns, string filePath, SPTypes spType, string name, ExecModes execMode, string description)
        {
            // Creates the target folder first, so both writers can open the file path directly.
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }
            // The description is converted once here, so CreateFile and ModifyFile both store it
            // in the same form.
            if (description.Trim().Length > 0)
            {
                description = Utility.XMLDataTransferred(description);
            }
            if (File.Exists(filePath))
            {
                ModifyFile(dataColumns, filePath, spType, name, execMode, description);
            }
            else
            {
                CreateFile(dataColumns, filePath, spType, name, execMode, description);
            }
        }

        /// <summary>
        /// 创建保存存储过程参数的配置文件。
        /// </summary>
        /// <param name="dataColumns">数据集</param>
        /// <param name="filePath">存储过程配置文件</param>
        /// <param name="spType">存储过程类型引用</param>
        /// <param name="execMode">存储过程访问方式引用</param>
        private static void CreateFile(DataSet dataColumns, string filePath, SPTypes spType, string name, ExecModes execMode, string description)
        {
            XmlTextWriter myXmlTextWriter = null;
            try
            {
                // The constructor creates or truncates the file at filePath, writing UTF-8.
                myXmlTextWriter = new XmlTextWriter(filePath, Encoding.UTF8);
                myXmlTextWriter.Indentation = 4;
                myXmlTextWriter.Formatting = Formatting.Indented;
                myXmlTextWriter.Namespaces = true;
                myXmlTextWriter.WriteStartDocument();
                // These comments sit before the root element, so they are not among the root's
                // child nodes that ModifyFile, RemoveParms and InitDataColumns scan.
                myXmlTextWriter.WriteComment("说      明：保存与数据表「" + DEConfigs.Tablename + "」相关的存储过程创建参数。");
                myXmlTextWriter.WriteComment("创建  日期：" + DateTime.Now.ToString());
                myXmlTextWriter.WriteComment("Powered By：" + ConfigManager.Caption + "(" + ConfigManager.Version + ")");
                //根元素
                myXmlTextWriter.WriteStartElement("Procedures");  //<Procedures>
                myXmlTextWriter.WriteStartElement("Procedure"); //<Procedure>
                myXmlTextWriter.WriteAttributeString("Name", name);
                myXmlTextWriter.WriteAttributeString("Type", spType.ToString());
                myXmlTextWriter.WriteAttributeString("ExecMode", execMode.ToString());
                myXmlTextWriter.WriteAttributeString("Description", description);

                // Each row becomes an element named after its "name" value, so that value must be
                // a legal XML element name or the writer throws. Booleans are written as
                // "True"/"False", which InitDataColumns reads back through ToLower.
                foreach (DataRow dr in dataColumns.Tables[0].Rows)
                {
                    myXmlTextWriter.WriteStartElement(dr["name"].ToString());
                    myXmlTextWriter.WriteAttributeString("types", dr["types"].ToString());
                    myXmlTextWriter.WriteAttributeString("length", dr["length"].ToString());
                    myXmlTextWriter.WriteAttributeString("Selected", dr["Select"].ToString());
                    myXmlTextWriter.WriteAttributeString("Set", dr["Set"].ToString());
                    myXmlTextWriter.WriteAttributeString("Where", dr["Where"].ToString());
                    myXmlTextWriter.WriteAttributeString("Condition", dr["condition"].ToString());
                    myXmlTextWriter.WriteAttributeString("Isnullable", dr["paramIsnullable"].ToString());
                    myXmlTextWriter.WriteAttributeString("sort", dr["sort"].ToString());
                    myXmlTextWriter.WriteAttributeString("sortDirection", dr["sortDirection"].ToString());
                    myXmlTextWriter.WriteEndElement();
                }
                myXmlTextWriter.WriteEndElement();//</Procedure>
                myXmlTextWriter.WriteEndElement();//</Procedures>
                //写进文件
                myXmlTextWriter.Flush();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (myXmlTextWriter != null)
                {
                    // Closing the writer also releases the file, whether the write succeeded or
                    // threw.
                    myXmlTextWriter.Close();
                    myXmlTextWriter = null;
                }
            }
        }

        /// <summary>
        /// 编辑保存存储过程参数的配置文件。
        /// </summary>
        /// <param name="dataColumns">数据集</param>
        /// <param name="filePath">存储过程配置文件</param>
        /// <param name="spType">存储过程类型引用</param>
        /// <param name="execMode">存储过程访问方式引用</param>
        private static void ModifyFile(DataSet dataColumns, string filePath, SPTypes spType, string name, ExecModes execMode, string description)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(filePath);
            XmlNode rootNode = xmldoc.DocumentElement;
            // Walking backwards keeps indexes valid while removing. The break means only one entry
            // is removed: the last one in document order whose Name matches case-insensitively.
            for (int i = rootNode.ChildNodes.Count - 1; i >= 0; i--)
            {
                if (rootNode.ChildNodes[i].Attributes["Name"].Value.Trim().ToLower() == name.Trim().ToLower())
                {
                    rootNode.RemoveChild(rootNode.ChildNodes[i]);
                    break;
                }
            }
            // With a null dataColumns the method only removes the old entry and saves. Otherwise
            // the rebuilt Procedure is appended at the end of the root, so an updated procedure
            // moves to the last position.
            if (dataColumns != null)
            {
                XmlNode procedureNode = xmldoc.CreateElement("Procedure");
                XmlAttribute nodeAttr = xmldoc.CreateAttribute("Name");
                nodeAttr.Value = name;
                procedureNode.Attributes.Append(nodeAttr);
                nodeAttr = xmldoc.CreateAttribute("Type");
                nodeAttr.Value = spType.ToString();
                procedureNode.Attributes.Append(nodeAttr);
                nodeAttr = xmldoc.CreateAttribute("ExecMode");
                nodeAttr.Value = execMode.ToString();
                procedureNode.Attributes.Append(nodeAttr);
                nodeAttr = xmldoc.CreateAttribute("Description");
                nodeAttr.Value = description;
                procedureNode.Attributes.Append(nodeAttr);

                foreach (DataRow dr in dataColumns.Tables[0].Rows)
                {
                    // As in CreateFile, the row's "name" value becomes the element tag, and the
                    // attribute names must stay the same as those InitDataColumns looks up.
                    XmlNode parmsNode = xmldoc.CreateElement(dr["name"].ToString());
                    nodeAttr = xmldoc.CreateAttribute("types");
                    nodeAttr.Value = dr["types"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    nodeAttr = xmldoc.CreateAttribute("length");
                    nodeAttr.Value = dr["length"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    nodeAttr = xmldoc.CreateAttribute("Selected");
                    nodeAttr.Value = dr["Select"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    nodeAttr = xmldoc.CreateAttribute("Selected");
                    nodeAttr.Value = dr["Select"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    nodeAttr = xmldoc.CreateAttribute("Set");
                    nodeAttr.Value = dr["Set"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    nodeAttr = xmldoc.CreateAttribute("Where");
                    nodeAttr.Value = dr["Where"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    nodeAttr = xmldoc.CreateAttribute("Condition");
                    nodeAttr.Value = dr["condition"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    nodeAttr = xmldoc.CreateAttribute("Isnullable");
                    nodeAttr.Value = dr["paramIsnullable"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    nodeAttr = xmldoc.CreateAttribute("sort");
                    nodeAttr.Value = dr["sort"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    nodeAttr = xmldoc.CreateAttribute("sortDirection");
                    nodeAttr.Value = dr["sortDirection"].ToString();
                    parmsNode.Attributes.Append(nodeAttr);
                    procedureNode.AppendChild(parmsNode);
                }
                rootNode.AppendChild(procedureNode);
            }
            // The whole document is written back over filePath in a single save, after both the
            // removal and the append.
            xmldoc.Save(filePath);
        }

        /// <summary>
        /// 删除存储过程参数配置。
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="procedure">存储过程名称</param>
        public static void RemoveParms(string filePath, string procedure)
        {
            // A missing file is not an error; the method returns without creating one.
            if (!File.Exists(filePath))
            {
                return;
            }
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(filePath);
            XmlNode rootNode = xmldoc.DocumentElement;
            for (int i = rootNode.ChildNodes.Count - 1; i >= 0; i--)
            {
                // Only the last matching entry is removed, and the file is saved only when a match
                // exists, so an unknown name leaves the file untouched.
                if (rootNode.ChildNodes[i].Attributes["Name"].Value.Trim().ToLower() == procedure.Trim().ToLower())
                {
                    rootNode.RemoveChild(rootNode.ChildNodes[i]);
                    xmldoc.Save(filePath);
                    return;
                }
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="content">文件内容</param>
        /// <param name="filename">建议保存的文件名称含扩展名</param>
        /// <returns>返回已保存后的文件名（包含路径）；如果取消了保存操作，则返回为空</returns>
        internal static string SaveFile(string content, string filename)
        {
            FileStream fileStream = null;
            StreamWriter streamWriter = null;
            SaveFileDialog saveDialog = null;
            int i = 0;
            int x = 0;
            // An empty or blank suggestion is replaced by a fixed default name with no extension,
            // which leaves the filter index at 0.
            filename = filename.Trim().Length == 0 ? "未知1" : filename;
            try
            {
                filename = filename.Trim();
                saveDialog = new SaveFileDialog();
                // The extension is taken from the last dot. For example, "Orders.cs" gives ".cs",
                // and "archive.tar.sql" gives ".sql".
                x = filename.LastIndexOf(".");
                if (x >= 0)
                {
                    string extension = filename.Substring(x, filename.Length - x).ToLower();
                    // Each case gives the 1-based position of the matching entry in the Filter
                    // string below: 1 all files, 2 sql, 3 cs, 4 vb, 5 html, 6 txt. ".htm" and
                    // ".html" both use 5, and unlisted extensions leave i at 0.
                    switch (extension)
                    {
                        case ".sql":
                            i = 2;
                            break;
                        case ".cs":
                            i = 3;
                            break;
                        case ".vb":
                            i = 4;
                            break;
                        case ".htm":
                        case ".html":
                            i = 5;
                            break;
                        case ".txt":
                            i = 6;
                            break;
                    }
                }
                saveDialog.FilterIndex = i;
                saveDialog.Filter = "所有文件(*.*)|*.*|sql 文件(*.sql)|*.Sql|程序文件(*.cs)|*.cs|程序文件(*.vb)|*.vb|网页文件(*.html)|*.html|文本文件(*.txt)|*.txt";
                saveDialog.FileName = filename;
                // When the user cancels, an empty string is returned and nothing is written.
                if (DialogResult.OK != saveDialog.ShowDialog())
                {
                    return string.Empty;
                }
                filename = saveDialog.FileName;
                // File.Create overwrites an existing file. The content is written with
                // Encoding.Default, the same encoding LoadFile reads with.
                fileStream = System.IO.File.Create(filename);
                streamWriter = new StreamWriter(fileStream, Encoding.Default);
                streamWriter.Write(content);
                // The finally block runs before the caller gets filename; closing the writer there
                // flushes the buffered content into the file.
                return filename;
            }
            catch (Exception ex)
            {
                // Every failure, including a failing dialog, reaches the caller as a new Exception
                // whose message has a fixed prefix added.
                throw new Exception("保存文件时发生错误：" + ex.Message);
            }
            finally
            {
                if (streamWriter != null)
                {
                    // Closing the writer also closes fileStream, so the second Close below does
                    // nothing further.
                    streamWriter.Close();
                    streamWriter = null;
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
                if (saveDialog != null)
                {
                    saveDialog.Dispose();
                    saveDialog = null;
                }
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="content">文件内容</param>
        /// <param name="filePath">文件路径名</param>
        internal static void SaveFileWithoutDialog(string content, string filePath)
        {
            FileStream fileStream = null;
            StreamWriter streamWriter = null;
            try
            {
                // Overwrites any existing file without asking, and exceptions pass to the caller
                // unchanged.
                fileStream = System.IO.File.Create(filePath);
                streamWriter = new StreamWriter(fileStream, Encoding.Default);
                streamWriter.Write(content);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Close();
                    streamWriter = null;
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
            }
        }

        /// <summary>
        /// 读取临时文件的内容。
        /// </summary>
        /// <param name="filePath">文件路径名</param>
        public static string LoadFile(string filePath)
        {
            FileStream fileStream = null;
            StreamReader streamReader = null;
            try
            {
                fileStream = File.OpenRead(filePath);
                // Encoding.Default matches the two save methods; this StreamReader constructor
                // still uses a byte-order mark if the file has one.
                streamReader = new StreamReader(fileStream, Encoding.Default);
                // The returned text is read in full before the finally block closes the reader and
                // the stream.
                return streamReader.ReadToEnd();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                    streamReader = null;
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
            }
        }

        /// <summary>
        /// 得到与编辑器的现在相符合的高亮类型名称。
        /// </summary>
        /// <param name="codeType">代码类型</param>
        public static TextEditorControl.CodeType GetCodeHighlighter(CodeTypes codeType)
        {
            // Any CodeTypes value not listed gets the plain Default highlighting, the same as TXT.
            switch (codeType)
            {
                case CodeTypes.SQL: return TextEditorControl.CodeType.SQL;
                case CodeTypes.TXT: return TextEditorControl.CodeType.Default;
                case CodeTypes.CSharp: return TextEditorControl.CodeType.CSharpDotNET;
                case CodeTypes.VB: return TextEditorControl.CodeType.VisualBasicDotNET;
                case CodeTypes.HTML: return TextEditorControl.CodeType.HTML;
                case CodeTypes.XML: return TextEditorControl.CodeType.XML;
                case CodeTypes.JAVASCRIPT: return TextEditorControl.CodeType.JavaScript;
                default: return TextEditorControl.CodeType.Default;
            }
        }

        /// <summary>
        /// 清空指定表的配置文件。
        /// </summary>
        /// <param name="table">表名</param>
        public static void RemoveConfigFile_Table(String table)
        {
            string filePath = string.Empty;
            //结构配置文件路径
            filePath = DEConfigs.SchemePath + "\\" + table + ".xml";
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            //附加文件
            filePath = DEConfigs.SchemePath + "\\" + table + ".tableex";
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        /// <summary>
        /// 创建一个说明文档的内容。
        /// </summary>
        /// <param name="title">文档标题</param>
        /// <param name="bodyContent">文档主体内容</param>
        public static string CreateExplorerDocument(string title, string bodyContent)
        {
            // Plain text replacement is used instead of string.Format, so other braces in the
            // template are left as they are. Because title is inserted first, a "{1}" inside the
            // title is also replaced by bodyContent.
            return Res.DocumentChars.Replace("{0}", title).Replace("{1}", bodyContent);
        }

        /// <summary>
        /// 读取表附加实体
        /// </summary>
        /// <param name="dataColumns">字段数据</param>
        public static DataSet LoadTmpColumns(DataSet dataColumns, string table)
        {
            // This is the same .tableex file that RemoveConfigFile_Table deletes, built here with
            // "/" instead of "\\".
            string tmpFilePath = DEConfigs.SchemePath + "/" + table + ".tableex";
            if (File.Exists(tmpFilePath))
            {
                //反序列化一个表附加实体
                DataSet tableExTable = (DataSet)DataTransfer.DeserializeObject(tmpFilePath);
                // Each stored row is appended as a new row of dataColumns' first table; it does
                // not replace or merge with existing rows.
                foreach (DataRow drtmp in tableExTable.Tables[0].Rows)
                {
                    DataRow drNew = dataColumns.Tables[0].NewRow();
                    foreach (DataColumn dc in tableExTable.Tables[0].Columns)
                    {
                        try
                        {
                            // Columns are copied by name. A source column missing from the target
                            // throws ArgumentException, which is ignored below, and target columns
                            // missing from the source keep their default values.
                            drNew[dc.ColumnName] = drtmp[dc.ColumnName];
                        }
                        catch (ArgumentException)
                        {
                            //目标中不存在的列忽略
                        }
                    }
                    dataColumns.Tables[0].Rows.Add(drNew);
                }
                // AcceptChanges marks every row in the DataSet as unchanged, including the
                // appended rows and any earlier edits, so none of them count as pending changes
                // afterwards.
                dataColumns.AcceptChanges();
            }
            // The same DataSet instance passed in is returned, and it is unchanged when the
            // .tableex file does not exist.
            return dataColumns;
        }

        /// <summary>
        /// 添加文件到工程
        /// </summary>
        /// <param name="filePath">文件全名</param>
        public static void AddToProj(string filePath)
        {
            filePath = filePath.Trim();
            if (!File.Exists(filePath))
            {
                return;
            }
            // The search starts in the file's own folder and moves up, so the project folder is
            // always the file's folder or one of its parents, and the prefix cut below lines up.
            string projFile = SearchProjFile(System.IO.Path.GetDirectoryName(filePath));
            if (projFile.Trim().Length == 0)
            {
                return;
            }
            int sublen = System.IO.Path.GetDirectoryName(projFile).Trim().Length;
            // Example: project C:\App\App.csproj and file C:\App\Models\Order.cs give sublen 6.
            // The remainder is "\Models\Order.cs", which becomes "Models\Order.cs" once the
            // leading backslash is dropped.
            string relFilePath = filePath.Substring(sublen, filePath.Length - sublen);
            relFilePath = relFilePath.Replace("/", "\\");
            if (relFilePath.StartsWith("\\"))
            {
                relFilePath = relFilePath.Substring(1, relFilePath.Length - 1);
            }
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(projFile);
            //SDK 风格的工程默认编译目录下的全部 .cs 文件，再加入即重复
            if (xmldoc.DocumentElement.HasAttribute("Sdk") && xmldoc.InnerXml.IndexOf("<EnableDefaultCompileItems>false", StringComparison.OrdinalIgnoreCase) < 0) return;
            foreach (XmlNode itemGroupNode in xmldoc.DocumentElement.ChildNodes)
            {
                if (itemGroupNode.Name.Trim() == "ItemGroup")
                {
                    bool isRight = false;
                    // Only the first child decides: the loop breaks on its first node either way,
                    // so an ItemGroup counts only when it starts with a Compile element.
                    foreach (XmlNode item in itemGroupNode.ChildNodes)
                    {
                        if (item.Name.Trim() == "Compile")
                        {
                            isRight = true; break;
                        }
                        else { break; }
                    }
                    if (isRight)
                    {
                        foreach (XmlNode item in itemGroupNode.ChildNodes)
                        {
                            // If the relative path is already listed (case-insensitive), the
                            // project file is left unchanged.
                            if (item.Attributes != null && item.Attributes["Include"] != null && item.Attributes["Include"].Value.Trim().ToLower() == relFilePath.Trim().ToLower())
                            {
                                return;
                            }
                        }
                        // The group is rebuilt from the existing children's markup plus the new
                        // Compile element, with the path passed through XMLDataTransferred. Only
                        // the first qualifying ItemGroup receives it.
                        string content = string.Empty;
                        foreach (XmlNode item in itemGroupNode.ChildNodes)
                        {
                            content += item.OuterXml;
                        }
                        content += "<Compile Include=\"" + Utility.XMLDataTransferred(relFilePath) + "\" />";
                        itemGroupNode.InnerXml = content;
                        // When no ItemGroup starts with Compile, the loop ends without saving, so
                        // the file is not added.
                        xmldoc.Save(projFile);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 查找对应目录的.proj文件。
        /// </summary>
        /// <param name="dir">目录</param>
        /// <returns>如果不存在，则返回空（String.Empty）</returns>
        private static string SearchProjFile(string dir)
        {
            DirectoryInfo di = new DirectoryInfo(dir);
            foreach (FileInfo fi in di.GetFiles())
            {
                // The pattern needs at least one letter before "proj": ".csproj" and ".vbproj"
                // match, but a bare ".proj" does not.
                if (Regex.IsMatch(fi.Extension, @"^\.[a-zA-Z]{1,}proj$", RegexOptions.IgnoreCase))
                {
                    return fi.FullName;
                }
                else if (fi.Extension.Trim().ToLower() == ".sln")
                {
                    // A solution file in a folder stops the search with an empty result. Within
                    // one folder, whichever of a project or solution file GetFiles lists first
                    // decides the outcome.
                    return string.Empty;
                }
            }
            // Each level with no match moves up one folder. Reaching the drive root without a
            // match gives String.Empty, which AddToProj treats as "no project".
            if (di.Parent != null)
            {
                return SearchProjFile(di.Parent.FullName);
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
