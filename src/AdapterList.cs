/*
 * Shows one row per wireless adapter in a details-view list. Each row is keyed by its adapter's
 * GUID string, so rows can later be found, updated or removed. InitList and SetColumns must run
 * before AddRow. AddRow builds a row from an AdapterIcon, sizes the columns and writes a tooltip,
 * and UpdateField changes one cell and rebuilds that tooltip.
 */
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

        /// <summary>
        /// Column 0 holds the adapter name as the item text, so the loops walk columns 1 to
        /// _numColumns - 1.
        /// </summary>
        int _numColumns;

        public void SetColumns(string[] arrColumnNames)
        {        
            // Headers are added in array order, so the names must follow ColHeaderId order for the
            // index lookups to match.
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

        /// <summary>
        /// Picks an image from substrings of the driver's MatchingDeviceId value: a PCI match gives
        /// 1, a USB match gives 0, anything else -1 (no image). The match is case-sensitive.
        /// </summary>
        public int GetImageIndex(AdapterIcon adapterIcon)
        {
            int iImageIndex = -1;
            Guid guid = adapterIcon.Adapter.guid;
            string deviceId = RegLib.GetDriverData(guid, "MatchingDeviceId");
            if (deviceId.Contains("pci\\ven_168c"))
            {
                iImageIndex = 1;
            }
            else if (deviceId.Contains("usb\\vid_0cf3"))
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
            // Rows are keyed by the GUID string set as the item's Name in AddRow.
            Items.RemoveByKey(adapter.guid.ToString());

            Refresh();
        }

        public void AddRow(AdapterIcon adapterIcon)
        {
            BeginUpdate();
            string toolTip = "";
            ListViewItem item = new ListViewItem(adapterIcon.Adapter.name);
            //guid is use to have unique to select ListViewItem.Name
            item.Name = adapterIcon.Adapter.guid.ToString();
            item.ToolTipText = item.Text + "\n";
            Items.Add(item);
            Columns[(int)ColHeaderId.Col_Adapter_Name].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            item.ImageIndex = GetImageIndex(adapterIcon);

            // Slot 0 stays empty because the name is the item's own text. The loop below reads
            // every slot from 1 up, and the slots are filled only for indexes 1 to 4, so
            // SetColumns must get exactly the five ColHeaderId columns.
            ListViewItem.ListViewSubItem[] subItems = new ListViewItem.ListViewSubItem[this._numColumns];
            if (_numColumns > (int)ColHeaderId.Col_Radio_State)
            {
                subItems[(int)ColHeaderId.Col_Connection_Status] = new ListViewItem.ListViewSubItem(item, adapterIcon.ConnectionStatus);
                subItems[(int)ColHeaderId.Col_Signal_Strength] = new ListViewItem.ListViewSubItem(item, adapterIcon.SignalStrength);
                subItems[(int)ColHeaderId.Col_Operation_Mode] = new ListViewItem.ListViewSubItem(item, adapterIcon.Mode);
                subItems[(int)ColHeaderId.Col_Radio_State] = new ListViewItem.ListViewSubItem(item, adapterIcon.RadioState);
            }
            for (int i = 1; i < _numColumns; i++)
            {
                subItems[i].Tag = adapterIcon;
                item.SubItems.Add(subItems[i]);
                /*ToolTip*/
                toolTip += Columns[i].Text + ": ";
                toolTip += subItems[i].Text + "\n";
                //make row text values wide enough
                Columns[i].AutoResize(i == (int)ColHeaderId.Col_Radio_State ? ColumnHeaderAutoResizeStyle.ColumnContent : ColumnHeaderAutoResizeStyle.HeaderSize);
            }
            /*ToolTip*/
            item.ToolTipText += toolTip;
            //
            //bind ListViewItem and AdapterIcon object together so that
            //we can handle icon events
            //
            item.Tag = adapterIcon;
            EndUpdate();
        }

        /// <summary>
        /// Returns the length of the longest row name, or 0 for an empty list.
        /// </summary>
        public int GetBiggestAdapterNameLength()
        {
            int biggestLen = 0;
            foreach (ListViewItem item in Items)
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
            // Searches row keys only, not sub-items; with no match nothing changes.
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
            string toolTip = listViewItem.Text + "\n";
            for (int i = 1; i < _numColumns; i++)
            {
                toolTip += Columns[i].Text + ": ";
                toolTip += listViewItem.SubItems[i].Text + "\n";
            }
            listViewItem.ToolTipText = toolTip;
        }

        /// <summary>
        /// Returns the first selected row, or null when none is selected.
        /// </summary>
        public ListViewItem GetCurrentSelectedItem()
        {
            foreach (ListViewItem item in SelectedItems)
            {
                return item;
            }
            return null;
        }
    }
}
