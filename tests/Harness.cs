using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AmpliProgrammer;

namespace Tests {
  /// <summary>
  /// One UI thread for all tests, as the program has one: Run executes on it, Until pumps its
  /// messages, and a timer answers the modal windows that open meanwhile.
  /// </summary>
  static class Ui {
    public static DialogResult Reply;
    public static string FileName;
    public static Func<Form, bool> Ready;
    public static readonly List<string> Seen = new List<string>();
    static readonly List<Exception> errors = new List<Exception>();
    static SynchronizationContext context;

    static void Start() {
      var started = new ManualResetEvent(false);
      var thread = new Thread(() => {
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        context = SynchronizationContext.Current;
        Application.ThreadException += (s, e) => errors.Add(e.Exception);
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += Answer;
        timer.Start();
        started.Set();
        Application.Run();
      });
      thread.IsBackground = true;
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
      started.WaitOne();
    }

    /// <summary>
    /// Runs a test's steps on the UI thread; message boxes are answered with Yes unless the test
    /// sets Reply.
    /// </summary>
    public static void Run(Action steps) {
      Exception error = null;
      if(context == null)
        Start();
      context.Send(_ => {
        Reply = DialogResult.Yes; Ready = form => true; Seen.Clear(); errors.Clear();
        try { steps(); } catch(Exception e) { error = e; }
        error = error ?? errors.FirstOrDefault();
      }, null);
      if(error != null)
        throw new Exception(error.Message, error);
    }

    public static void Until(Func<bool> done, int seconds = 60) {
      var end = DateTime.Now.AddSeconds(seconds);
      while(!done()) {
        if(DateTime.Now > end)
          throw new TimeoutException("seen: " + string.Join(" | ", Seen));
        Application.DoEvents();
        Thread.Sleep(20);
      }
    }

    static void Answer(object sender, EventArgs e) {
      foreach(Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList()) {
        if(form.GetType().Name == "DialogForm") {
          // Mono's file dialog: the file name goes into its editable combo box.
          Find<ComboBox>(form, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = FileName;
          Find<Button>(form, b => b.Text == "Save" || b.Text == "Open").PerformClick();
        } else if(Ready(form)) {
          Seen.Add(form.Text);
          form.DialogResult = Reply;
        }
      }
    }

    static T Find<T>(Control parent, Func<T, bool> match) where T : Control {
      return parent.Controls.OfType<T>().FirstOrDefault(match) ?? parent.Controls.Cast<Control>().Select(c => Find(c, match)).FirstOrDefault(c => c != null);
    }

    public static T Get<T>(object owner, string field) {
      return (T)owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static object Call(object owner, string method, params object[] args) {
      return owner.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
    }
  }

  /// <summary>
  /// The programmer stand-in for one test, on its own pseudo-terminal. Connect opens Form2 through
  /// Form1 as a user does; disposing closes the test's windows, then the stand-in.
  /// </summary>
  sealed class Device : IDisposable {
    static int count;
    public readonly string Port = "/tmp/ttyXPROG-test" + ++count;
    readonly Process process;

    public Device(params string[] options) {
      var info = new ProcessStartInfo("python3", string.Join(" ", new[] { Environment.GetEnvironmentVariable("XPROG_DEVICE"), Port }.Concat(options))) {
        UseShellExecute = false, RedirectStandardOutput = true };
      info.EnvironmentVariables.Remove("LD_PRELOAD");
      process = Process.Start(info);
      process.StandardOutput.ReadLine();
    }

    public Form2 Connect(params string[] args) {
      return Connect(Port, args);
    }

    public static Form2 Connect(string port, string[] args) {
      var form1 = new Form1(args);
      form1.Show();
      Ui.Get<ComboBox>(form1, "cmbPort").Text = port;
      Ui.Get<Button>(form1, "btnConnect").PerformClick();
      var form2 = Application.OpenForms.OfType<Form2>().Last();
      Ui.Until(() => Idle(form2) || form1.Visible);
      return form2;
    }

    /// <summary>
    /// Form2 has ended its serial work: its controls are enabled again.
    /// </summary>
    public static bool Idle(Form2 form2) {
      return Ui.Get<Panel>(form2, "panel1").Enabled && !Ui.Get<Panel>(form2, "pnlProgress").Visible;
    }

    /// <summary>
    /// Sends one command as the program does and returns the stand-in's reply.
    /// </summary>
    public string Ask(string command) {
      using(var port = new SerialPort(Port, 115200)) {
        port.Open();
        port.WriteLine(command + Environment.NewLine);
        Thread.Sleep(300);
        return port.ReadExisting();
      }
    }

    /// <summary>
    /// Stops the stand-in, so that it answers nothing, as a programmer unplugged.
    /// </summary>
    public void Unplug() {
      Process.Start("kill", "-STOP " + process.Id).WaitForExit();
    }

    public void Dispose() {
      Ui.Run(() => {
        foreach(Form form in Application.OpenForms.Cast<Form>().ToList())
          form.Dispose();
      });
      process.Kill();
      process.WaitForExit();
    }
  }
}
