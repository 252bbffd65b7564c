using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuickFileLocker.Tests
{
    /// <summary>
    /// Runs every test body on one UI thread, and reaches the forms' own controls and handlers.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        /// <summary>
        /// The run's own folder: the program's application data (the stored list) and every
        /// test's files are kept in it, and it is deleted when the run ends.
        /// </summary>
        public static readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "QuickFileLocker.Tests-" + Guid.NewGuid())).FullName;

        static Ui()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(Root, true);
            Thread thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
        }

        public static ApplicationSettingsBase Settings
        {
            get { return (ApplicationSettingsBase)typeof(frmMain).Assembly.GetType("QuickFileLocker.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        ResetSettings();
                        NewList();
                        body();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        ResetSettings();
                        frmMain.ActionStopped = false;
                        foreach (Form form in new List<Form>(Forms()))
                        {
                            form.Dispose();
                        }
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>
        /// Back to the default settings: the runner's saved user settings are deleted.
        /// </summary>
        private static void ResetSettings()
        {
            string data = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            foreach (string folder in Directory.GetDirectories(data, "xunit.console.exe_*", SearchOption.AllDirectories))
            {
                Directory.Delete(folder, true);
            }
            Settings.Reload();
        }

        private static IEnumerable<Form> Forms()
        {
            foreach (Form form in Application.OpenForms)
            {
                yield return form;
            }
        }

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        public static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, Members).SetValue(owner, value);
        }

        public static void ClickItem(Form form, string item)
        {
            Get<ToolStripMenuItem>(form, item).PerformClick();
        }

        public static object Call(object owner, string name, params object[] args)
        {
            try
            {
                return owner.GetType().GetMethod(name, Members).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static void Pump(Func<bool> until, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Minimize(Form form)
        {
            form.WindowState = FormWindowState.Minimized;
            Pump(() => form.WindowState == FormWindowState.Minimized);
            // The window manager's resize follows, and with it the hiding to the tray.
            Pump(() => false, 300);
        }

        /// <summary>
        /// The main window as it stands once the password is accepted and the stored list is
        /// loaded (both stop at the hidden strings), with the grid bound to the list.
        /// </summary>
        public static frmMain OpenMain(params string[] paths)
        {
            frmMain main = new frmMain(paths);
            Set(main, "activatedAfterStart", true);
            main.Show();
            // Placed and focused by the window manager, so its screen position holds.
            Pump(() => Form.ActiveForm == main);
            Call(main, "txtSearch_TextChanged", null, null);
            return main;
        }

        /// <summary>
        /// A fresh list with one row for each path; files and folders are made in a new folder.
        /// </summary>
        public static List<DataRow> NewList(params string[] names)
        {
            MyDocs.LockTable = new DataTable("Mytable");
            MyDocs.Init();
            string folder = NewFolder();
            List<DataRow> rows = new List<DataRow>();
            foreach (string name in names)
            {
                string path = Path.Combine(folder, name.TrimEnd('/'));
                bool isFolder = name.EndsWith("/");
                if (isFolder)
                {
                    Directory.CreateDirectory(path);
                }
                else
                {
                    File.WriteAllText(path, "content of " + name);
                }
                DataRow row = MyDocs.LockTable.NewRow();
                row["ID"] = path;
                row["o_ID"] = folder;
                row["FilenameSafe"] = Path.GetFileName(path);
                row["IsFolder"] = isFolder;
                row["Lock"] = true;
                MyDocs.LockTable.Rows.Add(row);
                rows.Add(row);
            }
            MyDocs.LockTable.AcceptChanges();
            return rows;
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Root, Guid.NewGuid().ToString())).FullName;
        }

        /// <summary>
        /// Writes an executable script under the given name that records its arguments, and
        /// returns the file it records them in.
        /// </summary>
        public static string Recorder(string folder, string name)
        {
            string log = Path.Combine(NewFolder(), "arguments");
            string script = Path.Combine(folder, name);
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > '" + log + "'\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            return log;
        }

        /// <summary>
        /// Adds a row for an item inside the given row's path.
        /// </summary>
        public static DataRow AddInner(DataRow parent, string name, bool isFolder)
        {
            DataRow row = MyDocs.LockTable.NewRow();
            row["ID"] = Path.Combine(parent["ID"].ToString(), name);
            row["o_ID"] = parent["ID"];
            row["FilenameSafe"] = name;
            row["IsFolder"] = isFolder;
            MyDocs.LockTable.Rows.Add(row);
            MyDocs.LockTable.AcceptChanges();
            return row;
        }

        public static void Select(frmMain main, params int[] indexes)
        {
            main.dgFiles.ClearSelection();
            foreach (int index in indexes)
            {
                main.dgFiles.Rows[index].Selected = true;
            }
        }

        /// <summary>
        /// The file count the window shows.
        /// </summary>
        public static string Count(frmMain main)
        {
            return Get<Label>(main, "lblFileCount").Text;
        }
    }

    /// <summary>
    /// Answers the modal windows that open while it lives, in order, and keeps their texts.
    /// </summary>
    internal sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        private readonly Queue<Action<Form>> answers;
        private readonly HashSet<Form> seen = new HashSet<Form>();
        public readonly List<string> Texts = new List<string>();

        public Dialogs(params Action<Form>[] answers)
        {
            this.answers = new Queue<Action<Form>>(answers);
            timer.Interval = 50;
            timer.Tick += Tick;
            timer.Start();
        }

        public static Action<Form> Reply(DialogResult result)
        {
            return form => form.DialogResult = result;
        }

        public static Action<Form> Click(string button)
        {
            return form => Ui.Get<Button>(form, button).PerformClick();
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Modal && form.Visible && seen.Add(form))
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Texts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    Action<Form> answer = answers.Count > 0 ? answers.Dequeue() : Reply(DialogResult.OK);
                    // Answered after this tick, so a window the answer opens gets its own tick.
                    form.BeginInvoke(answer, form);
                    return;
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
