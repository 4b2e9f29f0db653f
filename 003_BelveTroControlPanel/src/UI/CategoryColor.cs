using System;
using System.Drawing;
using System.Windows.Forms;

namespace BelveTro.UI
{
    /// <summary>
    /// Popis kategorija jedne boje (stari MainForm): Items su imena kategorija odvojena s "|".
    /// Tipka "+" dodaje Item (kategoriju odabranu na popisu slobodnih), tipka "-" vraća
    /// označenu kategoriju; OnItemsChanged javlja što treba napraviti s popisom slobodnih.
    /// </summary>
    public class CategoryColor : UserControl
    {
        /// <summary>
        /// Radnja nad popisom slobodnih kategorija: remove kad je kategorija uzeta u ovu boju,
        /// add kad je vraćena.
        /// </summary>
        public enum Action
        {
            add,
            remove
        }

        public delegate void ItemsChanged(string item, Action action);

        public event ItemsChanged OnItemsChanged;

        private ListBox lstItems;
        private Button btnAdd;
        private Button btnRemove;
        private string item = "";

        public CategoryColor()
        {
            this.lstItems = new ListBox();
            this.btnAdd = new Button();
            this.btnRemove = new Button();
            this.SuspendLayout();
            this.lstItems.Location = new Point(0, 0);
            this.lstItems.Size = new Size(112, 116);
            this.lstItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnAdd.Location = new Point(116, 0);
            this.btnAdd.Size = new Size(24, 24);
            this.btnAdd.Text = "+";
            this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnRemove.Location = new Point(116, 28);
            this.btnRemove.Size = new Size(24, 24);
            this.btnRemove.Text = "-";
            this.btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.Controls.Add(this.lstItems);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Size = new Size(140, 116);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Kategorija koju "+" dodaje; prazna ne dodaje ništa.
        /// </summary>
        public string Item
        {
            get { return item; }
            set { item = value ?? ""; }
        }

        /// <summary>
        /// Kategorije ove boje, odvojene s "|".
        /// </summary>
        public string Items
        {
            get
            {
                string[] names = new string[lstItems.Items.Count];
                lstItems.Items.CopyTo(names, 0);
                return string.Join("|", names);
            }
            set
            {
                lstItems.Items.Clear();
                foreach (string name in (value ?? "").Split('|'))
                {
                    if (name != "")
                        lstItems.Items.Add(name);
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (item == "" || lstItems.Items.Contains(item))
                return;
            string added = item;
            lstItems.Items.Add(added);
            OnItemsChanged?.Invoke(added, Action.remove);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lstItems.SelectedItem == null)
                return;
            string removed = lstItems.SelectedItem.ToString();
            lstItems.Items.Remove(removed);
            OnItemsChanged?.Invoke(removed, Action.add);
        }
    }
}
