using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelveTro.UI
{
	/// <summary>
	/// Popis kategorija jedne boje. Items su imena kategorija spojena s '|'. Item je kategorija
	/// odabrana izvana: "&lt;" je dodaje u popis, "&gt;" vraća označenu. OnItemsChanged javlja što
	/// popis kategorija izvana treba učiniti s tom kategorijom (dodana ovdje: remove, vraćena: add).
	/// </summary>
	public class CategoryColor : UserControl
	{
		public enum Action { add, remove }

		public delegate void ItemsChanged(string item, Action action);

		public event ItemsChanged OnItemsChanged;

		private ListBox lstItems;
		private Button cmdAdd;
		private Button cmdRemove;
		private string _item = "";

		public CategoryColor()
		{
			lstItems = new ListBox();
			cmdAdd = new Button();
			cmdRemove = new Button();

			cmdAdd.Text = "<";
			cmdAdd.Size = new Size(24, 23);
			cmdAdd.Click += new EventHandler(cmdAdd_Click);
			cmdRemove.Text = ">";
			cmdRemove.Size = new Size(24, 23);
			cmdRemove.Click += new EventHandler(cmdRemove_Click);

			lstItems.IntegralHeight = false;
			Controls.Add(lstItems);
			Controls.Add(cmdAdd);
			Controls.Add(cmdRemove);
			Size = new Size(140, 116);
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int buttons = 28;
			lstItems.Bounds = new Rectangle(0, 0, Math.Max(0, Width - buttons), Height);
			cmdAdd.Location = new Point(Width - 26, 0);
			cmdRemove.Location = new Point(Width - 26, 26);
		}

		/// <summary>
		/// Kategorija koju "&lt;" dodaje.
		/// </summary>
		public string Item
		{
			get { return _item; }
			set { _item = value ?? ""; }
		}

		/// <summary>
		/// Kategorije ove boje, spojene s '|'.
		/// </summary>
		public string Items
		{
			get
			{
				string[] items = new string[lstItems.Items.Count];
				for (int i = 0; i < items.Length; i++)
					items[i] = lstItems.Items[i].ToString();
				return string.Join("|", items);
			}
			set
			{
				lstItems.Items.Clear();
				foreach (string item in (value ?? "").Split('|'))
				{
					if (item != "")
						lstItems.Items.Add(item);
				}
			}
		}

		private void cmdAdd_Click(object sender, EventArgs e)
		{
			if (_item == "" || lstItems.Items.Contains(_item))
				return;
			string item = _item;
			lstItems.Items.Add(item);
			_item = "";
			if (OnItemsChanged != null)
				OnItemsChanged(item, Action.remove);
		}

		private void cmdRemove_Click(object sender, EventArgs e)
		{
			if (lstItems.SelectedItem == null)
				return;
			string item = lstItems.SelectedItem.ToString();
			lstItems.Items.Remove(item);
			if (OnItemsChanged != null)
				OnItemsChanged(item, Action.add);
		}
	}
}
