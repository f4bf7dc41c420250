/*
 * Splits one code of up to 25 characters across five SegmentBox fields of five characters each,
 * laid out left to right with separator labels between them. The Text property spreads the code
 * over the boxes and joins it back in reading order, following RightToLeft. The Get and Set
 * methods pass state through to the boxes: each getter reads only the first box, and each setter
 * writes all five. Typing a fifth character into a box moves focus onward, and entering a box
 * selects its contents so that new typing replaces them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


    /// <summary>
    /// 密码控件。由5个密码输入子控件组成。
    /// </summary>
    public sealed class PinEntryControl : UserControl
    {
        IContainer components;
        Label separatorLabel1;
        Label separatorLabel2;
        Label separatorLabel3;
        Label separatorLabel4;
        SegmentBox segmentBox1;
        SegmentBox segmentBox2;
        SegmentBox segmentBox3;
        SegmentBox segmentBox4;
        SegmentBox segmentBox5;
        /// <summary>
        /// Filled by the constructor after InitializeComponent, so index 0 is the leftmost box and
        /// index 4 the rightmost; the Text setter and every loop rely on this order.
        /// </summary>
        SegmentBox[] segmentBoxes = new SegmentBox[5];

        /// <summary>
        /// 构造函数。
        /// </summary>
        public PinEntryControl()
        {
            InitializeComponent();
            segmentBoxes[0] = segmentBox1;
            segmentBoxes[1] = segmentBox2;
            segmentBoxes[2] = segmentBox3;
            segmentBoxes[3] = segmentBox4;
            segmentBoxes[4] = segmentBox5;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Boxes sit at x = 3, 66, 130, 193 and 256, each 53 pixels wide with MaxLength 5, and the
        /// four separator labels fill the gaps between them.
        /// </summary>
        void InitializeComponent()
        {
            separatorLabel1 = new Label();
            separatorLabel2 = new Label();
            separatorLabel4 = new Label();
            separatorLabel3 = new Label();
            segmentBox2 = new SegmentBox();
            segmentBox3 = new SegmentBox();
            segmentBox4 = new SegmentBox();
            segmentBox5 = new SegmentBox();
            segmentBox1 = new SegmentBox();
            this.SuspendLayout();
            this.separatorLabel1.AutoSize = true;
            this.separatorLabel1.Location = new System.Drawing.Point(56, 9);
            this.separatorLabel1.Name = StringResources.ResolveString(107556796);
            this.separatorLabel1.Size = new System.Drawing.Size(12, 17);
            this.separatorLabel1.TabIndex = 1;
            this.separatorLabel1.Text = StringResources.ResolveString(107556801);
            this.separatorLabel2.AutoSize = true;
            this.separatorLabel2.Location = new System.Drawing.Point(119, 9);
            this.separatorLabel2.Name = StringResources.ResolveString(107556809);
            this.separatorLabel2.Size = new System.Drawing.Size(12, 17);
            this.separatorLabel2.TabIndex = 3;
            this.separatorLabel2.Text = StringResources.ResolveString(107556801);
            this.separatorLabel4.AutoSize = true;
            this.separatorLabel4.Location = new System.Drawing.Point(246, 9);
            this.separatorLabel4.Name = StringResources.ResolveString(107556818);
            this.separatorLabel4.Size = new System.Drawing.Size(12, 17);
            this.separatorLabel4.TabIndex = 7;
            this.separatorLabel4.Text = StringResources.ResolveString(107556801);
            this.separatorLabel4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.separatorLabel3.AutoSize = true;
            this.separatorLabel3.Location = new System.Drawing.Point(183, 9);
            this.separatorLabel3.Name = StringResources.ResolveString(107556839);
            this.separatorLabel3.Size = new System.Drawing.Size(12, 17);
            this.separatorLabel3.TabIndex = 5;
            this.separatorLabel3.Text = StringResources.ResolveString(107556801);
            this.segmentBox2.Font = new System.Drawing.Font(StringResources.ResolveString(107553740), 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.segmentBox2.Location = new System.Drawing.Point(66, 4);
            this.segmentBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.segmentBox2.MaxLength = 5;
            this.segmentBox2.Name = StringResources.ResolveString(107556840);
            this.segmentBox2.Size = new System.Drawing.Size(53, 22);
            this.segmentBox2.TabIndex = 9;
            this.segmentBox2.TextChanged += new System.EventHandler(SegmentBox_TextChanged);
            this.segmentBox2.Enter += new System.EventHandler(SegmentBox_Enter);
            this.segmentBox3.Font = new System.Drawing.Font(StringResources.ResolveString(107553740), 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.segmentBox3.Location = new System.Drawing.Point(130, 4);
            this.segmentBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.segmentBox3.MaxLength = 5;
            this.segmentBox3.Name = StringResources.ResolveString(107556861);
            this.segmentBox3.Size = new System.Drawing.Size(53, 22);
            this.segmentBox3.TabIndex = 10;
            this.segmentBox3.TextChanged += new System.EventHandler(SegmentBox_TextChanged);
            this.segmentBox3.Enter += new System.EventHandler(SegmentBox_Enter);
            this.segmentBox4.Font = new System.Drawing.Font(StringResources.ResolveString(107553740), 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.segmentBox4.Location = new System.Drawing.Point(193, 4);
            this.segmentBox4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.segmentBox4.MaxLength = 5;
            this.segmentBox4.Name = StringResources.ResolveString(107556614);
            this.segmentBox4.Size = new System.Drawing.Size(53, 22);
            this.segmentBox4.TabIndex = 11;
            this.segmentBox4.TextChanged += new System.EventHandler(SegmentBox_TextChanged);
            this.segmentBox4.Enter += new System.EventHandler(SegmentBox_Enter);
            this.segmentBox5.Font = new System.Drawing.Font(StringResources.ResolveString(107553740), 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.segmentBox5.Location = new System.Drawing.Point(256, 4);
            this.segmentBox5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.segmentBox5.MaxLength = 5;
            this.segmentBox5.Name = StringResources.ResolveString(107556619);
            this.segmentBox5.Size = new System.Drawing.Size(53, 22);
            this.segmentBox5.TabIndex = 12;
            this.segmentBox5.TextChanged += new System.EventHandler(SegmentBox_TextChanged);
            this.segmentBox5.Enter += new System.EventHandler(SegmentBox_Enter);
            this.segmentBox1.Font = new System.Drawing.Font(StringResources.ResolveString(107553740), 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.segmentBox1.Location = new System.Drawing.Point(3, 4);
            this.segmentBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.segmentBox1.MaxLength = 5;
            this.segmentBox1.Name = StringResources.ResolveString(107556636);
            this.segmentBox1.Size = new System.Drawing.Size(53, 22);
            this.segmentBox1.TabIndex = 8;
            this.segmentBox1.TextChanged += new System.EventHandler(SegmentBox_TextChanged);
            this.segmentBox1.Enter += new System.EventHandler(SegmentBox_Enter);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.segmentBox2);
            this.Controls.Add(this.segmentBox3);
            this.Controls.Add(this.segmentBox4);
            this.Controls.Add(this.segmentBox5);
            this.Controls.Add(this.segmentBox1);
            this.Controls.Add(this.separatorLabel3);
            this.Controls.Add(this.separatorLabel4);
            this.Controls.Add(this.separatorLabel2);
            this.Controls.Add(this.separatorLabel1);
            this.Font = new System.Drawing.Font(StringResources.ResolveString(107556575), 8.25F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = StringResources.ResolveString(107556641);
            this.Size = new System.Drawing.Size(315, 32);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// 获取第一个密码子控件的状态值。
        /// </summary>
        /// <returns>返回状态值。</returns>
        public SegmentBox.SegmentValue GetFirstSegmentValue()
        {
            // Only the first box is read, and it agrees with the others only while every change
            // goes through the matching setter, which writes the same value to all five.
            return segmentBoxes[0].jv();
        }

        /// <summary>
        /// 设置本控件的所有密码子控件的状态值。
        /// </summary>
        /// <param name="state">状态值。</param>
        public void SetFirstSegmentValue(SegmentBox.SegmentValue state)
        {
            foreach (SegmentBox box in segmentBoxes)
            {
                box.jw(state);
            }
        }

        /// <summary>
        /// 获取第一个密码子控件的保存值。
        /// </summary>
        /// <returns>返回保存值。</returns>
        public string GetText()
        {
            return segmentBoxes[0].jr();
        }

        /// <summary>
        /// 设置本控件的所有密码子控件的保存值。
        /// </summary>
        /// <param name="token">保存值。</param>
        public void SetText(string token)
        {
            foreach (SegmentBox box in segmentBoxes)
            {
                box.js(token);
            }
        }

        /// <summary>
        /// 获取第一个密码子控件的安全属性值。
        /// </summary>
        /// <returns>返回安全属性值</returns>
        public bool IsSecure()
        {
            return segmentBoxes[0].jt();
        }

        /// <summary>
        /// 设置本控件的所有密码子控件的安全属性值。
        /// </summary>
        /// <param name="valid">安全属性值。</param>
        public void SetSecure(bool valid)
        {
            foreach (SegmentBox box in segmentBoxes)
            {
                box.ju(valid);
            }
        }

        /// <summary>
        /// 获取第一个密码子控件的只读属性值。
        /// </summary>
        /// <returns>返回只读属性值。</returns>
        public bool IsReadOnly()
        {
            return segmentBoxes[0].ReadOnly;
        }

        /// <summary>
        /// 设置本控件的所有密码子控件的只读属性值。
        /// </summary>
        /// <param name="value">本控件的只读属性。</param>
        public void SetReadOnly(bool value)
        {
            foreach (SegmentBox box in segmentBoxes)
            {
                box.ReadOnly = value;
            }
        }

        /// <summary>
        /// 密码子控件TextBox的Enter事件响应的函数。进入输入框时，自动全选。
        /// </summary>
        /// <param name="sender">TextBox。</param>
        /// <param name="e">触发事件，Enter。</param>
        void SegmentBox_Enter(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.SelectAll();
        }

        /// <summary>
        /// 密码子控件TextBox的TextChanged事件的响应函数。在文本框输入满五位字符之后，自动跳到下一个控件以输入。
        /// </summary>
        /// <param name="sender">TextBox。</param>
        /// <param name="e">TextBox的TextChanged事件</param>
        void SegmentBox_TextChanged(object sender, EventArgs e)
        {
            SegmentBox tb=(SegmentBox)sender;
            // MaxLength 5 caps each box, so a length of 5 means the box is full. SelectNextControl
            // moves forward among tab stops only, skips nested controls and does not wrap, so a
            // full last box keeps focus.
            if (tb.Text.Length == 5)
            {
                this.SelectNextControl(tb, true, true, false, false);
            }

        }

        /// <summary>
        /// 本控件的自右向左的属性。设置该属性时，相应调整各子控件的Tab顺序。
        /// </summary>
        public override RightToLeft RightToLeft
        {
            get { return base.RightToLeft; }
            set { base.RightToLeft = value;
            if (base.RightToLeft==RightToLeft.Yes)
            { 
                // With right-to-left on, the boxes get tab indexes 8, 6, 4, 2 and 0 from box1 to
                // box5, so focus and auto-advance run right to left; otherwise box1 gets 0 and
                // box5 gets 8.
                segmentBox5.TabIndex=0;separatorLabel4.TabIndex=1;segmentBox4.TabIndex=2;separatorLabel4.TabIndex=3;segmentBox3.TabIndex=4;separatorLabel4.TabIndex=5;segmentBox2.TabIndex=6;separatorLabel4.TabIndex=7;segmentBox1.TabIndex=8;
            }
            else
            { 
                segmentBox5.TabIndex=8;separatorLabel1.TabIndex=7;segmentBox4.TabIndex=6;separatorLabel1.TabIndex=5;segmentBox3.TabIndex=4;separatorLabel1.TabIndex=3;
                segmentBox2.TabIndex=2;separatorLabel1.TabIndex=1;segmentBox1.TabIndex=0;
            }
            }
        }

        /// <summary>
        /// 保证本控件的文本按照5位一组放置在各密码子控件的Text属性中。
        /// 当RightToLeft为YES时，最右侧框的文本为密码的前五位；否则最左侧框的文本为密码的前五位。
        /// </summary>
        [Browsable(true)]
        public override string Text
        {
            set {
                // value must not be null, because its Length is read directly. The boxes are
                // cleared first so a shorter code leaves no old text behind; each chunk goes to
                // box i/5, or to box 4 - i/5 under right-to-left, and characters past the 25th are
                // dropped. Example: "ABCDEFGHIJKL" puts "ABCDE", "FGHIJ" and "KL" into boxes 0, 1
                // and 2, or into boxes 4, 3 and 2.
                ClearSegments();
                for (int i = 0; i < value.Length && i < 25; i += 5)
                {

                    // j is the chunk length, 5 except for a shorter last chunk; with 12 characters
                    // and i = 10 it is 2.
                    int j = ((i + 5) > value.Length) ? (value.Length - i) : 5;
                    // Each assignment raises TextChanged, so a full five-character chunk also runs
                    // the focus-advance handler.
                    if (base.RightToLeft==RightToLeft.No)
                    { segmentBoxes[i / 5].Text = value.Substring(i, j); }
                    else
                    { segmentBoxes[4 - i / 5].Text = value.Substring(i, j); }
                }
            }
            get {
                // The boxes are joined in the same order the setter filled them, so reading Text
                // under the same RightToLeft setting gives back the first 25 characters that were
                // set.
                if (base.RightToLeft == RightToLeft.Yes)
                {
                    return segmentBox5.Text + segmentBox4.Text + segmentBox3.Text + segmentBox2.Text + segmentBox1.Text;
                }
                else
                {
                    return segmentBox1.Text + segmentBox2.Text + segmentBox3.Text + segmentBox4.Text + segmentBox5.Text;
                }
            }
        }

        /// <summary>
        /// 将各子密码控件的Text初始化为空。
        /// </summary>
        private void ClearSegments()
        {
            foreach (SegmentBox texbox in segmentBoxes)
            {
                texbox.Text = string.Empty;
            }
        }

    }
