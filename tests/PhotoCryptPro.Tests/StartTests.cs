/*
 * Runs the program's entry point end to end, with Dialogs.Drive answering the dialogs. Also checks
 * the splash form and the info dialog. Start picks the trial button in the activation dialog, then
 * types "geheim" into the password prompt and accepts it. A run on a plain file therefore encrypts
 * it, and a run on the .pfe file decrypts it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xunit;

public class StartTests : IDisposable
{
    readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    /// <summary>
    /// The program's assembly, reached through one of its types; EntryPoint is its Main method.
    /// </summary>
    static readonly Assembly Program = typeof(SplashForm).Assembly;

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    static void Start(string file)
    {
        // Main takes one string[] argument, so the file name array is wrapped in the object[] of
        // invocation arguments.
        Dialogs.Drive(() => Program.EntryPoint.Invoke(null, new object[] { new[] { file } }),
            activation => activation.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.Retry).PerformClick(),
            prompt =>
            {
                Dialogs.Find<TextBox>(prompt).Text = "geheim";
                ((Button)prompt.AcceptButton).PerformClick();
            });
    }

    [Fact]
    public void StartEncryptsNamedFileAndDecryptsItBack()
    {
        // On Unix, .NET resolves ApplicationData from XDG_CONFIG_HOME, so the program's licence
        // folder is created inside the test folder.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
        try
        {
            string file = Path.Combine(folder, "photo.jpg");
            byte[] original = { 10, 20, 30, 40, 50 };
            File.WriteAllBytes(file, original);

            Start(file);
            Assert.NotEqual(original, File.ReadAllBytes(file + ".pfe"));
            // Choosing the trial must have written trial.dat into the PhotoCryptPro folder under
            // the redirected ApplicationData.
            Assert.True(File.Exists(Path.Combine(folder, "config", "PhotoCryptPro", "trial.dat")));

            File.Delete(file);
            // The .pfe ending makes Main decrypt, and the test expects photo.jpg back beside it.
            Start(file + ".pfe");
            Assert.Equal(original, File.ReadAllBytes(file));
        }
        finally
        {
            // Cleared again so later tests resolve ApplicationData normally.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        }
    }

    [Fact]
    public void SplashShowsItsBitmap()
    {
        PictureBox logo = Dialogs.Find<PictureBox>(new SplashForm());
        Assert.NotNull(logo.Image);
        Assert.Equal(new System.Drawing.Size(220, 19), logo.Image.Size);
    }

    [Fact]
    public void InfoDialogShowsAssemblyFactsAndItsResources()
    {
        AssemblyInfoDialog dialog = new AssemblyInfoDialog();
        TableLayoutPanel panel = Dialogs.Find<TableLayoutPanel>(dialog);
        Assert.Equal(Program.GetCustomAttribute<AssemblyProductAttribute>().Product, panel.GetControlFromPosition(1, 0).Text);
        Assert.EndsWith(" " + Program.GetName().Version, panel.GetControlFromPosition(1, 1).Text);
        Assert.Equal(Program.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright, panel.GetControlFromPosition(1, 2).Text);
        Assert.Equal(Program.GetCustomAttribute<AssemblyCompanyAttribute>().Company, panel.GetControlFromPosition(1, 3).Text);
        // The description comes from the dialog's own resources named AssemblyInfoDialog, not from
        // the assembly attribute.
        string description = new ResourceManager("AssemblyInfoDialog", Program).GetString("textBoxDescription.Text");
        Assert.False(string.IsNullOrEmpty(description));
        Assert.Equal(description, panel.GetControlFromPosition(1, 4).Text);
        Assert.NotNull(((PictureBox)panel.GetControlFromPosition(0, 0)).Image);
    }
}
