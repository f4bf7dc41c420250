using System.Windows.Forms;

    /// <summary>
    /// One of the five boxes of PinEntryControl: a TextBox with a state, a saved value kept apart
    /// from the typed text, and a secure mode that shows password characters.
    /// </summary>
    public sealed class SegmentBox : TextBox
    {
        /// <summary>
        /// The state values of a box.
        /// </summary>
        public enum SegmentValue
        {
            None,
            Valid,
            Invalid
        }

        SegmentValue segmentValue;
        string savedValue;
        bool secure;

        public SegmentValue jv()
        {
            return segmentValue;
        }

        public void jw(SegmentValue value)
        {
            segmentValue = value;
        }

        public string jr()
        {
            return savedValue;
        }

        public void js(string value)
        {
            savedValue = value;
        }

        public bool jt()
        {
            return secure;
        }

        public void ju(bool value)
        {
            secure = value;
            PasswordChar = value ? '*' : '\0';
        }
    }
