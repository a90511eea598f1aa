using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlreNix.Tests
{
    /// <summary>
    /// Starts the program once through its own entry point (Program.Main on a UI thread) and
    /// lets the tests drive the main window's controls and handlers on that thread.
    /// </summary>
    public sealed class App : IDisposable
    {
        public FrmMain Main;
        private Thread ui;

        public App()
        {
            Start();
        }

        /// <summary>Program.Main on a new UI thread; returns when its main window shows.</summary>
        public void Start()
        {
            ui = new Thread(() => typeof(FrmMain).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Main = WaitFor(() => Application.OpenForms.OfType<FrmMain>().FirstOrDefault(f => f.IsHandleCreated && f.Visible), 30000);
        }

        /// <summary>Waits until Program.Main has returned (the window was closed).</summary>
        public bool Ended(int ms) => ui.Join(ms);

        public void Dispose()
        {
            if (!Main.IsDisposed)
            {
                Main.BeginInvoke((MethodInvoker)(() => Main.Close()));
            }
            ui.Join(10000);
        }

        public static T WaitFor<T>(Func<T> get, int ms = 10000) where T : class
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            T value;
            while ((value = get()) == null)
            {
                if (DateTime.Now > end) throw new TimeoutException("waited " + ms + " ms");
                Thread.Sleep(50);
            }
            return value;
        }

        /// <summary>Runs code on the UI thread and returns its result.</summary>
        public T Ui<T>(Func<T> f) => (T)Main.Invoke(f);

        public void Ui(Action a) => Main.Invoke(a);

        private const BindingFlags All = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;

        /// <summary>A private field (control, state) of a form.</summary>
        public static T Priv<T>(object form, string name) => (T)form.GetType().GetField(name, All).GetValue(form);

        /// <summary>Calls one of a form's own methods or handlers (on the calling thread).</summary>
        public static object Run(object form, string name, params object[] args) => form.GetType().GetMethod(name, All).Invoke(form, args);

        public T Field<T>(string name) => Priv<T>(Main, name);

        /// <summary>The style a cell was given with SetCellStyle (null when none).</summary>
        public static C1.Win.C1FlexGrid.CellStyle StyleOf(C1.Win.C1FlexGrid.C1FlexGrid grid, int row, int col)
        {
            var styles = Priv<Dictionary<int, C1.Win.C1FlexGrid.CellStyle>>(grid.Rows[row], "Styles");
            return styles.TryGetValue(col, out var style) ? style : null;
        }

        /// <summary>Calls one of the main window's own methods or handlers on the UI thread.</summary>
        public object Call(string name, params object[] args) => Ui(() => Run(Main, name, args));

        /// <summary>
        /// Starts code on the UI thread that opens modal windows, and answers each with the
        /// next of the answers. Returns the text of each window (a message box's message, or
        /// the form's title).
        /// </summary>
        public List<string> Answer(Action start, params Func<Form, DialogResult>[] answers)
        {
            var texts = new List<string>();
            var known = new HashSet<Form>(Ui(() => Application.OpenForms.Cast<Form>().ToList()));
            IAsyncResult run = Main.BeginInvoke(start);
            foreach (var answer in answers)
            {
                Form dialog = WaitFor(() => Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => !known.Contains(f) && f.Visible)));
                known.Add(dialog);
                Ui(() =>
                {
                    FieldInfo msg = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(msg != null ? (string)msg.GetValue(dialog) : dialog.Text);
                    DialogResult result = answer(dialog);
                    if (result != DialogResult.None)
                    {
                        dialog.DialogResult = result;
                    }
                });
            }
            if (!run.AsyncWaitHandle.WaitOne(30000))
            {
                throw new TimeoutException("still waiting after " + texts.Count + " windows: " + string.Join(" / ", texts));
            }
            Main.EndInvoke(run);
            return texts;
        }

        public static Func<Form, DialogResult> Press(DialogResult r) => f => r;

        /// <summary>Answers a file dialog: types the path as the file name and presses its OK button.</summary>
        public static Func<Form, DialogResult> FileName(string path) => dialog =>
        {
            Descendants(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Run(dialog.AcceptButton, "OnClick", EventArgs.Empty);
            return DialogResult.None;
        };

        private static IEnumerable<Control> Descendants(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Descendants(x)));
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<App>
    {
    }
}
