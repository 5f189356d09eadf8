/*
 * Runs each test body on its own STA thread, in a fresh temp working folder, with Form1's static
 * state reset. Afterwards it deletes the folder and rethrows any failure on the caller's thread.
 * While the body runs, a thread-pool timer finds open message boxes and file dialogs by their
 * internal form type names. It logs them to Dialogs and FileDialogTitles, then closes or answers
 * them on the UI thread through BeginInvoke. The other members start the program, pump its message
 * loop, find controls and menu items by name, read lists and labels, and write the XML and
 * clipboard text the program reads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ChkBoxCtrl.Tests
{
    /// <summary>
    /// Drives the program as a user would: each test runs on its own STA thread in a new working
    /// folder, and a pool timer records every message box ("caption|text") and answers it, and
    /// answers file dialogs from FileAnswers (a path, or null for Cancel).
    /// </summary>
    public sealed class Ui
    {
        /// <summary>
        /// Written by the timer thread and read by the test, so both sides lock it.
        /// </summary>
        public readonly List<string> Dialogs = new List<string>();
        public readonly Queue<string> FileAnswers = new Queue<string>();
        public readonly List<string> FileDialogTitles = new List<string>();
        public string Folder;
        public Form1 Form;
        /// <summary>
        /// True once the form has been created and then disposed, as after an aborted launch closes
        /// it.
        /// </summary>
        public bool Exited => Form != null && Form.IsDisposed;
        public string Script;
        /// <summary>
        /// Forms already handled: a dialog stays in OpenForms until its queued Close runs, and this
        /// keeps a later tick from logging or answering it twice.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public const string MethodFile = @"\\fileserver.example\FormsProgramming\Shared Code\ChkBoxCtrlMethod.js";
        public const string PortFile = @"C:\temp\CalcHelper\.calctools";

        /// <summary>
        /// Lets reflection reach private and static members: the dialog forms' internal fields and
        /// the protected methods of controls.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static void Run(Action<Ui> body)
        {
            Ui ui = new Ui();
            Exception error = null;

            // The "N" format gives 32 hex digits without hyphens, so each run gets its own folder.
            ui.Folder = Path.Combine(Path.GetTempPath(), "cbc-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ui.Folder);
            Environment.CurrentDirectory = ui.Folder;

            // Form1's static fields last across tests in one process, so they are reset before
            // each one.
            Form1.editorLaunch = false;
            Form1.vscFileInfo = null;
            // The file dialogs open in curDir, which must exist for a typed path to be taken.
            Form1.curDir = Path.Combine(ui.Folder, "work");
            Directory.CreateDirectory(Form1.curDir);

            // Dialogs are answered from a pool timer, since a dialog may be shown while the UI
            // thread waits on the link.
            System.Threading.Timer timer = new System.Threading.Timer(_ => ui.AnswerDialogs(), null, 50, 50);
            Thread thread = new Thread(() =>
            {
                try
                {
                    body(ui);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    timer.Dispose();
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        form.Close();
                        form.Dispose();
                    }
                }
            });
            // Windows Forms controls and the clipboard need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            // The body gets two minutes; on timeout the exception is thrown without deleting the
            // folder.
            if (!thread.Join(120000))
            {
                throw new TimeoutException("The test's UI thread did not finish.");
            }

            // The working directory is moved off the folder first, since a process's current
            // directory cannot be deleted on Windows.
            Environment.CurrentDirectory = Path.GetTempPath();
            try { Directory.Delete(ui.Folder, true); } catch (IOException) { }

            if (error != null)
            {
                // Rethrowing through ExceptionDispatchInfo keeps the stack trace from the UI
                // thread.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        private void AnswerDialogs()
        {
            List<Form> forms;
            try
            {
                forms = Application.OpenForms.Cast<Form>().ToList();
            }
            catch (InvalidOperationException)
            {
                // Enumerating OpenForms can fail while the UI thread opens or closes forms; this
                // tick is skipped and the next one retries.
                return;
            }

            // Timer callbacks can overlap; one answers at a time.
            lock (answered)
            {
                AnswerForms(forms);
            }
        }

        private void AnswerForms(List<Form> forms)
        {
            foreach (Form form in forms)
            {
                Type type = form.GetType();

                // Forms not yet shown are left for a later tick.
                if (!form.IsHandleCreated || !form.Visible || answered.Contains(form))
                {
                    continue;
                }

                if (type.Name == "MessageBoxForm")
                {
                    answered.Add(form);
                    lock (Dialogs)
                    {
                        // The message text comes from a private field read by reflection, so this
                        // depends on that field's name.
                        Dialogs.Add(form.Text + "|" + type.GetField("msgbox_text", Any).GetValue(form));
                    }
                    // Closing is queued onto the form's own thread rather than done from the pool
                    // thread.
                    form.BeginInvoke((Action)form.Close);
                }
                else if (type.Name == "DialogForm")
                {
                    answered.Add(form);
                    FileDialog dialog = (FileDialog)type.GetField("owner", Any).GetValue(form);
                    // An empty queue counts as Cancel.
                    string answer = FileAnswers.Count > 0 ? FileAnswers.Dequeue() : null;
                    FileDialogTitles.Add(dialog.Title);

                    form.BeginInvoke((Action)(() =>
                    {
                        if (answer == null)
                        {
                            ((Button)Field(dialog, "cancelButton")).PerformClick();
                        }
                        else
                        {
                            ((ComboBox)Field(dialog, "fileNameComboBox")).Text = answer;
                            ((Button)Field(dialog, "openSaveButton")).PerformClick();
                        }
                    }));
                }
            }
        }

        private static object Field(object owner, string name)
        {
            return typeof(FileDialog).GetField(name, Any).GetValue(owner);
        }

        /// <summary>Starts the program as Program.Main does; null when ProcessArgs stops it.</summary>
        public Form1 Launch(params string[] args)
        {
            if (args.Length != 0)
            {
                // ProcessArgs is found by name and invoked as a static method, as Program.Main
                // would call it before building the form.
                MethodInfo processArgs = typeof(Form1).Assembly.GetType("ChkBoxCtrl.Program").GetMethod("ProcessArgs");
                if (!(bool)processArgs.Invoke(null, new object[] { args }))
                {
                    return null;
                }
            }

            Form = new Form1(args);
            Form.Show();
            // Pumping lets the form's load and shown handlers run before the test inspects it.
            Pump(300);
            return Form;
        }

        /// <summary>Editor launch on Région/para1000.js with PARA1000.xml beside it and this clipboard text.</summary>
        public Form1 LaunchDoc(string clipboard, params string[] pages)
        {
            // The XML name is in upper case and the script name in lower case; the folder name
            // holds a non-ASCII letter.
            Xml("Région/PARA1000.xml", pages);
            Script = Path.Combine(Folder, "Région", "para1000.js");
            File.WriteAllText(Script, "");
            Clipboard.SetText(clipboard);
            return Launch(Script);
        }

        /// <summary>getCheckBoxList() text, one set a string: Sets("box1_1 box1_2", "box2_1").</summary>
        public static string Sets(params string[] sets)
        {
            // Sets("box1_1 box1_2", "box2_1") gives a function returning [["box1_1", "box1_2"],
            // ["box2_1"]]; boxes are split on single spaces.
            return "function getCheckBoxList() {\n    return [" +
                   string.Join(", ", sets.Select(set => "[" + string.Join(", ", set.Split(' ').Select(b => "\"" + b + "\"")) + "]")) +
                   "];\n}\n";
        }

        public void Pump(int ms = 100)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            // Runs at least one round, even when ms is 0.
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        public bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            // The condition is tested before each pump, so one that is already true returns at
            // once without pumping.
            while (!condition())
            {
                if (DateTime.Now > end) { return false; }
                Pump(20);
            }
            return true;
        }

        public T Find<T>(string name) where T : class
        {
            // Single throws unless exactly one control has that name; the as cast gives null when
            // the control is of another type.
            return Form.Controls.Find(name, true).Single() as T;
        }

        public ToolStripItem Item(string name)
        {
            // Searches both strips and their drop-down menus, and the name must occur exactly
            // once.
            return Items(Find<ToolStrip>("menuStrip1").Items).Concat(Items(Find<ToolStrip>("toolStrip1").Items)).Single(item => item.Name == name);
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripMenuItem menu)
                {
                    foreach (ToolStripItem child in Items(menu.DropDownItems)) { yield return child; }
                }
            }
        }

        public void Click(string name)
        {
            Control[] found = Form.Controls.Find(name, true);
            // A control found once is taken to be a Button; otherwise the name is looked up among
            // the tool strip items.
            if (found.Length == 1)
            {
                ((Button)found[0]).PerformClick();
            }
            else
            {
                Item(name).PerformClick();
            }
            Pump();
        }

        /// <summary>Selects the rows of a list, then raises its click as a mouse click would.</summary>
        public void ClickList(string name, params int[] rows)
        {
            ListBox list = Find<ListBox>(name);
            list.ClearSelected();
            foreach (int row in rows)
            {
                list.SetSelected(row, true);
            }
            // ListBox has no PerformClick, so the protected OnClick is invoked to raise Click.
            typeof(Control).GetMethod("OnClick", Any).Invoke(list, new object[] { EventArgs.Empty });
            Pump();
        }

        public string[] Rows(string name)
        {
            return Find<ListBox>(name).Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        public string Text(string name)
        {
            return Find<Control>(name).Text;
        }

        /// <summary>True when the list's own DrawItem handler paints the row red.</summary>
        public bool IsRed(string name, int row)
        {
            ListBox list = Find<ListBox>(name);
            using (Bitmap bitmap = new Bitmap(300, 30))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Passing Selected for a selected row lets a test check how selected rows are
                // painted too.
                DrawItemState state = list.GetSelected(row) ? DrawItemState.Selected : DrawItemState.None;
                DrawItemEventArgs args = new DrawItemEventArgs(g, list.Font, new Rectangle(0, 0, 300, 30), row, state);
                typeof(ListBox).GetMethod("OnDrawItem", Any).Invoke(list, new object[] { args });
                // Only the bottom-right pixel of the 300x30 area is checked.
                return bitmap.GetPixel(299, 29).ToArgb() == Color.Red.ToArgb();
            }
        }

        public string LastDialog
        {
            // Gives an empty string when no dialog has been shown yet.
            get { lock (Dialogs) { return Dialogs.LastOrDefault() ?? ""; } }
        }

        /// <summary>Writes a document's XML: pages of boxes, e.g. Xml("PARA1000.xml", "1:box1_1,box1_2").</summary>
        public string Xml(string path, params string[] pages)
        {
            string xml = "<?xml version=\"1.0\"?>\n<doc>\n";
            foreach (string page in pages)
            {
                string[] parts = page.Split(':');
                // Each page string is "number:boxes", so "1:box1_1,box1_2" makes page pg1 with two
                // checkbox text elements; a string without a colon makes parts[1] throw.
                xml += $"<page ref=\"pg{parts[0]}\">\n";
                foreach (string box in parts[1].Split(','))
                {
                    xml += $"  <text ref=\"{box}\" checkbox=\"true\"/>\n";
                }
                xml += "</page>\n";
            }
            // path is taken relative to Folder; missing folders are created and the full path is
            // returned.
            path = Path.Combine(Folder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, xml + "</doc>\n");
            return path;
        }
    }
}
