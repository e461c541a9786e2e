/*
 * Hosts the configuration window, where a navigation bar on the left picks which user control
 * fills panUsercontrols on the right. Each navigation link creates its control on first use, adds
 * it to panUsercontrols, and then calls DisplayControl, which hides every other child of that
 * panel. Scheme links are rebuilt from DESchemes.SchemeList by BindSchemes. Scheme manager
 * controls are cached in ucSchemeList and looked up by scheme name, or by a null scheme for the
 * create-new link. When a manager raises SchemeChanged, a removed manager is disposed and the
 * scheme links are rebuilt.
 */
#region using
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Pelbevex.DE.Common;
using Pelbevex.DE.Components;
using Pelbevex.DE.Resources;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using Pelbevex.DE.Configuration;
using DevExpress.Utils;
using Pelbevex.DE.BLL;
using Pelbevex.DE.Model;
#endregion

namespace Pelbevex.DE.DEAdjuvant
{
    public partial class FrmConfig : AbstractFrm
    {
        #region 声明变量

        private UCPlugins ucpDataaccess;
        private UCPlugins ucpCodeProgramme;
        private UCPlugins ucpCodeSqlscript;
        private UCPlugins ucpCodeOther;
        private UCUpgrader ucUpgrader = null;
        /// <summary>
        /// Cache of scheme manager controls. OpenScheme reuses the first entry whose CurrentScheme
        /// matches, so each scheme name normally maps to one control, plus one entry with a null
        /// scheme for creating a new one.
        /// </summary>
        List<UCSchemeManager> ucSchemeList = new List<UCSchemeManager>();

        /// <summary>
        /// Chooses which navigation group SetActiveGroup activates after loading; any value other
        /// than NBGPlugins and NBGConfigs falls to the schemes group.
        /// </summary>
        public enum ActiveObjects
        {
            NBGPlugins = 0,
            NBGConfigs = 1,
            NBGSchemes = 2
        }
        private ActiveObjects activeObject = ActiveObjects.NBGSchemes;
        #endregion

        #region 构造函数

        /// <summary>
        /// InitializeComponent must run before Initialize, because Initialize assigns images and
        /// handlers to the controls it creates.
        /// </summary>
        public FrmConfig(ActiveObjects activeObject)
        {
            try
            {
                this.activeObject = activeObject;
                this.InitializeComponent();
                this.Initialize();
            }
            catch (Exception ex)
            {
                Msgbox.Instance.Error("载入系统配置时发生错误：" + ex.Message, "载入系统配置时出错");
                // A load failure is shown, flagged through frmClose and logged, not rethrown, so
                // the constructor still returns a form object.
                this.frmClose = true;
                LogManager.Log(this.GetType(), "载入系统配置时发生错误", ex);
            }
        }

        private void Initialize()
        {
            this.Text = ConfigManager.Caption + " -- 系统配置";
            this.navBarControl1.SmallImages = Imgs.Instance.ImageList16;
            this.navBarControl1.LargeImages = Imgs.Instance.ImageList24;

            // These indices select images from ImageList24, which was assigned as LargeImages just
            // above.
            this.nbgConfigs.LargeImageIndex = 0;
            this.nbgSchemes.LargeImageIndex = 2;
            this.nbgPlugins.LargeImageIndex = 3;

            this.btCancel.Image = Imgs.Instance.ImageList32.Images[11];

            // All six fixed items share NBI_LinkClicked, which tells them apart by comparing the
            // sender.
            this.nbiDataaccess.LinkClicked += new NavBarLinkEventHandler(NBI_LinkClicked);
            this.nbiCodeProgramme.LinkClicked += new NavBarLinkEventHandler(NBI_LinkClicked);
            this.nbiCodeSqlscript.LinkClicked += new NavBarLinkEventHandler(NBI_LinkClicked);
            this.nbiCodeOther.LinkClicked += new NavBarLinkEventHandler(NBI_LinkClicked);
            this.nbiCreatenew.LinkClicked += new NavBarLinkEventHandler(NBI_LinkClicked);
            this.nbiUpgrader.LinkClicked += new NavBarLinkEventHandler(NBI_LinkClicked);

            this.barManager1.Images = Imgs.Instance.ImageList16;

            this.BindSchemes();
            this.SetActiveGroup();
        }

        /// <summary>
        /// Rebuilds the scheme links. It keeps the create-new link, adds one numbered link per
        /// scheme and selects the default scheme.
        /// </summary>
        public void BindSchemes()
        {
            // Iterates backwards so that RemoveAt does not shift links not yet visited. Removing
            // each item from navBarControl1.Items as well stops items piling up over repeated
            // rebinds.
            for (int i = this.nbgSchemes.ItemLinks.Count - 1; i >= 0; i--)
            {
                NavBarItemLink link = this.nbgSchemes.ItemLinks[i];
                if (link.Item != this.nbiCreatenew)
                {
                    this.nbgSchemes.ItemLinks.RemoveAt(i);
                    this.navBarControl1.Items.Remove(link.Item);
                }
            }
            if (DESchemes.SchemeList.Count > 0)
            {
                int i = 1;
                int defIndex = 0;
                foreach (Scheme item in DESchemes.SchemeList)
                {
                    string name = i.ToString() + ". " + item.Name;
                    NavBarItem newItem = DESimplified.AddNavBarItem(name, "nbiScheme_" + i.ToString(), 13, this.nbgSchemes, this.navBarControl1);
                    // Tag keeps the scheme name so that newItem_LinkClicked can find the Scheme
                    // again.
                    newItem.Tag = item.Name;
                    if (item.IsDefault == true)
                    {
                        newItem.Appearance.Font = new Font(newItem.Appearance.Font, FontStyle.Bold);
                        newItem.SmallImageIndex = 64;
                        // Example: with three schemes where the second is default, i is 2, so
                        // defIndex is 1. The +1 below then selects index 2, skipping the
                        // create-new link kept ahead of the scheme links. If several schemes are
                        // default, all are bold but the last one is selected. If none is, the
                        // first scheme is selected.
                        defIndex = i - 1;
                    }
                    newItem.LinkClicked += new NavBarLinkEventHandler(newItem_LinkClicked);
                    i++;
                }
                this.nbgSchemes.SelectedLinkIndex = defIndex + 1;
            }
        }

        private void SetActiveGroup()
        {
            switch (this.activeObject)
            {
                case ActiveObjects.NBGPlugins:
                    this.navBarControl1.ActiveGroup = this.nbgPlugins;
                    break;
                case ActiveObjects.NBGConfigs:
                    this.navBarControl1.ActiveGroup = this.nbgConfigs;
                    break;
                default:
                    this.navBarControl1.ActiveGroup = this.nbgSchemes;
                    break;
            }
        }

        /// <summary>
        /// A null scheme matches only a cached manager whose CurrentScheme is null. Otherwise names
        /// are compared after trimming and lowercasing. If nothing matches, a new manager is built,
        /// hooked to SchemeChanged, added to the panel and cached.
        /// </summary>
        private void OpenScheme(Scheme scheme)
        {
            UCSchemeManager ucsm = null;
            foreach (UCSchemeManager p in ucSchemeList)
            {
                if (scheme == null)
                {
                    if (p.CurrentScheme == null)
                    {
                        ucsm = p;
                        break;
                    }
                }
                else
                {
                    if (p.CurrentScheme != null && p.CurrentScheme.Name.Trim().ToLower() == scheme.Name.Trim().ToLower())
                    {
                        ucsm = p;
                        break;
                    }
                }
            }
            if (ucsm == null)
            {
                ucsm = new UCSchemeManager(scheme);
                ucsm.Dock = System.Windows.Forms.DockStyle.Fill;
                ucsm.SchemeChanged += new EventHandler(target_SchemeChanged);
                this.panUsercontrols.Controls.Add(ucsm);
                ucSchemeList.Add(ucsm);
            }
            this.DisplayControl(ucsm);
        }

        /// <summary>
        /// Does nothing when there is no current scheme.
        /// </summary>
        public void OpenCurrentScheme()
        {
            if (DESchemes.CurrentScheme == null)
            {
                return;
            }
            this.OpenScheme(DESchemes.CurrentScheme);
        }

        /// <summary>
        /// Creates the single upgrader control on the first call and reuses it afterwards.
        /// </summary>
        public void OpenUpgraderForm()
        {
            if (this.ucUpgrader == null)
            {
                this.ucUpgrader = new UCUpgrader();
                ucUpgrader.UpgraderModesChanged += new EventHandler(ucUpgrader_UpgraderModesChanged);
                this.ucUpgrader.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panUsercontrols.Controls.Add(this.ucUpgrader);
            }
            this.DisplayControl(this.ucUpgrader);
        }
        #endregion

        #region 页面控件事件

        /// <summary>
        /// Each of the four plugin panes is created once, with its PluginTypes value. Its creation
        /// runs between BeginInit and EndInit on barManager1, because the form's shared bar manager
        /// is handed to the new UCPlugins.
        /// </summary>
        private void NBI_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            NavBarItem nbi = (NavBarItem)sender;
            if (nbi == this.nbiDataaccess)
            {
                if (this.ucpDataaccess == null)
                {
                    this.barManager1.BeginInit();
                    this.ucpDataaccess = new UCPlugins(this.barManager1, PluginTypes.DataAccess);
                    this.ucpDataaccess.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.panUsercontrols.Controls.Add(this.ucpDataaccess);
                    this.barManager1.EndInit();
                }
                this.DisplayControl(this.ucpDataaccess);
                return;
            }
            if (nbi == this.nbiCodeProgramme)
            {
                if (this.ucpCodeProgramme == null)
                {
                    this.barManager1.BeginInit();
                    this.ucpCodeProgramme = new UCPlugins(this.barManager1, PluginTypes.CodeProgramme);
                    this.ucpCodeProgramme.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.panUsercontrols.Controls.Add(this.ucpCodeProgramme);
                    this.barManager1.EndInit();
                }
                this.DisplayControl(this.ucpCodeProgramme);
                return;
            }
            if (nbi == this.nbiCodeSqlscript)
            {
                if (this.ucpCodeSqlscript == null)
                {
                    this.barManager1.BeginInit();
                    this.ucpCodeSqlscript = new UCPlugins(this.barManager1, PluginTypes.CodeSqlscript);
                    this.ucpCodeSqlscript.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.panUsercontrols.Controls.Add(this.ucpCodeSqlscript);
                    this.barManager1.EndInit();
                }
                this.DisplayControl(this.ucpCodeSqlscript);
                return;
            }
            if (nbi == this.nbiCodeOther)
            {
                if (this.ucpCodeOther == null)
                {
                    this.barManager1.BeginInit();
                    this.ucpCodeOther = new UCPlugins(this.barManager1, PluginTypes.CodeOther);
                    this.ucpCodeOther.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.panUsercontrols.Controls.Add(this.ucpCodeOther);
                    this.barManager1.EndInit();
                }
                this.DisplayControl(this.ucpCodeOther);
                return;
            }
            if (nbi == this.nbiCreatenew)
            {
                this.OpenScheme(null);
                return;
            }
            if (nbi == this.nbiUpgrader)
            {
                this.OpenUpgraderForm();
                return;
            }
        }

        /// <summary>
        /// Only target stays visible. For UCPlugins children, the PopupMemu_Plugins menu is also
        /// enabled only on the visible one, so menus of hidden plugin panes are switched off. If
        /// target is not a child of panUsercontrols, every child is hidden.
        /// </summary>
        private void DisplayControl(Control target)
        {
            foreach (Control item in this.panUsercontrols.Controls)
            {
                item.Visible = (item == target);
                if (item is UCPlugins)
                {
                    ((UCPlugins)item).PopupMemu_Plugins.Enabled = (item == target);
                }
            }
        }

        /// <summary>
        /// Matches the trimmed Tag against trimmed scheme names; this comparison is case-sensitive.
        /// If no name matches, scheme stays null, and OpenScheme shows the manager used for a new
        /// scheme.
        /// </summary>
        private void newItem_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            NavBarItem item = (NavBarItem)sender;
            Scheme scheme = null;
            foreach (Scheme s in DESchemes.SchemeList)
            {
                if (s.Name.Trim() == item.Tag.ToString().Trim())
                {
                    scheme = s;
                    break;
                }
            }
            this.OpenScheme(scheme);
        }

        private void navBarControl1_ActiveGroupChanged(object sender, NavBarGroupEventArgs e)
        {
            // Makes the right panel's caption follow the caption of the active navigation group.
            this.panUsercontrols.Text = e.Group.Caption;
        }

        private void ucUpgrader_UpgraderModesChanged(object sender, EventArgs e)
        {
            // Turns the main window's status-bar auto-update flag on only when the upgrader mode
            // is Auto.
            DEConfigs.MdiParent.StateBar.SoftAutoUpdate = (ConfigManager.UpgraderMode == UpgraderModes.Auto);
        }

        /// <summary>
        /// A manager in Remove mode is taken out of the cache and the panel, then disposed. In
        /// every case the scheme links are rebuilt, so renamed, added or removed schemes show up.
        /// </summary>
        private void target_SchemeChanged(object sender, EventArgs e)
        {
            UCSchemeManager target = (UCSchemeManager)sender;
            if (target.ActionMode == UCSchemeManager.ActionModes.Remove)
            {
                ucSchemeList.Remove(target);
                this.panUsercontrols.Controls.Remove(target);
                target.Dispose();
                target = null;
            }
            this.BindSchemes();
        }
        #endregion

        private void btCancel_Click(object sender, EventArgs e)
        {
            // btCancel is also the form's CancelButton, so Escape reaches the same close path.
            this.Close();
        }
    }
}
