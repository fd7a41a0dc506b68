/*
 * Opens its own serial port on Form2.port when shown, asks each channel in turn, and adds one
 * channel/level row to the grid as each reply arrives. The async Shown handler awaits between
 * polls, so the window stays responsive while rows fill in.
 */
using System;
using System.IO.Ports;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace AmpliProgrammer {
  /// <summary>
  /// Signal scan: once shown it asks each channel 21..60 with "I;channel;" on Form2.port and lists
  /// the level of the reply "I;channel;level;". Polls as Form2 does, every 200 ms at most 10 times.
  /// </summary>
  public class frmScan : Form
  {
    public frmScan() {
      InitializeComponent();
      Text = Program.Traduci(31, "Scansione");
      Canale.HeaderText = Program.Traduci(32, "Canale");
      Livello.HeaderText = Program.Traduci(12, "Livello");
      btnClose.Text = Program.Traduci(13, "Chiudi");
    }

    /// <summary>
    /// The scan stops when the window is closed; the port is closed at the end.
    /// </summary>
    private async void frmScan_Shown(object sender, EventArgs e) {
      try {
        serialPort1.PortName = Form2.port;
        serialPort1.BaudRate = 115200;
        serialPort1.DtrEnable = false;
        serialPort1.Open();
        // Visible is checked once per channel, so closing the window stops the scan only after the
        // current channel's polling ends.
        for(int ch = 21; ch <= 60 && Visible; ch++) {
          serialPort1.WriteLine("I;" + ch + ";" + Environment.NewLine);
          string[] data = new string[3];
          int i = 0;
          // A reply "I;21;57;" splits into I, 21, 57 and an empty part, so the loop ends with
          // level 57. Without an "I" reply the loop stops after 10 polls, about 2 s, and the last
          // read is used.
          while(data[0] != "I" && i < 10) {
            await Task.Delay(200);
            data = serialPort1.ReadExisting().Split(';');
            // Shorter reads become three nulls, so data[2] can always be indexed, and an empty or
            // partial read leaves the level blank.
            if(data.Length < 3)
              data = new string[3];
            i++;
          }
          dataGridView1.Rows.Add(ch.ToString(), data[2]);
        }
        serialPort1.Close();
      } catch(Exception exe) {
        MessageBox.Show(exe.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.serialPort1 = new SerialPort(this.components);
      this.dataGridView1 = new DataGridView();
      this.Canale = new DataGridViewTextBoxColumn();
      this.Livello = new DataGridViewTextBoxColumn();
      this.btnClose = new Button();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
      this.SuspendLayout();
      // 
      // dataGridView1
      // 
      this.dataGridView1.AllowUserToAddRows = false;
      this.dataGridView1.AllowUserToDeleteRows = false;
      this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Canale,
            this.Livello});
      this.dataGridView1.Location = new System.Drawing.Point(12, 12);
      this.dataGridView1.Name = "dataGridView1";
      this.dataGridView1.ReadOnly = true;
      this.dataGridView1.RowHeadersVisible = false;
      this.dataGridView1.Size = new System.Drawing.Size(300, 400);
      // 
      // Canale
      // 
      this.Canale.Name = "Canale";
      // 
      // Livello
      // 
      this.Livello.Name = "Livello";
      // 
      // btnClose
      // 
      this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnClose.DialogResult = DialogResult.Cancel;
      this.btnClose.Location = new System.Drawing.Point(212, 420);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(100, 28);
      // 
      // frmScan
      // 
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(324, 460);
      this.Controls.Add(this.dataGridView1);
      this.Controls.Add(this.btnClose);
      this.Name = "frmScan";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Shown += new EventHandler(this.frmScan_Shown);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// components holds serialPort1, so disposing the form disposes the port too.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private System.ComponentModel.IContainer components;
    private SerialPort serialPort1;
    private DataGridView dataGridView1;
    private DataGridViewTextBoxColumn Canale;
    private DataGridViewTextBoxColumn Livello;
    private Button btnClose;
  }
}
