// Stand-in for ComponentOne's C1Input buttons (C1.Win.C1Input; not served by any registry here):
// C1Button and C1SplitButton with its drop-down items, members the program calls only, the work
// handed to the WinForms Button and ContextMenuStrip.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1Button : Button, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class DropDownItem
    {
        public string Text { get; set; }
        public Image Image { get; set; }
    }

    public delegate void DropDownItemClickedEventHandler(object sender, DropDownItemClickedEventArgs e);

    public class DropDownItemClickedEventArgs : EventArgs
    {
        public DropDownItemClickedEventArgs(DropDownItem clickedItem)
        {
            ClickedItem = clickedItem;
        }

        public DropDownItem ClickedItem { get; private set; }
    }

    /// <summary>A button whose click opens a menu of its Items; choosing one raises DropDownItemClicked.</summary>
    public class C1SplitButton : Button, ISupportInitialize
    {
        private readonly ContextMenuStrip _menu = new ContextMenuStrip();

        public C1SplitButton()
        {
            Items = new Collection<DropDownItem>();
        }

        public event DropDownItemClickedEventHandler DropDownItemClicked;

        public Collection<DropDownItem> Items { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>
        /// Any click opens the menu here, unlike C1SplitButton, where only the arrow part opens it.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            _menu.Items.Clear();
            foreach (DropDownItem item in Items)
            {
                DropDownItem chosen = item;
                _menu.Items.Add(item.Text, item.Image, delegate
                {
                    if (DropDownItemClicked != null)
                        DropDownItemClicked(this, new DropDownItemClickedEventArgs(chosen));
                });
            }
            _menu.Show(this, new Point(0, Height));
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            int x = Width - 14, y = Height / 2 - 2;
            pevent.Graphics.FillPolygon(Enabled ? Brushes.Black : Brushes.Gray,
                new[] { new Point(x, y), new Point(x + 7, y), new Point(x + 3, y + 4) });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _menu.Dispose();
            base.Dispose(disposing);
        }
    }
}
