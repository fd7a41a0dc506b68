/*
 * Drives a four-input channel programmer over a serial port. A grid of 41 rows, the "B III" row
 * plus channels 21 to 60, lets the user assign each channel to one input and mark it as not
 * aggregated. CalcolaFiltri turns the grid into five-integer filter records, ProgramMemory writes
 * them to 32 device slots, and ReadMemory reads them back for UpdateView to paint onto the grid.
 * The shared list array holds the last configuration read, programmed or saved; comparing the grid
 * with it decides whether Program is offered. Configurations are saved and reopened as semicolon
 * text files, and a PDF report is built with MigraDoc.
 */
using MigraDocCore.Rendering;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using Color = System.Drawing.Color;
using Image = MigraDocCore.DocumentObjectModel.Shapes.Image;
using BorderStyle = MigraDocCore.DocumentObjectModel.BorderStyle;
using TabAlignment = MigraDocCore.DocumentObjectModel.TabAlignment;

namespace AmpliProgrammer {
  /// <summary>
  /// Window that Form1's page opens. Every exit path leaves the same way: it shows
  /// FormState.PreviousPage, hides itself and stores itself as the new previous page.
  /// </summary>
  public class Form2 : Form
  {
    /// <summary>
    /// Stays false until the constructor has built the grid rows, so the grid and counter handlers
    /// ignore the events that this setup raises.
    /// </summary>
    private bool ready;
    /// <summary>
    /// Holds the count seen by the previous statusbarTP_TextChanged call. The over-limit message
    /// therefore appears only when the count goes from 32 or less to above 32, not on every later
    /// change.
    /// </summary>
    private int filtri_usati_old;

    /// <summary>
    /// Builds the grid and starts the first device contact. Row 0 is "B III", and its non-aggregate
    /// box is fixed on. Rows 1 to 40 are channels 21 to 60, so channel n sits at row n - 20, and
    /// even channels get the branding colour.
    /// </summary>
    public Form2() {
      InitializeComponent();
      // A language entry is hidden when its file under lang is missing. Italian has no file test
      // and is the entry ticked when no other file matches Program.FILE_LINGUA.
      if(!File.Exists("lang\\fr.txt")) {
        franceseToolStripMenuItem.Visible = false; }
      if(!File.Exists("lang\\de.txt")) {
        tedescoToolStripMenuItem.Visible = false; }
      if(!File.Exists("lang\\hr.txt")) {
        croatoToolStripMenuItem.Visible = false;
      }
      if(!File.Exists("lang\\en.txt")) {
        ingleseToolStripMenuItem.Visible = false; }
      if(File.Exists("lang\\fr.txt") && Program.FILE_LINGUA == "lang\\fr.txt") {
        franceseToolStripMenuItem.Checked = true; }
      else if(File.Exists("lang\\de.txt") && Program.FILE_LINGUA == "lang\\de.txt") {
        tedescoToolStripMenuItem.Checked = true; }
      else if(File.Exists("lang\\hr.txt") && Program.FILE_LINGUA == "lang\\hr.txt") {
        croatoToolStripMenuItem.Checked = true; }
      else if(File.Exists("lang\\en.txt") && Program.FILE_LINGUA == "lang\\en.txt") {
        ingleseToolStripMenuItem.Checked = true; }
      else {
        italianoToolStripMenuItem.Checked = true; }

      // Color.Empty is kept when neither branding setting is on, so the even rows then use the
      // grid's default colour.
      Color back_color = Color.Empty;
      if(Properties.Settings.Default.isSyririo) {
        pictureLogo.Image = Properties.Resources.syririo;
        back_color = ColorTranslator.FromHtml("#84C1E9");      
      } else if(Properties.Settings.Default.isWelroLor) {
        pictureLogo.Image = Properties.Resources.welrolor;
        back_color = ColorTranslator.FromHtml("#f6adb1");
        dataGridView1.DefaultCellStyle.SelectionBackColor = back_color;
        // With the second branding setting the input columns are shown in the order IN1 to IN4.
        // Otherwise they appear in the order they were added, with IN4 first.
        dataGridView1.Columns["IN1"].DisplayIndex = 1;
        dataGridView1.Columns["IN2"].DisplayIndex = 2;
        dataGridView1.Columns["IN3"].DisplayIndex = 3;
        dataGridView1.Columns["IN4"].DisplayIndex = 4;
      }

      statusbarComPort.Text = port;
      // The values follow the column index order set in InitializeComponent: label, IN4, IN3, IN2,
      // IN1, non_aggregare.
      dataGridView1.Rows.Add(new object[] { "B III", false, false, false, false, true });
      dataGridView1.Rows[0].Cells["non_aggregare"].ReadOnly = true;
      for(int i = 21; i <= 60; i++) {
        dataGridView1.Rows.Add(new object[] { i.ToString(), false, false, false, false, false });
        if(i % 2 == 0) {
          // Channel i is at row i - 20, so i = 22 colours row 2 and i = 21 leaves row 1 white.
          dataGridView1.Rows[i - 20].DefaultCellStyle.BackColor = back_color;
          dataGridView1.Rows[i - 20].DefaultCellStyle.SelectionBackColor = back_color;
        } else {
          dataGridView1.Rows[i - 20].DefaultCellStyle.BackColor = Color.White;
          dataGridView1.Rows[i - 20].DefaultCellStyle.SelectionBackColor = Color.White;
        }
      }
      dataGridView1.Rows[0].Cells["non_aggregare"].Style.BackColor = Color.Orange;
      dataGridView1.Rows[0].Cells["non_aggregare"].Style.SelectionBackColor = Color.Orange;
      this.dataGridView1.Columns["Canale"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
      // This call is not awaited. Async_Load runs only until its first await inside GetTemp; the
      // constructor then translates the texts and sets ready while the device exchange is still
      // going on.
      Async_Load();
      ApplicaTraduzioni();
      ready = true;
    }

    /// <summary>
    /// Handles the first device contact after the form opens. Controls are locked and the
    /// temperature query is repeated until it answers or the user cancels. Then the Sw label and
    /// the 32 slots are read, a file passed by Form1 is opened if there is one, and the 10-second
    /// temperature timer starts last, after all startup reads.
    /// </summary>
    async void Async_Load() {
      bool temp_ok = false;
      // disabilita tutti i controlli
      foreach(Control x in this.Controls) {
        // The status strip, the progress panel and the product picture stay enabled while the rest
        // of the form is locked.
        if(x != statusStrip1 && x != pictureBox1 && x != pnlProgress)
          x.Enabled = false;
      }     
      
      // prova a leggere la temperatura e SW
      do {
        // A failed read offers Retry or Cancel. Retry runs GetTemp again; Cancel closes the port
        // and leaves the form before anything else is read.
        if(!await GetTemp()) {
          if(MessageBox.Show(Program.Traduci(36, "Lettura non riuscita. Controllare i collegamenti."), Program.Traduci(37, "Errore di comunicazione"), MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand) != DialogResult.Retry) {
            if(serialPort1.IsOpen)
              serialPort1.Close();
            FormState.PreviousPage.Show();
            Hide();
            FormState.PreviousPage = this;
            return;
          }
        } else  {
          temp_ok = true;
        }
      } while(temp_ok == false);

      // temp_ok is true whenever this point is reached, because the loop above ends only after a
      // successful read or a return.
      if(temp_ok) {
        await GetSw();
        await ReadMemory();
        // ReadMemory has just filled array from the device and drawn it, so the grid equals the
        // device and there is nothing to program.
        btnProgram.Enabled = false;
        programmaToolStripMenuItem.Enabled = false;

        // riabilita tutti i controlli
        foreach(Control x in this.Controls) {
          if(x != statusStrip1 && x != pnlProgress)
            x.Enabled = true;
        }
      }
      // When Form1 passed a file name, it is opened after a 300 ms pause with the progress label
      // set. ApriFile then decides again whether Program is enabled.
      if(Form1.filename != "") {
        lblOperazione.Text = Program.Traduci(1, "Apri configurazione") + "...";
        await Task.Delay(300);
        ApriFile(Form1.filename);
      }

      // avvia il timer di lettura della temperatura
      timerTemp.Start(); 
    }

    /// <summary>
    /// Also bound to the close menu item. An enabled Program button means the grid differs from the
    /// device, so leaving then needs confirmation. On either path the timer stops before the form
    /// hides, so it no longer polls the port.
    /// </summary>
    private void btnExit_Click(object sender, EventArgs e)
    {
      if(btnProgram.Enabled) {
        if(MessageBox.Show(Program.Traduci(38, "Uscire senza programmare?"), Program.Traduci(0, "Esci"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes) {
          btnProgram.Enabled = false;
          timerTemp.Stop();
          FormState.PreviousPage.Show();
          Hide();
          FormState.PreviousPage = this;
        }
      } else {
        timerTemp.Stop();
        FormState.PreviousPage.Show();
        Hide();
        FormState.PreviousPage = this;
      }
    }
    /// <summary>
    /// This static initializer runs once per process, so Form1 sets port again on each Connect.
    /// </summary>
    public static string port = Form1.port;
    /// <summary>
    /// Opens the shared port at 115200 baud with DTR off, using the static port name, and does
    /// nothing if the port is already open. A failure shows the message and returns to the previous
    /// page; the caller still continues after this returns.
    /// </summary>
    private void Open_serial()
    {
      try
      {
        if(!serialPort1.IsOpen)
        {
          serialPort1.PortName = port;
          serialPort1.BaudRate = 115200;
          serialPort1.DtrEnable = false;
          serialPort1.Open();
        }
      }
      catch(Exception exe)
      {
        MessageBox.Show(exe.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        FormState.PreviousPage.Show();
        this.Hide(); FormState.PreviousPage = this;
      }
    }
    /// <summary>
    /// Opens the port on demand and writes one command. WriteLine adds the port's own NewLine after
    /// the Environment.NewLine appended here, so each command ends with both sequences.
    /// </summary>
    private void Send_serial(string msg)
    {
      try
      {
        if(!serialPort1.IsOpen)
        {
          Open_serial();
        }
        serialPort1.WriteLine(msg + Environment.NewLine);
      }
      catch(Exception exe)
      {
        MessageBox.Show(exe.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        FormState.PreviousPage.Show();
        this.Hide(); FormState.PreviousPage = this;
      }
    }
    /// <summary>
    /// Every exchange closes the port when it is done, so the next one reopens it through
    /// Open_serial.
    /// </summary>
    private void Close_serial()
    {
      try
      {
        if(serialPort1.IsOpen)
        {
          serialPort1.Close();
        }
      }
      catch(Exception exe)
      {
        MessageBox.Show(exe.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        FormState.PreviousPage.Show();
        this.Hide(); FormState.PreviousPage = this;
      }
    }
    /// <summary>
    /// Returns whatever text has arrived, then discards the input buffer so a late fragment cannot
    /// mix into the next reply. Replies are ';'-separated fields with the command letter echoed in
    /// field 0; a temperature reply, for example, has "T" first and the value in field 1. The first
    /// line goes to the status bar. "ERR" is returned when the port is closed or the read fails.
    /// </summary>
    public string Read_serial()
    {
      try
      {
        if(serialPort1.IsOpen)
        {
          string msg = serialPort1.ReadExisting();
          serialPort1.DiscardInBuffer();
          statusbarget.Text = msg.Split(Environment.NewLine.ToCharArray())[0];
          return msg;
        }
      }
      catch(Exception exe)
      {
        MessageBox.Show(exe.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        FormState.PreviousPage.Show();
        this.Hide(); FormState.PreviousPage = this;
      }
      return "ERR";
    }
    /// <summary>
    /// Filter records, each an int[] of {input 1-4, slot index, start, end, marker}. It holds the
    /// device contents after ReadMemory, or the grid's CalcolaFiltri result after saving or
    /// programming. It is the reference the grid is compared with to decide whether Program is
    /// needed.
    /// </summary>
    private List<object> array = new List<object>();
    /// <summary>
    /// Reads the 32 device slots one by one with "R;slot;". A slot is stored only when none of
    /// fields 2, 3 and 4 is "0", as {field 4, slot, field 2, field 3, field 5}, which is the same
    /// layout CalcolaFiltri produces. At the end the grid is redrawn, the progress panel hidden and
    /// the counter set to the number of stored slots.
    /// </summary>
    async Task ReadMemory()
    {
      array.Clear();
      Open_serial();
      pnlProgress.Visible = true;
      lblOperazione.Text = Program.Traduci(39, "Lettura...");
      picProgress.Image = Properties.Resources.download_anim;
      for(int tp = 0; tp < 32; tp++)
      {
        // Slot tp shows tp * 100 / 32 percent before it is read, so slot 16 shows 50% and the last
        // slot 96%. The bar is reset to 0 afterwards.
        int perc = tp * 100 / 32;
        Send_serial("R;" + tp + ";");
        string[] data = new string[] { "", "", "", "", "" };
        int i = 0;
        while(data[0] != "R")
        {
          data = Read_serial().Split(';');
          await Task.Delay(200);
          // After more than 10 polls of 200 ms without an "R" reply, the request is sent again on
          // every further poll.
          if(i > 10)
            Send_serial("R;" + tp + ";");
          i++;
        }        
        if(data[2] == "-2") {
            // A "-2" in field 2 repeats the slot: decrementing tp makes the loop's increment land
            // on the same slot again.
            tp--;
        } else  if(data[2] != "0" && data[3] != "0" && data[4] != "0")
        {
          int[] intArry = new int[] { int.Parse(data[4]), tp, int.Parse(data[2]), int.Parse(data[3]), int.Parse(data[5]) };
          array.Add(intArry);
        }
        
        progressBar.Value = perc;
        lblProgressPerc.Text = string.Format("{0}%", perc);
      }
      Close_serial();
      UpdateView(array);
      int percentuale = 0;
      pnlProgress.Visible = false;
      lblOperazione.Text = "Operazione";
      progressBar.Value = percentuale;
      lblProgressPerc.Text = string.Format("{0}%", percentuale);
      statusbarTP.Text = array.Count() + "/32";
      btnGenPdf.Enabled = true;
      generaReportDiConfigurazioneToolStripMenuItem.Enabled = true;
    }
    /// <summary>
    /// Sends "*;" and polls every 200 ms until a reply starts with "*", then waits 500 ms before
    /// the caller's next exchange. The program and reset handlers call it before writing or
    /// re-reading the slots.
    /// </summary>
    async Task ResetMemory()
    {
      Open_serial();
      Send_serial("*;");
      string[] data = new string[] { "", "ERR", "" };
      while(data[0] != "*")
      {
        data = Read_serial().Split(';');
        await Task.Delay(200);
      }
      Close_serial();
      await Task.Delay(500);
    }
    /// <summary>
    /// Compresses ascending integers into runs. A number followed by its successor opens a run, and
    /// the first number that breaks the chain closes it with "-". Tracing {21, 22, 23, 25}: 21
    /// writes "21", 22 continues the run, 23 writes "-23," and 25 writes "25,", giving "21-23,25"
    /// after the trailing comma is trimmed. Null or empty input gives an empty string, and one
    /// element gives just that number.
    /// </summary>
    public static string GetRangeString(int[] arr)
    {
      if(arr == null || !arr.Any())
      {
        return string.Empty;
      }
      if(arr.Length == 1)
        return arr[0].ToString();
      StringBuilder sb = new StringBuilder();
      bool in_range = false;
      int i = 0;
      while(i < arr.Length)
      {
        if(i < arr.Length - 1 && arr[i] + 1 == arr[i + 1])
        {
          if(in_range == false)
            sb.Append($"{arr[i]}");
          in_range = true;
        }
        else
        {
          if(in_range)
          {
            sb.Append("-");
            in_range = false;
          }
          sb.Append($"{arr[i]},");
        }
        i++;
      }
      return sb.ToString().TrimEnd(',');
    }
    /// <summary>
    /// Converts the grid into the records stored in array and written to the device. Each row goes
    /// to its first ticked input, in an aggregated or a non-aggregated list. Aggregated channels of
    /// one input are merged into runs with GetRangeString, and non-aggregated channels follow as
    /// one record each. Channel n spans (n - 21) * 8 + 470 to (n - 21) * 8 + 478, so channel 21 is
    /// 470 to 478. The slot index counts up across all records, and the record total feeds the
    /// "n/32" counter.
    /// </summary>
    public List<object> CalcolaFiltri()
    {
      List<object> arr = new List<object>();
      List<int> lst_1 = new List<int>();
      List<int> lst_2 = new List<int>();
      List<int> lst_3 = new List<int>();
      List<int> lst_4 = new List<int>();
      List<int> lst_uni_1 = new List<int>();
      List<int> lst_uni_2 = new List<int>();
      List<int> lst_uni_3 = new List<int>();
      List<int> lst_uni_4 = new List<int>();
      foreach(DataGridViewRow row in dataGridView1.Rows)
      {
        int nr = 0;
        bool non_aggr = true;
        try {
          // "B III" has no channel number. It is stored as 3 and is always treated as
          // non-aggregated.
          if(row.Cells[0].Value.ToString() == "B III") {
            nr = 3;
            non_aggr = true;
          } else {
            nr = Convert.ToInt32(row.Cells[0].Value.ToString());
            non_aggr = Convert.ToBoolean(row.Cells[5].Value);
          }
          // IN1 is tested first, so a row with several inputs ticked is counted once, under the
          // lowest input number.
          if(Convert.ToBoolean(row.Cells["IN1"].Value))
          {
            if(non_aggr)
              lst_uni_1.Add(nr);
            else
              lst_1.Add(nr);
          }
          else if(Convert.ToBoolean(row.Cells["IN2"].Value))
          {
            if(non_aggr)
              lst_uni_2.Add(nr);
            else
              lst_2.Add(nr);
          }
          else if(Convert.ToBoolean(row.Cells["IN3"].Value))
          {
            if(non_aggr)
              lst_uni_3.Add(nr);
            else
              lst_3.Add(nr);
          }
          else if(Convert.ToBoolean(row.Cells["IN4"].Value))
          {
            if(non_aggr)
              lst_uni_4.Add(nr);
            else
              lst_4.Add(nr);
          }
        } catch(Exception) { }
      }
      int nr_str_lst = 0;
      string[] range_1 = new string[] { ""}; string[] range_2 = new string[] { "" }; string[] range_3 = new string[] { "" }; string[] range_4 = new string[] { "" };
      // GetRangeString returns "" for an empty list. Split turns that into one empty item, which
      // the item != "" test below skips.
      range_1 = GetRangeString(lst_1.ToArray()).Split(',');
      range_2 = GetRangeString(lst_2.ToArray()).Split(',');
      range_3 = GetRangeString(lst_3.ToArray()).Split(',');
      range_4 = GetRangeString(lst_4.ToArray()).Split(',');

      List<object> lists = new List<object>();
      lists.Add(range_1);  lists.Add(range_2); lists.Add(range_3); lists.Add(range_4);


      // Holds the input number 1 to 4 in list order; it becomes field 0 of each record.
      int channel_multi = 1;
      foreach(string[] list in lists)
      {
        foreach(string item in list)
        {
          int start = 0;
          int end = 0;
          if(item != "")
          {
            if(item.Contains('-'))
            {
              int marker;
              int[] duejoin = Array.ConvertAll(item.Split('-'), int.Parse);
              int length = duejoin[1] - duejoin[0] + 1;
              // Runs longer than 4 channels are split. While more than 9 channels remain, a
              // 4-channel block with marker 0 is cut off. The remaining 5 to 9 channels are then
              // divided by the switch, and the last piece gets marker -2.
              if(length > 4)
              {
                int item0 = duejoin[0];
                while(duejoin[1] - item0 + 1 > 9)
                {
                  start = (item0 - 21) * 8 + 470;
                  end = (item0 + 3 - 21) * 8 + 478;
                  marker = 0;
                  arr.Add(new int[] { channel_multi, nr_str_lst, start, end, marker });
                  nr_str_lst++;
                  item0 += 4;
                }
                // Example with 21-33, 13 channels. The loop emits 21-24 (470 to 502, marker 0) and
                // leaves 9. Case 9 then emits 25-27 and 28-30 with marker -1, and 31-33 with
                // marker -2.
                switch(duejoin[1] - item0 + 1)
                {
                  // With 5 or 6 channels left: three channels marked -1, then the last two or
                  // three marked -2.
                  case 5:
                  case 6:
                    start = (item0 - 21) * 8 + 470;
                    end = (item0 + 2 - 21) * 8 + 478;
                    marker = -1;
                    arr.Add(new int[] { channel_multi, nr_str_lst, start, end, marker });
                    nr_str_lst++;
                    start = (item0 + 3 - 21) * 8 + 470;
                    end = (duejoin[1] - 21) * 8 + 478;
                    marker = -2;
                    arr.Add(new int[] { channel_multi, nr_str_lst, start, end, marker });
                    nr_str_lst++;
                    break;
                  // With 7 or 8 channels left: four channels marked -1, then the last three or
                  // four marked -2.
                  case 7:
                  case 8:
                    start = (item0 - 21) * 8 + 470;
                    end = (item0 + 3 - 21) * 8 + 478;
                    marker = -1;
                    arr.Add(new int[] { channel_multi, nr_str_lst, start, end, marker });
                    nr_str_lst++;
                    start = (item0 + 4 - 21) * 8 + 470;
                    end = (duejoin[1] - 21) * 8 + 478;
                    marker = -2;
                    arr.Add(new int[] { channel_multi, nr_str_lst, start, end, marker });
                    nr_str_lst++;
                    break;
                  // With 9 channels left: three pieces of three channels, marked -1, -1 and -2.
                  case 9:
                    start = (item0 - 21) * 8 + 470;
                    end = (item0 + 2 - 21) * 8 + 478;
                    marker = -1;
                    arr.Add(new int[] { channel_multi, nr_str_lst, start, end, marker });
                    nr_str_lst++;
                    start = (item0 + 3 - 21) * 8 + 470;
                    end = (item0 + 5 - 21) * 8 + 478;
                    marker = -1;
                    arr.Add(new int[] { channel_multi, nr_str_lst, start, end, marker });
                    nr_str_lst++;
                    start = (item0 + 6 - 21) * 8 + 470;
                    end = (duejoin[1] - 21) * 8 + 478;
                    marker = -2;
                    arr.Add(new int[] { channel_multi, nr_str_lst, start, end, marker });
                    nr_str_lst++;
                    break;
                  default:
                    break;
                }
              }
              else
              { 
                // A run of 2 to 4 channels becomes one record with marker length - 4. For example,
                // 21-23 gives start 470, end 494 and marker -1.
                start = (duejoin[0] - 21) * 8 + 470;
                end = (duejoin[1] - 21) * 8 + 478;
                marker = length - 4;
                arr.Add(new int[] { channel_multi, nr_str_lst, start, end, marker });
                nr_str_lst++;
              }
            }
            else
            {
              // A single channel gets marker -3; channel 30 gives 542 to 550.
              start = (int.Parse(item) - 21) * 8 + 470;
              end = (int.Parse(item) - 21) * 8 + 478;
              arr.Add(new int[] { channel_multi, nr_str_lst, start, end, -3 });
              nr_str_lst++;
            }
          }
        }        
        channel_multi++;
      }
      // Non-aggregated channels come after the aggregated records of every input, one record each
      // with marker -4.
      List<object> uni_lists = new List<object>();
      uni_lists.Add(lst_uni_1.ToArray()); uni_lists.Add(lst_uni_2.ToArray()); uni_lists.Add(lst_uni_3.ToArray()); uni_lists.Add(lst_uni_4.ToArray());
      channel_multi = 1;
      foreach(int[] uni_list in uni_lists) {
        if(uni_list.Length > 0) {
          foreach(int item in uni_list) {
            int start;
            int end;
            // The "B III" row, stored as 3, uses the fixed span 174 to 230 instead of the channel
            // formula.
            if(item == 3) {
              start = 174;
              end = 230;
            }
            else  {
              start = (item - 21) * 8 + 470;
              end = (item - 21) * 8 + 478;
            }
            arr.Add(new int[] { channel_multi, nr_str_lst, start, end, -4 });
            nr_str_lst++;
          }

        }
        channel_multi++;
      }
      return arr;
    }

    /// <summary>
    /// Writes each record of array as "P;slot;start;end;input;marker;" and waits for a reply whose
    /// field 1 echoes the slot index, polling every 300 ms. After 11 polls without the echo, the
    /// port is closed, reopened and the command sent again. It returns false, after a message, when
    /// array is empty, and true once every record has been echoed. BtnProgram_Click clears the
    /// device with ResetMemory before calling it.
    /// </summary>
    async Task<bool> ProgramMemory()
    {
      if(array.Count > 0)
      {
        pnlProgress.Visible = true;
        lblOperazione.Text = Program.Traduci(40, "Programmazione...");
        picProgress.Image = Properties.Resources.upload_anim;
        Open_serial();
        int f = 0;
        foreach(int[] a in array) {
          // With 4 records the bar shows 0, 25, 50 and 75% before the writes; it is reset to 0 at
          // the end.
          int perc = f * 100 / array.Count();          
          string stringa = $"P;{a[1]};{a[2]};{a[3]};{a[0]};{a[4]};";
          Send_serial(stringa);
          string[] data = new string[3]; 
          int k = 0;
          while(data[1] != a[1].ToString()) {
            await Task.Delay(150);
            data = Read_serial().Split(';');
            // Short replies such as "ERR" are replaced by an empty three-field array, so data[1]
            // can always be compared.
            if(data.Count() < 3)
              data = new string[3];
            await Task.Delay(150);
            k++;
            if(k > 10) {              
              Close_serial();
              Open_serial();
              Send_serial(stringa);
              k = 0;
            }
          }
          f++;
          progressBar.Value = perc;
          lblProgressPerc.Text = string.Format("{0}%", perc);
          await Task.Delay(200);
        }
        Close_serial();
        int percentuale = 0;
        pnlProgress.Visible = false;
        progressBar.Value = percentuale;
        lblProgressPerc.Text = string.Format("{0}%", percentuale);
        await Task.Delay(500);          
      }
      else
      {
        MessageBox.Show(Program.Traduci(41, "Nessun dato per la programmazione inserito.\nProgrammazione fallita!"), Program.Traduci(24, "Programma"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return false;
      }
      return true;
    }
    /// <summary>
    /// Queries the temperature with "T;", polling up to 10 times 200 ms apart. It returns false,
    /// stops the timer and shows "..." when the value field is "0" or no T reply arrives.
    /// </summary>
    async Task<bool> GetTemp()
    {
      statusbarTemp.Text = "";
      statusbarTemp.Image = Properties.Resources.loading_anim;
      Open_serial();
      Send_serial("T;");
      string[] data = new string[] { "", "ERR", "" };
      int i = 0;
      while(data[0] != "T")
      {
        data = Read_serial().Split(';');
        await Task.Delay(200);
        // Short replies are reset to this three-field shape, so data[1] always exists for the
        // status text below.
        if(data.Count() < 3)
          data = new[] { "", "ERR", "" };
        i++;
        if(i == 10) {
          break;
        }
      }      
      Close_serial();
      statusbarTemp.Image = null;
      statusbarTemp.Text = data[1] + "°C";
      if(data[0] != "T" || data[1] == "0") {
        timerTemp.Stop();
        statusbarTemp.Text = "...";
        return false;
      } else
          return true;
    }
    /// <summary>
    /// Runs the same exchange as GetTemp with "S;": up to 10 polls of 200 ms. Field 1 of the reply,
    /// or "ERR" when no "S" reply came, goes to the Sw status label. No failure is reported to the
    /// caller.
    /// </summary>
    async Task GetSw()
    {
      statusbarSw.Text = "";
      statusbarSw.Image = Properties.Resources.loading_anim;
      Open_serial();
      Send_serial("S;");
      string[] data = new string[] { "", "ERR", "" };
      int i = 0;
      while(data[0] != "S")
      {
        data = Read_serial().Split(';');
        await Task.Delay(200);
        if(data.Count() < 3)
          data = new[] { "", "ERR", "" };
        i++;
        if(i == 10) {
          break;
        }
      }
      Close_serial();
      statusbarSw.Image = null;
      statusbarSw.Text = data[1];
    }
    /// <summary>
    /// Tries to open the file, and any IOException counts as locked. A missing file counts as
    /// locked too, because FileNotFoundException derives from IOException. The stream is closed at
    /// once.
    /// </summary>
    protected virtual bool IsFileLocked(string path) {
      try {
        using(FileStream stream = new FileStream(path, FileMode.Open)) {
          stream.Close();
        }
      } catch(IOException) {
        return true;
      }
      //file is not locked  
      return false;
    }
    /// <summary>
    /// Each line must be five integers separated by ';', in the CalcolaFiltri layout; a line that
    /// int.Parse refuses gives the open error. Program stays disabled when the file equals array,
    /// which holds the list last read, programmed or saved.
    /// </summary>
    void ApriFile(string path) {
      btnGenPdf.Enabled = false;
      generaReportDiConfigurazioneToolStripMenuItem.Enabled = false;
      if(IsFileLocked(path) == false) {
        var lines = File.ReadAllLines(path);
        List<object> list = new List<object>();
        foreach(string line in lines)
        {
          int[] intArry;
          try {
            intArry = Array.ConvertAll(line.Split(';'), int.Parse);
          } catch(FormatException) {
            MessageBox.Show(Program.Traduci(44, "Il file risulta già aperto o non disponibile, riprovare."), Program.Traduci(45, "Errore apertura"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
          }
          list.Add(intArry);
        }
        MessageBoxIcon icona = MessageBoxIcon.Information;
        
        string text_messaggio = Program.Traduci(42, "Apertura del file completata!\nPremere PROGRAMMA per caricare la configurazione.");
        int i = 0;
        bool messaggio_aggiuntivo = true;
        // Records are compared in order. The same records in a different order count as a
        // different configuration.
        if(array.Count != list.Count) {
          messaggio_aggiuntivo = false;
        } else if(array.Count > 0) {
          foreach(int[] item in array) {
            int[] intArry = (int[])list[i];
            if(!(item.SequenceEqual(intArry))) {
              messaggio_aggiuntivo = false;
              break;
            }
            i++;
          }
        }        
        // A match adds the warning and keeps Program disabled, because the device already holds
        // this configuration. Otherwise the report stays disabled until the new grid is
        // programmed.
        if(messaggio_aggiuntivo) { 
          text_messaggio += Program.Traduci(43, "\n N.B. La configurazione caricata è uguale a quella attualmente programmata.");
          icona = MessageBoxIcon.Warning;
        }
        MessageBox.Show(text_messaggio, Program.Traduci(1, "Apri configurazione"), MessageBoxButtons.OK, icona);
        UpdateView(list);
        if(messaggio_aggiuntivo) {
          btnProgram.Enabled = false;
          programmaToolStripMenuItem.Enabled = false;
          btnGenPdf.Enabled = true;
          generaReportDiConfigurazioneToolStripMenuItem.Enabled = true;
        } else {
          btnProgram.Enabled = true;
          programmaToolStripMenuItem.Enabled = true;
          btnGenPdf.Enabled = false;
          generaReportDiConfigurazioneToolStripMenuItem.Enabled = false;
        }
      } else {
        MessageBox.Show(Program.Traduci(44, "Il file risulta già aperto o non disponibile, riprovare."), Program.Traduci(45, "Errore apertura"), MessageBoxButtons.OK, MessageBoxIcon.Hand);        
      }
    }

    /// <summary>
    /// Also bound to the open menu item. Confirmation is asked only while Program is enabled, that
    /// is, while the grid holds changes that are not on the device.
    /// </summary>
    void BtnOpenFile_Click(object sender, EventArgs e) {
      DialogResult result = System.Windows.Forms.DialogResult.Yes;
      if(btnProgram.Enabled)
        result = MessageBox.Show(Program.Traduci(46, "Se si apre un nuovo file, l'attuale configurazione inserita verrà persa. Continuare?"), Program.Traduci(1, "Apri configurazione"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
      if(result == System.Windows.Forms.DialogResult.Yes && openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
        ApriFile(openFileDialog1.FileName);        
      }
    }

    /// <summary>
    /// Redraws the grid from records. Every row is first cleared to no input and recoloured in
    /// stripes, and only "B III" keeps its non-aggregate tick. Then each record ticks and greens
    /// its input column over the channels it spans, inverting the channel formula: start 470 gives
    /// 21, and end 494 gives (494 - 478) / 8 + 21 = 23, so rows 1 to 3. Marker -4 also ticks
    /// non_aggregare, and a start from 171 to 249 marks the "B III" row.
    /// </summary>
    void UpdateView(List<object> list)
    {
      foreach(DataGridViewRow row in dataGridView1.Rows)
      {
        string canale = row.Cells[0].Value.ToString();
        bool non_aggregare = false;
        if(canale == "B III")
          non_aggregare = true;
        dataGridView1.Rows[row.Index].SetValues(canale, false, false, false, false, non_aggregare);
        Color back_color = Color.Empty;
        if(Properties.Settings.Default.isSyririo) {
          pictureLogo.Image = Properties.Resources.syririo;
          back_color = ColorTranslator.FromHtml("#84C1E9");
        }
        else if(Properties.Settings.Default.isWelroLor) {
          pictureLogo.Image = Properties.Resources.welrolor;
          back_color = ColorTranslator.FromHtml("#f6adb1");
        }
        // Stripes follow the row index, as in the constructor: an even index means an even channel
        // and the branding colour.
        if(row.Index % 2 == 0)
        {
          for(int i = 0; i <= 5; i++)
          {
            dataGridView1.Rows[row.Index].Cells[i].Style.BackColor = back_color;
            dataGridView1.Rows[row.Index].Cells[i].Style.SelectionBackColor = back_color;
          }
        }
        else
        {
          for(int i = 0; i <= 5; i++)
          {
            dataGridView1.Rows[row.Index].Cells[i].Style.BackColor = Color.White;
            dataGridView1.Rows[row.Index].Cells[i].Style.SelectionBackColor = Color.White;
          }
        }
        dataGridView1.Rows[0].Cells["non_aggregare"].Style.BackColor = Color.Orange;
        dataGridView1.Rows[0].Cells["non_aggregare"].Style.SelectionBackColor = Color.Orange;
      }
      int channel;
      // item[0] must be 1 to 4, because "IN" + item[0] has to name a grid column.
      if(list.Count > 0)
        foreach(int[] item in list)
        {
          channel = item[0];
          if(item[2] >= 470)
          {
            int start = (item[2] - 470) / 8 + 21;
            int end = (item[3] - 478) / 8 + 21;
            int marker = item[4];
            for(int i = start; i <= end; i++)
            {
              dataGridView1.Rows[i - 20].Cells["IN" + channel.ToString()].Value = true;
              dataGridView1.Rows[i - 20].Cells["IN" + channel.ToString()].Style.BackColor = Color.Green;
              dataGridView1.Rows[i - 20].Cells["IN" + channel.ToString()].Style.SelectionBackColor = Color.Green;
              if(marker == -4)
              {
                dataGridView1.Rows[i - 20].Cells["non_aggregare"].Value = true;
                dataGridView1.Rows[i - 20].Cells["non_aggregare"].Style.BackColor = Color.Orange;
                dataGridView1.Rows[i - 20].Cells["non_aggregare"].Style.SelectionBackColor = Color.Orange;
              }
            }
          }
          else if(item[2] > 170 && item[2] < 250)
          {
            dataGridView1.Rows[0].Cells["IN" + channel.ToString()].Value = true;
            dataGridView1.Rows[0].Cells["IN" + channel.ToString()].Style.BackColor = Color.Green;
            dataGridView1.Rows[0].Cells["IN" + channel.ToString()].Style.SelectionBackColor = Color.Green;
          }
        }
      // Puts the current cell on row 0's read-only label, so no check box is left as the cell
      // being edited.
      dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
    }

    /// <summary>
    /// Also bound to the save menu item. array is replaced by the grid's records before the dialog
    /// opens, even if the dialog is then cancelled. Each record is written as one line of five
    /// integers joined by ';', which is the layout ApriFile reads back.
    /// </summary>
    void BtnSaveFile_Click(object sender, EventArgs e)
    {
      array.Clear();
      array = CalcolaFiltri();
      saveFileDialog1.FileName = Program.Traduci(47, "Configurazione") + " X-PROG";
      if(saveFileDialog1.ShowDialog() == DialogResult.OK)
      {
        string fileName = saveFileDialog1.FileName;
        string csv = ";";
        StringBuilder sb = new StringBuilder();
        for(int i = 0; i < array.Count; i++)
        {
          sb.AppendLine(string.Join(csv, (int[])array[i]));
        }
        File.WriteAllText(fileName, sb.ToString());
      }
    }
    /// <summary>
    /// While this is false, dataGridView1_CellValueChanged does nothing. Bulk updates clear it so
    /// that the handler does not run for every cell they change.
    /// </summary>
    bool cellValue = true;
    /// <summary>
    /// Also bound to the re-read menu item. The timer is stopped first, so its tick cannot start a
    /// second exchange on the port during the read. The device is read only if the temperature
    /// query answers. Program is left disabled because the grid then shows the device contents, and
    /// the counter is recomputed from the grid.
    /// </summary>
    async void BtnUpdate_Click(object sender, EventArgs e)
    {
      cellValue = false;
      btnProgram.Enabled = false;
      programmaToolStripMenuItem.Enabled = false;
      foreach(Control x in this.Controls)
      {
        if(x != statusStrip1 && x != pnlProgress)
          x.Enabled = false;
      }
      timerTemp.Stop();
      if(await GetTemp())
      {
        await ReadMemory();
        MessageBox.Show(Program.Traduci(48, "Configurazione letta con successo!"), Program.Traduci(49, "Leggi configurazione"), MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      foreach(Control x in this.Controls)
      {
        if(x != statusStrip1 && x != pnlProgress)
          x.Enabled = true;
      }
      timerTemp.Start();
      statusbarTP.Text = CalcolaFiltri().Count() + "/32";
      cellValue = true;
    }
    /// <summary>
    /// Also bound to the reset menu item. After a successful temperature query, the device is
    /// cleared with "*;" and read back, so array and the grid show what remains. Program is
    /// disabled afterwards.
    /// </summary>
    async void BtnDeleteMem_Click(object sender, EventArgs e)
    {
      foreach(Control x in this.Controls)
      {
        if(x != statusStrip1 && x != pnlProgress)
          x.Enabled = false;
      }
      timerTemp.Stop();
      if(await GetTemp())
      {
        await ResetMemory();
        await ReadMemory();
        UpdateView(array);
        MessageBox.Show(Program.Traduci(50, "Reset eseguito con successo!"), Program.Traduci(26, "Reset"), MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      foreach(Control x in this.Controls)
      {
        if(x != statusStrip1 && x != pnlProgress)
          x.Enabled = true;
      }
      timerTemp.Start();
      btnProgram.Enabled = false;
      programmaToolStripMenuItem.Enabled = false;
    }
    /// <summary>
    /// Builds the records twice from the grid. array is written by ProgramMemory and then
    /// overwritten by ReadMemory's read-back, while array2 keeps the intended records. Success
    /// needs a completed write and a read-back equal to array2, record by record. On success the
    /// report is enabled and Program disabled; otherwise Program stays enabled for another try,
    /// which includes the case where the temperature query fails.
    /// </summary>
    async void BtnProgram_Click(object sender, EventArgs e)
    {
      btnProgram.Enabled = false;
      programmaToolStripMenuItem.Enabled = false;
      // Moving the current cell ends any pending check-box edit before CalcolaFiltri reads the
      // grid.
      dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
      array.Clear();
      array = CalcolaFiltri();
      List<object> array2 = CalcolaFiltri();
      foreach(Control x in this.Controls)
      {
        if(x != statusStrip1 && x != pnlProgress)
          x.Enabled = false;
      }
      timerTemp.Stop();
      bool riuscito = false;
      if(await GetTemp())
      {
        await ResetMemory();
        await Task.Delay(300);
        bool prog_ok = await ProgramMemory();
        if(prog_ok) {
          await ReadMemory();
        }        
        bool uguali = true;
        int i = 0;
        if(array.Count != array2.Count) {
          uguali = false;
        } else if(array.Count > 0) {
          foreach(int[] item in array) {
            int[] intArry = (int[])array2[i];
            if(!(item.SequenceEqual(intArry))) {
              uguali = false;
              break;
            }
            i++;
          }
        }
        if(uguali && prog_ok)
        {
          MessageBox.Show(Program.Traduci(51, "Configurazione programmata con successo!"), Program.Traduci(24, "Programma"), MessageBoxButtons.OK, MessageBoxIcon.Information);
          riuscito = true;
        }
        else { 
          MessageBox.Show(Program.Traduci(52, "Errore nella programmazione, riprovare."), Program.Traduci(24, "Programma"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
          riuscito = false;
        }
          UpdateView(array);
          statusbarTP.Text = CalcolaFiltri().Count() + "/32";
      }
      foreach(Control x in this.Controls)
      {
        if(x != statusStrip1 && x != pnlProgress)
          x.Enabled = true;
      }
      if(riuscito)
      {
        btnGenPdf.Enabled = true;
        generaReportDiConfigurazioneToolStripMenuItem.Enabled = true;      
        btnProgram.Enabled = false;
        programmaToolStripMenuItem.Enabled = false;
      } else { 
        btnProgram.Enabled = true;
        programmaToolStripMenuItem.Enabled = true;
      }
      timerTemp.Start();
    }

    /// <summary>
    /// Runs every 10 seconds while timerTemp is enabled.
    /// </summary>
    private async void TimerTemp_Tick(object sender, EventArgs e) {
      await async_timerTemp();
    }
    /// <summary>
    /// Choosing Retry starts the timer again and calls this method again, repeating until the read
    /// succeeds or Cancel is chosen.
    /// </summary>
    async Task async_timerTemp() {
      if(!await GetTemp()) {
        DialogResult res = MessageBox.Show(Program.Traduci(53, "Controllare i collegamenti."), Program.Traduci(54, "Errore di comunicazione"), MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
        if (res == DialogResult.Cancel) {
          // Cancel closes the port if a read left it open, then leaves the form.
          if(serialPort1.IsOpen)
            serialPort1.Close();
          FormState.PreviousPage.Show();
          Hide();
          FormState.PreviousPage = this;
        } else {
          if(res == DialogResult.Retry) {
            // GetTemp stopped the timer when it failed, so the timer is restarted before the
            // retry. A further failure stops it again.
            timerTemp.Start();
            await async_timerTemp();
          }
        }
      }
    }
    private void InformazioniSuToolStripMenuItem_Click(object sender, EventArgs e)
    {
      frmAbout frmabout = new frmAbout();
      frmabout.ShowDialog();
    }

    /// <summary>
    /// Asks the same confirmation as btnExit_Click, and answering No cancels the close. Otherwise
    /// the timer stops and the previous page is shown.
    /// </summary>
    private void Form2_FormClosing(object sender, FormClosingEventArgs e) {     
      if(btnProgram.Enabled) {
        if(MessageBox.Show(Program.Traduci(55, "Uscire senza programmare?"), Program.Traduci(0, "Esci"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
          btnProgram.Enabled = false;
          timerTemp.Stop();
          FormState.PreviousPage.Show();
          Hide();
          FormState.PreviousPage = this;
        } else { 
          e.Cancel = true;
        }
      } else {
        timerTemp.Stop();
        FormState.PreviousPage.Show();
        Hide();
        FormState.PreviousPage = this;
      }
    }

    private async void StatusbarTemp_Click(object sender, EventArgs e) {
      // A stopped timer means a serial operation holds the port.
      if(!timerTemp.Enabled)
        return;
      timerTemp.Stop();
      await GetTemp();
      timerTemp.Start();
    }

    /// <summary>
    /// Does nothing while the timer is stopped, as the temperature label does. Unlike that label,
    /// it leaves the timer running during the read.
    /// </summary>
    private async void StatusbarSw_ClickAsync(object sender, EventArgs e) {
      if(!timerTemp.Enabled)
        return;
      await GetSw();
    }

    /// <summary>
    /// Encodes a bitmap as PNG bytes for the PDF header logos.
    /// </summary>
    public static byte[] ExtractResource(Bitmap image) {
      MemoryStream ms = new MemoryStream();
      image.Save(ms, ImageFormat.Png);
      if(ms == null)
        return null;
      return ms.ToArray();
    }
    /// <summary>
    /// The image source is named by its "base64:" text, so one picture is kept once in the PDF.
    /// </summary>
    static private ImageSource.IImageSource Base64FromByteArray(byte[] image) {      
      // ImageSourceImpl is a static setting of the library. It is assigned once for the process,
      // using ImageSharp to decode the image bytes; 75 is passed below as the quality argument.
      if(ImageSource.ImageSourceImpl == null)
        ImageSource.ImageSourceImpl = new PdfSharpCore.Utils.ImageSharpImageSource<SixLabors.ImageSharp.PixelFormats.Rgba32>();
      return ImageSource.FromBinary("base64:" + Convert.ToBase64String(image), () => image, 75);
    }
    /// <summary>
    /// Shared by CreateDocument and its helpers, which must run in the order DefineStyles,
    /// CreatePage, FillContent. The page uses the named styles, and CreatePage creates the table
    /// that FillContent fills.
    /// </summary>
    static Document document;
    /// <summary>
    /// Builds a fresh document on each call, replacing the static document and table.
    /// </summary>
    public Document CreateDocument() {
      // Create a new MigraDoc _document
      document = new Document();
      document.Info.Title = "Report X-PROG";
      document.Info.Author = "X-Prog";
      DefineStyles();
      CreatePage();
      FillContent();
      return document;
    }
    /// <summary>
    /// Sets Calibri as the base font and adds tab stops to the header and footer styles. It also
    /// defines the "Table" (9 pt) and "Reference" styles that CreatePage assigns by name.
    /// </summary>
    private void DefineStyles() {
      // Get the predefined style Normal.
      document.Styles[StyleNames.Normal].Font.Name = "Calibri";
      document.Styles[StyleNames.Header].ParagraphFormat.AddTabStop("16cm", TabAlignment.Right);
      document.Styles[StyleNames.Footer].ParagraphFormat.AddTabStop("8cm", TabAlignment.Center);

      // Create a new style called Table based on style Normal
      Style style = document.Styles.AddStyle("Table", StyleNames.Normal);
      style.Font.Name = "Calibri";
      style.Font.Size = 9;

      // Create a new style called Reference based on style Normal
      Style style2 = document.Styles.AddStyle("Reference", StyleNames.Normal);
      style2.ParagraphFormat.SpaceBefore = "5mm";
      style2.ParagraphFormat.SpaceAfter = "5mm";
      style2.ParagraphFormat.TabStops.AddTabStop("16cm", TabAlignment.Right);
    }
    /// <summary>
    /// Lays out the single section. It adds a centred footer line and two header logos, the
    /// branding one on the right and the fixed one on the left, both 2.5 cm high and wrapping
    /// through text. Then come the title, a line with the record count and print date, and the
    /// table with its header row. The legend is added after the table; FillContent only adds rows
    /// to that table, so the legend still ends up below all of them.
    /// </summary>
    private void CreatePage() {      
      // Each MigraDoc _document needs at least one section.
      Section section = document.AddSection();

      /************************** FOOTER ***************************/
      // Create footer
      Paragraph _paragraph = section.Footers.Primary.AddParagraph();
      _paragraph.AddText("WelroLor S.p.A. via Esempio, 1 - 00000 Esempio (XX) Italy Tel. +39 000 00.00.000");
      _paragraph.Format.Font.Size = 9;
      _paragraph.Format.Alignment = ParagraphAlignment.Center;
      
      /************************** HEADER ***************************/
      ImageSource.IImageSource logo = null;
      if(Properties.Settings.Default.isSyririo) {
        logo = Base64FromByteArray(ExtractResource(Properties.Resources.syririo));
      }
      else if(Properties.Settings.Default.isWelroLor) {
        logo = Base64FromByteArray(ExtractResource(Properties.Resources.welrolor));
      }
      Image image2 = section.Headers.Primary.AddImage(logo);
      image2.Height = "2.5cm";
      image2.LockAspectRatio = true;
      image2.RelativeVertical = RelativeVertical.Line;
      image2.RelativeHorizontal = RelativeHorizontal.Margin;
      image2.Top = ShapePosition.Top;
      image2.Left = ShapePosition.Right;
      image2.WrapFormat.Style = WrapStyle.Through;

      Image image = section.Headers.Primary.AddImage(Base64FromByteArray(ExtractResource(Properties.Resources.X_Prog_logo)));
      image.Height = "2.5cm";
      image.LockAspectRatio = true;
      image.RelativeVertical = RelativeVertical.Line;
      image.RelativeHorizontal = RelativeHorizontal.Margin;
      image.Top = ShapePosition.Top;
      image.Left = ShapePosition.Left;
      image.WrapFormat.Style = WrapStyle.Through;
      /************************** CONTENT ***************************/
      Paragraph paragraph2 = section.AddParagraph();
      paragraph2.AddFormattedText(Program.Traduci(56, "REPORT DI PROGRAMMAZIONE"), TextFormat.Italic);
      paragraph2.Format.SpaceBefore = "3cm";
      paragraph2.Format.Font.Name = "Calibri";
      paragraph2.Format.Alignment = ParagraphAlignment.Center;
      paragraph2.Format.Font.Size = 24;


      Paragraph paragraph = section.AddParagraph();
      paragraph.Format.SpaceBefore = "3cm";
      paragraph.Style = "Reference";
      // The count comes from array, the last configuration read or programmed, not from the grid.
      paragraph.AddFormattedText(Program.Traduci(35, "Filtri in uso") + ": " + array.Count + "/32");
      paragraph.AddTab();
      paragraph.AddText(Program.Traduci(57, "Programmazione del") + " ");
      // The date field is filled in when the document is rendered, in day.month.year form.
      paragraph.AddDateField("dd.MM.yyyy");
      paragraph.Format.Font.Size = 12;

      table = section.AddTable();
      table.Style = "Table";
      table.Borders.Color = Colors.Black;
      table.Borders.Width = 0.25;
      table.Borders.Left.Width = 0.5;
      table.Borders.Right.Width = 0.5;
      table.Rows.LeftIndent = 0;

      table.AddColumn("4cm").Format.Alignment = ParagraphAlignment.Center;
      table.AddColumn("13cm").Format.Alignment = ParagraphAlignment.Right;

      Row row = table.AddRow();
      row.HeadingFormat = true;
      row.Format.Alignment = ParagraphAlignment.Center;
      row.Format.Font.Bold = true;
      // The header shading uses the grid stripe colours #f6adb1 and #84C1E9, written as RGB.
      if(Properties.Settings.Default.isWelroLor)
        row.Shading.Color = new MigraDocCore.DocumentObjectModel.Color(246, 173, 177);
      else if(Properties.Settings.Default.isSyririo)
        row.Shading.Color = new MigraDocCore.DocumentObjectModel.Color(132, 193, 233);
      row.Height = "1.5cm";
      row.Format.Alignment = ParagraphAlignment.Center;
      row.VerticalAlignment = VerticalAlignment.Center;
      row.Format.Font.Size = 12;
      row.Format.Font.Bold = false;
      row.Cells[0].AddParagraph(Program.Traduci(58, "Ingresso"));
      row.Cells[1].AddParagraph(Program.Traduci(59, "Canali"));
      // SetEdge(0, 0, 2, 1) draws a 0.75 pt box around both cells of row 0.
      table.SetEdge(0, 0, 2, 1, Edge.Box, BorderStyle.Single, 0.75);
      Paragraph paragraph3 = section.AddParagraph();
      paragraph3.AddText("* " + Program.Traduci(33, "Non aggregare"));
      paragraph3.Format.SpaceBefore = "0.5cm";
      paragraph3.Format.Font.Name = "Calibri";
      paragraph3.Format.Alignment = ParagraphAlignment.Right;
      paragraph3.Format.Font.Size = 12;
    }

    /// <summary>
    /// Created by CreatePage and filled row by row in FillContent.
    /// </summary>
    static Table table;
    /// <summary>
    /// Adds one row per input 1 to 4, listing its channels from the grid rather than from array.
    /// Aggregated channels are grouped into runs shown with '÷', split wherever a non-aggregated
    /// channel falls, and each non-aggregated number gets a '*'. "B III" comes first as "B III*"
    /// because row 0 is scanned first. An input with no channels shows "-", and long texts are
    /// broken into lines.
    /// </summary>
    private void FillContent()
    {
      // In MigraDoc you can specify row and column attributs directly after you created them.

      for(int i = 1; i <= 4; i++)
      {
        Row row = table.AddRow();
        row.TopPadding = 1.5;
        row.Format.Font.Size = 12;
        row.Height = "1.5cm";
        row.Format.Alignment = ParagraphAlignment.Center;
        row.VerticalAlignment = VerticalAlignment.Center;
        row.Cells[0].Shading.Color = Colors.White;
        row.Cells[0].AddParagraph(i.ToString());

        Paragraph pos = row.Cells[1].AddParagraph();
        List<int> channel_input = new List<int>();
        List<int> channel_nonaggr = new List<int>();
        string str_channel = "";
        foreach(DataGridViewRow dataRow in dataGridView1.Rows)
        {
          bool b3 = false;
          // The cast needs every cell to hold a bool, which the constructor and UpdateView set for
          // every row.
          bool b = (bool)dataRow.Cells["IN" + i].Value;
          string c = dataRow.Cells[0].Value.ToString();

          if(b)
          {
            if(c == "B III")
            {
              str_channel += "B III*,";
              b3 = true;
            } else
              channel_input.Add(Convert.ToInt32(c));
            if((bool)dataRow.Cells["non_aggregare"].Value && !b3)
              channel_nonaggr.Add(Convert.ToInt32(c));
          }
        }
        List<object> lists = new List<object>();
        int index = 0;
        List<int> lis = new List<int>();    
        // Splits channel_input at non-aggregated channels. For 21, 22, 23, 24 with 23
        // non-aggregated, lists becomes {21, 22}, {23}, {24}. That prints as "21÷22,23,24," and
        // the '*' step then makes "23*".
        foreach(int item in channel_input) {         
          bool found = true;
          foreach(int item2 in channel_nonaggr) {
            if(item == item2) {
              lists.Add(lis.ToArray()); lists.Add(new int[] { item }); lis.Clear(); found = false;
            }
          }
          if(found) {
            lis.Add(item);
            if(index == channel_input.Count() - 1) {
              lists.Add(lis.ToArray()); lis.Clear();
            }
          }
          index++;
        }
        foreach(int[] list in lists) {
          if(list.Length > 0) {
            str_channel += GetRangeString(list.ToArray()).Replace('-', '÷') + ",";
          }
        }
        if(str_channel == "")
          str_channel = "-";
        foreach(int nc in channel_nonaggr) {
          str_channel = str_channel.Replace(nc.ToString(), nc.ToString() + "*");
        }
        int ns = 0;
        int len = str_channel.Length;
        // Text longer than 59 characters is cut after the first comma found 54 to 59 characters
        // past the current start. A 70-character text with a comma at offset 56 gives a
        // 57-character line, then the remaining 13 characters.
        while(len > 59) {
          int totake = str_channel.IndexOf(',', ns + 54, 6) - ns + 1;
          string substr = str_channel.Substring(ns, totake);
          pos.AddFormattedText(substr);
          pos.AddLineBreak();
          ns += totake; 
          len -= substr.Length;
        }
        pos.AddFormattedText(str_channel.Substring(ns).TrimEnd(','));
        // Draws a 1 pt box around the row just added.
        table.SetEdge(0, table.Rows.Count - 1, 2, 1, Edge.Box, BorderStyle.Single, 1);
      }
    }
    /// <summary>
    /// Renders the whole report before asking where to save it. After saving, it offers to open the
    /// file with the system's default program.
    /// </summary>
    private void Genera_pdf()
    {          
      // Create a renderer for the MigraDoc _document.
      PdfDocumentRenderer pdfRenderer = new PdfDocumentRenderer(true);
      // Associate the MigraDoc _document with a renderer
      Document document = CreateDocument();
      pdfRenderer.Document = document;
      // Layout and render _document to PDF
      pdfRenderer.RenderDocument();

      saveFileDialogPdf.FileName = "Report X-PROG";
      if(saveFileDialogPdf.ShowDialog() == DialogResult.OK)
      {
        string fileName = saveFileDialogPdf.FileName;
        // Save the PDF file
        pdfRenderer.PdfDocument.Save(fileName);
        if(MessageBox.Show(Program.Traduci(60, "Report di programmazione salvato. Aprirlo?"), Program.Traduci(61, "Apri file?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes) {
          Process.Start(fileName);
        }
      }
    }

    private void btnGenPDf_Click(object sender, EventArgs e) {
      Genera_pdf();
    }
    /// <summary>
    /// Clicking an input or non-aggregate column header toggles the whole column. If every row is
    /// already ticked, or the counter is above 32, the column is cleared. Otherwise each row is
    /// ticked and, for an input column, that row's other inputs are cleared. The counter is
    /// recomputed after each row, and the loop stops once it exceeds 32. Finally the "B III"
    /// non-aggregate tick is restored.
    /// </summary>
    private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
      cellValue= false;
      dataGridView1.CurrentCell = dataGridView1.Rows[0].Cells[0];
      int colIndex = e.ColumnIndex;
      Color aggr = Color.Green;
      Color nonaggr = Color.Orange;

      // Indices 1 to 4 are IN4 to IN1 in column order, and 5 is non_aggregare. The label column 0
      // is ignored.
      if(colIndex >= 1 && colIndex <= 5)
      {
        bool check = true;
        foreach(DataGridViewRow row in dataGridView1.Rows)
        {
          if(Convert.ToBoolean(row.Cells[colIndex].Value) == false)
            check = false;
        }
        if(Convert.ToInt32(statusbarTP.Text.Substring(0, statusbarTP.Text.IndexOf('/'))) > 32)
          check = true;
        foreach(DataGridViewRow row in dataGridView1.Rows)
        {
          if(!check)
          {
            row.Cells[colIndex].Value = true;
            if(colIndex >= 1 && colIndex <= 4)
            {
              row.Cells[colIndex].Style.BackColor = aggr;
              row.Cells[colIndex].Style.SelectionBackColor = aggr;
              for(int i = 1; i <= 4; i++)
              {
                if(i != colIndex)
                {
                  row.Cells[i].Value = false;
                  row.Cells[i].Style.BackColor = row.Cells[0].Style.BackColor;
                  row.Cells[i].Style.SelectionBackColor = row.Cells[0].Style.BackColor;
                }
              }
            }
            if(colIndex == 5)
            {
              row.Cells[colIndex].Style.BackColor = nonaggr;
              row.Cells[colIndex].Style.SelectionBackColor = nonaggr;
            }
          }
          else
          {
            row.Cells[colIndex].Value = false;
            row.Cells[colIndex].Style.BackColor = row.Cells[0].Style.BackColor;
            row.Cells[colIndex].Style.SelectionBackColor = row.Cells[0].Style.BackColor;
          }
          statusbarTP.Text = CalcolaFiltri().Count() + "/32";
          if(Convert.ToInt32(statusbarTP.Text.Substring(0, statusbarTP.Text.IndexOf('/'))) > 32)
            break;
        }
        dataGridView1.Rows[0].Cells[5].Value = true;
        dataGridView1.Rows[0].Cells[5].Style.BackColor = Color.Orange;
        dataGridView1.Rows[0].Cells[5].Style.SelectionBackColor = Color.Orange;
      }
      cellValue = true;
    }
    /// <summary>
    /// Commits the edit at once so the new check value can be read. It colours the non-aggregate
    /// cell orange when ticked, or back to the row's label colour when not, then refreshes the
    /// counter.
    /// </summary>
    private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
      if(ready && cellValue) {
        // Under Mono, CommitEdit raises CellValueChanged again; cellValue keeps it out of here.
        cellValue = false;
        dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        cellValue = true;
        int colIndex = e.ColumnIndex;
        int rowIndex = e.RowIndex;
        Color nonaggr = Color.Orange;
        Color bkcolor_aggr = dataGridView1.Rows[rowIndex].Cells[0].Style.BackColor;
        if(colIndex == 5)
        {
          if((bool)dataGridView1.Rows[rowIndex].Cells[colIndex].Value)
          {
            dataGridView1.Rows[rowIndex].Cells[colIndex].Style.BackColor = nonaggr;
            dataGridView1.Rows[rowIndex].Cells[colIndex].Style.SelectionBackColor = nonaggr;
          }
          else
          {
            dataGridView1.Rows[rowIndex].Cells[colIndex].Style.BackColor = bkcolor_aggr;
            dataGridView1.Rows[rowIndex].Cells[colIndex].Style.SelectionBackColor = bkcolor_aggr;
          }
        }
        statusbarTP.Text = CalcolaFiltri().Count() + "/32";
      }
    }    
    /// <summary>
    /// Clicking an input box clears and uncolours the row's other three inputs and greens the
    /// clicked column; a row left with no input is uncoloured. The grid's records are then compared
    /// with array, in order. If they are equal the device already matches, so Program is disabled
    /// and the report enabled. If they differ, Program is enabled only while the counter is 32 or
    /// less.
    /// </summary>
    private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e) {
      if(ready) {
        dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        try {
          int rowIndex = e.RowIndex;
          int colIndex = e.ColumnIndex;
          Color bkcolor = dataGridView1.Rows[rowIndex].Cells[0].Style.BackColor;
          Color aggr = Color.Green;
          int cont = 0;
          for(int i = 1; i <= 4; i++) {
            if((bool)dataGridView1.Rows[rowIndex].Cells[i].Value)
              cont++;
          }
          if(cont == 0) {
            for(int i = 1; i <= 4; i++) {
              dataGridView1.Rows[rowIndex].Cells[i].Style.BackColor = bkcolor;
              dataGridView1.Rows[rowIndex].Cells[i].Style.SelectionBackColor = bkcolor;
            }
            dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex].Cells[0];
            statusbarTP.Text = CalcolaFiltri().Count() + "/32";
          } else if(colIndex >= 1 && colIndex <= 4) {
            for(int i = 1; i <= 4; i++) {
              if(i != colIndex) {
                dataGridView1.Rows[rowIndex].Cells[i].Value = false;
                dataGridView1.Rows[rowIndex].Cells[i].Style.BackColor = bkcolor;
                dataGridView1.Rows[rowIndex].Cells[i].Style.SelectionBackColor = bkcolor;
              } else {
                dataGridView1.Rows[rowIndex].Cells[i].Style.BackColor = aggr;
                dataGridView1.Rows[rowIndex].Cells[i].Style.SelectionBackColor = aggr;
              }
            }
          }
          statusbarTP.Text = CalcolaFiltri().Count() + "/32";
        } catch { }
        List<object> filtri_app = CalcolaFiltri();
        bool uguali = true;
        int i2 = 0;
        if(filtri_app.Count != array.Count) {
          uguali = false;
        } else if(filtri_app.Count > 0) {
          foreach(int[] item in array) {
            int[] intArry = (int[])filtri_app[i2];
            if(!(item.SequenceEqual(intArry))) {
              uguali = false;
              break;
            }
            i2++;
          }
        }
        if(uguali)
        {
          btnProgram.Enabled = false;
          programmaToolStripMenuItem.Enabled = false;
          btnGenPdf.Enabled = true;
          generaReportDiConfigurazioneToolStripMenuItem.Enabled = true;
        } else {
          if(Convert.ToInt32(statusbarTP.Text.Substring(0, statusbarTP.Text.IndexOf('/'))) <= 32) {
            btnProgram.Enabled = true;
            programmaToolStripMenuItem.Enabled = true;
          }
          btnGenPdf.Enabled = false;
          generaReportDiConfigurazioneToolStripMenuItem.Enabled = false;
        }
      }
    }

    /// <summary>
    /// Colours the counter by fill level: 0 to 11 green, 12 to 20 orange, 21 to 32 orange-red, and
    /// above 32 red with Program disabled. The text must start with a number followed by '/', as
    /// every assignment in this form writes it.
    /// </summary>
    private void statusbarTP_TextChanged(object sender, EventArgs e) {
      if(ready) {
        int val = Convert.ToInt32(statusbarTP.Text.Substring(0, statusbarTP.Text.IndexOf('/')));
        if(val >= 0 && val <= 11)
        {
          statusbarTP.ForeColor = Color.Green;
        }
        else if(val >= 12 && val <= 20)
        {
          statusbarTP.ForeColor = Color.Orange;
        }
        else if(val >= 21 && val <= 32)
        {
          statusbarTP.ForeColor = Color.OrangeRed;
        }
        else if(val > 32)
        {
          statusbarTP.ForeColor = Color.Red;
          btnProgram.Enabled = false;
          programmaToolStripMenuItem.Enabled = false;
          if(filtri_usati_old <= 32)
            MessageBox.Show(Program.Traduci(62, "È stato raggiunto il limite di 32 filtri. Non è possibile inserire altri filtri."), Program.Traduci(63, "Limite filtri"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        filtri_usati_old = val;
      }
    }
    /// <summary>
    /// Counts logo clicks. Every fifth click shows a message and resets the count to 0.
    /// </summary>
    int click = 0;

    private void pictureLogo_Click(object sender, EventArgs e) {
      click++;
      if(click == 5) {
        click = 0;
        MessageBox.Show("E cosa ti aspettavi scusa?\n Sono troppo pigro per easter egg seri ahahaah");
      }
    }

    /// <summary>
    /// Runs every 500 ms. While Program is enabled it gives the button a yellow flat look with a
    /// goldenrod border; once Program is disabled it restores the standard look.
    /// </summary>
    private void timerBlink_Tick(object sender, EventArgs e) {
      if(btnProgram.Enabled) {
        if(btnProgram.BackColor == Color.Goldenrod) {
          btnProgram.BackColor = SystemColors.ButtonFace;
          btnProgram.UseVisualStyleBackColor = true;
        } else {
          btnProgram.BackColor = Color.Yellow;
          btnProgram.FlatStyle = FlatStyle.Flat;
          btnProgram.FlatAppearance.BorderColor = Color.Goldenrod;
          btnProgram.FlatAppearance.BorderSize = 1;
        }
      } else {
        btnProgram.BackColor = SystemColors.ButtonFace;
        btnProgram.ForeColor = new Color();
        btnProgram.FlatStyle = FlatStyle.Standard;
        btnProgram.UseVisualStyleBackColor = true;
      }

    }

    /// <summary>
    /// Probes with "I;0;" for up to 11 polls of 200 ms. An "ERRORE!" reply means the programmer
    /// lacks the function. Any other outcome, including no reply, stops the timer and opens frmScan
    /// modally with the port closed. After that form closes, the slots are read again and the timer
    /// restarts.
    /// </summary>
    private async void btnScanPot_ClickAsync(object sender, EventArgs e) {      
      Open_serial();
      Send_serial("I;0;");
      string[] data = new string[3];
      int i = 0;
      while(data[0] != "I" && data[0] != "ERRORE!") {
        data = Read_serial().Split(';');
        await Task.Delay(200);
        if(data.Count() < 3)
          data = new string[3];
        i++;
        if(i > 10) { 
          break;
        }
      }
      Close_serial();
      if(data[0] == "ERRORE!") {
        MessageBox.Show(Program.Traduci(65, "Il programmatore in uso non supporta questa funzione."), Program.Traduci(64, "Errore"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
      } else {
        timerTemp.Stop();
        Close_serial();
        frmScan frmScan = new frmScan();
        frmScan.ShowDialog();
        await ReadMemory();
        timerTemp.Start();
      }
    }

    /// <summary>
    /// Each language entry unchecks the others, points Program.FILE_LINGUA to its file and
    /// reapplies the texts. Choosing the entry that is already ticked does nothing.
    /// </summary>
    private void italianoToolStripMenuItem_Click(object sender, EventArgs e) {
      if(!italianoToolStripMenuItem.Checked) {
        italianoToolStripMenuItem.Checked = true;
        ingleseToolStripMenuItem.Checked = false;
        franceseToolStripMenuItem.Checked = false;
        tedescoToolStripMenuItem.Checked = false;
        croatoToolStripMenuItem.Checked = false;
        Program.FILE_LINGUA = "lang\\it.txt";        
        ApplicaTraduzioni();
      }
    }
    private void ingleseToolStripMenuItem_Click(object sender, EventArgs e) {
      if(!ingleseToolStripMenuItem.Checked) {
        italianoToolStripMenuItem.Checked = false;
        ingleseToolStripMenuItem.Checked = true;
        franceseToolStripMenuItem.Checked = false;
        tedescoToolStripMenuItem.Checked = false;
        croatoToolStripMenuItem.Checked = false;
        Program.FILE_LINGUA = "lang\\en.txt";
        ApplicaTraduzioni();
      }
    }

    private void franceseToolStripMenuItem_Click(object sender, EventArgs e) {
      if(!franceseToolStripMenuItem.Checked) {
        italianoToolStripMenuItem.Checked = false;
        ingleseToolStripMenuItem.Checked = false;
        franceseToolStripMenuItem.Checked = true;
        tedescoToolStripMenuItem.Checked = false;
        croatoToolStripMenuItem.Checked = false;
        Program.FILE_LINGUA = "lang\\fr.txt";
        ApplicaTraduzioni();
      }
    }
    private void tedescoToolStripMenuItem_Click(object sender, EventArgs e) {
      if(!tedescoToolStripMenuItem.Checked) {
        italianoToolStripMenuItem.Checked = false;
        ingleseToolStripMenuItem.Checked = false;
        franceseToolStripMenuItem.Checked = false;
        tedescoToolStripMenuItem.Checked = true;
        croatoToolStripMenuItem.Checked = false;
        Program.FILE_LINGUA = "lang\\de.txt";
        ApplicaTraduzioni();
      }
    }
    private void croatoToolStripMenuItem_Click(object sender, EventArgs e) {
      if(!croatoToolStripMenuItem.Checked) {
        italianoToolStripMenuItem.Checked = false;
        ingleseToolStripMenuItem.Checked = false;
        franceseToolStripMenuItem.Checked = false;
        tedescoToolStripMenuItem.Checked = false;
        croatoToolStripMenuItem.Checked = true;
        Program.FILE_LINGUA = "lang\\hr.txt";
        ApplicaTraduzioni();
      }
    }

    /// <summary>
    /// Opens the manual PDF that matches the active branding setting and language. Croatian has no
    /// entry here, and a failure to start the viewer is ignored.
    /// </summary>
    private void manualeToolStripMenuItem_Click(object sender, EventArgs e) {
      try {
        if(Properties.Settings.Default.isWelroLor) {
          if(Program.FILE_LINGUA == "lang\\it.txt") {
            Process.Start("manuali\\83840PRG_ita.pdf");
          }
          else if(Program.FILE_LINGUA == "lang\\fr.txt") {
            Process.Start("manuali\\83840PRG_fr.pdf");
          }
          else if(Program.FILE_LINGUA == "lang\\de.txt") {
            Process.Start("manuali\\83840PRG_de.pdf");
          }
          else if(Program.FILE_LINGUA == "lang\\en.txt") {
            Process.Start("manuali\\83840PRG_en.pdf");
          }
        }
        else if(Properties.Settings.Default.isSyririo) {
          if(Program.FILE_LINGUA == "lang\\it.txt") {
            Process.Start("manuali\\XProg_ita.pdf");
          }
          else if(Program.FILE_LINGUA == "lang\\fr.txt") {
            Process.Start("manuali\\XProg_fr.pdf");
          }
          else if(Program.FILE_LINGUA == "lang\\de.txt") {
            Process.Start("manuali\\XProg_de.pdf");
          }
          else if(Program.FILE_LINGUA == "lang\\en.txt") {
            Process.Start("manuali\\XProg_en.pdf");
          }
        }
      } catch(Exception) { }
    }

    /// <summary>
    /// Passes each current text to Program.Traduci with its number. Menu texts get a '&amp;'
    /// prefix, which makes their first letter the access key. cellValue is cleared meanwhile, as in
    /// the other bulk updates.
    /// </summary>
    void ApplicaTraduzioni() {
      cellValue = false;
      apriToolStripMenuItem.Text = "&" + Program.Traduci(1, apriToolStripMenuItem.Text);
      salvaToolStripMenuItem.Text = "&" + Program.Traduci(21, salvaToolStripMenuItem.Text);
      generaReportDiConfigurazioneToolStripMenuItem.Text = "&" + Program.Traduci(22, generaReportDiConfigurazioneToolStripMenuItem.Text);
      chiudiToolStripMenuItem.Text = "&" + Program.Traduci(0, chiudiToolStripMenuItem.Text);
      operazioniToolStripMenuItem.Text = "&" + Program.Traduci(23, operazioniToolStripMenuItem.Text);
      programmaToolStripMenuItem.Text = "&" + Program.Traduci(24, programmaToolStripMenuItem.Text);
      rileggiConfigurazioneToolStripMenuItem.Text = "&" + Program.Traduci(25, rileggiConfigurazioneToolStripMenuItem.Text);
      resetToolStripMenuItem.Text = "&" + Program.Traduci(26, resetToolStripMenuItem.Text);
      linguaToolStripMenuItem.Text = "&" + Program.Traduci(2, linguaToolStripMenuItem.Text);
      italianoToolStripMenuItem.Text = "&" + Program.Traduci(3, italianoToolStripMenuItem.Text); 
      ingleseToolStripMenuItem.Text = "&" + Program.Traduci(4, ingleseToolStripMenuItem.Text); 
      franceseToolStripMenuItem.Text = "&" + Program.Traduci(5, franceseToolStripMenuItem.Text);
      tedescoToolStripMenuItem.Text = "&" + Program.Traduci(6, tedescoToolStripMenuItem.Text);
      croatoToolStripMenuItem.Text = "&" + Program.Traduci(66, croatoToolStripMenuItem.Text);
      manualeToolStripMenuItem.Text = "&" + Program.Traduci(7, manualeToolStripMenuItem.Text);
      informazioniSuToolStripMenuItem.Text = "&" + Program.Traduci(8, informazioniSuToolStripMenuItem.Text);
      btnProgram.Text = Program.Traduci(24, btnProgram.Text);
      btnUpdate.Text = Program.Traduci(27, btnUpdate.Text);
      btnDeleteMem.Text = Program.Traduci(26, btnDeleteMem.Text);
      btnSaveFile.Text = Program.Traduci(28, btnSaveFile.Text);
      btnOpenFile.Text = Program.Traduci(29, btnOpenFile.Text);
      btnGenPdf.Text = Program.Traduci(30, btnGenPdf.Text);
      btnScanPot.Text = Program.Traduci(31, btnScanPot.Text);
      dataGridView1.Columns["Canale"].HeaderText = Program.Traduci(32, dataGridView1.Columns["Canale"].HeaderText);
      dataGridView1.Columns["non_aggregare"].HeaderText = Program.Traduci(33, dataGridView1.Columns["non_aggregare"].HeaderText);
      toolStripStatusLabel1.Text = Program.Traduci(34, toolStripStatusLabel1.Text);
      toolStripStatusLabel5.Text = Program.Traduci(35, toolStripStatusLabel5.Text);
      cellValue = true;
    }

    /// <summary>
    /// Disposing components also disposes the serial port and both timers, because they were
    /// created with it as their container.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the designer layout. Grid columns are added as label, IN4, IN3, IN2, IN1,
    /// non_aggregare, so cell index 1 is IN4 and 4 is IN1. timerTemp gets a 10-second interval but
    /// stays off until Async_Load starts it, while timerBlink starts enabled at 500 ms. Menu items
    /// reuse the button handlers, and the grid edits on enter and allows no added or deleted rows.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form2));
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
      this.btnUpdate = new Button();
      this.btnProgram = new Button();
      this.btnDeleteMem = new Button();
      this.btnGenPdf = new Button();
      this.btnOpenFile = new Button();
      this.btnSaveFile = new Button();
      this.openFileDialog1 = new OpenFileDialog();
      this.saveFileDialog1 = new SaveFileDialog();
      this.statusStrip1 = new StatusStrip();
      this.toolStripStatusLabel1 = new ToolStripStatusLabel();
      this.statusbarComPort = new ToolStripStatusLabel();
      this.toolStripStatusLabel3 = new ToolStripStatusLabel();
      this.statusbarTemp = new ToolStripStatusLabel();
      this.toolStripStatusLabel4 = new ToolStripStatusLabel();
      this.statusbarSw = new ToolStripStatusLabel();
      this.toolStripStatusLabel5 = new ToolStripStatusLabel();
      this.statusbarTP = new ToolStripStatusLabel();
      this.toolStripStatusLabel2 = new ToolStripStatusLabel();
      this.statusbarget = new ToolStripStatusLabel();
      this.serialPort1 = new SerialPort(this.components);
      this.timerTemp = new System.Windows.Forms.Timer(this.components);
      this.menuStrip1 = new MenuStrip();
      this.fileToolStripMenuItem = new ToolStripMenuItem();
      this.apriToolStripMenuItem = new ToolStripMenuItem();
      this.salvaToolStripMenuItem = new ToolStripMenuItem();
      this.generaReportDiConfigurazioneToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.chiudiToolStripMenuItem = new ToolStripMenuItem();
      this.operazioniToolStripMenuItem = new ToolStripMenuItem();
      this.programmaToolStripMenuItem = new ToolStripMenuItem();
      this.rileggiConfigurazioneToolStripMenuItem = new ToolStripMenuItem();
      this.resetToolStripMenuItem = new ToolStripMenuItem();
      this.linguaToolStripMenuItem = new ToolStripMenuItem();
      this.italianoToolStripMenuItem = new ToolStripMenuItem();
      this.ingleseToolStripMenuItem = new ToolStripMenuItem();
      this.franceseToolStripMenuItem = new ToolStripMenuItem();
      this.tedescoToolStripMenuItem = new ToolStripMenuItem();
      this.croatoToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem1 = new ToolStripMenuItem();
      this.manualeToolStripMenuItem = new ToolStripMenuItem();
      this.informazioniSuToolStripMenuItem = new ToolStripMenuItem();
      this.pictureLogo = new PictureBox();
      this.dataGridView1 = new DataGridView();
      this.Canale = new DataGridViewTextBoxColumn();
      this.IN4 = new DataGridViewCheckBoxColumn();
      this.IN3 = new DataGridViewCheckBoxColumn();
      this.IN2 = new DataGridViewCheckBoxColumn();
      this.IN1 = new DataGridViewCheckBoxColumn();
      this.non_aggregare = new DataGridViewCheckBoxColumn();
      this.panel1 = new Panel();
      this.btnScanPot = new Button();
      this.panel2 = new Panel();
      this.pictureBox1 = new PictureBox();
      this.saveFileDialogPdf = new SaveFileDialog();
      this.pnlProgress = new Panel();
      this.picProgress = new PictureBox();
      this.lblProgressPerc = new Label();
      this.progressBar = new ProgressBar();
      this.lblOperazione = new Label();
      this.timerBlink = new System.Windows.Forms.Timer(this.components);
      this.statusStrip1.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      ((ISupportInitialize)(this.pictureLogo)).BeginInit();
      ((ISupportInitialize)(this.dataGridView1)).BeginInit();
      this.panel1.SuspendLayout();
      ((ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.pnlProgress.SuspendLayout();
      ((ISupportInitialize)(this.picProgress)).BeginInit();
      this.SuspendLayout();
      // 
      // btnUpdate
      // 
      resources.ApplyResources(this.btnUpdate, "btnUpdate");
      this.btnUpdate.Image = Properties.Resources.download;
      this.btnUpdate.Name = "btnUpdate";
      this.btnUpdate.UseVisualStyleBackColor = true;
      this.btnUpdate.Click += new EventHandler(this.BtnUpdate_Click);
      // 
      // btnProgram
      // 
      resources.ApplyResources(this.btnProgram, "btnProgram");
      this.btnProgram.FlatAppearance.BorderSize = 0;
      this.btnProgram.Image = Properties.Resources.upload;
      this.btnProgram.Name = "btnProgram";
      this.btnProgram.UseVisualStyleBackColor = true;
      this.btnProgram.Click += new EventHandler(this.BtnProgram_Click);
      // 
      // btnDeleteMem
      // 
      resources.ApplyResources(this.btnDeleteMem, "btnDeleteMem");
      this.btnDeleteMem.Image = Properties.Resources.erase;
      this.btnDeleteMem.Name = "btnDeleteMem";
      this.btnDeleteMem.UseVisualStyleBackColor = true;
      this.btnDeleteMem.Click += new EventHandler(this.BtnDeleteMem_Click);
      // 
      // btnGenPdf
      // 
      resources.ApplyResources(this.btnGenPdf, "btnGenPdf");
      this.btnGenPdf.Image = Properties.Resources.pdf;
      this.btnGenPdf.Name = "btnGenPdf";
      this.btnGenPdf.UseVisualStyleBackColor = true;
      this.btnGenPdf.Click += new EventHandler(this.btnGenPDf_Click);
      // 
      // btnOpenFile
      // 
      resources.ApplyResources(this.btnOpenFile, "btnOpenFile");
      this.btnOpenFile.Image = Properties.Resources.open;
      this.btnOpenFile.Name = "btnOpenFile";
      this.btnOpenFile.UseVisualStyleBackColor = true;
      this.btnOpenFile.Click += new EventHandler(this.BtnOpenFile_Click);
      // 
      // btnSaveFile
      // 
      resources.ApplyResources(this.btnSaveFile, "btnSaveFile");
      this.btnSaveFile.Image = Properties.Resources.save;
      this.btnSaveFile.Name = "btnSaveFile";
      this.btnSaveFile.UseVisualStyleBackColor = true;
      this.btnSaveFile.Click += new EventHandler(this.BtnSaveFile_Click);
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.DefaultExt = "dmx";
      resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.DefaultExt = "dmx";
      resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
      // 
      // statusStrip1
      // 
      this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.statusbarComPort,
            this.toolStripStatusLabel3,
            this.statusbarTemp,
            this.toolStripStatusLabel4,
            this.statusbarSw,
            this.toolStripStatusLabel5,
            this.statusbarTP,
            this.toolStripStatusLabel2,
            this.statusbarget});
      resources.ApplyResources(this.statusStrip1, "statusStrip1");
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.SizingGrip = false;
      // 
      // toolStripStatusLabel1
      // 
      this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
      resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
      // 
      // statusbarComPort
      // 
      this.statusbarComPort.BorderSides = ToolStripStatusLabelBorderSides.Right;
      this.statusbarComPort.Name = "statusbarComPort";
      resources.ApplyResources(this.statusbarComPort, "statusbarComPort");
      // 
      // toolStripStatusLabel3
      // 
      this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
      resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
      // 
      // statusbarTemp
      // 
      this.statusbarTemp.BorderSides = ToolStripStatusLabelBorderSides.Right;
      this.statusbarTemp.Name = "statusbarTemp";
      resources.ApplyResources(this.statusbarTemp, "statusbarTemp");
      this.statusbarTemp.Click += new EventHandler(this.StatusbarTemp_Click);
      // 
      // toolStripStatusLabel4
      // 
      this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
      resources.ApplyResources(this.toolStripStatusLabel4, "toolStripStatusLabel4");
      // 
      // statusbarSw
      // 
      this.statusbarSw.BorderSides = ToolStripStatusLabelBorderSides.Right;
      this.statusbarSw.Name = "statusbarSw";
      resources.ApplyResources(this.statusbarSw, "statusbarSw");
      this.statusbarSw.Click += new EventHandler(this.StatusbarSw_ClickAsync);
      // 
      // toolStripStatusLabel5
      // 
      this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
      resources.ApplyResources(this.toolStripStatusLabel5, "toolStripStatusLabel5");
      // 
      // statusbarTP
      // 
      this.statusbarTP.BorderSides = ToolStripStatusLabelBorderSides.Right;
      this.statusbarTP.Name = "statusbarTP";
      resources.ApplyResources(this.statusbarTP, "statusbarTP");
      this.statusbarTP.TextChanged += new EventHandler(this.statusbarTP_TextChanged);
      // 
      // toolStripStatusLabel2
      // 
      this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
      resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
      // 
      // statusbarget
      // 
      this.statusbarget.Name = "statusbarget";
      resources.ApplyResources(this.statusbarget, "statusbarget");
      // 
      // timerTemp
      // 
      this.timerTemp.Interval = 10000;
      this.timerTemp.Tick += new EventHandler(this.TimerTemp_Tick);
      // 
      // menuStrip1
      // 
      this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.operazioniToolStripMenuItem,
            this.linguaToolStripMenuItem,
            this.toolStripMenuItem1});
      resources.ApplyResources(this.menuStrip1, "menuStrip1");
      this.menuStrip1.Name = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.apriToolStripMenuItem,
            this.salvaToolStripMenuItem,
            this.generaReportDiConfigurazioneToolStripMenuItem,
            this.toolStripSeparator1,
            this.chiudiToolStripMenuItem});
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
      // 
      // apriToolStripMenuItem
      // 
      this.apriToolStripMenuItem.Image = Properties.Resources.open;
      this.apriToolStripMenuItem.Name = "apriToolStripMenuItem";
      resources.ApplyResources(this.apriToolStripMenuItem, "apriToolStripMenuItem");
      this.apriToolStripMenuItem.Click += new EventHandler(this.BtnOpenFile_Click);
      // 
      // salvaToolStripMenuItem
      // 
      this.salvaToolStripMenuItem.Image = Properties.Resources.save;
      this.salvaToolStripMenuItem.Name = "salvaToolStripMenuItem";
      resources.ApplyResources(this.salvaToolStripMenuItem, "salvaToolStripMenuItem");
      this.salvaToolStripMenuItem.Click += new EventHandler(this.BtnSaveFile_Click);
      // 
      // generaReportDiConfigurazioneToolStripMenuItem
      // 
      this.generaReportDiConfigurazioneToolStripMenuItem.Image = Properties.Resources.pdf;
      this.generaReportDiConfigurazioneToolStripMenuItem.Name = "generaReportDiConfigurazioneToolStripMenuItem";
      resources.ApplyResources(this.generaReportDiConfigurazioneToolStripMenuItem, "generaReportDiConfigurazioneToolStripMenuItem");
      this.generaReportDiConfigurazioneToolStripMenuItem.Click += new EventHandler(this.btnGenPDf_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // chiudiToolStripMenuItem
      // 
      this.chiudiToolStripMenuItem.Image = Properties.Resources.exit;
      this.chiudiToolStripMenuItem.Name = "chiudiToolStripMenuItem";
      resources.ApplyResources(this.chiudiToolStripMenuItem, "chiudiToolStripMenuItem");
      this.chiudiToolStripMenuItem.Click += new EventHandler(this.btnExit_Click);
      // 
      // operazioniToolStripMenuItem
      // 
      this.operazioniToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.programmaToolStripMenuItem,
            this.rileggiConfigurazioneToolStripMenuItem,
            this.resetToolStripMenuItem});
      this.operazioniToolStripMenuItem.Name = "operazioniToolStripMenuItem";
      resources.ApplyResources(this.operazioniToolStripMenuItem, "operazioniToolStripMenuItem");
      // 
      // programmaToolStripMenuItem
      // 
      this.programmaToolStripMenuItem.Image = Properties.Resources.upload;
      this.programmaToolStripMenuItem.Name = "programmaToolStripMenuItem";
      resources.ApplyResources(this.programmaToolStripMenuItem, "programmaToolStripMenuItem");
      this.programmaToolStripMenuItem.Click += new EventHandler(this.BtnProgram_Click);
      // 
      // rileggiConfigurazioneToolStripMenuItem
      // 
      this.rileggiConfigurazioneToolStripMenuItem.Image = Properties.Resources.download;
      this.rileggiConfigurazioneToolStripMenuItem.Name = "rileggiConfigurazioneToolStripMenuItem";
      resources.ApplyResources(this.rileggiConfigurazioneToolStripMenuItem, "rileggiConfigurazioneToolStripMenuItem");
      this.rileggiConfigurazioneToolStripMenuItem.Click += new EventHandler(this.BtnUpdate_Click);
      // 
      // resetToolStripMenuItem
      // 
      this.resetToolStripMenuItem.Image = Properties.Resources.erase;
      this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
      resources.ApplyResources(this.resetToolStripMenuItem, "resetToolStripMenuItem");
      this.resetToolStripMenuItem.Click += new EventHandler(this.BtnDeleteMem_Click);
      // 
      // linguaToolStripMenuItem
      // 
      this.linguaToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.italianoToolStripMenuItem,
            this.ingleseToolStripMenuItem,
            this.franceseToolStripMenuItem,
            this.tedescoToolStripMenuItem,
            this.croatoToolStripMenuItem});
      this.linguaToolStripMenuItem.Name = "linguaToolStripMenuItem";
      resources.ApplyResources(this.linguaToolStripMenuItem, "linguaToolStripMenuItem");
      // 
      // italianoToolStripMenuItem
      // 
      this.italianoToolStripMenuItem.Image = Properties.Resources.italy;
      this.italianoToolStripMenuItem.Name = "italianoToolStripMenuItem";
      resources.ApplyResources(this.italianoToolStripMenuItem, "italianoToolStripMenuItem");
      this.italianoToolStripMenuItem.Click += new EventHandler(this.italianoToolStripMenuItem_Click);
      // 
      // ingleseToolStripMenuItem
      // 
      this.ingleseToolStripMenuItem.Image = Properties.Resources.english;
      this.ingleseToolStripMenuItem.Name = "ingleseToolStripMenuItem";
      resources.ApplyResources(this.ingleseToolStripMenuItem, "ingleseToolStripMenuItem");
      this.ingleseToolStripMenuItem.Click += new EventHandler(this.ingleseToolStripMenuItem_Click);
      // 
      // franceseToolStripMenuItem
      // 
      this.franceseToolStripMenuItem.Image = Properties.Resources.france;
      this.franceseToolStripMenuItem.Name = "franceseToolStripMenuItem";
      resources.ApplyResources(this.franceseToolStripMenuItem, "franceseToolStripMenuItem");
      this.franceseToolStripMenuItem.Click += new EventHandler(this.franceseToolStripMenuItem_Click);
      // 
      // tedescoToolStripMenuItem
      // 
      this.tedescoToolStripMenuItem.Image = Properties.Resources.germany;
      this.tedescoToolStripMenuItem.Name = "tedescoToolStripMenuItem";
      resources.ApplyResources(this.tedescoToolStripMenuItem, "tedescoToolStripMenuItem");
      this.tedescoToolStripMenuItem.Click += new EventHandler(this.tedescoToolStripMenuItem_Click);
      // 
      // croatoToolStripMenuItem
      // 
      this.croatoToolStripMenuItem.Image = Properties.Resources.croazia;
      this.croatoToolStripMenuItem.Name = "croatoToolStripMenuItem";
      resources.ApplyResources(this.croatoToolStripMenuItem, "croatoToolStripMenuItem");
      this.croatoToolStripMenuItem.Click += new EventHandler(this.croatoToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.manualeToolStripMenuItem,
            this.informazioniSuToolStripMenuItem});
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
      // 
      // manualeToolStripMenuItem
      // 
      this.manualeToolStripMenuItem.Image = Properties.Resources.manual;
      this.manualeToolStripMenuItem.Name = "manualeToolStripMenuItem";
      resources.ApplyResources(this.manualeToolStripMenuItem, "manualeToolStripMenuItem");
      this.manualeToolStripMenuItem.Click += new EventHandler(this.manualeToolStripMenuItem_Click);
      // 
      // informazioniSuToolStripMenuItem
      // 
      this.informazioniSuToolStripMenuItem.Image = Properties.Resources.help;
      this.informazioniSuToolStripMenuItem.Name = "informazioniSuToolStripMenuItem";
      resources.ApplyResources(this.informazioniSuToolStripMenuItem, "informazioniSuToolStripMenuItem");
      this.informazioniSuToolStripMenuItem.Click += new EventHandler(this.InformazioniSuToolStripMenuItem_Click);
      // 
      // pictureLogo
      // 
      this.pictureLogo.BackColor = Color.Transparent;
      this.pictureLogo.Image = Properties.Resources.welrolor;
      resources.ApplyResources(this.pictureLogo, "pictureLogo");
      this.pictureLogo.Name = "pictureLogo";
      this.pictureLogo.TabStop = false;
      this.pictureLogo.Click += new EventHandler(this.pictureLogo_Click);
      // 
      // dataGridView1
      // 
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.AllowUserToDeleteRows = false;
      this.dataGridView1.AllowUserToResizeRows = false;
      resources.ApplyResources(this.dataGridView1, "dataGridView1");
      this.dataGridView1.BackgroundColor = SystemColors.Control;
      dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = Color.Transparent;
      dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlLightLight;
      dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
      this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Canale,
            this.IN4,
            this.IN3,
            this.IN2,
            this.IN1,
            this.non_aggregare});
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = SystemColors.Window;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = Color.Transparent;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlLight;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
      this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
      this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
      this.dataGridView1.MultiSelect = false;
      this.dataGridView1.Name = "dataGridView1";
      dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = SystemColors.Control;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = SystemColors.Control;
      dataGridViewCellStyle3.SelectionForeColor = SystemColors.WindowText;
      dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
      this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this.dataGridView1.RowHeadersVisible = false;
      dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle4;
      this.dataGridView1.ShowCellErrors = false;
      this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
      this.dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
      this.dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
      // 
      // Canale
      // 
      this.Canale.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
      resources.ApplyResources(this.Canale, "Canale");
      this.Canale.Name = "Canale";
      this.Canale.ReadOnly = true;
      this.Canale.SortMode = DataGridViewColumnSortMode.NotSortable;
      // 
      // IN4
      // 
      this.IN4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.IN4, "IN4");
      this.IN4.Name = "IN4";
      this.IN4.Resizable = DataGridViewTriState.True;
      // 
      // IN3
      // 
      this.IN3.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.IN3, "IN3");
      this.IN3.Name = "IN3";
      this.IN3.Resizable = DataGridViewTriState.True;
      // 
      // IN2
      // 
      this.IN2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.IN2, "IN2");
      this.IN2.Name = "IN2";
      this.IN2.Resizable = DataGridViewTriState.True;
      // 
      // IN1
      // 
      this.IN1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.IN1, "IN1");
      this.IN1.Name = "IN1";
      this.IN1.Resizable = DataGridViewTriState.True;
      // 
      // non_aggregare
      // 
      this.non_aggregare.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      resources.ApplyResources(this.non_aggregare, "non_aggregare");
      this.non_aggregare.Name = "non_aggregare";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.btnScanPot);
      this.panel1.Controls.Add(this.btnGenPdf);
      this.panel1.Controls.Add(this.btnDeleteMem);
      this.panel1.Controls.Add(this.btnSaveFile);
      this.panel1.Controls.Add(this.btnOpenFile);
      this.panel1.Controls.Add(this.btnUpdate);
      this.panel1.Controls.Add(this.panel2);
      this.panel1.Controls.Add(this.btnProgram);
      this.panel1.Controls.Add(this.pictureLogo);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // btnScanPot
      // 
      resources.ApplyResources(this.btnScanPot, "btnScanPot");
      this.btnScanPot.Image = Properties.Resources.signal;
      this.btnScanPot.Name = "btnScanPot";
      this.btnScanPot.UseVisualStyleBackColor = true;
      this.btnScanPot.Click += new EventHandler(this.btnScanPot_ClickAsync);
      // 
      // panel2
      // 
      resources.ApplyResources(this.panel2, "panel2");
      this.panel2.Name = "panel2";
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = Color.Transparent;
      this.pictureBox1.Image = Properties.Resources.X_Prog_logo2;
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      // 
      // saveFileDialogPdf
      // 
      resources.ApplyResources(this.saveFileDialogPdf, "saveFileDialogPdf");
      // 
      // pnlProgress
      // 
      resources.ApplyResources(this.pnlProgress, "pnlProgress");
      this.pnlProgress.BackColor = SystemColors.ButtonHighlight;
      this.pnlProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlProgress.Controls.Add(this.picProgress);
      this.pnlProgress.Controls.Add(this.lblProgressPerc);
      this.pnlProgress.Controls.Add(this.progressBar);
      this.pnlProgress.Controls.Add(this.lblOperazione);
      this.pnlProgress.Name = "pnlProgress";
      // 
      // picProgress
      // 
      this.picProgress.Image = Properties.Resources.download;
      resources.ApplyResources(this.picProgress, "picProgress");
      this.picProgress.Name = "picProgress";
      this.picProgress.TabStop = false;
      // 
      // lblProgressPerc
      // 
      resources.ApplyResources(this.lblProgressPerc, "lblProgressPerc");
      this.lblProgressPerc.BackColor = Color.Transparent;
      this.lblProgressPerc.Cursor = Cursors.AppStarting;
      this.lblProgressPerc.Name = "lblProgressPerc";
      // 
      // progressBar
      // 
      this.progressBar.BackColor = SystemColors.Control;
      this.progressBar.Cursor = Cursors.WaitCursor;
      resources.ApplyResources(this.progressBar, "progressBar");
      this.progressBar.Name = "progressBar";
      // 
      // lblOperazione
      // 
      resources.ApplyResources(this.lblOperazione, "lblOperazione");
      this.lblOperazione.Name = "lblOperazione";
      // 
      // timerBlink
      // 
      this.timerBlink.Enabled = true;
      this.timerBlink.Interval = 500;
      this.timerBlink.Tick += new EventHandler(this.timerBlink_Tick);
      // 
      // Form2
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Controls.Add(this.pnlProgress);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.dataGridView1);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.menuStrip1);
      this.MainMenuStrip = this.menuStrip1;
      this.Name = "Form2";
      this.FormClosing += new FormClosingEventHandler(this.Form2_FormClosing);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      ((ISupportInitialize)(this.pictureLogo)).EndInit();
      ((ISupportInitialize)(this.dataGridView1)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((ISupportInitialize)(this.pictureBox1)).EndInit();
      this.pnlProgress.ResumeLayout(false);
      this.pnlProgress.PerformLayout();
      ((ISupportInitialize)(this.picProgress)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.ComponentModel.IContainer components;
    private PictureBox pictureLogo;
    private Button btnProgram;
    private Button btnDeleteMem;
    private Button btnOpenFile;
    private Button btnUpdate;
    private Button btnSaveFile;
    private OpenFileDialog openFileDialog1;
    private SaveFileDialog saveFileDialog1;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel toolStripStatusLabel1;
    private ToolStripStatusLabel statusbarComPort;
    private ToolStripStatusLabel toolStripStatusLabel3;
    private ToolStripStatusLabel statusbarTemp;
    private ToolStripStatusLabel toolStripStatusLabel4;
    private ToolStripStatusLabel statusbarSw;
    private ToolStripStatusLabel toolStripStatusLabel2;
    private ToolStripStatusLabel statusbarget;
    private System.Windows.Forms.Timer timerTemp;
    private MenuStrip menuStrip1;
    private ToolStripMenuItem fileToolStripMenuItem;
    private ToolStripMenuItem apriToolStripMenuItem;
    private ToolStripMenuItem salvaToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem chiudiToolStripMenuItem;
    private ToolStripMenuItem toolStripMenuItem1;
    private ToolStripMenuItem informazioniSuToolStripMenuItem;
    private DataGridView dataGridView1;
    private Panel panel1;
    private PictureBox pictureBox1;
    private Panel panel2;
    private ToolStripStatusLabel toolStripStatusLabel5;
    private ToolStripStatusLabel statusbarTP;
    private Button btnGenPdf;
    private SaveFileDialog saveFileDialogPdf;
    private Panel pnlProgress;
    private Label lblProgressPerc;
    private ProgressBar progressBar;
    private Label lblOperazione;
    private PictureBox picProgress;
    private ToolStripMenuItem generaReportDiConfigurazioneToolStripMenuItem;
    private ToolStripMenuItem operazioniToolStripMenuItem;
    private ToolStripMenuItem programmaToolStripMenuItem;
    private ToolStripMenuItem rileggiConfigurazioneToolStripMenuItem;
    private ToolStripMenuItem resetToolStripMenuItem;
    private System.Windows.Forms.Timer timerBlink;
    private DataGridViewTextBoxColumn Canale;
    private DataGridViewCheckBoxColumn IN4;
    private DataGridViewCheckBoxColumn IN3;
    private DataGridViewCheckBoxColumn IN2;
    private DataGridViewCheckBoxColumn IN1;
    private DataGridViewCheckBoxColumn non_aggregare;
    private Button btnScanPot;
    /// <summary>
    /// Public, but every exchange in this form opens it and closes it around a single command
    /// sequence.
    /// </summary>
    public SerialPort serialPort1;
    private ToolStripMenuItem linguaToolStripMenuItem;
    private ToolStripMenuItem italianoToolStripMenuItem;
    private ToolStripMenuItem ingleseToolStripMenuItem;
    private ToolStripMenuItem franceseToolStripMenuItem;
    private ToolStripMenuItem tedescoToolStripMenuItem;
    private ToolStripMenuItem manualeToolStripMenuItem;
    private ToolStripMenuItem croatoToolStripMenuItem;
}
}
