using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValleTro.Tests
{
    // What the tests need to drive the program's forms: private members, a message pump, and an answer for
    // each modal dialog (message boxes included) that the program opens.
    internal static class Ui
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() => { foreach (Action action in queue.GetConsumingEnumerable()) action(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        // Runs a test's body on the one thread that owns every window, as the program's main thread would.
        public static void Run(Action body)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                queue.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return (T)f.GetValue(target);
                PropertyInfo p = t.GetProperty(name, All);
                if (p != null) return (T)p.GetValue(target);
            }
            throw new MissingMemberException(target.GetType().Name, name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, All).Invoke(target, args);
        }

        public static void Pump(Func<bool> until, int timeoutMs = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                if (DateTime.Now > end) throw new TimeoutException("condition not reached");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // The text a message box shows (Mono keeps it in a private field of its MessageBoxForm).
        public static string MessageText(Form form)
        {
            FieldInfo f = form.GetType().GetField("msgbox_text", All);
            return f == null ? form.Text : (string)f.GetValue(form);
        }

        // Answers every modal dialog that opens while the returned object lives: the answer function gets the
        // dialog and returns the result to close it with (null leaves it open). Each dialog seen is logged as
        // "Type: text".
        public static Answerer Answer(Func<Form, DialogResult?> answer)
        {
            return new Answerer(answer);
        }

        public sealed class Answerer : IDisposable
        {
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            readonly HashSet<Form> seen = new HashSet<Form>();
            public readonly List<string> Log = new List<string>();

            public Answerer(Func<Form, DialogResult?> answer)
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form form in new List<Form>(OpenForms()))
                    {
                        if (!form.Modal || !form.Visible) continue;
                        if (seen.Add(form)) Log.Add(form.GetType().Name + ": " + MessageText(form));
                        DialogResult? result = answer(form);
                        if (result.HasValue) Press(form, result.Value);
                    }
                };
                timer.Start();
            }

            // A message box closes through its own button; other dialogs through their result.
            static void Press(Form form, DialogResult result)
            {
                foreach (Control c in form.Controls)
                {
                    Button b = c as Button;
                    if (b != null && b.DialogResult == result)
                    {
                        b.PerformClick();
                        return;
                    }
                }
                form.DialogResult = result;
            }

            static IEnumerable<Form> OpenForms()
            {
                foreach (Form form in Application.OpenForms) yield return form;
            }

            public void Dispose()
            {
                timer.Stop();
                timer.Dispose();
            }
        }

        // Starts the main window as Program does, past the trial dialog, and waits for the licence check.
        public static Form1 StartMainWindow()
        {
            Form1 form = new Form1();
            form.Show();
            Pump(() => form.Text.Contains("Unregistered"));
            return form;
        }

        // Runs a test's body against the main window, started past the trial dialog and closed afterwards.
        public static void WithMainWindow(Action<Form1> body)
        {
            Run(() =>
            {
                using (Answerer answers = Answer(f => f is EvaluationsDlg ? DialogResult.OK : (DialogResult?)null))
                {
                    Form1 form = StartMainWindow();
                    try
                    {
                        body(form);
                    }
                    finally
                    {
                        Close(form);
                    }
                }
            });
        }

        public static void Close(Form form)
        {
            using (Answer(f => DialogResult.Yes))
            {
                form.Close();
                form.Dispose();
            }
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "vt-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string Eml(string from, string subject, string body, string attachmentName = null)
        {
            string text = "From: " + from + "\nTo: bob@example.com\nCc: carol@example.com\nSubject: " + subject +
                          "\nDate: Mon, 02 Sep 2024 10:00:00 +0000\nMIME-Version: 1.0\n";
            if (attachmentName == null)
            {
                return text + "Content-Type: text/html; charset=utf-8\n\n<p>" + body + "</p>\n";
            }
            return text + "Content-Type: multipart/mixed; boundary=\"b1\"\n\n--b1\nContent-Type: text/html; charset=utf-8\n\n<p>" +
                   body + "</p>\n--b1\nContent-Type: text/plain; name=\"" + attachmentName +
                   "\"\nContent-Disposition: attachment; filename=\"" + attachmentName +
                   "\"\nContent-Transfer-Encoding: base64\n\naGVsbG8gYXR0YWNobWVudA==\n--b1--";
        }
    }
}
