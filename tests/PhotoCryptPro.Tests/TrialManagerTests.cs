/*
 * Tests TrialManager's activation prompt and its trial file. Each test uses a fresh folder for
 * license.key and trial.dat and a manager with 30-day counts. StampTrial writes trial.dat
 * directly, so a test can choose when the trial started and how many days it had left. ChooseTrial
 * drives the activation dialog, captures the text of all its controls, and presses the Retry
 * button, which picks the trial.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class TrialManagerTests : IDisposable
{
    readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    string KeyFile { get { return Path.Combine(folder, "license.key"); } }
    string TrialFile { get { return Path.Combine(folder, "trial.dat"); } }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    TrialManager NewManager()
    {
        // Arguments are the user name, key file, trial file, two day counts of 30, and the secret
        // the codes are derived from.
        return new TrialManager("tester", KeyFile, TrialFile, 30, 30, "secret");
    }

    void StampTrial(TrialManager manager, int daysAgo, int daysLeft)
    {
        // Reads the private _licenseKey by reflection, so the stamped file carries the key the
        // manager derived itself.
        string key = Dialogs.Field<string>(manager, "_licenseKey");
        // Fields separated by "|": start time in ticks, days left, licensed days, then the key.
        // Subtracting daysAgo moves the start into the past.
        TripleDesTextFile.WriteEncryptedText(TrialFile, DateTime.Now.AddDays(-daysAgo).Ticks + "|" + daysLeft + "|30|" + key);
    }

    TrialManager.ActivationResult ChooseTrial(TrialManager manager, out string shown)
    {
        string texts = null;
        TrialManager.ActivationResult result = TrialManager.ActivationResult.NotActivated;
        Dialogs.Drive(() => result = manager.PromptForActivation(), form =>
        {
            // Joins the Text of every control, so the shown key and the day message can be
            // searched later.
            texts = Dialogs.Texts(form);
            form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.Retry).PerformClick();
        });
        shown = texts;
        return result;
    }

    [Fact]
    public void FirstStartShowsKeyAndThirtyDaysAndTrialLeavesTrialFile()
    {
        string shown;
        Assert.Equal(TrialManager.ActivationResult.TrialActive, ChooseTrial(NewManager(), out shown));

        // Field 1 holds the days left and field 3 the key, which the dialog must have shown.
        string[] fields = TripleDesTextFile.ReadEncryptedText(TrialFile).Split('|');
        Assert.Equal("30", fields[1]);
        Assert.Contains(fields[3], shown);
        // The spaces make this match the day count in the message rather than a digit run inside
        // the key.
        Assert.Contains(" 30 ", shown);
        // Choosing the trial must not create a licence key file.
        Assert.False(File.Exists(KeyFile));
    }

    [Fact]
    public void LaterStartCountsTheDaysSinceTheStamp()
    {
        TrialManager manager = NewManager();
        // Stamped three days ago with 30 left, so 30 - 3 = 27 is expected in the dialog and from
        // GetDaysLeft.
        StampTrial(manager, 3, 30);

        string shown;
        Assert.Equal(TrialManager.ActivationResult.TrialActive, ChooseTrial(manager, out shown));
        Assert.Contains(" 27 ", shown);
        Assert.Equal(27, manager.GetDaysLeft());
    }

    [Fact]
    public void EndedTrialGivesTrialExpired()
    {
        TrialManager manager = NewManager();
        // Stamped today with 0 days left, so the result is TrialExpired and the dialog shows the
        // expiry message.
        StampTrial(manager, 0, 0);

        string shown;
        Assert.Equal(TrialManager.ActivationResult.TrialExpired, ChooseTrial(manager, out shown));
        Assert.Contains("abgelaufen", shown);
    }

    [Fact]
    public void WrongCodeShowsErrorKeepsFormOpenAndWritesNoKeyFile()
    {
        string error = null;
        bool stillOpen = false;
        // Starts at Registered, so a NotActivated result can only come from the prompt itself.
        TrialManager.ActivationResult result = TrialManager.ActivationResult.Registered;
        Dialogs.Drive(() => result = NewManager().PromptForActivation(), form =>
        {
            PinEntryControl pin = Dialogs.Find<PinEntryControl>(form);
            // A 25-character code in five groups of five, which the test expects to be rejected.
            pin.Text = "AAAAABBBBBCCCCCDDDDDEEEEE";
            ((Button)form.AcceptButton).PerformClick();
            Application.DoEvents();
            error = Dialogs.Field<ErrorProvider>(form, "errorProvider").GetError(pin);
            stillOpen = form.Visible;
            ((Button)form.CancelButton).PerformClick();
        });

        Assert.False(string.IsNullOrEmpty(error));
        Assert.True(stillOpen);
        Assert.Equal(TrialManager.ActivationResult.NotActivated, result);
        Assert.False(File.Exists(KeyFile));
    }

    [Fact]
    public void UnreadableTrialFileReadsEmptyAndIsLogged()
    {
        // On Unix this redirects the Desktop folder into the test folder, so the exceptions log
        // lands where the test can read and delete it.
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder);
        string log = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\ProEncryptExceptions.txt";
        // Five arbitrary bytes that cannot be read as encrypted text.
        File.WriteAllBytes(TrialFile, new byte[] { 1, 2, 3, 4, 5 });
        try
        {
            // A failed read is expected to return an empty string instead of throwing, and to
            // append a log entry dated today.
            Assert.Equal(string.Empty, TripleDesTextFile.ReadEncryptedText(TrialFile));
            Assert.Contains(DateTime.Now.ToString("yyyy-MM-dd"), File.ReadAllText(log));
        }
        finally
        {
            File.Delete(log);
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
        }
    }
}
