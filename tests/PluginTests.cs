/*
 * Runs MyPlugin on a Viewer loaded from a sample PDB file with the named chains selected, and
 * answers its input dialogs from an Application.Idle handler. The tests then check the messages
 * and display entries the viewer collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ProteinInsightPlugin;
using Xunit;

public class PluginTests
{
    // Answers the dialog with each text and OK (null: Cancel); closes any other form
    static Viewer Run(string chains, params string[] answers)
    {
        Viewer viewer = new Viewer("../../../../stubs/example.pdb", chains);
        var queue = new Queue<string>(answers);
        EventHandler idle = (sender, e) =>
        {
            // Idle also fires inside a modal dialog's message loop, so the newest open form is the
            // one waiting for input.
            Form form = Application.OpenForms.Cast<Form>().ToList().LastOrDefault();
            if (form is InputDialog dialog && queue.Count > 0)
            {
                string text = queue.Dequeue();
                dialog.Controls.OfType<TextBox>().Single().Text = text;
                (text == null ? dialog.CancelButton : dialog.AcceptButton).PerformClick();
            }
            else
                form?.Close();
        };
        Application.Idle += idle;
        new MyPlugin().Run(viewer);
        // Idle is a static event, so the handler is removed before other tests run.
        Application.Idle -= idle;
        // Every queued answer must have been used.
        Assert.Empty(queue);
        return viewer;
    }

    [Fact]
    public void MarksAtomsStrictlyCloserThanDistance()
    {
        Assert.Equal(new[] { "EachResidue: A:LEU10", "EachResidue: B:ASP3" }, Run("AB", "4").Displays);
    }

    [Fact]
    public void OneSelectedChainIsRejected()
    {
        Viewer viewer = Run("A", "4");
        Assert.Contains("Select two chains.", viewer.Output);
        Assert.Empty(viewer.Displays);
    }

    [Fact]
    public void EmptyDistanceKeepsDialogOpenAndCancelAddsNoDisplay()
    {
        // The empty text fails to parse and keeps the dialog open, so the next idle pass gives it
        // null and clicks Cancel.
        Assert.Empty(Run("AB", "", null).Displays);
    }
}
