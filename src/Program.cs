using System;
using System.IO;
using System.Windows.Forms;

static class Program
{
    /// <summary>
    /// The program's secret, from which TrialManager derives the activation code.
    /// </summary>
    private const string EKey = "q7Vn2Lx9Rk4Tz8Hc";

    /// <summary>
    /// Checks the licence, then encrypts each file named on the command line into FILE.pfe beside
    /// it, or decrypts a FILE.pfe back; with no file named it shows the info dialog.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        SplashForm splash = new SplashForm();
        splash.Show();
        splash.Refresh();
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PhotoCryptPro");
        Directory.CreateDirectory(folder);
        TrialManager trialManager = new TrialManager(Environment.UserName, Path.Combine(folder, "license.key"),
            Path.Combine(folder, "trial.dat"), 30, 30, EKey);
        splash.Close();

        SingletonHolder.GetInstance().SetHandle(trialManager.PromptForActivation());
        TrialManager.ActivationResult result = SingletonHolder.GetInstance().GetHandle();
        if (result != TrialManager.ActivationResult.Registered && result != TrialManager.ActivationResult.TrialActive)
        {
            return;
        }

        if (args.Length == 0)
        {
            new AssemblyInfoDialog().ShowDialog();
            return;
        }

        foreach (string arg in args)
        {
            string file = Path.GetFullPath(arg);
            PasswordPromptForm prompt = new PasswordPromptForm();
            if (prompt.ShowDialog() != DialogResult.OK)
            {
                continue;
            }
            bool done;
            if (file.EndsWith(".pfe"))
            {
                done = FileEncryptor.DecryptFile(file, Path.GetDirectoryName(file), prompt.Password, false);
            }
            else
            {
                done = FileEncryptor.EncryptFile(file, Path.GetDirectoryName(file), prompt.Password, false);
            }
            if (!done)
            {
                MessageBox.Show(String.Format("Die Datei {0} konnte nicht verarbeitet werden.", file), "PhotoCryptPro");
            }
        }
    }
}
