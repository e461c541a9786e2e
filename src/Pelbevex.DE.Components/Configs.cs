namespace Pelbevex.DE.Components
{
    /// <summary>
    /// 界面风格的可选项：主菜单「风格」下的各项与 LookAndFeelDesigner 识别的皮肤前缀
    /// </summary>
    public static class Configs
    {
        /// <summary>
        /// 皮肤风格名的前缀，如 "Skin: Money Twins"
        /// </summary>
        public const string SkinMask = "Skin: ";

        /// <summary>
        /// 可选的界面风格
        /// </summary>
        public static readonly string[] Styles = new string[] {
            PaintStyles.Office2003.ToString(),
            PaintStyles.OfficeXP.ToString(),
            PaintStyles.Office2000.ToString(),
            PaintStyles.WindowsXP.ToString(),
            SkinMask + "Money Twins",
            SkinMask + "Caramel",
            SkinMask + "Lilian"
        };

        /// <summary>
        /// 与 Styles 对应的菜单图标序号（缺省为无图标）
        /// </summary>
        public static readonly string[] ImageLists = new string[0];
    }
}
