using System;
using System.Windows.Forms;

using DCAppLib;
using Atheros.DCWlan;
using System.Runtime.InteropServices;

namespace AdapterMonitor
{
    class AdapterList : DCListView
    {
        public void InitList(System.ComponentModel.IContainer components, ref ImageList imgLstLarge, ref ImageList imgLstSmall)
        {
            LargeImageList = imgLstLarge;
            SmallImageList = imgLstSmall;
            base.Init(components);
            ExView = EXView.Details;
            ShowItemToolTips = true;
            CheckForIllegalCrossThreadCalls = false;
        }

        int _numColumns;

        public void SetColumns(string[] arrColumnNames)
        {        
            _numColumns = arrColumnNames.Length;
            for (int i = 0; i < _numColumns; i++)
            {
                ColumnHeader columnHeader = new ColumnHeader();
                columnHeader.Text = arrColumnNames[i];
                Columns.Add(columnHeader);
            }
        }


        public void Clear()
        {
            Items.Clear();
        }

        public int GetImageIndex(AdapterIcon adapterIcon)
        {
            int iImageIndex = -1;
            Guid guid = adapterIcon.Adapter.guid;
            string str = RegLib.GetDriverData(guid, "MatchingDeviceId");
            // Picks the icon by hardware ID substring: index 1 for the PCI match, 0 for the USB
            // match, and -1 (no image) for anything else.
            if (str.Contains("pci\\ven_168c"))
            {
                iImageIndex = 1;
            }
            else if (str.Contains("usb\\vid_0cf3"))
            {
               iImageIndex = 0;
            }
            return iImageIndex;
        }
        /// <summary>
        /// Remove row by DCAdapter,it is according to guid in hardware driver.
        /// When add new adapter and name is exist then use the DCAdapter to
        /// get guid and remove it.
        /// </summary>
        /// <param name="adapter"></param>
        public void RemoveRow(DCAdapter adapter)
        {
            // Rows are keyed by the adapter GUID string, which AddRow stores as the item's Name.
            Items.RemoveByKey(adapter.guid.ToString());

            Refresh();
        }

        public void AddRow(AdapterIcon adapterIcon)
        {
            BeginUpdate();
            string str = "";
            ListViewItem Item = new ListViewItem(adapterIcon.Adapter.name);
            //guid is use to have unique to select ListViewItem.Name
            Item.Name = adapterIcon.Adapter.guid.ToString();
            Item.ToolTipText = Item.Text + "\n";
            Items.Add(Item);
            Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            Item.ImageIndex = GetImageIndex(adapterIcon);

            // Slot 0 is never filled. The loop below fills every column from 1 up, so it needs at
            // least 5 columns; with 2 to 4 columns it hits a null entry.
            ListViewItem.ListViewSubItem[] SubItem = new ListViewItem.ListViewSubItem[this._numColumns];
            if (_numColumns > 4)
            {
                SubItem[1] = new ListViewItem.ListViewSubItem(Item, adapterIcon.ConnectionStatus);
                SubItem[2] = new ListViewItem.ListViewSubItem(Item, adapterIcon.SignalStrength);
                SubItem[3] = new ListViewItem.ListViewSubItem(Item, adapterIcon.Mode);
                SubItem[4] = new ListViewItem.ListViewSubItem(Item, adapterIcon.RadioState);
            }
            for (int i = 1; i < _numColumns; i++)
            {
                SubItem[i].Tag = adapterIcon;
                Item.SubItems.Add(SubItem[i]);
                /*ToolTip*/
                str += Columns[i].Text + ": ";
                str += SubItem[i].Text + "\n";
                //make row text values wide enough
                Columns[i].AutoResize(i == 4 ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize);
            }
            /*ToolTip*/
            Item.ToolTipText += str;
            //
            //bind ListViewItem and AdapterIcon object together so that
            //we can handle icon events
            //
            Item.Tag = adapterIcon;
            EndUpdate();
        }

        public int GetBiggestAdapterNameLength()
        {
            int biggestLen = 0;
            ListView.ListViewItemCollection items = Items;
            foreach (ListViewItem item in items)
            {
                if(biggestLen < item.Text.Length)
                {
                    biggestLen = item.Text.Length;
                }
            }
            return biggestLen;
        }

        public void UpdateField(AdapterIcon adapterIcon, ColHeaderId nColumnIndex, string sValue)
        {
            BeginUpdate();
            // Finds the row by its GUID key; if no row matches, the call does nothing.
            ListViewItem[] items = Items.Find(adapterIcon.Adapter.guid.ToString(), false);
            if (items != null && items.Length > 0)
            {
                items[0].SubItems[(int)nColumnIndex].Text = sValue;
                items[0].SubItems[(int)nColumnIndex].Name = sValue;
                UpdateToolTip(ref items[0]);
            }
            EndUpdate();
        }

        private void UpdateToolTip(ref ListViewItem listViewItem)
        {
            /*ToolTip*/
            string str = listViewItem.Text + "\n";
            for (int i = 1; i < _numColumns; i++)
            {
                str += Columns[i].Text + ": ";
                str += listViewItem.SubItems[i].Text + "\n";
            }
            listViewItem.ToolTipText = str;
        }

        public ListViewItem GetCurrentSelectedItem()
        {
            ListView.SelectedListViewItemCollection selectedIems = SelectedItems;

            foreach (ListViewItem item in selectedIems)
            {
                // Returns the first selected item, or null when nothing is selected.
                return item;
            }
            return null;
        }
    }
}
