using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace AmpliProgrammer {
  /// <summary>
  /// Start window: the serial port of the programmer is chosen here (a port path can be typed
  /// too). A configuration file given as the first argument is kept in filename, which Form2 opens
  /// after its first read.
  /// </summary>
  public class Form1 : Form
  {
    public static string port = "";
    public static string filename = "";

    public Form1(string[] args) {
      InitializeComponent();
      filename = args.Length > 0 ? args[0] : "";
      cmbPort.Items.AddRange(SerialPort.GetPortNames());
      if(cmbPort.Items.Count > 0)
        cmbPort.SelectedIndex = 0;
    }

    /// <summary>
    /// Form2 shows this form again when it is left, then the texts follow the language chosen there.
    /// </summary>
    private void Form1_VisibleChanged(object sender, EventArgs e) {
      lblPort.Text = Program.Traduci(9, "Porta seriale");
      btnConnect.Text = Program.Traduci(10, "Connetti");
    }

    private void btnConnect_Click(object sender, EventArgs e) {
      port = cmbPort.Text;
      Form2.port = port;
      FormState.PreviousPage = this;
      // Hidden first: a port that fails in Form2's constructor already shows this form again.
      Hide();
      Form2 form2 = new Form2();
      form2.Show();
    }

    private void InitializeComponent() {
      this.lblPort = new Label();
      this.cmbPort = new ComboBox();
      this.btnConnect = new Button();
      this.pictureLogo = new PictureBox();
      this.SuspendLayout();
      // 
      // pictureLogo
      // 
      this.pictureLogo.Image = Properties.Resources.X_Prog_logo;
      this.pictureLogo.Location = new System.Drawing.Point(12, 12);
      this.pictureLogo.Size = new System.Drawing.Size(360, 80);
      this.pictureLogo.SizeMode = PictureBoxSizeMode.Zoom;
      // 
      // lblPort
      // 
      this.lblPort.Location = new System.Drawing.Point(12, 108);
      this.lblPort.Size = new System.Drawing.Size(150, 23);
      this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cmbPort
      // 
      this.cmbPort.Location = new System.Drawing.Point(168, 108);
      this.cmbPort.Name = "cmbPort";
      this.cmbPort.Size = new System.Drawing.Size(204, 23);
      // 
      // btnConnect
      // 
      this.btnConnect.Location = new System.Drawing.Point(252, 145);
      this.btnConnect.Name = "btnConnect";
      this.btnConnect.Size = new System.Drawing.Size(120, 30);
      this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
      // 
      // Form1
      // 
      this.AcceptButton = this.btnConnect;
      this.ClientSize = new System.Drawing.Size(384, 187);
      this.Controls.Add(this.pictureLogo);
      this.Controls.Add(this.lblPort);
      this.Controls.Add(this.cmbPort);
      this.Controls.Add(this.btnConnect);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.Name = "Form1";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "X-PROG";
      this.VisibleChanged += new EventHandler(this.Form1_VisibleChanged);
      this.ResumeLayout(false);
    }

    private Label lblPort;
    private ComboBox cmbPort;
    private Button btnConnect;
    private PictureBox pictureLogo;
  }
}
