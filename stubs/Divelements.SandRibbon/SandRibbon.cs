// Stand-in for the third-party ribbon control library (Divelements.SandRibbon): a plain control that shows the ribbon's tabs, chunks, buttons, menus and pop-ups.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Forms = System.Windows.Forms;

namespace Divelements.SandRibbon
{
    public enum LayoutDirection
    {
        /// <summary>Items side by side in a row (the default).</summary>
        Horizontal,
        /// <summary>Items stacked in a column.</summary>
        Up
    }

    public enum TextContentRelation
    {
        /// <summary>Image above the text (the default).</summary>
        Underneath,
        /// <summary>Image beside the text.</summary>
        ImageAlignedToText
    }

    public enum DropDownStyle
    {
        Top
    }

    /// <summary>Base of every ribbon widget: a component with a text, a tag, a visibility and an Activate event.</summary>
    public class WidgetBase : Component
    {
        private string text = "";
        private bool visible = true;
        private string toolTipText;

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; OnChanged(); }
        }

        public object Tag { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                OnChanged();
            }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            set { toolTipText = value; OnChanged(); }
        }

        /// <summary>Raised when the user clicks the widget (sender = the widget).</summary>
        public event EventHandler Activate;

        /// <summary>Raises Activate, as a click on the widget does.</summary>
        public void PerformActivate()
        {
            OnActivate(EventArgs.Empty);
        }

        protected virtual void OnActivate(EventArgs e)
        {
            Activate?.Invoke(this, e);
        }

        /// <summary>Raised when anything shown of the widget (or of the widgets it holds) changes.</summary>
        internal event EventHandler Changed;

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            return GetType().Name + " " + Text;
        }
    }

    /// <summary>The widgets held by a tab, chunk, strip, group, menu or pop-up.</summary>
    public class WidgetCollection : Collection<WidgetBase>
    {
        private readonly EventHandler changed;

        internal WidgetCollection(EventHandler changed)
        {
            this.changed = changed;
        }

        public void AddRange(WidgetBase[] widgets)
        {
            foreach (WidgetBase widget in widgets)
                Add(widget);
        }

        protected override void InsertItem(int index, WidgetBase item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            base.InsertItem(index, item);
            item.Changed += changed;
            changed(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, WidgetBase item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));
            this[index].Changed -= changed;
            base.SetItem(index, item);
            item.Changed += changed;
            changed(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Changed -= changed;
            base.RemoveItem(index);
            changed(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            foreach (WidgetBase widget in this)
                widget.Changed -= changed;
            base.ClearItems();
            changed(this, EventArgs.Empty);
        }
    }

    /// <summary>A widget that holds other widgets.</summary>
    internal interface IWidgetContainer
    {
        WidgetCollection Items { get; }
    }

    public class Button : WidgetBase
    {
        private Image image;
        private TextContentRelation textContentRelation;
        private Popup popupWidget;

        public Image Image
        {
            get { return image; }
            set { image = value; OnChanged(); }
        }

        public TextContentRelation TextContentRelation
        {
            get { return textContentRelation; }
            set { textContentRelation = value; OnChanged(); }
        }

        public DropDownStyle DropDownStyle { get; set; }

        /// <summary>The pop-up shown when the button is clicked, or null.</summary>
        public Popup PopupWidget
        {
            get { return popupWidget; }
            set { popupWidget = value; OnChanged(); }
        }

        public Guid Guid { get; set; }
    }

    public class MenuItem : WidgetBase
    {
        private Image image;

        public Image Image
        {
            get { return image; }
            set { image = value; OnChanged(); }
        }

        public Guid Guid { get; set; }
    }

    /// <summary>Widgets laid in a row, or in a column when LayoutDirection is Up.</summary>
    public class ButtonGroup : WidgetBase, IWidgetContainer
    {
        private LayoutDirection layoutDirection;

        public ButtonGroup()
        {
            Items = new WidgetCollection((sender, e) => OnChanged());
        }

        public WidgetCollection Items { get; }

        public LayoutDirection LayoutDirection
        {
            get { return layoutDirection; }
            set { layoutDirection = value; OnChanged(); }
        }
    }

    /// <summary>Widgets laid in a row, or in a column when LayoutDirection is Up.</summary>
    public class StripLayout : ButtonGroup
    {
    }

    /// <summary>A group of menu items: a sub-menu when it has a Text, otherwise a section of its pop-up.</summary>
    public class Menu : WidgetBase, IWidgetContainer
    {
        public Menu()
        {
            Items = new WidgetCollection((sender, e) => OnChanged());
        }

        public WidgetCollection Items { get; }
    }

    /// <summary>The drop-down of a Button (Button.PopupWidget).</summary>
    public class Popup : WidgetBase, IWidgetContainer
    {
        public Popup()
        {
            Items = new WidgetCollection((sender, e) => OnChanged());
        }

        public WidgetCollection Items { get; }
    }

    /// <summary>A titled group of widgets on a tab.</summary>
    public class RibbonChunk : WidgetBase, IWidgetContainer
    {
        public RibbonChunk()
        {
            Items = new WidgetCollection((sender, e) => OnChanged());
        }

        public WidgetCollection Items { get; }

        public bool FurtherOptions { get; set; }
    }

    public class QuickAccessToolBar : WidgetBase
    {
    }

    public class StatusBarStrip : WidgetBase
    {
    }

    public class SuperToolTip
    {
        public SuperToolTip(string title, string text, Image image, bool option)
        {
        }
    }

    /// <summary>The ribbon: a tab control whose pages are RibbonTabs.</summary>
    public class Ribbon : Forms.TabControl
    {
        private int chunkAreaSize;

        /// <summary>Height of the chunk area; the ribbon is that plus the tab headers and chunk titles.</summary>
        public int ChunkAreaSize
        {
            get { return chunkAreaSize; }
            set
            {
                chunkAreaSize = value;
                Height = value + 50;
            }
        }

        public QuickAccessToolBar ToolBar { get; set; }

        public SuperToolTip ApplicationToolTip { get; set; }
    }

    /// <summary>A ribbon tab: its visible chunks side by side, each a titled group of buttons.</summary>
    public class RibbonTab : Forms.TabPage
    {
        private readonly Forms.FlowLayoutPanel chunkArea;
        private readonly Forms.ToolTip toolTip = new Forms.ToolTip();
        private readonly List<Forms.ContextMenuStrip> popupMenus = new List<Forms.ContextMenuStrip>();

        public RibbonTab()
        {
            chunkArea = new Forms.FlowLayoutPanel
            {
                Dock = Forms.DockStyle.Fill,
                FlowDirection = Forms.FlowDirection.LeftToRight,
                WrapContents = false,
                AutoScroll = true
            };
            Controls.Add(chunkArea);
            Chunks = new WidgetCollection((sender, e) => RebuildChunks());
        }

        public WidgetCollection Chunks { get; }

        /// <summary>Rebuilds the controls that show the chunks, after any change to them.</summary>
        private void RebuildChunks()
        {
            if (IsDisposed)
                return;
            chunkArea.SuspendLayout();
            toolTip.RemoveAll();
            foreach (Forms.Control control in chunkArea.Controls.Cast<Forms.Control>().ToList())
                control.Dispose();
            foreach (Forms.ContextMenuStrip menu in popupMenus)
                menu.Dispose();
            popupMenus.Clear();

            foreach (WidgetBase widget in Chunks.Where(w => w.Visible))
                chunkArea.Controls.Add(widget is RibbonChunk chunk ? CreateChunkBox(chunk) : CreateItemControl(widget));
            chunkArea.ResumeLayout();
        }

        private Forms.Control CreateChunkBox(RibbonChunk chunk)
        {
            Forms.GroupBox box = new Forms.GroupBox
            {
                Text = chunk.Text,
                Tag = chunk,
                Dock = Forms.DockStyle.Left
            };
            Forms.FlowLayoutPanel row = CreateFlowPanel(chunk.Items, Forms.FlowDirection.LeftToRight);
            // Wide enough for its items and for its title.
            int titleWidth = Forms.TextRenderer.MeasureText(chunk.Text, box.Font).Width + 20;
            box.Width = Math.Max(row.GetPreferredSize(Size.Empty).Width, titleWidth) + box.Padding.Horizontal + 6;
            row.Dock = Forms.DockStyle.Fill;
            box.Controls.Add(row);
            return box;
        }

        private Forms.FlowLayoutPanel CreateFlowPanel(IEnumerable<WidgetBase> items, Forms.FlowDirection direction)
        {
            Forms.FlowLayoutPanel panel = new Forms.FlowLayoutPanel
            {
                FlowDirection = direction,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = Forms.AutoSizeMode.GrowAndShrink,
                Margin = new Forms.Padding(0)
            };
            foreach (WidgetBase widget in items.Where(w => w.Visible))
                panel.Controls.Add(CreateItemControl(widget));
            return panel;
        }

        private Forms.Control CreateItemControl(WidgetBase widget)
        {
            if (widget is IWidgetContainer container)
            {
                LayoutDirection direction = (widget as ButtonGroup)?.LayoutDirection ?? LayoutDirection.Up;
                Forms.FlowLayoutPanel panel = CreateFlowPanel(container.Items,
                    direction == LayoutDirection.Up ? Forms.FlowDirection.TopDown : Forms.FlowDirection.LeftToRight);
                panel.Tag = widget;
                return panel;
            }

            Button ribbonButton = widget as Button;
            Popup popup = ribbonButton?.PopupWidget;
            Forms.Button button = new Forms.Button
            {
                Text = widget.Text,
                Tag = widget,
                Image = ribbonButton?.Image ?? (widget as MenuItem)?.Image,
                AutoSize = true,
                AutoSizeMode = Forms.AutoSizeMode.GrowAndShrink,
                TextImageRelation = ribbonButton != null && ribbonButton.TextContentRelation == TextContentRelation.Underneath
                    ? Forms.TextImageRelation.ImageAboveText
                    : Forms.TextImageRelation.ImageBeforeText
            };
            if (!string.IsNullOrEmpty(widget.ToolTipText))
                toolTip.SetToolTip(button, widget.ToolTipText);
            button.Click += (sender, e) => widget.PerformActivate();
            if (popup == null)
                return button;
            // A button with a pop-up is split (DropDownStyle.Top): the button on top acts, the arrow below it drops the pop-up down.
            Forms.ContextMenuStrip menu = new Forms.ContextMenuStrip { ShowItemToolTips = true };
            popupMenus.Add(menu);
            Forms.Button arrow = new Forms.Button { Text = "\u25BE", Tag = popup, AutoSize = true, AutoSizeMode = Forms.AutoSizeMode.GrowAndShrink };
            arrow.Click += (sender, e) =>
            {
                if (popup.Visible && !arrow.IsDisposed)
                {
                    // The pop-up's items are listed afresh each time, so later changes to them show.
                    foreach (Forms.ToolStripItem old in menu.Items.Cast<Forms.ToolStripItem>().ToList())
                        old.Dispose();
                    menu.Items.Clear();
                    AddMenuItems(menu.Items, popup.Items);
                    menu.Show(arrow, new Point(0, arrow.Height));
                }
            };
            Forms.FlowLayoutPanel split = CreateFlowPanel(Enumerable.Empty<WidgetBase>(), Forms.FlowDirection.TopDown);
            split.Controls.Add(button);
            split.Controls.Add(arrow);
            return split;
        }

        /// <summary>Lists widgets as menu entries: a Menu with a Text is a sub-menu, one without is a section between separators.</summary>
        private static void AddMenuItems(Forms.ToolStripItemCollection target, IEnumerable<WidgetBase> widgets)
        {
            bool separatorDue = false;
            foreach (WidgetBase widget in widgets.Where(w => w.Visible))
            {
                IWidgetContainer container = widget as IWidgetContainer;
                if (container != null && string.IsNullOrEmpty(widget.Text))
                {
                    if (target.Count > 0)
                        target.Add(new Forms.ToolStripSeparator());
                    AddMenuItems(target, container.Items);
                    separatorDue = true;
                    continue;
                }
                if (separatorDue && target.Count > 0)
                    target.Add(new Forms.ToolStripSeparator());
                separatorDue = false;

                Forms.ToolStripMenuItem item = new Forms.ToolStripMenuItem(widget.Text)
                {
                    Tag = widget,
                    Image = (widget as MenuItem)?.Image ?? (widget as Button)?.Image,
                    ToolTipText = widget.ToolTipText
                };
                if (container != null)
                    AddMenuItems(item.DropDownItems, container.Items);
                else
                    item.Click += (sender, e) => widget.PerformActivate();
                target.Add(item);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
                foreach (Forms.ContextMenuStrip menu in popupMenus)
                    menu.Dispose();
                popupMenus.Clear();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The form's status bar: a plain control holding its strips.</summary>
    public class StatusBar : Forms.Control
    {
        public StatusBarStrip MainStrip { get; set; }

        public StatusBarStrip ExtendedStrip { get; set; }
    }
}
