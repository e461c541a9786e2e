/*
 * Holds descriptive metadata for one plugin and serialises it as a single XML "add" element. The
 * class name and assembly name together locate the plugin class. Every field starts as an empty
 * string, so an unset value is emitted as an empty attribute rather than causing a null error.
 */
using System;
using System.Reflection;

namespace Pelbevex.DE.Configuration
{
	public class ParmPluginsinfo 
	{
		#region 成员变量
		private string id = "";			//插体的ID
		private string name="";			//插件名称
		private string copyright="";	//版权声明
		private string description="";	//描述
		private string fullClassName="";	//插件类的全名
		private string assemblyName="";		//包含插件类的程序集名
		private string version="";	//版本
		private string author="";	//作者
		private string webpage="";	//网页
		#endregion
		#region 构造函数
		public ParmPluginsinfo()
		{
		}
		/// <summary>
		/// Sets only the identity and type location; the descriptive fields stay empty until their
		/// setters are used.
		/// </summary>
		public ParmPluginsinfo(string id,string fullClassName,string assemblyName)
		{
			this.id = id;
			this.fullClassName = fullClassName;
			this.assemblyName = assemblyName;
		}
		public ParmPluginsinfo(string id,string name,string copyright,string version,string author,string webpage,string description,string fullClassName,string assemblyName)
		{
			this.id = id;
			this.name = name;
			this.copyright = copyright;
			this.description = description;
			this.fullClassName = fullClassName;
			this.assemblyName = assemblyName;
			this.version = version;
			this.author = author;
			this.webpage = webpage;
		}
		#endregion
		#region 属性封装
		/// <summary>
		/// 插件的ID
		/// </summary>
		public string ID
		{
			get { return id; }
		}
		/// <summary>
		/// 插件的名称
		/// </summary>
		public string Name
		{
			set { name = value; }
			get { return name; }
		}
		/// <summary>
		/// 插件的版权声明
		/// </summary>
		public string Copyright
		{
			set { copyright = value; }
			get { return copyright; }
		}
		/// <summary>
		/// 插件的描述
		/// </summary>
		public string Description
		{
			set { description = value; }
			get { return description; }
		}
		/// <summary>
		/// 程序集中类的全名
		/// </summary>
		public string FullClassName
		{
			set { fullClassName = value; }
			get { return fullClassName; }
		}
		/// <summary>
		/// 包含了插件类的程序集名
		/// </summary>
		public string AssemblyName
		{
			set { assemblyName = value; }
			get { return assemblyName; }
		}
		/// <summary>
		/// 插件的主版本
		/// </summary>
		public string Version
		{
			set {version=value;}
			get {return version;}
		}
		/// <summary>
		/// 插件的作者
		/// </summary>
		public string Author
		{
			set {author=value;}
			get {return author;}
		}
		/// <summary>
		/// 插件的网址
		/// </summary>
		public string Webpage
		{
			set {webpage=value;}
			get {return webpage;}
		}
		#endregion
		#region 公共方法	
		/// <summary>
		/// Returns only the name, so an instance built with the three-argument constructor displays
		/// as an empty string.
		/// </summary>
		public override string ToString()
		{
			return this.name;
		}
		public string ToXml()
		{
			// Only id and the type parts are written without XMLDataTransferred. The type
			// attribute joins class and assembly with a comma: for example, class "X.Plugin" in
			// assembly "X" gives type="X.Plugin,X".
			return "<add id=\""+this.id+"\" type=\""+this.fullClassName+","+this.assemblyName+"\" name=\""+Common.Utility.XMLDataTransferred(this.name)+"\" version=\""+Common.Utility.XMLDataTransferred(this.version)+"\" author=\""+Common.Utility.XMLDataTransferred(this.author)+"\" webpage=\""+Common.Utility.XMLDataTransferred(this.webpage)+"\" copyright=\""+Common.Utility.XMLDataTransferred(this.copyright)+"\" description=\""+Common.Utility.XMLDataTransferred(this.description)+"\" />";
		}	
		#endregion
	}
}
