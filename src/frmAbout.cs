/*
 * Shows the logo with the product name and version from the assembly. The title and the version
 * label text go through Program.Traduci.
 */
using System;
using System.Windows.Forms;

namespace AmpliProgrammer {
  /// <summary>
  /// Help > Informazioni su: the logo, the program's name and version.
  /// </summary>
  public class frmAbout : Form
  {
    public frmAbout() {
      InitializeComponent();
      Text = Program.Traduci(8, "Informazioni su");
      lblName.Text = Application.ProductName;
      // Reads as the translated word "Versione", a space, then the version number.
      lblVersion.Text = Program.Traduci(11, "Versione") + " " + Application.ProductVersion;
    }

    private void InitializeComponent() {
      this.pictureLogo = new PictureBox();
      this.lblName = new Label();
      this.lblVersion = new Label();
      this.btnOk = new Button();
      this.SuspendLayout();
      // 
      // pictureLogo
      // 
      this.pictureLogo.Image = Properties.Resources.X_Prog_logo;
      this.pictureLogo.Location = new System.Drawing.Point(12, 12);
      this.pictureLogo.Size = new System.Drawing.Size(300, 80);
      this.pictureLogo.SizeMode = PictureBoxSizeMode.Zoom;
      // 
      // lblName
      // 
      this.lblName.Font = new System.Drawing.Font(this.Font.FontFamily, 12F, System.Drawing.FontStyle.Bold);
      this.lblName.Location = new System.Drawing.Point(12, 100);
      this.lblName.Size = new System.Drawing.Size(300, 25);
      // 
      // lblVersion
      // 
      this.lblVersion.Location = new System.Drawing.Point(12, 130);
      this.lblVersion.Size = new System.Drawing.Size(300, 20);
      // 
      // btnOk
      // 
      this.btnOk.DialogResult = DialogResult.OK;
      this.btnOk.Location = new System.Drawing.Point(222, 160);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(90, 28);
      this.btnOk.Text = "OK";
      // 
      // frmAbout
      // 
      this.AcceptButton = this.btnOk;
      this.ClientSize = new System.Drawing.Size(324, 200);
      this.Controls.Add(this.pictureLogo);
      this.Controls.Add(this.lblName);
      this.Controls.Add(this.lblVersion);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmAbout";
      this.StartPosition = FormStartPosition.CenterParent;
      this.ResumeLayout(false);
    }

    private PictureBox pictureLogo;
    private Label lblName;
    private Label lblVersion;
    private Button btnOk;
  }
}
