using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CTNet;

namespace ChkBoxCtrl.Tests
{
    /// <summary>
    /// Drives the program as a user would: each test runs on its own STA thread in a new working
    /// folder, and a UI timer records every message box ("caption|text") and answers it, and
    /// answers file dialogs from FileAnswers (a path, or null for Cancel).
    /// </summary>
    public sealed class Ui
    {
        public readonly List<string> Dialogs = new List<string>();
        public readonly Queue<string> FileAnswers = new Queue<string>();
        public readonly List<string> FileDialogTitles = new List<string>();
        public string Folder;
        public Form1 Form;
        public bool Exited;

        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static void Run(Action<Ui> body)
        {
            Ui ui = new Ui();
            Exception error = null;

            ui.Folder = Path.Combine(Path.GetTempPath(), "cbc-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ui.Folder);
            Environment.CurrentDirectory = ui.Folder;

            Form1.editorLaunch = false;
            Form1.vscFileInfo = null;
            Form1.curDir = Path.Combine(ui.Folder, "work");
            // The client's wait events are static and set for the life of a process; each test
            // starts as a new process would.
            foreach (string name in new[] { "connectDone", "sendMsgDone", "receiveMsgDone" })
            {
                ((ManualResetEvent)typeof(CTClient).GetField(name, Any).GetValue(null)).Reset();
            }

            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => ui.AnswerDialogs();
                timer.Start();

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
                    timer.Stop();
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        form.Close();
                        form.Dispose();
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            if (!thread.Join(120000))
            {
                throw new TimeoutException("The test's UI thread did not finish.");
            }

            Environment.CurrentDirectory = Path.GetTempPath();
            try { Directory.Delete(ui.Folder, true); } catch (IOException) { }

            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        private void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                Type type = form.GetType();

                if (type.Name == "MessageBoxForm")
                {
                    lock (Dialogs)
                    {
                        Dialogs.Add(form.Text + "|" + type.GetField("msgbox_text", Any).GetValue(form));
                    }
                    form.BeginInvoke((Action)form.Close);
                }
                else if (type.Name == "DialogForm")
                {
                    object dialog = type.GetField("owner", Any).GetValue(form);
                    FileDialogTitles.Add(((FileDialog)dialog).Title);
                    string answer = FileAnswers.Count > 0 ? FileAnswers.Dequeue() : null;

                    if (answer == null)
                    {
                        ((Button)Field(dialog, "cancelButton")).PerformClick();
                    }
                    else
                    {
                        ((ComboBox)Field(dialog, "fileNameComboBox")).Text = answer;
                        ((Button)Field(dialog, "openSaveButton")).PerformClick();
                    }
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
                MethodInfo processArgs = typeof(Form1).Assembly.GetType("ChkBoxCtrl.Program").GetMethod("ProcessArgs");
                if (!(bool)processArgs.Invoke(null, new object[] { args }))
                {
                    return null;
                }
            }

            Form = new Form1(args);
            Form.FormClosed += (s, e) => Exited = true;
            Form.Show();
            Pump(300);
            return Form;
        }

        public void Pump(int ms = 100)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        public bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end) { return false; }
                Pump(20);
            }
            return true;
        }

        public T Find<T>(string name) where T : class
        {
            return Form.Controls.Find(name, true).Single() as T;
        }

        public ToolStripItem Item(string name)
        {
            return Find<ToolStrip>("menuStrip1").Items.Find(name, true).Concat(Find<ToolStrip>("toolStrip1").Items.Find(name, true)).Single();
        }

        public void Click(string name)
        {
            Control[] found = Form.Controls.Find(name, true);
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
            typeof(Control).GetMethod("OnClick", Any).Invoke(list, new object[] { EventArgs.Empty });
            Pump();
        }

        public string[] Rows(string name)
        {
            return Find<ListBox>(name).Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        public string LastDialog
        {
            get { lock (Dialogs) { return Dialogs.LastOrDefault() ?? ""; } }
        }

        /// <summary>Writes a document's XML: pages of boxes, e.g. Xml("PARA1000.xml", "1:box1_1,box1_2").</summary>
        public string Xml(string path, params string[] pages)
        {
            string xml = "<?xml version=\"1.0\"?>\n<doc>\n";
            foreach (string page in pages)
            {
                string[] parts = page.Split(':');
                xml += $"<page ref=\"pg{parts[0]}\">\n";
                foreach (string box in parts[1].Split(','))
                {
                    xml += $"  <text ref=\"{box}\" checkbox=\"true\"/>\n";
                }
                xml += "</page>\n";
            }
            path = Path.Combine(Folder, path);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, xml + "</doc>\n");
            return path;
        }
    }
}
