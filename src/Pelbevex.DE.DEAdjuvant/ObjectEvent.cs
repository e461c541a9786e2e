using System.Windows.Forms;

namespace Pelbevex.DE.DEAdjuvant
{
	/// <summary>
	/// 添加复选列表项的委托
	/// </summary>
	public delegate void AddCheckedListBoxItemInvoker(object value , bool isChecked);

	/// <summary>
	/// 查询接口
	/// </summary>
	public interface ISearch
	{
		/// <summary>
		/// The interface leaves handling of null or empty keywords to each implementer.
		/// </summary>
		void Search(string keywords);
		void CloseDialog();
	}

	/// <summary>
	/// 页面操作
	/// </summary>
	public enum PageActions : int { Default , Edit , None }
}
