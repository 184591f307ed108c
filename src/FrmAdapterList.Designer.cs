namespace AdapterMonitor
{
    partial class FrmAdapterList
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAdapterList));
            this.largeImageList = new System.Windows.Forms.ImageList(this.components);
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startAWiCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableRadioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enableNotificationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutAWiCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.adapterListView = new AdapterList();
            this.picAdapterIcon = new System.Windows.Forms.PictureBox();
            this.picAdapterLogo = new System.Windows.Forms.PictureBox();
            this.lblDriverProviderVal = new System.Windows.Forms.Label();
            this.lblDriverDateVal = new System.Windows.Forms.Label();
            this.lblDriverVersionVal = new System.Windows.Forms.Label();
            this.lblDriverDate = new System.Windows.Forms.Label();
            this.lblDriverVersion = new System.Windows.Forms.Label();
            this.lblDriverProvider = new System.Windows.Forms.Label();
            this.toolStripView = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownView = new System.Windows.Forms.ToolStripDropDownButton();
            this.viewMenuItemLargeicon = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItemDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItemSmallicon = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItemList = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItemTile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripACU = new System.Windows.Forms.ToolStripButton();
            this.toolStripRadio = new System.Windows.Forms.ToolStripButton();
            this.toolStripNotify = new System.Windows.Forms.ToolStripButton();
            this.toolStripRefresh = new System.Windows.Forms.ToolStripButton();
            this.menuStripMain.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAdapterIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAdapterLogo)).BeginInit();
            this.toolStripView.SuspendLayout();
            this.SuspendLayout();
            // 
            // largeImageList
            // 
            this.largeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("largeImageList.ImageStream")));
            this.largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.largeImageList.Images.SetKeyName(0, "USB_adapter_48x48.tif");
            this.largeImageList.Images.SetKeyName(1, "CardBus_adapter_48x48.tif");
            // 
            // smallImageList
            // 
            this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.smallImageList.Images.SetKeyName(0, "USB_adapter_24x24.tif");
            this.smallImageList.Images.SetKeyName(1, "CardBus_adapter_24x24.tif");
            // 
            // menuStripMain
            // 
            this.menuStripMain.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.actionToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStripMain, "menuStripMain");
            this.menuStripMain.Name = "menuStripMain";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // actionToolStripMenuItem
            // 
            this.actionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startAWiCToolStripMenuItem,
            this.enableRadioToolStripMenuItem,
            this.enableNotificationsToolStripMenuItem,
            this.refreshToolStripMenuItem});
            this.actionToolStripMenuItem.Name = "actionToolStripMenuItem";
            resources.ApplyResources(this.actionToolStripMenuItem, "actionToolStripMenuItem");
            // 
            // startAWiCToolStripMenuItem
            // 
            resources.ApplyResources(this.startAWiCToolStripMenuItem, "startAWiCToolStripMenuItem");
            this.startAWiCToolStripMenuItem.Name = "startAWiCToolStripMenuItem";
            this.startAWiCToolStripMenuItem.Click += new System.EventHandler(this.startAWiCToolStripMenuItem_Click);
            // 
            // enableRadioToolStripMenuItem
            // 
            resources.ApplyResources(this.enableRadioToolStripMenuItem, "enableRadioToolStripMenuItem");
            this.enableRadioToolStripMenuItem.Name = "enableRadioToolStripMenuItem";
            this.enableRadioToolStripMenuItem.Click += new System.EventHandler(this.enableRadioToolStripMenuItem_Click);
            // 
            // enableNotificationsToolStripMenuItem
            // 
            resources.ApplyResources(this.enableNotificationsToolStripMenuItem, "enableNotificationsToolStripMenuItem");
            this.enableNotificationsToolStripMenuItem.Name = "enableNotificationsToolStripMenuItem";
            this.enableNotificationsToolStripMenuItem.Click += new System.EventHandler(this.enableNotificationsToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(this.refreshToolStripMenuItem, "refreshToolStripMenuItem");
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.largeIconToolStripMenuItem,
            this.detailsToolStripMenuItem,
            this.smallIconToolStripMenuItem,
            this.listToolStripMenuItem,
            this.tileToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // largeIconToolStripMenuItem
            // 
            this.largeIconToolStripMenuItem.Name = "largeIconToolStripMenuItem";
            resources.ApplyResources(this.largeIconToolStripMenuItem, "largeIconToolStripMenuItem");
            this.largeIconToolStripMenuItem.Tag = DCAppLib.EXView.LargeIcon;
            this.largeIconToolStripMenuItem.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            resources.ApplyResources(this.detailsToolStripMenuItem, "detailsToolStripMenuItem");
            this.detailsToolStripMenuItem.Tag = DCAppLib.EXView.Details;
            this.detailsToolStripMenuItem.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // smallIconToolStripMenuItem
            // 
            this.smallIconToolStripMenuItem.Name = "smallIconToolStripMenuItem";
            resources.ApplyResources(this.smallIconToolStripMenuItem, "smallIconToolStripMenuItem");
            this.smallIconToolStripMenuItem.Tag = DCAppLib.EXView.SmallIcon;
            this.smallIconToolStripMenuItem.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // listToolStripMenuItem
            // 
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            resources.ApplyResources(this.listToolStripMenuItem, "listToolStripMenuItem");
            this.listToolStripMenuItem.Tag = DCAppLib.EXView.List;
            this.listToolStripMenuItem.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // tileToolStripMenuItem
            // 
            this.tileToolStripMenuItem.Name = "tileToolStripMenuItem";
            resources.ApplyResources(this.tileToolStripMenuItem, "tileToolStripMenuItem");
            this.tileToolStripMenuItem.Tag = DCAppLib.EXView.Tile;
            this.tileToolStripMenuItem.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.aboutAWiCToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // aboutAWiCToolStripMenuItem
            // 
            this.aboutAWiCToolStripMenuItem.Name = "aboutAWiCToolStripMenuItem";
            resources.ApplyResources(this.aboutAWiCToolStripMenuItem, "aboutAWiCToolStripMenuItem");
            this.aboutAWiCToolStripMenuItem.Click += new System.EventHandler(this.aboutAWiCToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.adapterListView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.picAdapterIcon);
            this.splitContainer1.Panel2.Controls.Add(this.picAdapterLogo);
            this.splitContainer1.Panel2.Controls.Add(this.lblDriverProviderVal);
            this.splitContainer1.Panel2.Controls.Add(this.lblDriverDateVal);
            this.splitContainer1.Panel2.Controls.Add(this.lblDriverVersionVal);
            this.splitContainer1.Panel2.Controls.Add(this.lblDriverDate);
            this.splitContainer1.Panel2.Controls.Add(this.lblDriverVersion);
            this.splitContainer1.Panel2.Controls.Add(this.lblDriverProvider);
            // 
            // adapterListView
            // 
            this.adapterListView.AllowColumnReorder = true;
            resources.ApplyResources(this.adapterListView, "adapterListView");
            this.adapterListView.ExView = DCAppLib.EXView.LargeIcon;
            this.adapterListView.FullRowSelect = true;
            this.adapterListView.MultiSelect = false;
            this.adapterListView.Name = "adapterListView";
            this.adapterListView.UseCompatibleStateImageBehavior = false;
            this.adapterListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.adapterListView_MouseDoubleClick);
            this.adapterListView.SelectedIndexChanged += new System.EventHandler(this.adapterListView_SelectedIndexChanged);
            this.adapterListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.adapterListView_MouseUp);
            // 
            // picAdapterIcon
            // 
            resources.ApplyResources(this.picAdapterIcon, "picAdapterIcon");
            this.picAdapterIcon.Name = "picAdapterIcon";
            this.picAdapterIcon.TabStop = false;
            // 
            // picAdapterLogo
            // 
            resources.ApplyResources(this.picAdapterLogo, "picAdapterLogo");
            this.picAdapterLogo.Name = "picAdapterLogo";
            this.picAdapterLogo.TabStop = false;
            // 
            // lblDriverProviderVal
            // 
            resources.ApplyResources(this.lblDriverProviderVal, "lblDriverProviderVal");
            this.lblDriverProviderVal.Name = "lblDriverProviderVal";
            // 
            // lblDriverDateVal
            // 
            resources.ApplyResources(this.lblDriverDateVal, "lblDriverDateVal");
            this.lblDriverDateVal.Name = "lblDriverDateVal";
            // 
            // lblDriverVersionVal
            // 
            resources.ApplyResources(this.lblDriverVersionVal, "lblDriverVersionVal");
            this.lblDriverVersionVal.Name = "lblDriverVersionVal";
            // 
            // lblDriverDate
            // 
            resources.ApplyResources(this.lblDriverDate, "lblDriverDate");
            this.lblDriverDate.Name = "lblDriverDate";
            // 
            // lblDriverVersion
            // 
            resources.ApplyResources(this.lblDriverVersion, "lblDriverVersion");
            this.lblDriverVersion.Name = "lblDriverVersion";
            // 
            // lblDriverProvider
            // 
            resources.ApplyResources(this.lblDriverProvider, "lblDriverProvider");
            this.lblDriverProvider.Name = "lblDriverProvider";
            // 
            // toolStripView
            // 
            this.toolStripView.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.toolStripView.BackgroundImage = global::AdapterMonitor.Properties.Resources.BitmToolBarBack;
            this.toolStripView.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownView,
            this.toolStripHelp,
            this.toolStripACU,
            this.toolStripRadio,
            this.toolStripNotify,
            this.toolStripRefresh});
            resources.ApplyResources(this.toolStripView, "toolStripView");
            this.toolStripView.Name = "toolStripView";
            this.toolStripView.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripDropDownView
            // 
            resources.ApplyResources(this.toolStripDropDownView, "toolStripDropDownView");
            this.toolStripDropDownView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewMenuItemLargeicon,
            this.viewMenuItemDetails,
            this.viewMenuItemSmallicon,
            this.viewMenuItemList,
            this.viewMenuItemTile});
            this.toolStripDropDownView.Name = "toolStripDropDownView";
            // 
            // viewMenuItemLargeicon
            // 
            this.viewMenuItemLargeicon.Name = "viewMenuItemLargeicon";
            resources.ApplyResources(this.viewMenuItemLargeicon, "viewMenuItemLargeicon");
            this.viewMenuItemLargeicon.Tag = DCAppLib.EXView.LargeIcon;
            this.viewMenuItemLargeicon.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // viewMenuItemDetails
            // 
            this.viewMenuItemDetails.Name = "viewMenuItemDetails";
            resources.ApplyResources(this.viewMenuItemDetails, "viewMenuItemDetails");
            this.viewMenuItemDetails.Tag = DCAppLib.EXView.Details;
            this.viewMenuItemDetails.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // viewMenuItemSmallicon
            // 
            this.viewMenuItemSmallicon.Name = "viewMenuItemSmallicon";
            resources.ApplyResources(this.viewMenuItemSmallicon, "viewMenuItemSmallicon");
            this.viewMenuItemSmallicon.Tag = DCAppLib.EXView.SmallIcon;
            this.viewMenuItemSmallicon.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // viewMenuItemList
            // 
            this.viewMenuItemList.Name = "viewMenuItemList";
            resources.ApplyResources(this.viewMenuItemList, "viewMenuItemList");
            this.viewMenuItemList.Tag = DCAppLib.EXView.List;
            this.viewMenuItemList.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // viewMenuItemTile
            // 
            this.viewMenuItemTile.Name = "viewMenuItemTile";
            resources.ApplyResources(this.viewMenuItemTile, "viewMenuItemTile");
            this.viewMenuItemTile.Tag = DCAppLib.EXView.Tile;
            this.viewMenuItemTile.Click += new System.EventHandler(this.IconToolStripMenuItem_Click);
            // 
            // toolStripHelp
            // 
            this.toolStripHelp.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripHelp, "toolStripHelp");
            this.toolStripHelp.Name = "toolStripHelp";
            this.toolStripHelp.Click += new System.EventHandler(this.toolStripHelp_Click);
            // 
            // toolStripACU
            // 
            this.toolStripACU.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripACU, "toolStripACU");
            this.toolStripACU.Name = "toolStripACU";
            this.toolStripACU.Click += new System.EventHandler(this.toolStripACU_Click);
            // 
            // toolStripRadio
            // 
            this.toolStripRadio.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripRadio, "toolStripRadio");
            this.toolStripRadio.Name = "toolStripRadio";
            this.toolStripRadio.Click += new System.EventHandler(this.toolStripRadio_Click);
            // 
            // toolStripNotify
            // 
            this.toolStripNotify.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripNotify, "toolStripNotify");
            this.toolStripNotify.Name = "toolStripNotify";
            this.toolStripNotify.Click += new System.EventHandler(this.toolStripNotify_Click);
            // 
            // toolStripRefresh
            // 
            this.toolStripRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripRefresh, "toolStripRefresh");
            this.toolStripRefresh.Name = "toolStripRefresh";
            this.toolStripRefresh.Click += new System.EventHandler(this.toolStripRefresh_Click);
            // 
            // FrmAdapterList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStripMain);
            this.Controls.Add(this.toolStripView);
            this.HelpButton = true;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "FrmAdapterList";
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Load += new System.EventHandler(this.FrmAdapterList_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmAdapterList_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrmAdapterList_HelpRequested);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picAdapterIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picAdapterLogo)).EndInit();
            this.toolStripView.ResumeLayout(false);
            this.toolStripView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList largeImageList;
        private System.Windows.Forms.ImageList smallImageList;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem actionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startAWiCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableRadioToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enableNotificationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutAWiCToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem largeIconToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem smallIconToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownView;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItemLargeicon;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItemDetails;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItemSmallicon;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItemList;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItemTile;
        private System.Windows.Forms.ToolStripButton toolStripHelp;
        private System.Windows.Forms.ToolStripButton toolStripACU;
        private System.Windows.Forms.ToolStripButton toolStripRadio;
        private System.Windows.Forms.ToolStripButton toolStripNotify;
        private System.Windows.Forms.ToolStripButton toolStripRefresh;
        private System.Windows.Forms.ToolStrip toolStripView;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private AdapterList adapterListView;
        private System.Windows.Forms.Label lblDriverProviderVal;
        private System.Windows.Forms.Label lblDriverDateVal;
        private System.Windows.Forms.Label lblDriverVersionVal;
        private System.Windows.Forms.Label lblDriverDate;
        private System.Windows.Forms.Label lblDriverVersion;
        private System.Windows.Forms.Label lblDriverProvider;
        private System.Windows.Forms.PictureBox picAdapterLogo;
        private System.Windows.Forms.PictureBox picAdapterIcon;
    }
}
