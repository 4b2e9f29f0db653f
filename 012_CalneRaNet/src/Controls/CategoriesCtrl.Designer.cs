using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using CalneRaNet.DataAccess.Model;

namespace CalneRaNet.Controls
{
    public class CategoriesCtrl : UserControl
    {
        private int itemsPerPage;
        private Bitmap bmpCat;
        private Bitmap bmpCatSpecial;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button[] buttons;
        private int page = 1;

        public CategoriesCtrl()
        {
            InitializeComponent();
            this.SetStyle(
              ControlStyles.UserPaint |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer,
              true);
        }

        internal RenreTra.IResourceManager2020 ResourceManager { get; set; }
        internal IEnumerable<Category> Categories { get; set; }
        internal IEnumerable<SavedQuery> SavedQueries { get; set; }
        internal IEnumerable<CategoriesCtrlItem> Items { get; set; }
        internal event EventHandler<CategoriesCtrlEventArgs> ItemSelected;

        public int Page => page;
        public int ItemsPerPage => itemsPerPage;

        public void Next()
        {
            if (!IsLastPage)
            {
                page++;
                DisplayItems();
            }
        }

        public void Previous()
        {
            if (Page > 1)
            {
                page--;
                DisplayItems();
            }
        }

        public bool IsLastPage => Items.Count() <= ((page - 1) * ItemsPerPage + itemsPerPage);

        public void Init()
        {
            Bitmap temp;
            ResourceManager.LoadBitmap(out temp, "catbackground.center");
            BackgroundImage = temp;
            BackgroundImageLayout = ImageLayout.Tile;

            ResourceManager.LoadBitmap(out bmpCat, "category.image");
            ResourceManager.LoadBitmap(out bmpCatSpecial, "blok.image");

            int cols = Convert.ToInt32(Math.Floor(((this.Width * 1.0 / bmpCat.Width) - 1)));
            int rows = Convert.ToInt32(Math.Floor((this.Height * 1.0 / bmpCat.Height) - 1));

            buttons = new Button[cols * rows];
            itemsPerPage = cols * rows;


            int gapX = (this.Width / cols) - bmpCat.Width;

            Font f;
            ResourceManager.CreateFont(out f, "libitem_font");

            int gapY = (this.Height / rows) - bmpCat.Height;

            for (int i = 0; i < cols; i++)
            {
                for (int j = 0; j < rows; j++)
                {
                    NoFocusButton btn = new NoFocusButton();

                    btn.ForeColor = ResourceManager.GetColor("libitem.textcolor");
                    btn.Left = (gapX / 2) + i * (bmpCat.Width + gapX);
                    btn.Top = (gapY / 2) + j * (bmpCat.Height + gapY);
                    btn.Width = bmpCat.Width;
                    btn.Height = bmpCat.Height;
                    btn.FlatStyle = FlatStyle.Flat;
                    btn.FlatAppearance.BorderSize = 0;
                    btn.Font = f;
                    this.Controls.Add(btn);
                    btn.Click += new System.EventHandler(Button_Click);
                    buttons[i * rows + j] = btn;
                }
            }


            Items = Categories.Select(c => new CategoriesCtrlItem()
            {
                Id = c.Id,
                Name = c.Name,
                ItemType = CategoriesCtrlItemType.Category
            })
            .Union(SavedQueries.Select(s => new CategoriesCtrlItem()
            {
                Id = s.Id,
                Name = s.Title,
                ItemType = CategoriesCtrlItemType.SavedQuery
            }));

            DisplayItems();
        }

        private void Button_Click(object sender, EventArgs e)
        {
            if (ItemSelected != null)
            {
                var subject = sender as Button;
                if (subject.Tag != null)
                {
                    ItemSelected(this, new CategoriesCtrlEventArgs()
                    {
                        Item = subject.Tag as CategoriesCtrlItem
                    });
                }
            }
        }

        private void DisplayItems()
        {
            var items = Items
               .Skip((page - 1) * ItemsPerPage)
               .Take(ItemsPerPage)
               .ToList();
            for (int i = 0; i < buttons.Length; i++)
            {
                if (i < items.Count)
                {
                    var item = items[i];
                    buttons[i].BackgroundImage = item.ItemType == CategoriesCtrlItemType.Category ? bmpCat : bmpCatSpecial;
                    buttons[i].Text = item.Name;
                    buttons[i].Tag = item;
                }
                else
                {
                    buttons[i].BackgroundImage = bmpCatSpecial;
                    buttons[i].Text = string.Empty;
                    buttons[i].Tag = null;
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CategoriesCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Name = "CategoriesCtrl";
            this.Size = new System.Drawing.Size(505, 283);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
