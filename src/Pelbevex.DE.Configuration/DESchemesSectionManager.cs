/*
 * Turns a configuration section into the shared list of code-generation schemes held in
 * DESchemes.SchemeList. The configuration system calls Create with the section's XML. Create
 * empties the list and hands each Scheme element to GetScheme. GetScheme copies attributes and
 * optional child elements into a new Scheme, leaving defaults wherever an element is absent.
 * Callers must read DESchemes.SchemeList afterwards rather than the section object, because Create
 * returns nothing useful.
 */
using System;
using System.Configuration;
using System.Xml;

namespace Pelbevex.DE.Configuration
{
	public class DESchemesSectionManager:System.Configuration.IConfigurationSectionHandler
	{
		#region IConfigurationSectionHandler 成员

		/// <summary>
		/// Replaces the list's contents instead of appending to it. If a later Scheme fails to
		/// parse, the schemes read before it stay in the list.
		/// </summary>
		public object Create(object parent, object configContext, System.Xml.XmlNode section)
		{
			try
			{
				//区段每求取一次就处理一次（Mono 不缓存处理程序的结果）：列表只含区段中的方案
				DESchemes.SchemeList.Clear();
				// Only direct children named exactly "Scheme" are read and other elements are
				// skipped. A section with no Scheme children leaves the list empty without error.
				XmlNodeList l = section.SelectNodes("Scheme");
				foreach(XmlNode n in l)
				{
					Scheme s = GetScheme(n);
					DESchemes.SchemeList.Add(s);
				}
			}
			catch(System.Exception ex)
			{
				// Any failure, including a missing required attribute, surfaces as one exception
				// whose InnerException holds the real cause.
				throw new System.Exception("获取系统配置方案时发生错误",ex);
			}
			// GetSection therefore yields null, and the parsed schemes are reachable only through
			// DESchemes.SchemeList.
			return null;
		}

		#endregion
		private static Scheme GetScheme(XmlNode targetNode)
		{
			Scheme scheme = new Scheme();
			XmlNode node = null;
			XmlNode node1 = null;
			// The name and default attributes are required: if either is absent, indexing
			// Attributes returns null and dereferencing it throws. For default, " TRUE " counts as
			// true, and any other text counts as false.
			scheme.Name = Common.Utility.XMLDataRevivification(targetNode.Attributes["name"].Value);
			scheme.IsDefault = targetNode.Attributes["default"].Value.Trim().ToLower() == "true";
			// Every element from here on is optional; a missing one leaves that Scheme property at
			// its initial value.
			node = targetNode.SelectSingleNode("Database");
			if(node != null)
			{
				scheme.DataBase_ConnectionString = node.Attributes["ConnectionString"].Value;
			}
			node = targetNode.SelectSingleNode("Caching");
			if(node != null)
			{
				// Convert.ToBoolean accepts "true" or "False" but throws on "1" or "yes", and that
				// aborts the whole section.
				scheme.EnableCaching = Convert.ToBoolean(node.Attributes["Enabled"].Value);
				scheme.CommonNamespace = node.Attributes["FullClass"].Value;
			}
			node = targetNode.SelectSingleNode("BLLAbstract");
			if(node != null)
			{
				scheme.BLLAbstract = Convert.ToBoolean(node.Attributes["Enabled"].Value);
			}
			node = targetNode.SelectSingleNode("TableTagPrefix");
			if(node != null)
			{
				scheme.TableTagPrefix = node.Attributes["Value"].Value.Trim();
			}
			node = targetNode.SelectSingleNode("Handlers");
			// Guards each Handlers child, so a missing Handlers element skips all three plugin
			// IDs.
			node1 = node == null ? null : node.SelectSingleNode("DataAccess");
			if(node1 != null)
			{
				scheme.Handlers_DataAccess_PluginsID = node1.Attributes["PluginsID"].Value.Trim();
			}
			node1 = node == null ? null : node.SelectSingleNode("CodeSQLScript");
			if(node1 != null)
			{
				scheme.Handlers_CodeSQLScript_PluginsID = node1.Attributes["PluginsID"].Value.Trim();
			}
			node1 = node == null ? null : node.SelectSingleNode("CodeProgramme");
			if(node1 != null)
			{
				scheme.Handlers_CodeProgramme_PluginsID = node1.Attributes["PluginsID"].Value.Trim();
			}
			node = targetNode.SelectSingleNode("Namespace");
			if(node != null)
			{
				// The list is cleared before filling, so only "add" children supply entries;
				// comments and other elements are skipped.
				scheme.NamespaceList.Clear();
				foreach(XmlNode n in node.ChildNodes)
				{
					if(n.Name.Trim() != "add")
					{
						continue;
					}
					scheme.NamespaceList.Add(n.Attributes["key"].Value.Trim(),Common.Utility.XMLDataRevivification(n.Attributes["value"].Value.Trim()));
				}
			}
			node = targetNode.SelectSingleNode("ProjectPath");
			if(node != null)
			{
				scheme.ProjectpathList.Clear();
				foreach(XmlNode n in node.ChildNodes)
				{
					if(n.Name.Trim() != "add")
					{
						continue;
					}
					scheme.ProjectpathList.Add(n.Attributes["key"].Value.Trim(),Common.Utility.XMLDataRevivification(n.Attributes["value"].Value.Trim()));
				}
			}
			node = targetNode.SelectSingleNode("NamingRules");
			if(node != null)
			{
				scheme.NamingrulesList.Clear();
				foreach(XmlNode n in node.ChildNodes)
				{
					if(n.Name.Trim() != "add")
					{
						continue;
					}
					scheme.NamingrulesList.Add(n.Attributes["key"].Value.Trim(),Common.Utility.XMLDataRevivification(n.Attributes["value"].Value.Trim()));
				}
			}
			node = targetNode.SelectSingleNode("Remark");
			node1 = node == null ? null : node.SelectSingleNode("Description");
			if(node1 != null)
			{
				scheme.Remark_Description = Common.Utility.XMLDataRevivification(node1.Attributes["description"].Value);
			}
			node1 = node == null ? null : node.SelectSingleNode("Applicability");
			if(node1 != null)
			{
				scheme.Remark_Applicability_Database = node1.Attributes["Database"].Value;
			}
			// All three Applicability attributes are read from the same node, so once the element
			// exists each of them must be present.
			if(node1 != null)
			{
				scheme.Remark_Applicability_Programme = node1.Attributes["Programme"].Value;
			}
			if(node1 != null)
			{
				scheme.Remark_Applicability_DesignMode = node1.Attributes["DesignMode"].Value;
			}
			return scheme;
		}
	}
}
