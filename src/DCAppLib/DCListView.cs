using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace DCAppLib
{
    public delegate void ViewChangeEventHandler(object sender, EXView view);

    /// <summary>
    /// A list view switched by EXView, with its own view menu and the column widths kept in the
    /// program's settings. In the Details view a cell after the first column shows its text up to
    /// the first ';': what follows names the cell's images, which the list does not draw.
    /// </summary>
    public class DCListView : ListView
    {
        /// <summary>
        /// The views' menu texts, in EXView order.
        /// </summary>
        private static readonly string[] _viewNames = { "Large Icon", "Details", "Small Icon", "List", "Tile" };

        private EXView _exView;
        private ContextMenuStrip _viewMenu;

        public event ViewChangeEventHandler ViewChange;

        public DCListView()
        {
            OwnerDraw = true;
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = View != View.Details;
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.DrawDefault = true;
                return;
            }
            string text = e.SubItem.Text;
            int end = text.IndexOf(';');
            if (end >= 0)
            {
                text = text.Substring(0, end);
            }
            bool selected = e.Item.Selected && FullRowSelect && (Focused || !HideSelection);
            if (selected)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
            }
            else
            {
                e.DrawBackground();
            }
            TextRenderer.DrawText(e.Graphics, text, e.SubItem.Font, e.Bounds,
                selected ? SystemColors.HighlightText : e.SubItem.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        public void Init(IContainer components)
        {
            _viewMenu = new ContextMenuStrip(components);
        }

        /// <summary>
        /// EXView counts the views in the order of View, so the value is the list's View.
        /// </summary>
        public EXView ExView
        {
            get { return _exView; }
            set
            {
                _exView = value;
                View = (View)value;
                if (ViewChange != null)
                {
                    ViewChange(this, value);
                }
            }
        }

        /// <summary>
        /// Picks the view by its menu text; any other text leaves the view as it is.
        /// </summary>
        public void SetListViewViewStyle(string text)
        {
            int index = Array.IndexOf(_viewNames, text);
            if (index >= 0)
            {
                ExView = (EXView)index;
            }
        }

        /// <summary>
        /// Adds a submenu to the view menu; the items added to it call the handler.
        /// </summary>
        public int AddSubMenu(string text, bool bChecked, EventHandler handler)
        {
            ToolStripMenuItem subMenu = new ToolStripMenuItem(text);
            subMenu.Checked = bChecked;
            subMenu.Tag = handler;
            return _viewMenu.Items.Add(subMenu);
        }

        public void AddItemToSubMenu(int index, EXView view, string text)
        {
            ToolStripMenuItem subMenu = (ToolStripMenuItem)_viewMenu.Items[index];
            ToolStripMenuItem item = new ToolStripMenuItem(text, null, (EventHandler)subMenu.Tag);
            item.Tag = view;
            subMenu.DropDownItems.Add(item);
        }

        /// <summary>
        /// Checks the view now shown and shows the view menu where the mouse is.
        /// </summary>
        public void BuildViewManageMenu()
        {
            foreach (ToolStripMenuItem subMenu in _viewMenu.Items)
            {
                foreach (ToolStripMenuItem item in subMenu.DropDownItems)
                {
                    item.Checked = (EXView)item.Tag == _exView;
                }
            }
            _viewMenu.Show(Cursor.Position);
        }

        public void ShowContextMenu(ContextMenuStrip menu)
        {
            menu.Show(Cursor.Position);
        }

        /// <summary>
        /// Applies the column widths that the setting of that name holds, separated by commas.
        /// </summary>
        public void LoadColumnSettings(string name)
        {
            string widths = ConfigurationManager.AppSettings[name];
            if (widths == null)
            {
                return;
            }
            string[] values = widths.Split(',');
            for (int i = 0; i < values.Length && i < Columns.Count; i++)
            {
                Columns[i].Width = int.Parse(values[i]);
            }
        }
    }
}
