/*
 * Settings page with a two-choice radio group for the upgrade mode. The current ConfigManager
 * value is preselected, and each later choice is saved at once and announced through
 * UpgraderModesChanged.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Pelbevex.DE.Common;
using Pelbevex.DE.Configuration;

namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 升级配置页：选择软件升级模式，选定即保存到配置文件并触发 UpgraderModesChanged
    /// </summary>
    public class UCUpgrader : XtraUserControl
    {
        private GroupControl gcModes;
        private RadioGroup rgModes;

        /// <summary>
        /// 升级模式改变后触发
        /// </summary>
        public event EventHandler UpgraderModesChanged;

        public UCUpgrader()
        {
            InitializeComponent();
            // Selected before the handler is attached, so loading the page neither saves nor
            // raises the event. Any mode other than 安静模式 shows as index 0.
            rgModes.SelectedIndex = ConfigManager.UpgraderMode == UpgraderModes.安静模式 ? 1 : 0;
            rgModes.SelectedIndexChanged += new EventHandler(rgModes_SelectedIndexChanged);
        }

        private void InitializeComponent()
        {
            this.gcModes = new GroupControl();
            this.rgModes = new RadioGroup();
            this.gcModes.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcModes
            // 
            this.gcModes.Controls.Add(this.rgModes);
            this.gcModes.Dock = System.Windows.Forms.DockStyle.Top;
            this.gcModes.Name = "gcModes";
            this.gcModes.Size = new System.Drawing.Size(436, 76);
            this.gcModes.Text = "软件升级模式";
            // 
            // rgModes
            // 
            this.rgModes.Location = new System.Drawing.Point(12, 30);
            this.rgModes.Name = "rgModes";
            this.rgModes.Size = new System.Drawing.Size(400, 36);
            this.rgModes.BorderStyle = BorderStyles.NoBorder;
            this.rgModes.Properties.Items.Add(new RadioGroupItem(UpgraderModes.分离模式, "自动：后台检查并升级"));
            this.rgModes.Properties.Items.Add(new RadioGroupItem(UpgraderModes.安静模式, "手动：由用户自行升级"));
            // 
            // UCUpgrader
            // 
            this.Controls.Add(this.gcModes);
            this.Name = "UCUpgrader";
            this.Size = new System.Drawing.Size(436, 239);
            this.gcModes.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void rgModes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rgModes.SelectedIndex < 0)
                return;
            UpgraderModes mode = (UpgraderModes)rgModes.Properties.Items[rgModes.SelectedIndex].Value;
            // Saved as the enum's number: 分离模式 is stored as "0" and 安静模式 as "1".
            ConfigManager.SaveAppSettings(ConfigManager.AppSettingsKey_UpgraderMode, ((int)mode).ToString());
            if (UpgraderModesChanged != null)
                UpgraderModesChanged(this, EventArgs.Empty);
        }
    }
}
