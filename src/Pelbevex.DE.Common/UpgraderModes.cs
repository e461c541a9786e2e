namespace Pelbevex.DE.Common
{
    /// <summary>
    /// 软件升级模式
    /// </summary>
    public enum UpgraderModes
    {
        /// <summary>
        /// 后台自动检查并升级
        /// </summary>
        分离模式 = 0,
        /// <summary>
        /// 由用户手动升级
        /// </summary>
        安静模式 = 1,
        /// <summary>
        /// Alias that shares the value 0 with 分离模式; it is not a third mode.
        /// </summary>
        Auto = 分离模式
    }
}
