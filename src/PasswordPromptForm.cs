/*
 * Modal dialog that asks for a non-blank password and exposes it through the public Password field
 * once OK succeeds; Cancel, Escape or closing the window leaves Password unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

    /// <summary>
    /// 密码窗口。提供一个文本框输入密码；输入的密码赋给公共变量Password。
    /// </summary>
    public sealed class PasswordPromptForm : Form
    {
        public string Password;
        IContainer components;
        Label promptLabel;
        TextBox passwordTextBox;
        Button okButton;
        Button cancelButton;
        ErrorProvider errorProvider;

        /// <summary>
        /// 构造函数。
        /// </summary>
        public PasswordPromptForm()
        {
            InitializeComponent();
        }

        void OkButton_Click(object sender, EventArgs e)
        {
            // The text is trimmed both for this check and for the stored value, so an all-space
            // entry is rejected with an error icon and the dialog stays open.
            if (string.IsNullOrEmpty(passwordTextBox.Text.Trim()))
            {
                errorProvider.SetError(passwordTextBox, StringResources.ResolveString(107557216));
                return;
            }

            Password = passwordTextBox.Text.Trim();
            // Setting DialogResult closes a dialog shown with ShowDialog and makes that call
            // return OK.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            components = new Container();
            promptLabel = new Label();
            passwordTextBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            errorProvider = new ErrorProvider(components);
            ((System.ComponentModel.ISupportInitialize)(errorProvider)).BeginInit();

            this.SuspendLayout();
            this.passwordTextBox.Location = new System.Drawing.Point(17, 27);
            this.passwordTextBox.Name = StringResources.ResolveString(107557539);
            this.passwordTextBox.Size = new System.Drawing.Size( 335, 22 );
            this.passwordTextBox.TabIndex = 1;
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.okButton.AutoSize = true;
            this.okButton.Location = new System.Drawing.Point(201, 83);
            this.okButton.Name = StringResources.ResolveString(107557565);
            this.okButton.Size = new System.Drawing.Size(75, 25);
            this.okButton.TabIndex = 2;
            this.okButton.Text = StringResources.ResolveString(107557569);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(OkButton_Click);
            this.cancelButton.AutoSize = true;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(282, 83);
            this.cancelButton.Name = StringResources.ResolveString(107557576);
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = StringResources.ResolveString(107557592);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.errorProvider.ContainerControl = this;
            this.promptLabel.AutoSize = true;
            this.promptLabel.Location = new System.Drawing.Point(9, 9);
            this.promptLabel.Name = StringResources.ResolveString(107557373);
            this.promptLabel.Size = new System.Drawing.Size( 163, 15 );
            this.promptLabel.TabIndex = 0;
            this.promptLabel.Text = StringResources.ResolveString(107557507);
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8f, 15f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(369, 123);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.promptLabel);
            this.Font = new System.Drawing.Font(StringResources.ResolveString(107557153), 9F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringResources.ResolveString(107557615);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
