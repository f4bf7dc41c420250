/*
 * Shows the running version beside a second version passed in, and offers a button that opens a
 * download page. The two-argument constructor builds the controls and then overwrites the
 * placeholder texts of the two version labels; the parameterless one keeps the placeholders. Enter
 * triggers the download button because it is the accept button, while Escape or the cancel button
 * closes the dialog with DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Diagnostics = System.Diagnostics;

/// <summary>
///     Window to show availability of updates.
/// </summary>
public sealed class AboutDialog : Form
{
    private IContainer components = null;
    private Label labelCurrentCaption;
    private Label currentVersion;
    private Label labelFoundCaption;
    private Label foundVersion;
    private Label labelInfo;
    private Button downloadButton;
    private Button cancelButton;

    /// <summary>
    ///     Initializes a new instance of the <see cref="AboutDialog" /> class.
    /// </summary>
    public AboutDialog()
    {
        InitializeComponent();
    }

    /// <summary>
    ///     Init GUI with version information from given versions.
    /// </summary>
    /// <param name="versionCurrent">Current running version</param>
    /// <param name="versionActual">Versin on the server</param>
    public AboutDialog(Version versionCurrent, Version versionActual)
    {
        InitializeComponent();
        // This must run after InitializeComponent, which creates the labels and sets the
        // placeholders replaced here; a null argument throws on ToString.
        currentVersion.Text = versionCurrent.ToString();
        foundVersion.Text = versionActual.ToString();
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
        this.labelCurrentCaption = new Label();
        this.currentVersion = new Label();
        this.labelFoundCaption = new Label();
        this.foundVersion = new Label();
        this.labelInfo = new Label();
        this.downloadButton = new Button();
        this.cancelButton = new Button();
        this.SuspendLayout();
        // 
        // labelCurrentCaption
        // 
        this.labelCurrentCaption.AutoSize = true;
        this.labelCurrentCaption.Location = new Point(127, 41);
        this.labelCurrentCaption.Name = StringResources.ResolveString(107557373);
        this.labelCurrentCaption.Size = new Size(111, 15);
        this.labelCurrentCaption.TabIndex = 0;
        this.labelCurrentCaption.Text = StringResources.ResolveString(107554913);
        // 
        // currentVersion
        // 
        this.currentVersion.AutoSize = true;
        this.currentVersion.Location = new Point(244, 41);
        this.currentVersion.Name = StringResources.ResolveString(107554937);
        this.currentVersion.Size = new Size(48, 15);
        this.currentVersion.TabIndex = 1;
        this.currentVersion.Text = StringResources.ResolveString(107555217);
        // 
        // labelFoundCaption
        // 
        this.labelFoundCaption.AutoSize = true;
        this.labelFoundCaption.Location = new Point(139, 70);
        this.labelFoundCaption.Name = StringResources.ResolveString(107559776);
        this.labelFoundCaption.Size = new Size(99, 15);
        this.labelFoundCaption.TabIndex = 2;
        this.labelFoundCaption.Text = StringResources.ResolveString(107555239);
        // 
        // foundVersion
        // 
        this.foundVersion.AutoSize = true;
        this.foundVersion.Location = new Point(244, 70);
        this.foundVersion.Name = StringResources.ResolveString(107555260);
        this.foundVersion.Size = new Size(48, 15);
        this.foundVersion.TabIndex = 3;
        this.foundVersion.Text = StringResources.ResolveString(107555217);
        // 
        // labelInfo
        // 
        this.labelInfo.AutoSize = true;
        this.labelInfo.Location = new Point(11, 114);
        this.labelInfo.Name = StringResources.ResolveString(107557409);
        this.labelInfo.Size = new Size(425, 15);
        this.labelInfo.TabIndex = 4;
        this.labelInfo.Text = StringResources.ResolveString(107555285);
        // 
        // downloadButton
        // 
        this.downloadButton.AutoSize = true;
        this.downloadButton.Location = new Point(261, 169);
        this.downloadButton.Name = StringResources.ResolveString(107555102);
        this.downloadButton.Size = new Size(75, 25);
        this.downloadButton.TabIndex = 5;
        this.downloadButton.Text = StringResources.ResolveString(107555117);
        this.downloadButton.UseVisualStyleBackColor = true;
        this.downloadButton.Click += new EventHandler(this.DownloadClicked);
        // 
        // cancelButton
        // 
        this.cancelButton.AutoSize = true;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(342, 169);
        this.cancelButton.Name = StringResources.ResolveString(107555127);
        this.cancelButton.Size = new Size(75, 25);
        this.cancelButton.TabIndex = 6;
        this.cancelButton.Text = StringResources.ResolveString(107555131);
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // AboutDialog
        // 
        this.AcceptButton = this.downloadButton;
        this.AutoScaleDimensions = new SizeF(8F, 15F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(447, 218);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.downloadButton);
        this.Controls.Add(this.labelInfo);
        this.Controls.Add(this.foundVersion);
        this.Controls.Add(this.labelFoundCaption);
        this.Controls.Add(this.currentVersion);
        this.Controls.Add(this.labelCurrentCaption);
        this.Font = new Font(StringResources.ResolveString(107557153), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Margin = new Padding(4, 3, 4, 3);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.ResolveString(107555138);
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringResources.ResolveString(107555165);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private void DownloadClicked(object sender, EventArgs e)
    {
        Diagnostics.Process.Start("http://prisatec.photocrypt.de");
    }
}
