using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the modal dialogs that the program's code opens: each dialog that opens is handed to the
/// next step; a step's exception, or a dialog that no step expects, closes the dialog and fails
/// the test once the code under test has returned.
/// </summary>
static class Dialogs
{
    public static void Drive(Action action, params Action<Form>[] steps)
    {
        var queue = new Queue<Action<Form>>(steps);
        var handled = new HashSet<Form>();
        var errors = new List<string>();
        var timer = new Timer { Interval = 100 };
        timer.Tick += (sender, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
            if (form == null)
            {
                return;
            }
            handled.Add(form);
            if (queue.Count == 0)
            {
                errors.Add("unexpected dialog " + form.GetType().Name + ": " + form.Text);
                form.Close();
                return;
            }
            try
            {
                queue.Dequeue()(form);
            }
            catch (Exception ex)
            {
                errors.Add(ex.ToString());
                form.Close();
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }
        Assert.Empty(errors);
        Assert.Empty(queue);
    }

    public static T Find<T>(Control parent) where T : Control
    {
        return parent.Controls.OfType<T>().Single();
    }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static string Texts(Control parent)
    {
        return string.Join("\n", parent.Controls.Cast<Control>().Select(c => c.Text));
    }
}
