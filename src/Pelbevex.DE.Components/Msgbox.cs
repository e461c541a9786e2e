/*
 * Wraps the editor library's message box in one shared instance. Each method shows a dialog with a
 * fixed button set and icon and returns the user's DialogResult.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// Singleton 的摘要说明。
	/// </summary>
	public sealed class Msgbox
	{ 
		private Msgbox()
		{
		}

		public static Msgbox Instance 
		{
			get 
			{
				return Nested.instance;
			}
		}

		/// <summary>
		/// The runtime creates the holder's static field on the first access through Instance; the
		/// empty static constructor keeps that initialization from running any earlier.
		/// </summary>
		class Nested 
		{
			static Nested() 
			{
			}

			internal static readonly Msgbox instance = new Msgbox();
		}

		public DialogResult Error(string text,string caption)
		{
			return XtraMessageBox.Show(text,caption,MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public DialogResult Error(string text,string caption, Exception ex)
		{
			// Appends the exception message on a new line; a null exception throws.
			return XtraMessageBox.Show(text + "\n" + ex.Message,caption,MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		
		public DialogResult Warning(string text,string caption)
		{
			return XtraMessageBox.Show(text,caption,MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
		
		public DialogResult Information(string text,string caption)
		{
			return XtraMessageBox.Show(text,caption,MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		public DialogResult Question(string text,string caption)
		{
			return XtraMessageBox.Show(text,caption,MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public DialogResult Question(string text,string caption,bool cancel)
		{
			return XtraMessageBox.Show(text,caption,MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
		}
	}
}
