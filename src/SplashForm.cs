/*
 * Small fixed-size window showing the splash bitmap from Resources2 and a text label. It has no
 * control box, icon or taskbar entry, so it offers the user no close button.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class SplashForm : System.Windows.Forms.Form
{
    private IContainer components = null;
    private PictureBox pictureBoxLogo;
    private Label labelLoading;

    #region Windows Form Designer generated code

    public SplashForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.pictureBoxLogo = new PictureBox();
        this.labelLoading = new Label();
        ((ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
        this.SuspendLayout();
        // 
        // pictureBoxLogo
        // 
        this.pictureBoxLogo.Image = Resources2.GetSplashBitmap();
        this.pictureBoxLogo.Location = new Point(49, 14);
        this.pictureBoxLogo.Margin = new Padding(4, 3, 4, 3);
        this.pictureBoxLogo.Name = StringResources.ResolveString(107557347);
        this.pictureBoxLogo.Size = new Size(220, 19);
        this.pictureBoxLogo.SizeMode = PictureBoxSizeMode.AutoSize;
        this.pictureBoxLogo.TabIndex = 0;
        this.pictureBoxLogo.TabStop = false;
        // 
        // labelLoading
        // 
        this.labelLoading.AutoSize = true;
        this.labelLoading.Location = new Point(88, 48);
        this.labelLoading.Margin = new Padding(4, 0, 4, 0);
        this.labelLoading.Name = StringResources.ResolveString(107557373);
        this.labelLoading.Size = new Size(142, 15);
        this.labelLoading.TabIndex = 1;
        this.labelLoading.Text = StringResources.ResolveString(107557120);
        // 
        // SplashForm
        // 
        this.AutoScaleDimensions = new SizeF(8F, 15F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.Control;
        this.ClientSize = new Size(319, 98);
        this.ControlBox = false;
        this.Controls.Add(this.labelLoading);
        this.Controls.Add(this.pictureBoxLogo);
        this.Font = new Font(StringResources.ResolveString(107557153), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Margin = new Padding(4, 3, 4, 3);
        this.Name = StringResources.ResolveString(107557162);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = StringResources.ResolveString(107557176);
        ((ISupportInitialize)(this.pictureBoxLogo)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion Windows Form Designer generated code
}
