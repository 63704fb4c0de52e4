using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using OmniVistaStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HTTPWebCallApplication.Tests
{
    // One UI thread with a WinForms message loop runs every test's code.
    public static class Ui
    {
        /// <summary>
        /// Started on first use and shared by all tests, which run one at a time.
        /// </summary>
        private static readonly Control invoker = Start();

        private static Control Start()
        {
            Control control = null;
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                control = new Control();
                // Creating the control gives it a handle, which BeginInvoke needs.
                control.CreateControl();
                // Awaits in test code then resume on this thread, where every form lives.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // Set only once the control exists, since Start returns it.
                ready.Set();
                Application.Run();
            });
            // WinForms dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            // A background thread, so the endless loop does not keep the process alive.
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            return control;
        }

        public static void Run(Func<Task> body)
        {
            TaskCompletionSource<bool> done = new TaskCompletionSource<bool>();
            // Posted, so the body runs inside the message loop and its awaits resume there.
            invoker.BeginInvoke((Action)(async () =>
            {
                try { await body(); done.SetResult(true); }
                catch (Exception ex) { done.SetException(ex); }
            }));
            // A body that never ends fails after three minutes instead of blocking the run.
            if (!done.Task.Wait(TimeSpan.FromMinutes(3))) throw new TimeoutException("The test did not end");
            // Rethrows the body's own exception, not an AggregateException.
            done.Task.GetAwaiter().GetResult();
        }
    }

    // The program's main window against a fresh OmniVista stand-in, driven as a user drives it.
    public sealed class App
    {
        public static readonly string Folder = Path.GetDirectoryName(typeof(App).Assembly.Location);
        public readonly Server Stub;
        public Form1 Main;
        // "caption: text" of every message box, answered with Yes (or No) or OK
        public readonly List<string> Messages = new List<string>();
        public bool AnswerNo;
        private readonly Dictionary<string, Func<Form, Task>> handlers = new Dictionary<string, Func<Form, Task>>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private System.Windows.Forms.Timer watcher;

        private App(string seed)
        {
            // Port 0 makes the system pick a free loopback port. The probe is stopped so the stub
            // can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Stub = new Server(Path.Combine(Folder, seed), port);
            Stub.Start();
        }

        public static void Run(Func<App, Task> body, string seed = "seed.json")
        {
            App app = new App(seed);
            try
            {
                Ui.Run(async () =>
                {
                    // Relative file names such as developer.json then resolve in the test folder.
                    Environment.CurrentDirectory = Folder;
                    // A WinForms timer ticks on the UI thread, even while a modal dialog's loop
                    // runs. So Watch can answer dialogs that block the code that opened them.
                    app.watcher = new System.Windows.Forms.Timer { Interval = 100 };
                    app.watcher.Tick += (s, e) => app.Watch();
                    app.watcher.Start();
                    try
                    {
                        app.Main = new Form1();
                        app.Main.Show();
                        await body(app);
                    }
                    finally
                    {
                        // what the test left running ends against the stand-in, its messages answered
                        await Task.Delay(1000);
                        app.watcher.Stop();
                        // Copied first, since closing a form changes OpenForms.
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
                    }
                });
            }
            finally
            {
                // Stopped even when the test fails or times out.
                app.Stub.Dispose();
            }
        }

        public string Url => Stub.Url;
        public string Status => Get<ToolStripStatusLabel>("toolStripStatusLabel").Text;

        public static T Get<T>(object form, string name)
        {
            // Reads a field by name, private ones included. A wrong name throws.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public T Get<T>(string name) => Get<T>(Main, name);

        // Clicks the button as a user does: after the current event, so that a dialog it opens can be answered.
        public void Click(string name)
        {
            Button button = Get<Button>(name);
            // as a user, on the button's tab
            for (Control parent = button.Parent; parent != null; parent = parent.Parent)
            {
                // Selects the tab at each level, so nested tabs show the button too.
                if (parent is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            }
            Click(button);
        }

        /// <summary>
        /// Posted, so a modal dialog the click opens blocks only after the caller has returned and
        /// can await.
        /// </summary>
        public static void Click(Button button) => button.BeginInvoke((Action)button.PerformClick);

        public void Type(string name, string text) => Get<TextBox>(name).Text = text;

        // Answers the next dialog of this type (by its type's name) with the handler
        public void OnDialog(string type, Func<Form, Task> handler) => handlers[type] = handler;

        public void OnDialog(string type, Action<Form> handler) => handlers[type] = form => { handler(form); return Task.CompletedTask; };

        /// <summary>
        /// Polls every 50 ms with await, so the UI keeps running between checks. The timeout shows
        /// the status and every message so far.
        /// </summary>
        public async Task Until(Func<bool> condition, string what, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("Waited for " + what + "; status: " + Status + "; messages: " + string.Join(" / ", Messages));
                }
                await Task.Delay(50);
            }
        }

        // Waits until the program's dialogs and message boxes are closed, so that the main window takes clicks again
        public Task Idle() => Until(() => Application.OpenForms.Cast<Form>().All(f => f == Main || !f.Visible), "the dialogs to close");

        /// <summary>
        /// Any message that contains the text counts.
        /// </summary>
        public Task Message(string text) => Until(() => Messages.Any(m => m.Contains(text)), "the message \"" + text + "\"");

        private void Watch()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // A form is handled once, though the timer sees it on every tick while it stays
                // open.
                if (form == Main || !form.Visible || seen.Contains(form)) continue;
                string type = form.GetType().Name;
                // The message box's form and its text field are found by their names.
                if (type == "MessageBoxForm")
                {
                    seen.Add(form);
                    Messages.Add(form.Text + ": " + form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(form));
                    List<Button> buttons = Controls(form).OfType<Button>().ToList();
                    // Yes or No where the box asks, else OK. A box with none of these throws.
                    Button answer = buttons.FirstOrDefault(b => b.Text == (AnswerNo ? "No" : "Yes")) ?? buttons.First(b => b.Text == "OK");
                    Click(answer);
                }
                else if (handlers.ContainsKey(type))
                {
                    seen.Add(form);
                    Func<Form, Task> handler = handlers[type];
                    // Removed, so a handler answers one dialog only. A later one of the same type
                    // needs a new OnDialog.
                    handlers.Remove(type);
                    // Runs after this tick, inside the dialog's own loop.
                    form.BeginInvoke((Action)(async () =>
                    {
                        try { await handler(form); }
                        catch (Exception ex) { Messages.Add("handler of " + type + " failed: " + ex); form.Close(); }
                    }));
                }
            }
        }

        // Answers the next file dialog with the path: in the file's folder (the one it remembers may be gone), through its file-name box and Open button
        public void OpenFile(string path) => OnDialog("DialogForm", form =>
        {
            Control view = Controls(form).First(c => c.GetType().Name == "MWFFileView");
            view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
            // The file-name box is exactly a ComboBox, not a derived one, that can be typed into.
            Controls(form).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Click(Controls(form).OfType<Button>().First(b => b.Text == "Open"));
        });

        public static void Choose(ComboBox box, string text)
        {
            // An unknown text gives -1, which clears the selection rather than failing.
            box.SelectedIndex = box.FindStringExact(text);
        }

        // Selects the grid's row whose column holds the value, as a click on it does
        public void SelectRow(string grid, string column, string value)
        {
            DataGridView view = Get<DataGridView>(grid);
            // Convert.ToString lets null and non-string cells compare.
            DataGridViewRow row = view.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[column].Value) == value);
            // The current cell must be a visible one; setting a hidden one throws.
            view.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in Controls(child)) yield return grandchild;
            }
        }

        // Closes the main window as a user does, and starts the program again
        public void Restart()
        {
            // Closing runs the window's closing work, such as saving the settings.
            Main.Close();
            Main = new Form1();
            Main.Show();
        }

        public void Select(string tab) => Get<TabControl>("tabControl1").SelectedTab = Get<TabPage>(tab);

        // Loads the inventory, as the button does after the login; waits for all of it
        public async Task Inventory()
        {
            Click("btnGetInventory");
            // Ready comes only once every part has loaded.
            await Until(() => Status == "Ready", "the inventory");
        }

        // Logs in with the seed's user of the flavour and loads the inventory
        public async Task Ready(string flavour)
        {
            if (flavour == "ovcirrus10") await Login(flavour, "org@example.com", "cirrus");
            else await Login(flavour, "admin", "switch");
            await Inventory();
        }

        // Chooses the flavour, types the credentials and logs in; waits for the status bar to say so.
        public async Task Login(string flavour, string user, string password)
        {
            Get<RadioButton>("RB" + flavour).Checked = true;
            Type("txtUrl", Url);
            Type("txtUsername", user);
            Type("txtPassword", password);
            Click("btnLogin");
            await Until(() => Status == "Logged in as " + user, "the login");
        }
    }
}
