/*
 * A split button and a dropdown item that each carry an Info value; CommonData.SelSelect matches
 * an item's Info to set the button's text and Info.
 */
using C1.Win.C1Input;
using System;

namespace AlreNix
{
    public class CtrlInfoSel : C1SplitButton
    {
        private Object _info;
        public Object Info
        {
            get { return _info; }
            set { _info = value; }
        }

        public CtrlInfoSel()
        {
            this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft ;
            this.Text = "----";

        }

    }

    public class CtrlInfoDropDownItem : DropDownItem
    {
        private int _info;
        public int Info
        {
            get { return _info; }
            set { _info = value; }
        }
    }
}
