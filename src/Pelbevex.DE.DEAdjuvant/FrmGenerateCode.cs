/*
 * Shows code produced by plugins as one tab per generated item. Each tab holds an editor whose Tag
 * is the item's Caption. GenerateCode runs the scheme's main code plugin, GenerateCodeOther runs
 * another plugin, and LoadCodes reads the main plugin's files back from the project folders. All
 * three fill a GenerateCodeList, rebuild the tabs through CreateControls, and report through the
 * inherited outputString, taskTitle, taskImageIndex and Output. The codeProgramme flag records
 * whether the tabs hold main-plugin code. That flag gates SaveCodes, SaveToSolution and two popup
 * menu items. The toolbar's write-to-solution item is enabled after a successful main generation
 * and disabled by GenerateCodeOther and on disposal.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using DevExpress.XtraBars;
using DevExpress.XtraTab;
using Pelbevex.DE.IBase;
using Pelbevex.DE.Common;
using Pelbevex.DE.Configuration;
using Pelbevex.DE.Components;
using Pelbevex.DE.Resources;
using Pelbevex.DE.ICode;
using Pelbevex.DE.BLL;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;

namespace Pelbevex.DE.DEAdjuvant
{
	public class FrmGenerateCode : AbstractMDIChildFrm, Pelbevex.DE.Components.ICode
	{
		/// <summary>
		/// Cached save dialog built from the current editors. CreateControls disposes it so that
		/// the next SaveCodes call rebuilds it from the new tabs.
		/// </summary>
		private FrmCodeSaveDialog dlg;
		private PMCode pmCode;
		/// <summary>
		/// Set to true by GenerateCode, and by LoadCodes when at least one file loads. Set to false
		/// by GenerateCodeOther.
		/// </summary>
		private bool codeProgramme = false;
		/// <summary>
		/// Kept so SaveAs can use this plugin's file extension when codeProgramme is false.
		/// </summary>
		private ICodeOther plugin_CodeOther = null;

		private System.ComponentModel.IContainer components = null;
		private XtraTabControl xtraTabControl1;
		private BarManager barManager1;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;

		public FrmGenerateCode()
		{
			try
			{
				InitializeComponent();

				Initialize();
			}
			catch (Exception ex)
			{
				Msgbox.Instance.Error("生成代码时发生错误：" + ex.Message, "生成代码时出错");
				frmClose = true;

				LogManager.Log(this.GetType(), "生成代码时发生错误", ex);
			}
		}

		public override int ImageIndex { get { return 62; } }

		private void Initialize()
		{
			this.xtraTabControl1.Images = Resources.Imgs.Instance.ImageList16;
			barManager1.Images = Resources.Imgs.Instance.ImageList16;

			// One popup menu shared by every editor that CreateControls creates.
			pmCode = new PMCode(this, barManager1, null);

			this.Disposed += new EventHandler(FrmGenerateCode_Disposed);
		}

		public void GenerateCode(List<string> spList)
		{
			this.Text = "生成主程序代码「" + DEConfigs.Tablename + "」";

			// These checks run before the try block, so on failure nothing is reported and Output
			// is not called, but the title has already changed.
			if (DESchemes.CurrentScheme == null || PluginManager.Plugin_CodeProgramme == null
				|| DEConfigs.DataColumns == null || DEConfigs.Tablename.Trim().Length == 0) return;

			try
			{
				// Progress moves through 10, 80, 95 and 100, and the finally block resets it to 0
				// whether or not generation succeeded.
				SetProgressValue(10);

				PluginManager.Plugin_CodeProgramme.Generate(
					DEConfigs.DataColumns,
					DEConfigs.Tablename,
					spList,
					DESchemes.CurrentScheme.NamespaceList,
					DESchemes.CurrentScheme.NamingrulesList,
					PluginManager.Plugin_Dataaccess,
					DESchemes.CurrentScheme.BLLAbstract,
					DESchemes.CurrentScheme.EnableCaching,
					DESchemes.CurrentScheme.CommonNamespace,
					DESchemes.CurrentScheme.TableTagPrefix
					);

				SetProgressValue(80);

				codeProgramme = true;

				CreateControls(PluginManager.Plugin_CodeProgramme.Codetype,
					PluginManager.Plugin_CodeProgramme.GenerateCodeList);

				SetProgressValue(95);

				ParmPluginsinfo plugInfo = null;
				// Matches on plugin ID after trimming and lower-casing both sides, and stops at
				// the first match. With no match, the descriptive block is left out of the output.
				foreach (ParmPluginsinfo p in DEPlugins.CodeprogrammeList)
				{
					if (p.ID.Trim().ToLower() == DESchemes.CurrentScheme.Handlers_CodeProgramme_PluginsID.Trim().ToLower())
					{
						plugInfo = p;

						break;
					}
				}

				this.outputString = "ok，已成功生成代码。";
				if (plugInfo != null)
				{
					this.outputString += Environment.NewLine;
					this.outputString += Environment.NewLine;
					this.outputString += "*************以下为附属说明***********************";
					this.outputString += Environment.NewLine;
					this.outputString += Environment.NewLine;
					this.outputString += "代码插件名称：" + plugInfo.Name + Environment.NewLine;
					this.outputString += "代码插件说明：" + plugInfo.Description;
					this.outputString += Environment.NewLine;
					this.outputString += Environment.NewLine;
					this.outputString += "************************************************";
				}

				this.taskImageIndex = 1;
				this.taskTitle = "ok，已成功生成代码";

				// Writing to the solution becomes possible only after a successful main
				// generation.
				DEConfigs.MdiParent.SetToolBarBarItemEnabled(
					FrmmainToolBar.Keys.写入解决方案.ToString(), true);

				SetProgressValue(100);
			}
			catch (Exception e)
			{
				// Reports the full exception, including the stack trace, unlike GenerateCodeOther,
				// which reports only Message.
				this.outputString = "Sorry，生成代码失败：" + e.ToString();
				this.taskImageIndex = 0;
				this.taskTitle = "Sorry，生成代码失败";
				frmClose = true;

				LogManager.Log(this.GetType(), "生成主程序代码时发生错误", e);
			}
			finally { SetProgressValue(0); }

			Output();
		}

		public void GenerateCodeOther(ICodeOther plugin_CodeOther, ParmPluginsinfo plugInfo)
		{
			if (plugin_CodeOther == null) return;

			this.plugin_CodeOther = plugin_CodeOther;

			try
			{
				// Disabled before generating because the tabs are about to hold code from a plugin
				// other than the main one.
				DEConfigs.MdiParent.SetToolBarBarItemEnabled(FrmmainToolBar.Keys.写入解决方案.ToString(), false);

				plugin_CodeOther.Generate(DEConfigs.DataColumns, DEConfigs.Tablename, PluginManager.Plugin_Dataaccess);

				codeProgramme = false;

				CreateControls(plugin_CodeOther.Codetype, plugin_CodeOther.GenerateCodeList);

				// Without plugin info, the previous window title is kept.
				if (plugInfo != null) this.Text = plugInfo.Name;

				this.outputString = "ok，已成功生成代码。";
				if (plugInfo != null)
				{
					this.outputString += Environment.NewLine;
					this.outputString += Environment.NewLine;
					this.outputString += "*************以下为附属说明***********************";
					this.outputString += Environment.NewLine;
					this.outputString += Environment.NewLine;
					this.outputString += "代码插件名称：" + plugInfo.Name + Environment.NewLine;
					this.outputString += "代码插件说明：" + plugInfo.Description;
					this.outputString += Environment.NewLine;
					this.outputString += Environment.NewLine;
					this.outputString += "************************************************";
				}

				this.taskImageIndex = 1;
				this.taskTitle = "ok，已成功生成代码";
			}
			catch (Exception e)
			{
				this.outputString = "Sorry，生成代码失败：" + e.Message;
				this.taskImageIndex = 0;
				this.taskTitle = "Sorry，生成代码失败";
				frmClose = true;

				LogManager.Log(this.GetType(), "生成其它代码时发生错误", e);
			}

			Output();
		}

		public void SaveCodes()
		{
			// The save dialog only applies to main-plugin code, and nothing happens when there are
			// no tabs.
			if (!codeProgramme) return;
			if (xtraTabControl1.TabPages.Count == 0) return;

			//新建
			if (dlg == null)
			{
				// Keyed by each editor's Tag, which holds the caption. Two tabs with the same
				// caption make Add throw.
				SortedList<string, TextEditorEx> list = new SortedList<string, TextEditorEx>();

				TextEditorEx et = null;
				foreach (XtraTabPage tp in xtraTabControl1.TabPages)
				{
					et = (TextEditorEx)tp.Controls[0];
					list.Add(et.Tag.ToString(), et);
				}

				dlg = new FrmCodeSaveDialog(list);
			}

			// A dialog whose FrmClose flag is set is not shown but disposed and cleared, so the
			// next call builds a fresh one.
			if (!dlg.FrmClose)
			{
				dlg.ShowDialog();
			}
			else
			{
				dlg.Dispose();
				dlg = null;
			}
		}

		public void LoadCodes()
		{
			if (PluginManager.Plugin_CodeProgramme == null) return;
			if (DESchemes.CurrentScheme == null) return;

			try
			{
				// Passes the current scheme options to the plugin before its GenerateCodeList
				// class names are used to build file names.
				PluginManager.Plugin_CodeProgramme.OnOptionsChanged(
					DESchemes.CurrentScheme.BLLAbstract,
					DESchemes.CurrentScheme.EnableCaching,
					DESchemes.CurrentScheme.NamingrulesList,
					DEConfigs.Tablename,
					DESchemes.CurrentScheme.TableTagPrefix
					);

				int i = 0;

				string path = string.Empty;
				string fileName = string.Empty;
				// The file path is the caption's project path, with "/" appended if missing,
				// followed by ClassName and the plugin's extension. For example, "src/Model" with
				// "User" and ".cs" gives "src/Model/User.cs".
				foreach (ParmGenerateCode item in PluginManager.Plugin_CodeProgramme.GenerateCodeList)
				{
					try
					{
						path = DESchemes.CurrentScheme.Projectpath(item.Caption).Trim();
						if (!path.EndsWith("/")) path += "/";

						fileName = item.ClassName.Trim() + PluginManager.Plugin_CodeProgramme.FileExtension;

						item.Code = DEUtility.LoadFile(path + fileName);

						outputString += "ok，已成功载入「" + item.Caption + "」层代码(" + fileName + ")。";
						outputString += Environment.NewLine;

						// Counts only the items whose file actually loaded.
						i++;
					}
					catch (System.IO.FileNotFoundException)
					{
						// A missing file clears that item's code and is reported without logging.
						// Loading then continues with the next item.
						item.Code = string.Empty;

						outputString += "Sorry，没有找到「" + item.Caption + "」层代码(" + fileName + ")。";
						outputString += Environment.NewLine;
					}
					catch (Exception ex)
					{
						item.Code = string.Empty;

						outputString += "Sorry，载入「" + item.Caption + "」层代码(" + fileName + ")失败：" + ex.Message;
						outputString += Environment.NewLine;

						LogManager.Log(this.GetType(), "载入代码时发生错误", ex);
					}
				}

				// Tabs are rebuilt only when at least one file loaded. Otherwise the existing tabs
				// and codeProgramme stay as they were.
				if (i > 0)
				{
					this.Text = "载入主程序代码「" + DEConfigs.Tablename + "」";
					codeProgramme = true;

					CreateControls(PluginManager.Plugin_CodeProgramme.Codetype, PluginManager.Plugin_CodeProgramme.GenerateCodeList);

					taskImageIndex = 1;
					taskTitle = "ok，已成功生成代码";
				}
				else
				{
					taskImageIndex = 0;
					taskTitle = "Sorry，载入代码失败";
				}
			}
			catch (Exception e)
			{
				// Reached only when OnOptionsChanged or the iteration itself throws, and it
				// replaces any per-file messages.
				outputString = "Sorry，载入代码失败：" + Environment.NewLine + e.Message;
				taskImageIndex = 0;
				taskTitle = "Sorry，载入代码失败";

				LogManager.Log(this.GetType(), "载入代码时发生错误", e);
			}

			Output();
		}

		/// <summary>
		/// Reuses existing tabs in order, adds tabs for extra items, then removes surplus tabs from
		/// the end. For example, with 5 tabs and 2 items, tabs 0 and 1 are updated, and tabs 4, 3
		/// and 2 are removed until the count equals 2.
		/// </summary>
		private void CreateControls(CodeTypes codeType, List<ParmGenerateCode> generateCodeList)
		{
			int i = 0;
			// The cached dialog refers to the old editors, so it is dropped here.
			if (dlg != null) { dlg.Dispose(); dlg = null; }

			foreach (ParmGenerateCode item in generateCodeList)
			{
				if (!item.SaveBySelf)
				{
					// Substitutes BittyCode for each occurrence of BittyCodeReplacemen in the
					// item's code. This changes the list items themselves.
					item.Code = item.Code.Replace(item.BittyCodeReplacemen, item.BittyCode);
				}
			}

			TextEditorControl.CodeType cType = DEUtility.GetCodeHighlighter(codeType);
			for (i = 0; i < generateCodeList.Count; i++)
			{
				// Stops when tabs run out; i then equals the tab count, which is the first item
				// that needs a new tab. If the loop completes instead, i equals the item count and
				// no tabs are added.
				if (xtraTabControl1.TabPages.Count <= i) break;

				XtraTabPage tp = xtraTabControl1.TabPages[i];
				tp.Text = generateCodeList[i].Caption.Trim();

				TextEditorEx etc = (TextEditorEx)tp.Controls[0];

				etc.SetCodeType(cType);
				etc.Text = generateCodeList[i].Code;
				etc.Tag = generateCodeList[i].Caption;
			}

			for (int j = i; j < generateCodeList.Count; j++)
			{
				XtraTabPage tp = new XtraTabPage();
				tp.Text = generateCodeList[j].Caption.Trim();
				tp.ImageIndex = 59;
				xtraTabControl1.Controls.Add(tp);
				xtraTabControl1.TabPages.Add(tp);

				TextEditorEx te = DESimplified.CreateTextEditorControl(cType,
					generateCodeList[j].Code,
					generateCodeList[j].Caption);

				// Only new editors get this handler and the popup menu; reused tabs already have
				// them.
				te.CurrentTextEditor.ActiveTextAreaControl.TextArea.MouseDown += new MouseEventHandler(TextArea_MouseDown);

				barManager1.SetPopupContextMenu(te, pmCode.PopupMenuObj);

				tp.Controls.Add(te);
			}

			if (xtraTabControl1.TabPages.Count > generateCodeList.Count)
			{
				for (int j = xtraTabControl1.TabPages.Count - 1; j >= 0; j--)
				{
					XtraTabPage surplus = xtraTabControl1.TabPages[j];
					xtraTabControl1.TabPages.RemoveAt(j);
					surplus.Dispose();
					// Stops removing once the tab count matches the item count.
					if (xtraTabControl1.TabPages.Count == generateCodeList.Count)
						break;
				}
			}
			if (xtraTabControl1.TabPages.Count > 0)
			{
				xtraTabControl1.SelectedTabPageIndex = 0;
			}
		}

		/// <summary>
		/// Returns the first TextEditorEx placed directly in the selected tab, or null when no tab
		/// is selected or none is found.
		/// </summary>
		private TextEditorEx GetFocusedTextEditorControl()
		{
			XtraTabPage tp = xtraTabControl1.SelectedTabPage;
			if (tp == null) return null;

			TextEditorEx te = null;
			foreach (Control c in tp.Controls)
			{
				if (c is TextEditorEx)
				{
					te = (TextEditorEx)c;
					break;
				}
			}

			return te;
		}

		private void SetProgressValue(int value)
		{
			DEConfigs.MdiParent.StateBar.ProgressBarValue = value;
		}

		/// <summary>
		/// Ignores left clicks. Other buttons refresh the shared popup's item states before the
		/// menu appears.
		/// </summary>
		private void TextArea_MouseDown(object sender, MouseEventArgs e)
		{
			if (sender == null) return;
			if (e.Button == MouseButtons.Left)
				return;

			TextArea ta = (TextArea)sender;
			// Assumes the text area sits four parent levels below its TextEditorEx.
			TextEditorEx tec = (TextEditorEx)ta.Parent.Parent.Parent.Parent;
			if (tec == null) return;

			pmCode.GetBarItem(PMCode.Keys.Copy.ToString()).Enabled = tec.CopyCutEnabled;
			pmCode.GetBarItem(PMCode.Keys.Cut.ToString()).Enabled = tec.CopyCutEnabled;
			pmCode.GetBarItem(PMCode.Keys.Paste.ToString()).Enabled = tec.PasteEnabled;

			// Writing to the project and reloading code are offered only for main-plugin code.
			pmCode.GetBarItem(PMCode.Keys.写入工程.ToString()).Enabled = codeProgramme;
			pmCode.GetBarItem(PMCode.Keys.载入代码.ToString()).Enabled = codeProgramme;
		}

		private void FrmGenerateCode_Disposed(object sender, EventArgs e)
		{
			DEConfigs.MdiParent.SetToolBarBarItemEnabled(FrmmainToolBar.Keys.写入解决方案.ToString(), false);
		}

		/// <summary>
		/// Reloads only the focused tab's file, using the same path rule as LoadCodes but without
		/// refreshing plugin options. Failures go to a message box rather than Output.
		/// </summary>
		public void LoadCode()
		{
			if (PluginManager.Plugin_CodeProgramme == null) return;
			if (DESchemes.CurrentScheme == null) return;

			try
			{
				string path = string.Empty;
				string fileName = string.Empty;

				TextEditorEx te = GetFocusedTextEditorControl();
				if (te == null) return;
				if (te.Tag == null) return;
				string caption = te.Tag.ToString();

				path = DESchemes.CurrentScheme.Projectpath(caption).Trim();
				if (!path.EndsWith("/")) path += "/";

				// Finds the generated item whose caption matches the editor's Tag, and uses its
				// class name for the file name.
				fileName = BIUtility.GetParmGenerateCode(caption,
					PluginManager.Plugin_CodeProgramme.GenerateCodeList).ClassName.Trim() + PluginManager.Plugin_CodeProgramme.FileExtension;

				te.Text = DEUtility.LoadFile(path + fileName);
			}
			catch (Exception e)
			{
				Msgbox.Instance.Error("载入代码失败：" + e.Message, "载入代码失败");

				LogManager.Log(this.GetType(), "载入代码时发生错误", e);
			}
		}

		public void SaveToSolution()
		{
			if (!codeProgramme) return;
			// Any answer other than Yes cancels without output.
			if (DialogResult.Yes !=
				Msgbox.Instance.Question("你将要将代码写入工程，是否确定？", "代码写入工程确认")) return;

			try
			{
				TextEditorEx te = GetFocusedTextEditorControl();
				if (te == null) return;
				if (te.Tag == null) return;

				string caption = te.Tag.ToString();
				string path = DESchemes.CurrentScheme.Projectpath(caption).Trim();

				// The existence check runs on the trimmed folder path before "/" and the file name
				// are appended. A missing folder shows an error and returns without calling
				// Output.
				if (!System.IO.Directory.Exists(path))
				{
					Msgbox.Instance.Error("路径「" + path + "」不存在，请进入“系统配置”进行相入设置", "写入工程出错");
					return;
				}

				if (!path.EndsWith("/")) path += "/";

				path += BIUtility.GetParmGenerateCode(caption,
					PluginManager.Plugin_CodeProgramme.GenerateCodeList).ClassName.Trim() + PluginManager.Plugin_CodeProgramme.FileExtension;

				DEUtility.SaveFileWithoutDialog(te.Text, path);

				// The file is saved first, then its full path is added to the project.
				DEUtility.AddToProj(path);

				this.outputString = "ok，已成功将当前代码「" + caption + "」写入工程。";
				this.outputString += Environment.NewLine;
				this.outputString += Environment.NewLine;
				this.outputString += "以下是相关信息：";
				this.outputString += Environment.NewLine;
				this.outputString += "*******************************************************";
				this.outputString += Environment.NewLine;
				this.outputString += "代码名称：" + caption;
				this.outputString += Environment.NewLine;
				this.outputString += "文件名称：" + BIUtility.GetParmGenerateCode(caption,
					PluginManager.Plugin_CodeProgramme.GenerateCodeList).ClassName
					+ PluginManager.Plugin_CodeProgramme.FileExtension;
				this.outputString += Environment.NewLine;
				this.outputString += "完整路径：" + path;
				this.outputString += Environment.NewLine;
				this.outputString += Environment.NewLine;
				this.outputString += "*******************************************************";

				this.taskImageIndex = 1;
				this.taskTitle = "ok，已成功将当前代码「" + caption + "」写入工程";
			}
			catch (Exception e)
			{
				this.outputString = "Sorry，将代码写入工程时失败：" + Environment.NewLine + e.Message;
				this.taskImageIndex = 0;
				this.taskTitle = "Sorry，将代码写入工程时失败";

				LogManager.Log(this.GetType(), "将代码写入工程时发生错误", e);
			}

			Output();
		}

		public void SaveAs()
		{
			try
			{
				TextEditorEx te = GetFocusedTextEditorControl();
				if (te == null) return;

				string fileName = string.Empty;

				// Main code gets its class-based file name. Other code gets a fixed base name with
				// the other plugin's extension.
				if (codeProgramme)
				{
					string caption = te.Tag.ToString();

					fileName = BIUtility.GetParmGenerateCode(caption,
						PluginManager.Plugin_CodeProgramme.GenerateCodeList).ClassName.Trim()
						+ PluginManager.Plugin_CodeProgramme.FileExtension;
				}
				else
				{
					fileName = "无标题1" + plugin_CodeOther.FileExtension;
				}

				DEUtility.SaveFile(te.Text, fileName);
			}
			catch (Exception e)
			{
				Msgbox.Instance.Error("保存代码时发生错误：\n" + e.Message, "保存代码时出错");

				LogManager.Log(this.GetType(), "保存代码时发生错误", e);
			}
		}

		/// <summary>
		/// Copy, Cut and Paste all act on the focused tab's editor and do nothing when there is
		/// none.
		/// </summary>
		public void TextEditCopy()
		{
			TextEditorEx te = GetFocusedTextEditorControl();
			if (te == null) return;

			te.Copy();
		}

		public void TextEditCut()
		{
			TextEditorEx te = GetFocusedTextEditorControl();
			if (te == null) return;

			te.Cut();
		}

		public void TextEditPaste()
		{
			TextEditorEx te = GetFocusedTextEditorControl();
			if (te == null) return;

			te.Paste();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.xtraTabControl1 = new XtraTabControl();
			this.barManager1 = new BarManager();
			this.barDockControlTop = new BarDockControl();
			this.barDockControlBottom = new BarDockControl();
			this.barDockControlLeft = new BarDockControl();
			this.barDockControlRight = new BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Dock = DockStyle.Fill;
			this.xtraTabControl1.Location = new System.Drawing.Point(0, 21);
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.Size = new System.Drawing.Size(583, 321);
			this.xtraTabControl1.TabIndex = 0;
			this.xtraTabControl1.Text = "xtraTabCodes";
			// 
			// barManager1
			// 
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.MaxItemId = 0;
			// 
			// FrmGenerateCode
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(583, 363);
			this.Controls.Add(this.xtraTabControl1);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.Name = "FrmGenerateCode";
			this.Text = "FrmGenerateCode";
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
