/*
 * Holds shared application state for models, outputs, step lists, parameters, SiO I/O data, CSV
 * data and memos, plus two static helpers for grid cells and split buttons. The constructor reads
 * and then writes the system settings, then seeds fixed-size defaults: one named model per
 * Config.MODEL, six output slots with preset timing, and a 16-entry memo list per controller.
 * Step, connection and SiO lists start empty and are filled by other code through the settable
 * properties.
 */
using C1.Win.C1Input;
using static AlreNix.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace AlreNix
{
    public class CommonData
    {
        public static string GridValueGet(Object tmp)
        {
            // A null cell value maps to an empty string, so callers can display or compare it
            // without their own null check.
            if (tmp == null)
            {
                return "";
            }

            return tmp.ToString();
        }

        public static string SelSelect(CtrlInfoSel ctrlInfoSel,  int nValue)
        {
            // Scans items in order and stops at the first whose Info equals nValue, so later
            // duplicates are ignored; with no match the button's Text and Info stay unchanged.
            for (int lp = 0; lp < ctrlInfoSel.Items.Count; lp++)
            {
                // The cast throws if any item reached before the match is not a
                // CtrlInfoDropDownItem.
                CtrlInfoDropDownItem item = (CtrlInfoDropDownItem)ctrlInfoSel.Items[lp];
                if (item.Info == nValue)
                {
                    ctrlInfoSel.Text = item.Text;
                    // The item's int is stored boxed in the button's object-typed Info.
                    ctrlInfoSel.Info = item.Info;
                    break;
                }
            }

            return "---";
        }


        private ObservableCollection<ModelaClass> _lstModel = new ObservableCollection<ModelaClass>();
        public ObservableCollection<ModelaClass> lstModel
        {
            get { return _lstModel; }
            set { _lstModel = value; }
        }

        private ObservableCollection<OUTPUTClass> _lstOUT = new ObservableCollection<OUTPUTClass>();
        public ObservableCollection<OUTPUTClass> lstOUT
        {
            get { return _lstOUT; }
            set { _lstOUT = value; }
        }

        /// <summary>
        /// These nested lists start empty and the constructor adds nothing, so indexing them before
        /// other code fills them throws.
        /// </summary>
        private List<List<ModelaStepClass>> _lstSTEP = new List<List<ModelaStepClass>>();
        public List<List<ModelaStepClass>> lstSTEP
        {
            get { return _lstSTEP; }
            set { _lstSTEP = value; }
        }

        private List<List<List<ModelaStepClass_Connection>>> _lstSTEP_Connection = new List<List<List<ModelaStepClass_Connection>>>();
        public List<List<List<ModelaStepClass_Connection>>> lstSTEP_Connection
        {
            get { return _lstSTEP_Connection; }
            set { _lstSTEP_Connection = value; }
        }

        private ParameterClass _ParaData = new ParameterClass();
        public ParameterClass ParaData
        {
            get { return _ParaData; }
            set { _ParaData = value; }
        }

        private List<SiO_IOData> _SiO_IOData = new List<SiO_IOData>();
        public List<SiO_IOData> SiO_IOData
        {
            get { return _SiO_IOData; }
            set { _SiO_IOData = value; }
        }
        private List<SiO_IOData> _SiO_IOData_Read = new List<SiO_IOData>();
        public List<SiO_IOData> SiO_IOData_Read
        {
            get { return _SiO_IOData_Read; }
            set { _SiO_IOData_Read = value; }
        }


        private CSVClass _CsvData = new CSVClass();
        public CSVClass CsvData
        {
            get { return _CsvData; }
            set { _CsvData = value; }
        }

        private List<List<MemoClass>> _lstMemo = new List<List<MemoClass>>();
        public List<List<MemoClass>> lstMemo
        {
            get { return _lstMemo; }
            set { _lstMemo = value; }
        }


        public CommonData()
        {
            // Reading comes first so that the write follows whatever the read loaded.
            g_SystemInfo.ReadIni();
            g_SystemInfo.WriteIni();

            for (int lp = 0; lp < Config.MODEL; lp++)
            {
                // Names are one-based: lp 0 gives Model1, lp 1 gives Model2.
                _lstModel.Add(new ModelaClass() { ModelName = "Model" + (lp + 1).ToString() });
            }

            // Six slots are created, so the OUTType values used as indexes below must fall in 0 to
            // 5, or the indexing throws.
            for (int lp = 0; lp < 6; lp++)
            {
                _lstOUT.Add(new OUTPUTClass() { SiONo = "", OUTNo = "" });
            }
            _lstOUT[(int)OUTType.Lamp3].OnTime= "1000";
            _lstOUT[(int)OUTType.Lamp3].Blinking = true;
            _lstOUT[(int)OUTType.Lamp3].Blinking_ON = "100";
            _lstOUT[(int)OUTType.Lamp3].Blinking_OFF = "100";
            // Slot 0 gets an on-time of 500; if Lamp3 were also 0, this line would replace its
            // 1000.
            _lstOUT[0].OnTime = "500";

            for (int lp = 0; lp < Config.CONTROLLER; lp++)
            {
                List<MemoClass> lst = new List<MemoClass>();

                // Each controller gets exactly 16 memo entries.
                for (int lp2 = 0; lp2 < 16; lp2++)
                {
                    lst.Add(new MemoClass());
                }
                _lstMemo.Add(lst);
            }
        }

    }


}
