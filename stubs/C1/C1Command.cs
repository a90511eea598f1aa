// Stand-in for ComponentOne's C1Command menus (C1.Win.C1Command; not served by any registry here):
// main menu, commands, command menus, links and the command holder, members the program calls
// only, the work handed to the WinForms MenuStrip and ToolStripMenuItem.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Command
{
    public delegate void ClickEventHandler(object sender, ClickEventArgs e);

    public class ClickEventArgs : EventArgs
    {
    }

    /// <summary>Links of a menu; every change rebuilds the menu's items.</summary>
    public class C1CommandLinks : Collection<C1CommandLink>
    {
        private readonly Action _changed;

        internal C1CommandLinks(Action changed)
        {
            _changed = changed;
        }

        public void AddRange(C1CommandLink[] links)
        {
            foreach (C1CommandLink link in links)
                Add(link);
        }

        protected override void InsertItem(int index, C1CommandLink item) { base.InsertItem(index, item); _changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); _changed(); }
        protected override void SetItem(int index, C1CommandLink item) { base.SetItem(index, item); _changed(); }
        protected override void ClearItems() { base.ClearItems(); _changed(); }
    }

    /// <summary>An action; every link to it shows it as a menu entry, clicking one raises Click.</summary>
    public class C1Command : Component
    {
        internal readonly List<C1CommandLink> Links = new List<C1CommandLink>();
        private string _text = "";
        private bool _enabled = true;
        private bool _visible = true;

        public event ClickEventHandler Click;

        public string Name { get; set; }

        public string Text
        {
            get { return _text; }
            set { _text = value; UpdateLinks(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; UpdateLinks(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; UpdateLinks(); }
        }

        internal void OnClick()
        {
            if (Click != null)
                Click(this, new ClickEventArgs());
        }

        internal void UpdateLinks()
        {
            foreach (C1CommandLink link in Links)
                link.UpdateItem();
        }

        internal virtual void FillItem(ToolStripMenuItem item)
        {
        }
    }

    /// <summary>A command shown as a drop-down menu of its own links.</summary>
    public class C1CommandMenu : C1Command
    {
        public C1CommandMenu()
        {
            CommandLinks = new C1CommandLinks(UpdateLinks);
        }

        public C1CommandLinks CommandLinks { get; private set; }

        internal override void FillItem(ToolStripMenuItem item)
        {
            C1CommandLink.Fill(item.DropDownItems, CommandLinks);
        }
    }

    /// <summary>One menu entry for Command; Text, when set, replaces the command's text; Delimiter puts a separator before it.</summary>
    public class C1CommandLink : Component
    {
        private readonly ToolStripMenuItem _item = new ToolStripMenuItem();
        private readonly ToolStripSeparator _separator = new ToolStripSeparator();
        private C1Command _command;
        private string _text = "";
        private bool _delimiter;

        public C1CommandLink()
        {
            _item.Click += delegate
            {
                if (_command != null && !(_command is C1CommandMenu) && _command.Enabled)
                    _command.OnClick();
            };
        }

        public C1Command Command
        {
            get { return _command; }
            set
            {
                if (_command != null)
                    _command.Links.Remove(this);
                _command = value;
                if (_command != null)
                    _command.Links.Add(this);
                UpdateItem();
            }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value ?? ""; UpdateItem(); }
        }

        public bool Delimiter
        {
            get { return _delimiter; }
            set { _delimiter = value; UpdateItem(); }
        }

        internal void UpdateItem()
        {
            bool visible = _command == null || _command.Visible;
            _item.Text = _text != "" || _command == null ? _text : _command.Text;
            _item.Enabled = _command == null || _command.Enabled;
            _item.Visible = visible;
            _separator.Visible = _delimiter && visible;
            if (_command != null)
                _command.FillItem(_item);
        }

        internal static void Fill(ToolStripItemCollection items, C1CommandLinks links)
        {
            items.Clear();
            foreach (C1CommandLink link in links)
            {
                items.Add(link._separator);
                items.Add(link._item);
                link.UpdateItem();
            }
        }
    }

    /// <summary>The form's menu bar: one top-level entry per link.</summary>
    public class C1MainMenu : MenuStrip
    {
        public C1MainMenu()
        {
            CommandLinks = new C1CommandLinks(delegate { C1CommandLink.Fill(Items, CommandLinks); });
        }

        public C1CommandLinks CommandLinks { get; private set; }
    }

    /// <summary>Keeps the form's commands.</summary>
    public class C1CommandHolder : Component, ISupportInitialize
    {
        public C1CommandHolder()
        {
            Commands = new Collection<C1Command>();
        }

        public Collection<C1Command> Commands { get; private set; }

        public Form Owner { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
