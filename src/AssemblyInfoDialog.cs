using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;

internal sealed class AssemblyInfoDialog : Form
{
    private IContainer components = null;
    private TableLayoutPanel tableLayoutPanel;
    private PictureBox logoPictureBox;
    private Label lableProductName;
    private Label labelVersion;
    private Label labelCopyright;
    private Label labelCompanyName;
    private TextBox textBoxDescription;
    private Button okButton;

    public AssemblyInfoDialog()
    {
        InitializeComponent();
        // Runs after InitializeComponent, so these texts replace the designer values; the format
        // strings wrap the title and the version number in fixed German wording.
        this.Text = String.Format("Info zu {0}", GetAssemblyTitle());
        lableProductName.Text = GetAssemblyProduct();
        labelVersion.Text = String.Format("Version {0}", GetAssemblyVersion());
        labelCopyright.Text = GetAssemblyCopyright();
        labelCompanyName.Text = GetAssemblyCompany();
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
        ComponentResourceManager resources = new ComponentResourceManager(typeof(AssemblyInfoDialog));
        this.tableLayoutPanel = new TableLayoutPanel();
        this.lableProductName = new Label();
        this.labelVersion = new Label();
        this.labelCopyright = new Label();
        this.labelCompanyName = new Label();
        this.textBoxDescription = new TextBox();
        this.okButton = new Button();
        this.logoPictureBox = new PictureBox();
        this.tableLayoutPanel.SuspendLayout();
        ((ISupportInitialize)(this.logoPictureBox)).BeginInit();
        this.SuspendLayout();
        // 
        // tableLayoutPanel
        // 
        this.tableLayoutPanel.ColumnCount = 2;
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33F));
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 67F));
        this.tableLayoutPanel.Controls.Add(this.logoPictureBox, 0, 0);
        this.tableLayoutPanel.Controls.Add(this.lableProductName, 1, 0);
        this.tableLayoutPanel.Controls.Add(this.labelVersion, 1, 1);
        this.tableLayoutPanel.Controls.Add(this.labelCopyright, 1, 2);
        this.tableLayoutPanel.Controls.Add(this.labelCompanyName, 1, 3);
        this.tableLayoutPanel.Controls.Add(this.textBoxDescription, 1, 4);
        this.tableLayoutPanel.Controls.Add(this.okButton, 1, 5);
        this.tableLayoutPanel.Dock = DockStyle.Fill;
        this.tableLayoutPanel.Location = new Point(9, 9);
        this.tableLayoutPanel.Name = StringResources.ResolveString(107557027);
        this.tableLayoutPanel.RowCount = 6;
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
        this.tableLayoutPanel.Size = new Size(417, 265);
        this.tableLayoutPanel.TabIndex = 0;
        // 
        // lableProductName
        // 
        this.lableProductName.Dock = DockStyle.Fill;
        this.lableProductName.Location = new Point(143, 0);
        this.lableProductName.Margin = new Padding(6, 0, 3, 0);
        this.lableProductName.MaximumSize = new Size(0, 17);
        this.lableProductName.Name = StringResources.ResolveString(107557048);
        this.lableProductName.Size = new Size(271, 17);
        this.lableProductName.TabIndex = 19;
        this.lableProductName.Text = StringResources.ResolveString(107557073);
        this.lableProductName.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // labelVersion
        // 
        this.labelVersion.Dock = DockStyle.Fill;
        this.labelVersion.Location = new Point(143, 26);
        this.labelVersion.Margin = new Padding(6, 0, 3, 0);
        this.labelVersion.MaximumSize = new Size(0, 17);
        this.labelVersion.Name = StringResources.ResolveString(107557090);
        this.labelVersion.Size = new Size(271, 17);
        this.labelVersion.TabIndex = 0;
        this.labelVersion.Text = StringResources.ResolveString(107557119);
        this.labelVersion.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // labelCopyright
        // 
        this.labelCopyright.Dock = DockStyle.Fill;
        this.labelCopyright.Location = new Point(143, 52);
        this.labelCopyright.Margin = new Padding(6, 0, 3, 0);
        this.labelCopyright.MaximumSize = new Size(0, 17);
        this.labelCopyright.Name = StringResources.ResolveString(107556877);
        this.labelCopyright.Size = new Size(271, 17);
        this.labelCopyright.TabIndex = 21;
        this.labelCopyright.Text = StringResources.ResolveString(107556888);
        this.labelCopyright.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // labelCompanyName
        // 
        this.labelCompanyName.Dock = DockStyle.Fill;
        this.labelCompanyName.Location = new Point(143, 78);
        this.labelCompanyName.Margin = new Padding(6, 0, 3, 0);
        this.labelCompanyName.MaximumSize = new Size(0, 17);
        this.labelCompanyName.Name = StringResources.ResolveString(107556904);
        this.labelCompanyName.Size = new Size(271, 17);
        this.labelCompanyName.TabIndex = 22;
        this.labelCompanyName.Text = StringResources.ResolveString(107556929);
        this.labelCompanyName.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // textBoxDescription
        // 
        this.textBoxDescription.Dock = DockStyle.Fill;
        this.textBoxDescription.Location = new Point(143, 107);
        this.textBoxDescription.Margin = new Padding(6, 3, 3, 3);
        this.textBoxDescription.Multiline = true;
        this.textBoxDescription.Name = StringResources.ResolveString(107556946);
        this.textBoxDescription.ReadOnly = true;
        this.textBoxDescription.ScrollBars = ScrollBars.Both;
        this.textBoxDescription.Size = new Size(271, 126);
        this.textBoxDescription.TabIndex = 23;
        this.textBoxDescription.TabStop = false;
        this.textBoxDescription.Text = resources.GetString(StringResources.ResolveString(107556981));
        // 
        // okButton
        // 
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.DialogResult = DialogResult.Cancel;
        this.okButton.Location = new Point(339, 239);
        this.okButton.Name = StringResources.ResolveString(107557259);
        this.okButton.Size = new Size(75, 23);
        this.okButton.TabIndex = 24;
        this.okButton.Text = StringResources.ResolveString(107557272);
        // 
        // logoPictureBox
        // 
        this.logoPictureBox.Dock = DockStyle.Fill;
        this.logoPictureBox.Image = (Image)resources.GetObject(StringResources.ResolveString(107557282));
        this.logoPictureBox.Location = new Point(3, 3);
        this.logoPictureBox.Name = StringResources.ResolveString(107557319);
        this.tableLayoutPanel.SetRowSpan(this.logoPictureBox, 6);
        this.logoPictureBox.Size = new Size(131, 259);
        this.logoPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
        this.logoPictureBox.TabIndex = 12;
        this.logoPictureBox.TabStop = false;
        // 
        // AssemblyInfoDialog
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(435, 283);
        this.Controls.Add(this.tableLayoutPanel);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.ResolveString(107557330);
        this.Padding = new Padding(9);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = StringResources.ResolveString(107557330);
        this.tableLayoutPanel.ResumeLayout(false);
        this.tableLayoutPanel.PerformLayout();
        ((ISupportInitialize)(this.logoPictureBox)).EndInit();
        this.ResumeLayout(false);
    }

    public string GetAssemblyTitle()
    {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
        if (attributes.Length > 0)
        {
            AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
            if (titleAttribute.Title != "")
            {
                return titleAttribute.Title;
            }
        }
        return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
    }

    public string GetAssemblyVersion()
    {
        // Always available, since it comes from the assembly name rather than an optional
        // attribute; prints all its parts, e.g. 1.2.0.0.
        return Assembly.GetExecutingAssembly().GetName().Version.ToString();
    }

    public string GetAssemblyDescription()
    {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
        if (attributes.Length == 0)
        {
            return String.Empty;
        }
        return ((AssemblyDescriptionAttribute)attributes[0]).Description;
    }

    public string GetAssemblyProduct()
    {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
        if (attributes.Length == 0)
        {
            return String.Empty;
        }
        return ((AssemblyProductAttribute)attributes[0]).Product;
    }

    public string GetAssemblyCopyright()
    {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
        if (attributes.Length == 0)
        {
            return String.Empty;
        }
        return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
    }

    public string GetAssemblyCompany()
    {
        object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
        if (attributes.Length == 0)
        {
            return String.Empty;
        }
        return ((AssemblyCompanyAttribute)attributes[0]).Company;
    }
}
