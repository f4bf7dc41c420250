/*
 * Shows the user's licence key and the trial days left, and checks the typed activation code
 * against the expected value the caller passes in. A wrong code puts an error on the code boxes
 * and leaves the dialog open. A match sets DialogResult to OK, which ends the modal dialog. The
 * trial and cancel buttons close it through their own DialogResult. Enter presses the activate
 * button and Esc presses the cancel button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The activation dialog that TrialManager.PromptForActivation shows: the user's licence key, the
/// days of the trial left, and five boxes for the activation code. "Aktivieren" with the right
/// code gives OK, "Testversion" gives Retry, "Abbrechen" or closing the window gives Cancel.
/// </summary>
public sealed class ActivationForm : Form
{
    private IContainer components = null;
    private Label labelKeyCaption;
    private Label labelKey;
    private Label labelDays;
    private Label labelCodeCaption;
    private PinEntryControl pinEntryControl;
    private Button activateButton;
    private Button trialButton;
    private Button cancelButton;
    private ErrorProvider errorProvider;
    /// <summary>
    /// Expected activation code. ActivateClicked compares the whole text of the code boxes with it
    /// using string inequality, which is ordinal and case-sensitive.
    /// </summary>
    private string licenseKeyValue;

    public ActivationForm(string licenseKey, string licenseKeyValue, int daysLeft, int userLicensedDays, string keyFilename)
    {
        InitializeComponent();
        this.licenseKeyValue = licenseKeyValue;
        labelKey.Text = licenseKey;
        // Zero and any negative count both show the expiry message instead of a number.
        if (daysLeft <= 0)
        {
            labelDays.Text = "Die Testversion ist abgelaufen.";
        }
        else
        {
            labelDays.Text = String.Format("Die Testversion läuft noch {0} Tage.", daysLeft);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void ActivateClicked(object sender, EventArgs e)
    {
        // Returning without setting DialogResult keeps the modal form open so the user can correct
        // the code.
        if (pinEntryControl.Text != licenseKeyValue)
        {
            errorProvider.SetError(pinEntryControl, "Der Aktivierungscode ist ungültig.");
            return;
        }
        DialogResult = DialogResult.OK;
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        this.labelKeyCaption = new Label();
        this.labelKey = new Label();
        this.labelDays = new Label();
        this.labelCodeCaption = new Label();
        this.pinEntryControl = new PinEntryControl();
        this.activateButton = new Button();
        this.trialButton = new Button();
        this.cancelButton = new Button();
        this.errorProvider = new ErrorProvider(this.components);
        ((ISupportInitialize)(this.errorProvider)).BeginInit();
        this.SuspendLayout();
        // 
        // labelKeyCaption
        // 
        this.labelKeyCaption.AutoSize = true;
        this.labelKeyCaption.Location = new Point(12, 15);
        this.labelKeyCaption.Name = "labelKeyCaption";
        this.labelKeyCaption.Size = new Size(120, 15);
        this.labelKeyCaption.TabIndex = 0;
        this.labelKeyCaption.Text = "Ihr Lizenzschlüssel:";
        // 
        // labelKey
        // 
        this.labelKey.AutoSize = true;
        this.labelKey.Location = new Point(150, 15);
        this.labelKey.Name = "labelKey";
        this.labelKey.Size = new Size(80, 15);
        this.labelKey.TabIndex = 1;
        // 
        // labelDays
        // 
        this.labelDays.AutoSize = true;
        this.labelDays.Location = new Point(12, 42);
        this.labelDays.Name = "labelDays";
        this.labelDays.Size = new Size(200, 15);
        this.labelDays.TabIndex = 2;
        // 
        // labelCodeCaption
        // 
        this.labelCodeCaption.AutoSize = true;
        this.labelCodeCaption.Location = new Point(12, 72);
        this.labelCodeCaption.Name = "labelCodeCaption";
        this.labelCodeCaption.Size = new Size(120, 15);
        this.labelCodeCaption.TabIndex = 3;
        this.labelCodeCaption.Text = "Aktivierungscode:";
        // 
        // pinEntryControl
        // 
        this.pinEntryControl.AutoSize = true;
        this.pinEntryControl.Location = new Point(12, 92);
        this.pinEntryControl.Name = "pinEntryControl";
        this.pinEntryControl.Size = new Size(315, 32);
        this.pinEntryControl.TabIndex = 4;
        // 
        // activateButton
        // 
        this.activateButton.AutoSize = true;
        this.activateButton.Location = new Point(164, 140);
        this.activateButton.Name = "activateButton";
        this.activateButton.Size = new Size(85, 25);
        this.activateButton.TabIndex = 5;
        this.activateButton.Text = "Aktivieren";
        this.activateButton.UseVisualStyleBackColor = true;
        this.activateButton.Click += new EventHandler(this.ActivateClicked);
        // 
        // trialButton
        // 
        this.trialButton.AutoSize = true;
        this.trialButton.DialogResult = DialogResult.Retry;
        this.trialButton.Location = new Point(255, 140);
        this.trialButton.Name = "trialButton";
        this.trialButton.Size = new Size(85, 25);
        this.trialButton.TabIndex = 6;
        this.trialButton.Text = "Testversion";
        this.trialButton.UseVisualStyleBackColor = true;
        // 
        // cancelButton
        // 
        this.cancelButton.AutoSize = true;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new Point(346, 140);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new Size(85, 25);
        this.cancelButton.TabIndex = 7;
        this.cancelButton.Text = "Abbrechen";
        this.cancelButton.UseVisualStyleBackColor = true;
        // 
        // errorProvider
        // 
        this.errorProvider.ContainerControl = this;
        // 
        // ActivationForm
        // 
        this.AcceptButton = this.activateButton;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(443, 180);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.trialButton);
        this.Controls.Add(this.activateButton);
        this.Controls.Add(this.pinEntryControl);
        this.Controls.Add(this.labelCodeCaption);
        this.Controls.Add(this.labelDays);
        this.Controls.Add(this.labelKey);
        this.Controls.Add(this.labelKeyCaption);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ActivationForm";
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Aktivierung";
        ((ISupportInitialize)(this.errorProvider)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
