/*
 * Base user control for viewing one table or view. It keeps the table name and data-access plugin
 * given at construction. Subclasses load, delete and save rows and return their grid through
 * DesignControl. Every member here is an empty default, so a viewer that overrides nothing shows
 * and saves nothing.
 */
using System.Windows.Forms;
using System.Data;
using Pelbevex.DE.IDAL;

namespace Pelbevex.DE.ICode
{
    /// <summary>
    /// 数据表视图
    /// </summary>
    public partial class AbstractDataViewer : UserControl
    {
        protected string table=string.Empty;
        protected DataSet data;
        protected DataSet dataColumns;
        protected IDataaccess plugDataaccess;

        public AbstractDataViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Neither argument is checked here. Both are stored before the child components are built.
        /// </summary>
        public AbstractDataViewer(string table,IDataaccess plugDataaccess)
        {
            this.table = table;
            this.plugDataaccess = plugDataaccess;
            InitializeComponent();
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        public virtual void LoadData() { }

        /// <summary>
        /// 删除选中的行
        /// </summary>
        public virtual void DeleteData() {}

        /// <summary>
        /// 保存数据
        /// </summary>
        public virtual void SaveData() { }
       

        /// <summary>
        /// 对应的控件实例
        /// </summary>
        public virtual Control DesignControl
        {
            // Null unless overridden, so callers must cope with a viewer that has no inner
            // control.
            get
            {
                return null;
            }
        }

    }
}
