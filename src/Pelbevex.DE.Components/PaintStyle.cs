namespace Pelbevex.DE.Components
{
	/// <summary>
	/// 界面风格.
	/// </summary>
	public enum PaintStyles
	{
		/// <summary>
		/// WindowsXP.
		/// </summary>
		WindowsXP, 
		/// <summary>
		/// OfficeXP.
		/// </summary>
		OfficeXP, 
		/// <summary>
		/// Office2000.
		/// </summary>
		Office2000, 
		/// <summary>
		/// Office2003.
		/// </summary>
		Office2003, 
		/// <summary>
		/// Skin.
		/// </summary>
		Skin, 
		/// <summary>
		/// Default.
		/// </summary>
		Default
	}
}
