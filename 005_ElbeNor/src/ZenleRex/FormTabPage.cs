/*
 * Wraps a tab view item whose view is a scrollable canvas of one or more tax form pages, behind
 * TabPageInterface. Each constructor sets the item's label and view. Focus and enter handlers
 * forward to the callback given to InitCallBack.
 */
using System;

using AppKit;
using Foundation;

using ZenleRex.Forms;
using ZenleRex.Graphics;

namespace ZenleRex
{
	class FormTabPage : TabPageInterface
	{
		private ST_NSTabViewItem _tp = null;
		private TabPageCallbackInterface _callback = null;
		private object _tag = null;
		private string _name = null;
		private float _val = 0.0f;
	
		public FormTabPage(string name, TaxFormPage tfp)
		{
			_tp = new ST_NSTabViewItem();
			_tp.Label = name;
			_tp.View = new TaxFormScrollableCanves (tfp);
			// The item's Tag refers back to this wrapper and is separate from the wrapper's own
			// Tag property.
			_tp.Tag = this;
		}

		public FormTabPage(string name, TaxFormPage[] tps)
		{
			_tp = new ST_NSTabViewItem();
			_tp.Label = name;
			_tp.View = new TaxFormScrollableCanves (tps);
			_tp.Tag = this;
		}

		void _tp_GotFocus (object sender, EventArgs e)
		{
			// With no callback set, the event is dropped.
			if(_callback != null) 
				_callback.OnGotFocus(this);
		}

		void _tp_Enter (object sender, EventArgs e)
		{
			if(_callback != null) 
				_callback.OnEnter(this);
		}
		
	
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}
		
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Title comes from the constructor's name argument, while Name is a separate field that
		/// starts null.
		/// </summary>
		public string Title
		{
			get { return _tp.Label; }
		}

		public object Control {
			get { return _tp; }
		}
		
		public bool Selected {
			set { }
		}

		public void InitCallBack(TabPageCallbackInterface callBack) {
			_callback = callBack;
		}
		public void PreReset() {}
		public void Reset() {}
	}
}
