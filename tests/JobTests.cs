/*
 * Drives the real forms end to end against a Device process on a pseudo-terminal, each test
 * wrapped in Ui.Run so that every step happens on the one UI thread. A test starts a device,
 * optionally preloaded from a .dmx file written by Dmx, connects through Form1, then acts on Form2
 * through helpers that reach its private controls by field name. Ui's timer closes each modal box
 * with Ui.Reply and records its title in Ui.Seen, which most asserts check. The using blocks
 * dispose the device last, which closes every open form before its process is killed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AmpliProgrammer;
using MigraDocCore.DocumentObjectModel.Tables;
using Xunit;
using Doc = MigraDocCore.DocumentObjectModel;

namespace Tests {
  /// <summary>
  /// One test for each job of the program, run as a user runs it: Form1 connects to the stand-in,
  /// Form2's buttons and menu items are clicked and its dialogs answered.
  /// </summary>
  public class JobTests {
    /// <summary>
    /// Each call gets a fresh GUID-named file in the temp folder. The path serves as a Device
    /// --load option, as Form1's argument or as Ui.FileName.
    /// </summary>
    internal static string Dmx(params string[] lines) {
      var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dmx");
      File.WriteAllLines(path, lines);
      return path;
    }

    /// <summary>
    /// Channel 3 sits in row 0, and channels from 21 up sit in row channel - 20, so channel 21 is
    /// row 1 and channel 60 is row 40.
    /// </summary>
    internal static DataGridViewCell Cell(Form2 form2, int channel, string column) {
      return Ui.Get<DataGridView>(form2, "dataGridView1").Rows[channel == 3 ? 0 : channel - 20].Cells[column];
    }

    /// <summary>
    /// Unboxes the cell value, so this throws unless the cell holds a bool.
    /// </summary>
    internal static bool Ticked(Form2 form2, int channel, string column) {
      return (bool)Cell(form2, channel, column).Value;
    }

    /// <summary>
    /// A click on a check box of the grid: the cell becomes current and is edited (EditOnEnter), its
    /// edited value turns, then the grid raises CellContentClick, whose handler commits the edit;
    /// the edit ends as when the focus moves on.
    /// </summary>
    static void Click(Form2 form2, int channel, string column) {
      var cell = Cell(form2, channel, column);
      // The cell must be current first, or the grid has no editor to take the edited value.
      cell.DataGridView.CurrentCell = cell;
      ((IDataGridViewEditingCell)cell).EditingCellFormattedValue = !(bool)cell.Value;
      // Marks the edit as pending, so the commit done on CellContentClick has a change to commit.
      cell.DataGridView.NotifyCurrentCellDirty(true);
      // OnCellContentClick is protected, so it is fired by reflection with the cell's own column
      // and row indexes.
      Raise(cell.DataGridView, "OnCellContentClick", new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex));
      // Leaves edit mode, so the next Click can make another cell current.
      cell.DataGridView.EndEdit();
    }

    static void Raise(Control control, string method, EventArgs e) {
      // Looks the non-public instance method up on the control's runtime type; a wrong name gives
      // a null method and a NullReferenceException.
      control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
    }

    static void Click(Form2 form2, string item) {
      // Reading the field as object lets one helper click both buttons and menu or status items;
      // any other type fails the ToolStripItem cast.
      var target = Ui.Get<object>(form2, item);
      if(target is Button button)
        button.PerformClick();
      else
        ((ToolStripItem)target).PerformClick();
    }

    static string Status(Form2 form2, string label) {
      // Tests compare these texts directly, such as "2/32" for the filter count or "35°C" for the
      // temperature.
      return Ui.Get<ToolStripStatusLabel>(form2, label).Text;
    }

    /// <summary>
    /// The table of the report that CreateDocument built last.
    /// </summary>
    static Table ReportTable() {
      // A static field, read with null as the target, so it holds the table of whichever form
      // built a report last.
      return (Table)typeof(Form2).GetField("table", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }

    static Form1 Start() {
      // Form1 is hidden, never closed, when Form2 opens, so the last open Form1 is this test's,
      // whether visible or not.
      return Application.OpenForms.OfType<Form1>().Last();
    }

    [Fact]
    public void Start_ConnectOpensForm2_WhichOpensTheFileGiven_OrComesBackWhenThePortFails() {
      using(var device = new Device()) Ui.Run(() => {
        // The path reaches Form1 as its first argument. Once Form2 reports opening it with "Open
        // configuration", the file's filter is ticked on channel 21 under IN1, and the differing
        // grid enables Program.
        var form2 = device.Connect(Dmx("1;0;470;478;-3"));
        Ui.Until(() => Ui.Seen.Contains("Open configuration"));
        Assert.False(Start().Visible);
        Assert.True(form2.Visible);
        Assert.Equal(device.Port, Status(form2, "statusbarComPort"));
        Assert.True(Ticked(form2, 21, "IN1"));
        Assert.True(Ui.Get<Button>(form2, "btnProgram").Enabled);
      });
      // A port that does not exist; the unused stand-in only closes the windows afterwards.
      using(new Device()) Ui.Run(() => {
        // Cancel answers the error box, and Form1 showing again proves the failed port handed
        // control back.
        Ui.Reply = DialogResult.Cancel;
        // Connect returns once Form2 is idle or Form1 is visible, so the wait below checks both
        // the error title and Form1.
        Device.Connect("/tmp/ttyXPROG-none", new string[0]);
        Ui.Until(() => Ui.Seen.Contains("Communication error") && Start().Visible);
      });
    }

    [Fact]
    public void Opening_ShowsTemperatureVersionAndTheDevicesFilters() {
      // The device reports software 2.5 and holds two filters, giving the count 2/32. Because the
      // grid matches the device, Program stays disabled.
      using(var device = new Device("--sw", "2.5", "--load", Dmx("1;0;470;494;-1", "2;1;542;550;-4"))) Ui.Run(() => {
        var form2 = device.Connect();
        Assert.Equal("35°C", Status(form2, "statusbarTemp"));
        Assert.Equal("2.5", Status(form2, "statusbarSw"));
        Assert.Equal("2/32", Status(form2, "statusbarTP"));
        Assert.True(Ticked(form2, 23, "IN1") && Ticked(form2, 30, "IN2") && Ticked(form2, 30, "non_aggregare"));
        Assert.False(Ticked(form2, 24, "IN1"));
        Assert.False(Ui.Get<Button>(form2, "btnProgram").Enabled);
      });
    }

    [Fact]
    public void Opening_WithTemperatureZeroOrNoReply_AsksAndCancelGoesBackToForm1() {
      using(var device = new Device("--temp", "0")) Ui.Run(() => {
        // A temperature of 0 is treated like no reply: exactly one "Communication error" box
        // appears, and Cancel leaves Form2 hidden and Form1 shown.
        Ui.Reply = DialogResult.Cancel;
        var form2 = device.Connect();
        Assert.Equal(new[] { "Communication error" }, Ui.Seen);
        Assert.True(Start().Visible);
        Assert.False(form2.Visible);
      });
      using(var device = new Device()) Ui.Run(() => {
        // The device process is stopped before connecting, so the port opens but nothing answers.
        device.Unplug();
        Ui.Reply = DialogResult.Cancel;
        Assert.False(device.Connect().Visible);
        Assert.Equal(new[] { "Communication error" }, Ui.Seen);
      });
    }

    [Fact]
    public void Editing_KeepsOneInputARow_BlinksProgram_AndStopsPast32Filters() {
      using(var device = new Device()) Ui.Run(() => {
        var form2 = device.Connect();
        var program = Ui.Get<Button>(form2, "btnProgram");
        // Ticking IN2 clears IN1 on the same row, so a channel keeps at most one input. The edit
        // counts one filter and enables Program.
        Click(form2, 21, "IN1");
        Click(form2, 21, "IN2");
        Assert.False(Ticked(form2, 21, "IN1"));
        Assert.True(Ticked(form2, 21, "IN2"));
        Assert.Equal("1/32", Status(form2, "statusbarTP"));
        Assert.True(program.Enabled);
        // The wait ends once Program's back colour is seen yellow within 2 seconds.
        Ui.Until(() => program.BackColor == Color.Yellow, 2);
        Click(form2, 22, "non_aggregare");
        Assert.Equal(Color.Orange, Cell(form2, 22, "non_aggregare").Style.BackColor);
        var grid = Ui.Get<DataGridView>(form2, "dataGridView1");
        var left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
        // Header clicks go through Raise with row index -1. A left click on the IN1 header ticks
        // all 40 channels from 21 to 60.
        Raise(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(grid.Columns["IN1"].Index, -1, 0, 0, left));
        Assert.True(Enumerable.Range(21, 40).All(channel => Ticked(form2, channel, "IN1")));
        Assert.Equal("13/32", Status(form2, "statusbarTP"));
        // Ticking non_aggregare on every row raises the count to 33/32, past the 32 limit. A
        // "Filter limit" box appears and Program is disabled.
        Raise(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(grid.Columns["non_aggregare"].Index, -1, 0, 0, left));
        Assert.Equal(new[] { "Filter limit" }, Ui.Seen);
        Assert.Equal("33/32", Status(form2, "statusbarTP"));
        Assert.False(program.Enabled);
      });
    }

    [Fact]
    public void Program_WritesTheFiltersToTheDevice() {
      using(var device = new Device("--load", Dmx("4;0;174;230;-4", "4;1;550;558;-4"))) Ui.Run(() => {
        var form2 = device.Connect();
        // The device starts with two IN4 filters, and these clicks edit channel 31 and tick
        // channels 21 to 23 under IN1 before programming.
        Click(form2, 31, "IN4");
        Click(form2, 21, "IN1");
        Click(form2, 22, "IN1");
        Click(form2, 23, "IN1");
        Click(form2, "programmaToolStripMenuItem");
        Ui.Until(() => Ui.Seen.Contains("Program"));
        Assert.False(Ui.Get<Button>(form2, "btnProgram").Enabled);
        // Ask sends R;slot; on a fresh port and returns the reply. Slots 0 and 1 must hold the
        // written filters, and slot 2 reads back as zeros.
        Assert.Equal("R;0;470;494;1;-1", device.Ask("R;0;"));
        Assert.Equal("R;1;174;230;4;-4", device.Ask("R;1;"));
        Assert.Equal("R;2;0;0;0;0", device.Ask("R;2;"));
        Assert.True(Ui.Get<System.Windows.Forms.Timer>(form2, "timerTemp").Enabled);
      });
    }

    [Fact]
    public void ReadAgain_ShowsTheDeviceInsteadOfTheEditedGrid_AndUnlocksWhenNoReply() {
      using(var device = new Device("--load", Dmx("2;0;470;478;-3"))) Ui.Run(() => {
        var form2 = device.Connect();
        // The IN3 tick is only a grid edit. Reading the device again replaces it with the device's
        // IN2 filter and leaves Program disabled.
        Click(form2, 21, "IN3");
        Click(form2, "btnUpdate");
        Ui.Until(() => Ui.Seen.Contains("Read configuration"));
        Assert.True(Ticked(form2, 21, "IN2"));
        Assert.False(Ticked(form2, 21, "IN3"));
        Assert.False(Ui.Get<Button>(form2, "btnProgram").Enabled);
        // With the device stopped, a second read must still end: the controls come back within 10
        // seconds and the temperature shows "...".
        device.Unplug();
        Click(form2, "btnUpdate");
        Ui.Until(() => Device.Idle(form2), 10);
        Assert.Equal("...", Status(form2, "statusbarTemp"));
      });
    }

    [Fact]
    public void Reset_ClearsTheDevicesMemory() {
      using(var device = new Device("--load", Dmx("2;0;470;478;-3"))) Ui.Run(() => {
        var form2 = device.Connect();
        // Reset empties both the grid and the device's memory, so slot 0 reads back as all zeros.
        Click(form2, "resetToolStripMenuItem");
        Ui.Until(() => Ui.Seen.Contains("Reset"));
        Assert.False(Ticked(form2, 21, "IN2"));
        Assert.Equal("0/32", Status(form2, "statusbarTP"));
        Assert.Equal("R;0;0;0;0;0", device.Ask("R;0;"));
      });
    }

    [Fact]
    public void Save_WritesOneLineAFilter() {
      using(var device = new Device()) Ui.Run(() => {
        var form2 = device.Connect();
        // Three ticked rows give two lines: the IN4 ticks on adjacent channels 21 and 22 are saved
        // as one line, and the IN2 filter on 30 with non_aggregare as another.
        Click(form2, 21, "IN4");
        Click(form2, 22, "IN4");
        Click(form2, 30, "IN2");
        Click(form2, 30, "non_aggregare");
        // Ui's timer types this name into the file dialog and presses Save.
        Ui.FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dmx");
        Click(form2, "btnSaveFile");
        Assert.Equal(new[] { "4;0;470;486;-2", "2;1;542;550;-4" }, File.ReadAllLines(Ui.FileName));
      });
    }

    [Fact]
    public void Open_ComparesWithTheDevice_AndRefusesAFileHeldOpen() {
      using(var device = new Device("--load", Dmx("1;0;470;478;-3"))) Ui.Run(() => {
        var form2 = device.Connect();
        var program = Ui.Get<Button>(form2, "btnProgram");
        Ui.FileName = Dmx("3;0;478;486;-3");
        // The opened file replaces the grid, and because it differs from the device's memory,
        // Program is enabled. Reopening a file equal to the memory disables it again.
        Click(form2, "btnOpenFile");
        Assert.True(Ticked(form2, 22, "IN3"));
        Assert.False(Ticked(form2, 21, "IN1"));
        Assert.True(program.Enabled);
        Ui.FileName = Dmx("1;0;470;478;-3");
        Click(form2, "apriToolStripMenuItem");
        Assert.True(Ticked(form2, 21, "IN1"));
        Assert.False(program.Enabled);
        Assert.Equal(new[] { "Open configuration", "Open configuration", "Open configuration" }, Ui.Seen);
        // FileShare.None keeps the file locked while ApriFile, called directly by reflection,
        // tries to read it, so the last box is "Open error".
        using(File.Open(Ui.FileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
          Ui.Call(form2, "ApriFile", Ui.FileName);
        Assert.Equal("Open error", Ui.Seen.Last());
      });
    }

    [Fact]
    public void Report_SavesAPdfOfTheInputs() {
      using(var device = new Device("--load", Dmx("1;0;470;494;-1", "1;1;510;518;-4", "3;2;174;230;-4"))) Ui.Run(() => {
        var form2 = device.Connect();
        Ui.FileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
        // No answers "Open file?", so the PDF is only written, and its first four characters must
        // be the PDF signature.
        Ui.Reply = DialogResult.No;
        Click(form2, "btnGenPdf");
        Assert.Equal(new[] { "Open file?" }, Ui.Seen);
        Assert.Equal("%PDF", File.ReadAllText(Ui.FileName).Substring(0, 4));
        var table = ReportTable();
        // For rows 1 to 4, the FormattedText in the second cell's first paragraph is flattened:
        // Text elements give their content and any other element gives a space.
        var texts = Enumerable.Range(1, 4).Select(row => ((Doc.FormattedText)((Doc.Paragraph)table.Rows[row].Cells[1].Elements[0]).Elements[0]).Elements
          .Cast<Doc.DocumentObject>().Aggregate("", (text, element) => text + ((element as Doc.Text)?.Content ?? " ")));
        // Rows 1 to 4 follow IN1 to IN4. The device holds filters only for inputs 1 and 3, so rows
        // 2 and 4 show "-".
        Assert.Equal(new[] { "21÷23,26*", "-", "B III*", "-" }, texts);
        // Row 0, the header, takes the colour for the default settings, where isWelroLor is true;
        // the Syririo test checks the other colour.
        Assert.Equal(new Doc.Color(246, 173, 177).RGB, table.Rows[0].Shading.Color.RGB);
      });
    }

    [Fact]
    public void Temperature_IsReadEvery10SecondsAndOnAClick() {
      using(var device = new Device("--temp", "41")) Ui.Run(() => {
        var form2 = device.Connect();
        var label = Ui.Get<ToolStripStatusLabel>(form2, "statusbarTemp");
        // Setting "-" first makes sure the 41°C seen later comes from a new read. The timer's read
        // must arrive within 12 seconds, and the read triggered by the click within 3.
        label.Text = "-";
        Ui.Until(() => label.Text == "41°C", 12);
        label.Text = "-";
        label.PerformClick();
        Ui.Until(() => label.Text == "41°C", 3);
      });
    }

    [Fact]
    public void Scan_ListsTheLevels_ThenReadsMemoryAgain() {
      using(var device = new Device()) Ui.Run(() => {
        var form2 = device.Connect();
        DataGridView levels = null;
        // Ready holds back the answer to frmScan until its grid has all 40 rows, channels 21 to
        // 60, and captures that grid in levels. Other boxes are answered at once.
        Ui.Ready = form => !(form is frmScan) || (levels = Ui.Get<DataGridView>(form, "dataGridView1")).Rows.Count == 40;
        Click(form2, "btnScanPot");
        // Idle after "Scan" means Form2 has finished reading the memory again after the scan
        // window closed.
        Ui.Until(() => Ui.Seen.Contains("Scan") && Device.Idle(form2));
        Assert.Equal(new object[] { "21", "57" }, levels.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
        Assert.Equal(new object[] { "60", "50" }, levels.Rows[39].Cells.Cast<DataGridViewCell>().Select(c => c.Value));
      });
    }

    [Fact]
    public void Scan_OnAProgrammerWithoutIt_SaysNotSupported() {
      using(var device = new Device("--no-scan")) Ui.Run(() => {
        var form2 = device.Connect();
        Click(form2, "btnScanPot");
        Ui.Until(() => Ui.Seen.Any());
        // With --no-scan only an "Error" box appears; frmScan would also have been answered and
        // recorded as "Scan".
        Assert.Equal(new[] { "Error" }, Ui.Seen);
      });
    }

    [Fact]
    public void Language_ChangesTheTextsOfBothForms() {
      using(var device = new Device()) Ui.Run(() => {
        var form2 = device.Connect();
        // FILE_LINGUA is static, so the finally block restores English for the tests that follow.
        try {
          Assert.True(Ui.Get<ToolStripMenuItem>(form2, "croatoToolStripMenuItem").Available);
          Click(form2, "italianoToolStripMenuItem");
          Assert.Equal("Programma", Ui.Get<Button>(form2, "btnProgram").Text);
          Assert.Equal("&Esci", Ui.Get<ToolStripMenuItem>(form2, "chiudiToolStripMenuItem").Text);
          Assert.Equal("Non aggregare", Ui.Get<DataGridView>(form2, "dataGridView1").Columns["non_aggregare"].HeaderText);
          // Leaving Form2 shows Form1 again, and its VisibleChanged handler reloads its texts in
          // the language just chosen.
          Click(form2, "chiudiToolStripMenuItem");
          Assert.Equal("Connetti", Ui.Get<Button>(Start(), "btnConnect").Text);
        } finally {
          Program.FILE_LINGUA = "lang\\en.txt";
        }
      });
    }

    /// <summary>
    /// Mono hands no document to a viewer (Process.Start of a PDF fails and the menu ignores it), so
    /// this checks that the manual it names for the language is there, by the same path.
    /// </summary>
    [Fact]
    public void Manual_OfEachLanguageIsThere() {
      using(var device = new Device()) Ui.Run(() => {
        var form2 = device.Connect();
        try {
          foreach(var (item, code) in new[] { ("italianoToolStripMenuItem", "ita"), ("franceseToolStripMenuItem", "fr"), ("tedescoToolStripMenuItem", "de"), ("ingleseToolStripMenuItem", "en") }) {
            Click(form2, item);
            Click(form2, "manualeToolStripMenuItem");
            // Both manuals for each language code must exist under the manuali folder, relative to
            // the working directory.
            Assert.True(File.Exists("manuali\\83840PRG_" + code + ".pdf"), code);
            Assert.True(File.Exists("manuali\\XProg_" + code + ".pdf"), code);
          }
        } finally {
          Program.FILE_LINGUA = "lang\\en.txt";
        }
      });
    }

    [Fact]
    public void About_ShowsFrmAbout() {
      using(var device = new Device()) Ui.Run(() => {
        var form2 = device.Connect();
        // Ready accepts only frmAbout, so Seen holds nothing but its title.
        Ui.Ready = form => form is frmAbout;
        Click(form2, "informazioniSuToolStripMenuItem");
        Assert.Equal(new[] { "About" }, Ui.Seen);
      });
    }

    [Fact]
    public void Exit_AsksWhenNotProgrammed_ThenGoesBackToForm1() {
      using(var device = new Device()) Ui.Run(() => {
        var form2 = device.Connect();
        Click(form2, 21, "IN1");
        // After an edit the grid is not programmed, so closing asks with an "Exit" box, and No
        // keeps Form2 open.
        Ui.Reply = DialogResult.No;
        form2.Close();
        Assert.True(form2.Visible);
        // Yes on the second "Exit" box, raised from the menu item, hides Form2 and shows Form1.
        Ui.Reply = DialogResult.Yes;
        Click(form2, "chiudiToolStripMenuItem");
        Assert.Equal(new[] { "Exit", "Exit" }, Ui.Seen);
        Assert.False(form2.Visible);
        Assert.True(Start().Visible);
      });
    }

    [Fact]
    public void Brand_SyririoColoursTheRowsAndTheReport() {
      var settings = AmpliProgrammer.Properties.Settings.Default;
      // These properties have getters only, so the test writes the shared Default instance through
      // its indexer and restores the defaults in finally for later tests.
      settings["isSyririo"] = true;
      settings["isWelroLor"] = false;
      try {
        using(var device = new Device()) Ui.Run(() => {
          var form2 = device.Connect();
          // Channel 3 is row 0. The same colour, #84C1E9, is RGB 132, 193, 233 on the report
          // header.
          Assert.Equal(ColorTranslator.FromHtml("#84C1E9"), Cell(form2, 3, "Canale").Style.BackColor);
          // Builds the report directly, so ReportTable can be read without the save dialog.
          Ui.Call(form2, "CreateDocument");
          var table = ReportTable();
          Assert.Equal(new Doc.Color(132, 193, 233).RGB, table.Rows[0].Shading.Color.RGB);
        });
      } finally {
        settings["isSyririo"] = false;
        settings["isWelroLor"] = true;
      }
    }
  }
}
