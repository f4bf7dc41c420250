/*
 * Tests PinEntryControl: how Text is spread over its five SegmentBoxes and read back, masking of
 * every box, and focus moving on after five characters.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class PinEntryControlTests
{
    static SegmentBox[] Boxes(PinEntryControl pin)
    {
        // Sorted by screen position, so index 0 is the leftmost box whatever the RightToLeft
        // setting.
        return pin.Controls.OfType<SegmentBox>().OrderBy(b => b.Left).ToArray();
    }

    [Fact]
    public void TextFillsBoxesInGroupsOfFiveInReadingOrder()
    {
        PinEntryControl pin = new PinEntryControl();
        pin.Text = "ABCDEFG";
        // Seven characters: five fill the first box, the other two go to the second, and the rest
        // stay empty.
        Assert.Equal(new[] { "ABCDE", "FG", "", "", "" }, Boxes(pin).Select(b => b.Text));
        Assert.Equal("ABCDEFG", pin.Text);

        pin.RightToLeft = RightToLeft.Yes;
        pin.Text = "ABCDEFG";
        // With RightToLeft the first group goes to the rightmost box, yet Text still reads back in
        // the original order.
        Assert.Equal(new[] { "", "", "", "FG", "ABCDE" }, Boxes(pin).Select(b => b.Text));
        Assert.Equal("ABCDEFG", pin.Text);
    }

    [Fact]
    public void SetSecureMasksAndUnmasksAllBoxes()
    {
        PinEntryControl pin = new PinEntryControl();
        pin.SetSecure(true);
        Assert.True(pin.IsSecure());
        Assert.All(Boxes(pin), b => Assert.NotEqual('\0', b.PasswordChar));
        pin.SetSecure(false);
        Assert.False(pin.IsSecure());
        Assert.All(Boxes(pin), b => Assert.Equal('\0', b.PasswordChar));
    }

    [Fact]
    public void FifthCharacterMovesFocusToNextBox()
    {
        using (Form form = new Form())
        {
            PinEntryControl pin = new PinEntryControl();
            form.Controls.Add(pin);
            // The form must be shown before the boxes can take focus.
            form.Show();
            SegmentBox[] boxes = Boxes(pin);
            boxes[0].Focus();
            Application.DoEvents();
            // Four characters keep focus in the first box; setting the fifth moves it to the next
            // box.
            boxes[0].Text = "ABCD";
            Assert.True(boxes[0].ContainsFocus);
            boxes[0].Text = "ABCDE";
            Application.DoEvents();
            Assert.True(boxes[1].ContainsFocus);
        }
    }
}
