/*
 * Builds a right-click menu of nine localized items, all created disabled, and forwards each
 * item's Click to one public event with this menu as sender and null event args. Nothing in this
 * class enables an item or fills ActivityIdList. Both are public, so they are set from outside
 * before the menu opens, and subscribers read the ids back through the sender. Labels come from
 * Program.Engine.Localization while the fields initialize, so that engine must exist before the
 * menu is constructed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TALNOTIA.UI.Controls
{
    public class ActivityTabContextMenu : ContextMenuStrip
    {
        /// <summary>
        /// This class never assigns the list, so it stays null until set from outside; a handler
        /// reading it through the sender must allow for null.
        /// </summary>
        public List<int> ActivityIdList { get; set; }

        public event EventHandler RemoveActivityItem;

        public event EventHandler Play;

        public event EventHandler OpenContainingFolder;

        public event EventHandler ConvertActivityItem;

        public event EventHandler Pause;

        public event EventHandler Stop;

        public event EventHandler DeleteFromComputer;

        public event EventHandler Rename;

        public event EventHandler CopyUrl;

        /// <summary>
        /// Field initializers run before the constructor body, so each label is looked up once
        /// here; nothing in this class changes the text afterwards.
        /// </summary>
        public ToolStripItem subItemPlay = new ToolStripMenuItem(Program.Engine.Localization.GetKey("grid.menu.item.playytd"));

        public ToolStripItem subItemDeleteFromActivityTab = new ToolStripMenuItem(Program.Engine.Localization.GetKey("grid.menu.item.delete"));

        public ToolStripItem subItemDeleteFromComputer = new ToolStripMenuItem(Program.Engine.Localization.GetKey("grid.menu.item.deletefile"));
        
        public ToolStripItem subItemStop = new ToolStripMenuItem(Program.Engine.Localization.GetKey("grid.menu.item.stop"));

        public ToolStripItem subItemPause = new ToolStripMenuItem(Program.Engine.Localization.GetKey("grid.menu.item.pause"));

        public ToolStripItem subItemRename = new ToolStripMenuItem(Program.Engine.Localization.GetKey("grid.menu.item.rename"));

        public ToolStripItem subItemOpenContainingFolder = new ToolStripMenuItem(Program.Engine.Localization.GetKey("grid.menu.item.open"));

        public ToolStripItem subItemConvertInMP4 = new ToolStripMenuItem(Program.Engine.Localization.GetKey("grid.menu.item.convert"));

        public ToolStripItem subItemCopyUrl = new ToolStripMenuItem(Program.Engine.Localization.GetKey("grid.menu.item.copy.url"));

        public ActivityTabContextMenu()
        {
            InitializeComponent();

            // Every item starts disabled, and a disabled item raises no Click, so none of the
            // events below can fire until its item is enabled.
            subItemPlay.Enabled = false;
            subItemDeleteFromActivityTab.Enabled = false;
            subItemDeleteFromComputer.Enabled = false;
            subItemStop.Enabled = false;
            subItemPause.Enabled = false;
            subItemRename.Enabled = false;
            subItemOpenContainingFolder.Enabled = false;
            subItemConvertInMP4.Enabled = false;
            subItemCopyUrl.Enabled = false;

            // Each handler is attached exactly once; attaching it again elsewhere would raise its
            // event twice per click.
            subItemPlay.Click += SubItemPlay_Click;
            subItemDeleteFromActivityTab.Click += SubItemDeleteFromActivityTab_Click;            
            subItemDeleteFromComputer.Click += SubItemDeleteFromComputer_Click;
            subItemStop.Click += SubItemStop_Click;
            subItemPause.Click += SubItemPause_Click;
            subItemRename.Click += SubItemRename_Click;
            subItemOpenContainingFolder.Click += SubItemOpenContainingFolder_Click;
            subItemConvertInMP4.Click += SubItemConvertInMP4_Click;
            subItemCopyUrl.Click += SubItemCopyUrl_Click;

            // The add order is the display order, so Copy link appears above Open folder and
            // Convert, unlike the field order.
            this.Items.Add(subItemPlay);
            this.Items.Add(subItemDeleteFromActivityTab);
            this.Items.Add(subItemDeleteFromComputer);
            this.Items.Add(subItemStop);
            this.Items.Add(subItemPause);
            this.Items.Add(subItemRename);
            this.Items.Add(subItemCopyUrl);            
            this.Items.Add(subItemOpenContainingFolder);
            this.Items.Add(subItemConvertInMP4);            
        }

        /// <summary>
        /// The ?. call does nothing when there are no subscribers. Args are always null, so
        /// subscribers must not dereference them and should identify the menu by sender; every
        /// handler below follows this pattern.
        /// </summary>
        void SubItemConvertInMP4_Click(object sender, EventArgs e)
        {
            ConvertActivityItem?.Invoke(this, null);
        }

        void SubItemOpenContainingFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder?.Invoke(this, null);
        }

        void SubItemRename_Click(object sender, EventArgs e)
        {
            Rename?.Invoke(this, null);
        }

        void SubItemPause_Click(object sender, EventArgs e)
        {
            Pause?.Invoke(this, null);
        }

        void SubItemStop_Click(object sender, EventArgs e)
        {
            Stop?.Invoke(this, null);
        }

        void SubItemDeleteFromComputer_Click(object sender, EventArgs e)
        {
            DeleteFromComputer?.Invoke(this, null);
        }

        void SubItemDeleteFromActivityTab_Click(object sender, EventArgs e)
        {
            RemoveActivityItem?.Invoke(this, null);
        }

        void SubItemPlay_Click(object sender, EventArgs e)
        {
            Play?.Invoke(this, null);
        }

        void SubItemCopyUrl_Click(object sender, EventArgs e)
        {
            CopyUrl?.Invoke(this, null);
        }

        /// <summary>
        /// The container is disposed only on an explicit Dispose, not from a finalizer, and the
        /// base strip then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        /// <summary>
        /// The constructor calls this first, so components is non-null for any constructed menu;
        /// Dispose still checks for null before using it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }   
}
