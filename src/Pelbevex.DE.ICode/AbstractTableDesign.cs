/*
 * Base user control for designing a table's columns, built from a table name, a flag saying
 * whether the table is being newly created, and a data-access plugin. Subclasses fill dataColumns
 * and designControl and override the virtual operations, such as Initialize, InsertColumn,
 * SetPrimaryKey and GetModifyTableSQL. Callers read the results through DataColumns,
 * DesignControl, Caption and ColumnLength. Most virtual members here do nothing or return null,
 * zero or an empty string.
 */
using System.Windows.Forms;
using System.Data;
using Pelbevex.DE.IDAL;
using Pelbevex.DE.IBase;

namespace Pelbevex.DE.ICode
{
    /// <summary>
    /// 数据表设计器
    /// </summary>
    public partial class AbstractTableDesign : UserControl
    {
        protected string caption = string.Empty;
        protected string table="";
        /// <summary>
        /// Set from the constructor's created argument; the parameterless constructor leaves it
        /// false.
        /// </summary>
        protected bool created;
        protected DataSet dataColumns;
        protected bool saveAs;
        protected string focusedRepositoryItemComboBoxValue = "";
        protected DataTypeCollection dataTypeCollection;
        protected string serializePath = string.Empty;

        /// <summary>
        /// 数据访问
        /// </summary>
        protected IDataaccess dal;

        /// <summary>
        /// 视图控件
        /// </summary>
        protected Control designControl;

        /// <summary>
        /// Leaves table empty and dal null, and skips InitializeComponent, so components stays null
        /// and Dispose has no container to release.
        /// </summary>
        public AbstractTableDesign()
        {

        }

        public AbstractTableDesign(string table,bool created,IDataaccess dal)
        {
            this.table = table;
            this.created = created;
            this.dal = dal;
            InitializeComponent();
        }

        /// <summary>
        /// 设置图标集
        /// </summary>
        public virtual ImageList TableDesignControlImageList
        {
            get
            {
                return tableDesignControlImageList;
            }
            set
            {
                tableDesignControlImageList = value;
            }
        }


        /// <summary>
        /// 表设计所有字段
        /// </summary>
        public DataSet DataColumns
        {
            // Read-only: only subclasses can assign dataColumns, and it stays null until one does.
            get
            {
                return dataColumns;
            }
        }

        /// <summary>
        /// 设计的表名称
        /// </summary>
        public string Table
        {
            get
            {
                // Table has a setter, so this name can differ from the one passed to the
                // constructor.
                return table;
            }
            set
            {
                table = value;
            }
        }

        /// <summary>
        /// 存储路径
        /// </summary>
        public string SerializePath
        {
            get
            {
                return serializePath;
            }
            set
            {
                serializePath = value;
            }
        }


        /// <summary>
        /// 对应的控件实例
        /// </summary>
        public virtual Control DesignControl
        {
            get
            {
                // Null unless overridden, even when designControl is set, since this getter never
                // reads that field.
                return null;
            }
        }

        /// <summary>
        /// 标题名称
        /// </summary>
        public string Caption
        {
            get
            {
                // Getter only: caption stays empty unless a subclass assigns it.
                return caption;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public virtual void Initialize()
        {

        }

        /// <summary>
        /// 设置主键
        /// </summary>
        public virtual void SetPrimaryKey()
        {

        }

        /// <summary>
        /// 插入新行
        /// </summary>
        public virtual void InsertColumn()
        {

        }

        /// <summary>
        /// 删除选中的行
        /// </summary>
        public virtual void DelSelected()
        {

        }

        /// <summary>
        /// 选中全部
        /// </summary>
        public virtual void SelectAll()
        {

        }

        /// <summary>
        /// 刷新
        /// </summary>
        public virtual void Refresh()
        {

        }

        /// <summary>
        /// 数据表字段个数
        /// </summary>
        public virtual int ColumnLength
        {
            get
            {
                // Zero unless overridden, whatever dataColumns holds.
                return 0;
            }
        }


        /// <summary>
        /// 加载临时设置的字段
        /// </summary>
        public virtual void LoadTempColumns()
        {

        }

        /// <summary>
        /// 获取别为id,creator,usercode时的处理
        /// </summary>
        public virtual void AddTempColumn_Checked()
        {

        }

        /// <summary>
        /// 获取修改表结构的sql语句
        /// </summary>
        /// <returns></returns>
        public virtual string GetModifyTableSQL()
        {
            // By default callers get an empty string and no SQL unless a subclass builds it.
            return string.Empty;
        }

        /// <summary>
        /// 获取临时字段表
        /// </summary>
        /// <returns></returns>
        public virtual DataSet GetTempColumns()
        {
            // Returns null rather than an empty DataSet, so callers must check before reading its
            // tables.
            return null;
        }

        /// <summary>
        /// 皮肤样式
        /// </summary>
        /// <param name="styleName"></param>
        public virtual void PaintStyle(string styleName)
        {

        }

    }

}
