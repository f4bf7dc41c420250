/*
 * Tests that the password prompt refuses a blank entry and trims the accepted one. Also checks
 * that the About dialog places its labels and buttons without overlap.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class FormTests
{
    [Fact]
    public void PasswordPromptRefusesBlankAndTrimsPassword()
    {
        PasswordPromptForm prompt = new PasswordPromptForm();
        string error = null;
        bool stillOpen = false;
        string passwordAfterBlank = "unset";
        DialogResult result = DialogResult.None;

        // ShowDialog blocks, so the step runs from Dialogs.Drive's timer while the prompt is open.
        Dialogs.Drive(() => result = prompt.ShowDialog(), form =>
        {
            TextBox box = Dialogs.Find<TextBox>(form);
            box.Text = "   ";
            ((Button)form.AcceptButton).PerformClick();
            // Processes pending messages, so a close started by the click would already have
            // happened before Visible is read.
            Application.DoEvents();
            error = Dialogs.Field<ErrorProvider>(form, "errorProvider").GetError(box);
            stillOpen = form.Visible;
            // Expected to be still null after the refused blank entry.
            passwordAfterBlank = prompt.Password;
            // Surrounding spaces should be trimmed away, giving "pw".
            box.Text = "  pw  ";
            ((Button)form.AcceptButton).PerformClick();
        });

        Assert.False(string.IsNullOrEmpty(error));
        Assert.True(stillOpen);
        Assert.Null(passwordAfterBlank);
        Assert.Equal(DialogResult.OK, result);
        Assert.Equal("pw", prompt.Password);
    }

    [Fact]
    public void AboutDialogShowsBothVersions()
    {
        AboutDialog dialog = new AboutDialog(new Version(1, 2, 3, 4), new Version(2, 0, 1, 0));
        dialog.Show();
        Application.DoEvents();
        Label[] labels = dialog.Controls.OfType<Label>().ToArray();
        Label current = labels.Single(l => l.Text == "1.2.3.4");
        Label found = labels.Single(l => l.Text == "2.0.1.0");
        Button[] buttons = dialog.Controls.OfType<Button>().OrderBy(b => b.Left).ToArray();
        foreach (Label version in new[] { current, found })
        {
            // Each version's caption is the other label with the same Top. Its right edge must not
            // pass the version's left edge.
            Label caption = labels.Single(l => l != version && l.Top == version.Top);
            Assert.True(caption.Right <= version.Left, caption.Text + " reaches " + caption.Right);
        }
        // Buttons are sorted by Left, so this checks that the left button ends before the right
        // one starts.
        Assert.True(buttons[0].Right <= buttons[1].Left, buttons[0].Text + " reaches " + buttons[0].Right);
        dialog.Close();
    }
}
