/*
 * Base for wrappers that keep a list of bar items alongside the BarManager holding them.
 * Subclasses fill barList, and this class reads that list to enable every item at once, find one
 * by its Tag, or remove one from both the list and the manager.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using System.Collections.Generic;

namespace Pelbevex.DE.Components
{
	/// <summary>
	/// AbstractBar 的摘要说明。
	/// </summary>
	public abstract class AbstractBar
	{
		//子项集
		protected List<BarItem> barList;

		//显示集
		protected BarManager barManager=null;
		public AbstractBar(BarManager barManager)
		{
			this.barManager=barManager;

			// The list starts empty, and only items a subclass adds to it are reached by Enabled,
			// GetBarItem and RemoveBarItem.
			barList=new List<BarItem>();
		}

		//子项
		public List<BarItem> BarList
		{
			get{return barList;}
		}

		//子项数组
		public virtual BarItem[] Children
		{
			get
			{
				// The copy is a new array on each call, so changing the array leaves barList as it
				// is; the items themselves are shared.
				BarItem[] items=new BarItem[barList.Count];
				for(int i=0;i<barList.Count;i++)
					items[i]=barList[i];
				return items;
			}
		}

		//是否可见
		public virtual bool BarVisible
		{
			get{return true;}
		}

		//是否可用
		public virtual bool Enabled
		{
			set
			{
				// Setter only: it applies the value to the items in the list now, and items added
				// later keep their own state.
				foreach(BarItem item in barList)
					item.Enabled=value;
			}
		}

		//根据标识获取项
		public virtual BarItem GetBarItem(string tag)
		{
			// Matching trims and lowercases both sides and returns the first hit, so a tag of "
			// Foo " finds an item whose Tag prints as "foo"; with no match the result is null.
			foreach(BarItem item in barList)
				if(item.Tag.ToString().Trim().ToLower()==tag.Trim().ToLower())
					return item;
			return null;
		}

		//删除指定项
		public virtual void RemoveBarItem(BarItem barItem)
		{
			// An item with no Tag leaves here, so it is taken out of neither the list nor the
			// manager.
			if(barItem.Tag==null)
				return;
			for(int i=0;i<barList.Count;i++)
			{
				// Unlike GetBarItem, this comparison trims but keeps case, and only the first
				// matching entry is removed.
				if(barList[i].Tag!=null&&
					barList[i].Tag.ToString().Trim()==barItem.Tag.ToString().Trim())
				{
					barList.RemoveAt(i);
					break;
				}
			}
			barManager.Items.Remove(barItem);//从菜单管理中删除
		}

		//工具栏事件
		protected virtual void BarItemClick(object sender,DevExpress.XtraBars.ItemClickEventArgs e)
		{}
	}
}
