/*
 * Edits a clock control's settings on a preview copy and writes them back to the caller's control
 * only when the user saves. The constructor copies the caller's settings into the preview clock
 * and into the radio buttons, checkbox, spinner and color swatches. The editor handlers push each
 * edit into the preview and raise ClockPropertiesChanged. saveChanges copies the preview back. OK
 * saves before closing, and any other way of closing asks whether to save if that flag is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClockCtrl
{
    public class frmClockSetup : Form
    {
        private System.ComponentModel.IContainer components;
        private ColorDialog colorDialog;
        private Label lblBackColor;
        private Panel panelBackColor;
        private Button btnBackColor;
        private Button btnSecondHandColor;
        private Panel panelSecondHandColor;
        private Label lblSecondHandColor;
        private Button btnTextColor;
        private Panel panelTextColor;
        private Label lblTextColor;
        private Button btnScaleColor;
        private Panel panelScaleColor;
        private Label lblScaleColor;
        private Button btnMinuteHandColor;
        private Panel panelMinuteHandColor;
        private Label lblMinuteHandColor;
        private Button btnLabelsColor;
        private Panel panelLabelsColor;
        private Label lblLabelsColor;
        private Button btnHourHandColor;
        private Panel panelHourHandColor;
        private Label lblHourHandColor;
        private Button btnFaceColor;
        private Panel panelFaceColor;
        private Label lblFaceColor;
        private Button btnBorderColor;
        private Panel panelBorderColor;
        private Label lblBorderColor;
        private CheckBox chkShowSecondHand;
        private Label lblUpdatesPerSecond;
        private GroupBox groupBoxClockTyp;
        private RadioButton rbEUclock;
        private RadioButton rbStandardClock;
        private NumericUpDown numUpdatesPerSecond;
        /// <summary>
        /// Preview clock shown on the form. Every edit lands here first, so the caller's control is
        /// untouched until saveChanges runs.
        /// </summary>
        private ClockCtrl clockCtrl;
        private Panel panelSeparator;
        private Button btnCancel;
        private Button btnOK;
        /// <summary>
        /// The caller's clock, held by reference from the constructor. Only saveChanges writes to
        /// it.
        /// </summary>
        private ClockCtrl ClockControl;

        /// <summary>
        /// Raised by the editor handlers and read by the closing handler to decide whether to
        /// prompt. As a public field it can still be read after the form closes.
        /// </summary>
        public bool ClockPropertiesChanged = false;
        /// <summary>
        /// Set only on the OK path, so the closing prompt is skipped once the changes have been
        /// copied back.
        /// </summary>
        private bool changesSaved = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control and wires each swatch panel's Click to the same handler
        /// as its "..." button. It also limits the updates-per-second spinner to 1..25. The
        /// preview's clock-property defaults set here are overwritten by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            colorDialog = new ColorDialog();
            lblBackColor = new Label();
            panelBackColor = new Panel();
            btnBackColor = new Button();
            btnSecondHandColor = new Button();
            panelSecondHandColor = new Panel();
            lblSecondHandColor = new Label();
            btnTextColor = new Button();
            panelTextColor = new Panel();
            lblTextColor = new Label();
            btnScaleColor = new Button();
            panelScaleColor = new Panel();
            lblScaleColor = new Label();
            btnMinuteHandColor = new Button();
            panelMinuteHandColor = new Panel();
            lblMinuteHandColor = new Label();
            btnLabelsColor = new Button();
            panelLabelsColor = new Panel();
            lblLabelsColor = new Label();
            btnHourHandColor = new Button();
            panelHourHandColor = new Panel();
            lblHourHandColor = new Label();
            btnFaceColor = new Button();
            panelFaceColor = new Panel();
            lblFaceColor = new Label();
            btnBorderColor = new Button();
            panelBorderColor = new Panel();
            lblBorderColor = new Label();
            chkShowSecondHand = new CheckBox();
            lblUpdatesPerSecond = new Label();
            groupBoxClockTyp = new GroupBox();
            rbEUclock = new RadioButton();
            rbStandardClock = new RadioButton();
            numUpdatesPerSecond = new NumericUpDown();
            clockCtrl = new ClockCtrl();
            panelSeparator = new Panel();
            btnCancel = new Button();
            btnOK = new Button();

            groupBoxClockTyp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpdatesPerSecond)).BeginInit();
            SuspendLayout();

            colorDialog.AnyColor = true;
            colorDialog.FullOpen = true;
            colorDialog.ShowHelp = true;

            lblBackColor.AutoSize = true;
            lblBackColor.Location = new System.Drawing.Point(422, 122);
            lblBackColor.Name = "lblBackColor";
            lblBackColor.Size = new System.Drawing.Size(58, 13);
            lblBackColor.TabIndex = 0;
            lblBackColor.Text = "Back color";

            panelBackColor.BorderStyle = BorderStyle.FixedSingle;
            panelBackColor.Location = new System.Drawing.Point(551, 114);
            panelBackColor.Name = "panelBackColor";
            panelBackColor.Size = new System.Drawing.Size(60, 28);
            panelBackColor.TabIndex = 1;
            panelBackColor.Click += new System.EventHandler(btnBackColor_Click);

            btnBackColor.Location = new System.Drawing.Point(637, 114);
            btnBackColor.Name = "btnBackColor";
            btnBackColor.Size = new System.Drawing.Size(30, 28);
            btnBackColor.TabIndex = 2;
            btnBackColor.Text = "...";
            btnBackColor.TextAlign = ContentAlignment.TopCenter;
            btnBackColor.UseVisualStyleBackColor = true;
            btnBackColor.Click += new System.EventHandler(btnBackColor_Click);

            btnSecondHandColor.Location = new System.Drawing.Point(637, 387);
            btnSecondHandColor.Name = "btnSecondHandColor";
            btnSecondHandColor.Size = new System.Drawing.Size(30, 28);
            btnSecondHandColor.TabIndex = 5;
            btnSecondHandColor.Text = "...";
            btnSecondHandColor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            btnSecondHandColor.UseVisualStyleBackColor = true;
            btnSecondHandColor.Click += new System.EventHandler(btnSecondHandColor_Click);

            panelSecondHandColor.BorderStyle = BorderStyle.FixedSingle;
            panelSecondHandColor.Location = new System.Drawing.Point(552, 387);
            panelSecondHandColor.Name = "panelSecondHandColor";
            panelSecondHandColor.Size = new System.Drawing.Size(60, 28);
            panelSecondHandColor.TabIndex = 4;
            panelSecondHandColor.Click += new System.EventHandler(btnSecondHandColor_Click);

            lblSecondHandColor.AutoSize = true;
            lblSecondHandColor.Location = new System.Drawing.Point(423, 395);
            lblSecondHandColor.Name = "lblSecondHandColor";
            lblSecondHandColor.Size = new System.Drawing.Size(97, 13);
            lblSecondHandColor.TabIndex = 3;
            lblSecondHandColor.Text = "Second hand color";

            btnTextColor.Location = new System.Drawing.Point(637, 285);
            btnTextColor.Name = "btnTextColor";
            btnTextColor.Size = new System.Drawing.Size(30, 28);
            btnTextColor.TabIndex = 8;
            btnTextColor.Text = "...";
            btnTextColor.TextAlign = ContentAlignment.TopCenter;
            btnTextColor.UseVisualStyleBackColor = true;
            btnTextColor.Click += new System.EventHandler(btnTextColor_Click);

            panelTextColor.BorderStyle = BorderStyle.FixedSingle;
            panelTextColor.Location = new System.Drawing.Point(551, 285);
            panelTextColor.Name = "panelTextColor";
            panelTextColor.Size = new System.Drawing.Size(60, 28);
            panelTextColor.TabIndex = 7;
            panelTextColor.Click += new System.EventHandler(btnTextColor_Click);

            lblTextColor.AutoSize = true;
            lblTextColor.Location = new System.Drawing.Point(422, 293);
            lblTextColor.Name = "lblTextColor";
            lblTextColor.Size = new System.Drawing.Size(54, 13);
            lblTextColor.TabIndex = 6;
            lblTextColor.Text = "Text color";

            btnScaleColor.Location = new System.Drawing.Point(637, 217);
            btnScaleColor.Name = "btnScaleColor";
            btnScaleColor.Size = new System.Drawing.Size(30, 28);
            btnScaleColor.TabIndex = 14;
            btnScaleColor.Text = "...";
            btnScaleColor.TextAlign = ContentAlignment.TopCenter;
            btnScaleColor.UseVisualStyleBackColor = true;
            btnScaleColor.Click += new System.EventHandler(btnScaleColor_Click);

            panelScaleColor.BorderStyle = BorderStyle.FixedSingle;
            panelScaleColor.Location = new System.Drawing.Point(551, 217);
            panelScaleColor.Name = "panelScaleColor";
            panelScaleColor.Size = new System.Drawing.Size(60, 28);
            panelScaleColor.TabIndex = 13;
            panelScaleColor.Click += new System.EventHandler(btnScaleColor_Click);

            lblScaleColor.AutoSize = true;
            lblScaleColor.Location = new System.Drawing.Point(422, 225);
            lblScaleColor.Name = "lblScaleColor";
            lblScaleColor.Size = new System.Drawing.Size(60, 13);
            lblScaleColor.TabIndex = 12;
            lblScaleColor.Text = "Scale color";

            btnMinuteHandColor.Location = new System.Drawing.Point(637, 353);
            btnMinuteHandColor.Name = "btnMinuteHandColor";
            btnMinuteHandColor.Size = new System.Drawing.Size(30, 28);
            btnMinuteHandColor.TabIndex = 17;
            btnMinuteHandColor.Text = "...";
            btnMinuteHandColor.TextAlign = ContentAlignment.TopCenter;
            btnMinuteHandColor.UseVisualStyleBackColor = true;
            btnMinuteHandColor.Click += new System.EventHandler(btnMinuteHandColor_Click);

            panelMinuteHandColor.BorderStyle = BorderStyle.FixedSingle;
            panelMinuteHandColor.Location = new System.Drawing.Point(551, 353);
            panelMinuteHandColor.Name = "panelMinuteHandColor";
            panelMinuteHandColor.Size = new System.Drawing.Size(60, 28);
            panelMinuteHandColor.TabIndex = 16;
            panelMinuteHandColor.Click += new System.EventHandler(btnMinuteHandColor_Click);

            lblMinuteHandColor.AutoSize = true;
            lblMinuteHandColor.Location = new System.Drawing.Point(422, 361);
            lblMinuteHandColor.Name = "lblMinuteHandColor";
            lblMinuteHandColor.Size = new System.Drawing.Size(92, 13);
            lblMinuteHandColor.TabIndex = 15;
            lblMinuteHandColor.Text = "Minute hand color";

            btnLabelsColor.Location = new System.Drawing.Point(637, 251);
            btnLabelsColor.Name = "btnLabelsColor";
            btnLabelsColor.Size = new System.Drawing.Size(30, 28);
            btnLabelsColor.TabIndex = 20;
            btnLabelsColor.Text = "...";
            btnLabelsColor.TextAlign = ContentAlignment.TopCenter;
            btnLabelsColor.UseVisualStyleBackColor = true;
            btnLabelsColor.Click += new System.EventHandler(btnLabelsColor_Click);

            panelLabelsColor.BorderStyle = BorderStyle.FixedSingle;
            panelLabelsColor.Location = new System.Drawing.Point(551, 251);
            panelLabelsColor.Name = "panelLabelsColor";
            panelLabelsColor.Size = new System.Drawing.Size(60, 28);
            panelLabelsColor.TabIndex = 19;
            panelLabelsColor.Click += new System.EventHandler(btnLabelsColor_Click);

            lblLabelsColor.AutoSize = true;
            lblLabelsColor.Location = new System.Drawing.Point(422, 259);
            lblLabelsColor.Name = "lblLabelsColor";
            lblLabelsColor.Size = new System.Drawing.Size(64, 13);
            lblLabelsColor.TabIndex = 18;
            lblLabelsColor.Text = "Labels color";

            btnHourHandColor.Location = new System.Drawing.Point(637, 319);
            btnHourHandColor.Name = "btnHourHandColor";
            btnHourHandColor.Size = new System.Drawing.Size(30, 28);
            btnHourHandColor.TabIndex = 23;
            btnHourHandColor.Text = "...";
            btnHourHandColor.TextAlign = ContentAlignment.TopCenter;
            btnHourHandColor.UseVisualStyleBackColor = true;
            btnHourHandColor.Click += new System.EventHandler(btnHourHandColor_Click);

            panelHourHandColor.BorderStyle = BorderStyle.FixedSingle;
            panelHourHandColor.Location = new System.Drawing.Point(552, 319);
            panelHourHandColor.Name = "panelHourHandColor";
            panelHourHandColor.Size = new System.Drawing.Size(60, 28);
            panelHourHandColor.TabIndex = 22;
            panelHourHandColor.Click += new System.EventHandler(btnHourHandColor_Click);

            lblHourHandColor.AutoSize = true;
            lblHourHandColor.Location = new System.Drawing.Point(423, 327);
            lblHourHandColor.Name = "lblHourHandColor";
            lblHourHandColor.Size = new System.Drawing.Size(83, 13);
            lblHourHandColor.TabIndex = 21;
            lblHourHandColor.Text = "Hour hand color";

            btnFaceColor.Location = new System.Drawing.Point(637, 183);
            btnFaceColor.Name = "btnFaceColor";
            btnFaceColor.Size = new System.Drawing.Size(30, 28);
            btnFaceColor.TabIndex = 26;
            btnFaceColor.Text = "...";
            btnFaceColor.TextAlign = ContentAlignment.TopCenter;
            btnFaceColor.UseVisualStyleBackColor = true;
            btnFaceColor.Click += new System.EventHandler(btnFaceColor_Click);

            panelFaceColor.BorderStyle = BorderStyle.FixedSingle;
            panelFaceColor.Location = new System.Drawing.Point(551, 183);
            panelFaceColor.Name = "panelFaceColor";
            panelFaceColor.Size = new System.Drawing.Size(60, 28);
            panelFaceColor.TabIndex = 25;
            panelFaceColor.Click += new System.EventHandler(btnFaceColor_Click);

            lblFaceColor.AutoSize = true;
            lblFaceColor.Location = new System.Drawing.Point(422, 191);
            lblFaceColor.Name = "lblFaceColor";
            lblFaceColor.Size = new System.Drawing.Size(57, 13);
            lblFaceColor.TabIndex = 24;
            lblFaceColor.Text = "Face color";

            btnBorderColor.Location = new System.Drawing.Point(637, 148);
            btnBorderColor.Name = "btnBorderColor";
            btnBorderColor.Size = new System.Drawing.Size(30, 28);
            btnBorderColor.TabIndex = 29;
            btnBorderColor.Text = "...";
            btnBorderColor.TextAlign = ContentAlignment.TopCenter;
            btnBorderColor.UseVisualStyleBackColor = true;
            btnBorderColor.Click += new System.EventHandler(btnBorderColor_Click);

            panelBorderColor.BorderStyle = BorderStyle.FixedSingle;
            panelBorderColor.Location = new System.Drawing.Point(551, 148);
            panelBorderColor.Name = "panelBorderColor";
            panelBorderColor.Size = new System.Drawing.Size(60, 28);
            panelBorderColor.TabIndex = 28;
            panelBorderColor.Click += new System.EventHandler(btnBorderColor_Click);

            lblBorderColor.AutoSize = true;
            lblBorderColor.Location = new System.Drawing.Point(422, 156);
            lblBorderColor.Name = "lblBorderColor";
            lblBorderColor.Size = new System.Drawing.Size(64, 13);
            lblBorderColor.TabIndex = 27;
            lblBorderColor.Text = "Border color";

            chkShowSecondHand.AutoSize = true;
            chkShowSecondHand.Location = new System.Drawing.Point(551, 23);
            chkShowSecondHand.Name = "chkShowSecondHand";
            chkShowSecondHand.Size = new System.Drawing.Size(122, 17);
            chkShowSecondHand.TabIndex = 31;
            chkShowSecondHand.Text = "Show Second Hand";
            chkShowSecondHand.UseVisualStyleBackColor = true;
            chkShowSecondHand.CheckedChanged += new System.EventHandler(this.chkShowSecondHand_CheckedChanged);

            lblUpdatesPerSecond.AutoSize = true;
            lblUpdatesPerSecond.Location = new System.Drawing.Point(422, 87);
            lblUpdatesPerSecond.Name = "lblUpdatesPerSecond";
            lblUpdatesPerSecond.Size = new System.Drawing.Size(103, 13);
            lblUpdatesPerSecond.TabIndex = 32;
            lblUpdatesPerSecond.Text = "Updates per second";

            groupBoxClockTyp.Controls.Add(this.rbEUclock);
            groupBoxClockTyp.Controls.Add(this.rbStandardClock);
            groupBoxClockTyp.Location = new System.Drawing.Point(422, 8);
            groupBoxClockTyp.Name = "groupBoxClockTyp";
            groupBoxClockTyp.Size = new System.Drawing.Size(103, 65);
            groupBoxClockTyp.TabIndex = 34;
            groupBoxClockTyp.TabStop = false;
            groupBoxClockTyp.Text = "Clock typ";

            rbEUclock.AutoSize = true;
            rbEUclock.Location = new System.Drawing.Point(13, 38);
            rbEUclock.Name = "rbEUclock";
            rbEUclock.Size = new System.Drawing.Size(40, 17);
            rbEUclock.TabIndex = 1;
            rbEUclock.TabStop = true;
            rbEUclock.Text = "EU";
            rbEUclock.UseVisualStyleBackColor = true;

            rbStandardClock.AutoSize = true;
            rbStandardClock.Location = new System.Drawing.Point(13, 15);
            rbStandardClock.Name = "rbStandardClock";
            rbStandardClock.Size = new System.Drawing.Size(68, 17);
            rbStandardClock.TabIndex = 0;
            rbStandardClock.TabStop = true;
            rbStandardClock.Text = "Standard";
            rbStandardClock.UseVisualStyleBackColor = true;
            rbStandardClock.CheckedChanged += new System.EventHandler(this.rbStandardClock_CheckedChanged);

            numUpdatesPerSecond.Location = new System.Drawing.Point(551, 83);
            numUpdatesPerSecond.Maximum = new decimal(new int[] { 25, 0, 0, 0 });
            numUpdatesPerSecond.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numUpdatesPerSecond.Name = "numUpdatesPerSecond";
            numUpdatesPerSecond.Size = new System.Drawing.Size(60, 20);
            numUpdatesPerSecond.TabIndex = 35;
            numUpdatesPerSecond.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            numUpdatesPerSecond.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numUpdatesPerSecond.ValueChanged += new System.EventHandler(this.numUpdatesPerSecond_ValueChanged);

            clockCtrl.BorderStyle = BorderStyle.Fixed3D;
            clockCtrl.ClockBorderColor = Color.Black;
            clockCtrl.clockEUclock = false;
            clockCtrl.ClockFaceColor = Color.Empty;
            clockCtrl.ClockHourHandColor = Color.Black;
            clockCtrl.ClockLabelsColor = Color.Black;
            clockCtrl.ClockMinuteHandColor = Color.Black;
            clockCtrl.ClockScaleColor = Color.Black;
            clockCtrl.ClockSecondHandColor = Color.Red;
            clockCtrl.ClockShowSecondHand = false;
            clockCtrl.ClockTextColor = Color.Black;
            clockCtrl.ClockUpdatesPerSecond = 1;
            clockCtrl.Location = new System.Drawing.Point(8, 8);
            clockCtrl.Name = "clockCtrl";
            clockCtrl.Size = new System.Drawing.Size(408, 406);
            clockCtrl.TabIndex = 36;

            panelSeparator.BorderStyle = BorderStyle.Fixed3D;
            panelSeparator.Location = new System.Drawing.Point(8, 420);
            panelSeparator.Name = "panelSeparator";
            panelSeparator.Size = new System.Drawing.Size(660, 4);
            panelSeparator.TabIndex = 37;

            btnCancel.Location = new System.Drawing.Point(181, 430);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(80, 28);
            btnCancel.TabIndex = 38;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);

            btnOK.Location = new System.Drawing.Point(380, 430);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(80, 28);
            btnOK.TabIndex = 39;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(btnOK_Click);

            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(678, 467);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(panelSeparator);
            Controls.Add(clockCtrl);
            Controls.Add(numUpdatesPerSecond);
            Controls.Add(groupBoxClockTyp);
            Controls.Add(lblUpdatesPerSecond);
            Controls.Add(chkShowSecondHand);
            Controls.Add(btnBorderColor);
            Controls.Add(panelBorderColor);
            Controls.Add(lblBorderColor);
            Controls.Add(btnFaceColor);
            Controls.Add(panelFaceColor);
            Controls.Add(lblFaceColor);
            Controls.Add(btnHourHandColor);
            Controls.Add(panelHourHandColor);
            Controls.Add(lblHourHandColor);
            Controls.Add(btnLabelsColor);
            Controls.Add(panelLabelsColor);
            Controls.Add(lblLabelsColor);
            Controls.Add(btnMinuteHandColor);
            Controls.Add(panelMinuteHandColor);
            Controls.Add(lblMinuteHandColor);
            Controls.Add(btnScaleColor);
            Controls.Add(panelScaleColor);
            Controls.Add(lblScaleColor);
            Controls.Add(btnTextColor);
            Controls.Add(panelTextColor);
            Controls.Add(lblTextColor);
            Controls.Add(btnSecondHandColor);
            Controls.Add(panelSecondHandColor);
            Controls.Add(lblSecondHandColor);
            Controls.Add(btnBackColor);
            Controls.Add(panelBackColor);
            Controls.Add(lblBackColor);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmClockSetup";
            Text = "Clock Setup";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmClockSetup_FormClosing);

            groupBoxClockTyp.ResumeLayout(false);
            groupBoxClockTyp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUpdatesPerSecond)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }


        /// <summary>
        /// InitializeComponent must run first because it creates every field used below. The
        /// caller's twelve settings are then copied into the preview and mirrored into the editors.
        /// </summary>
        public frmClockSetup(ClockCtrl clockControl)
        {
            InitializeComponent();
            ClockControl = clockControl;
            clockCtrl.clockEUclock = clockControl.clockEUclock;
            clockCtrl.ClockShowSecondHand = clockControl.ClockShowSecondHand;
            clockCtrl.ClockUpdatesPerSecond = clockControl.ClockUpdatesPerSecond;
            clockCtrl.BackColor = clockControl.BackColor;
            clockCtrl.ClockBorderColor = clockControl.ClockBorderColor;
            clockCtrl.ClockFaceColor = clockControl.ClockFaceColor;
            clockCtrl.ClockScaleColor = clockControl.ClockScaleColor;
            clockCtrl.ClockLabelsColor = clockControl.ClockLabelsColor;
            clockCtrl.ClockTextColor = clockControl.ClockTextColor;
            clockCtrl.ClockHourHandColor = clockControl.ClockHourHandColor;
            clockCtrl.ClockMinuteHandColor = clockControl.ClockMinuteHandColor;
            clockCtrl.ClockSecondHandColor = clockControl.ClockSecondHandColor;

            // These assignments, like the checkbox and spinner ones below, can fire their
            // CheckedChanged or ValueChanged handlers, each of which sets ClockPropertiesChanged.
            rbEUclock.Checked = clockCtrl.clockEUclock;
            rbStandardClock.Checked = !clockCtrl.clockEUclock;

            chkShowSecondHand.Checked = clockCtrl.ClockShowSecondHand;
            // NumericUpDown throws ArgumentOutOfRangeException if the caller's value lies outside
            // the 1..25 range set in InitializeComponent.
            numUpdatesPerSecond.Value = clockCtrl.ClockUpdatesPerSecond;

            panelBackColor.BackColor = clockCtrl.BackColor;
            panelBorderColor.BackColor = clockCtrl.ClockBorderColor;
            panelFaceColor.BackColor = clockCtrl.ClockFaceColor;
            panelScaleColor.BackColor = clockCtrl.ClockScaleColor;
            panelLabelsColor.BackColor = clockCtrl.ClockLabelsColor;
            panelTextColor.BackColor = clockCtrl.ClockTextColor;
            panelHourHandColor.BackColor = clockCtrl.ClockHourHandColor;
            panelMinuteHandColor.BackColor = clockCtrl.ClockMinuteHandColor;
            panelSecondHandColor.BackColor = clockCtrl.ClockSecondHandColor;

            // Clears the flag that the handler calls above may have raised, so opening and closing
            // without edits does not prompt.
            ClockPropertiesChanged = false;
            changesSaved = false;          
        }

        private void rbStandardClock_CheckedChanged(object sender, EventArgs e)
        {
            // Only the Standard button has a handler. Choosing EU unchecks Standard, so this one
            // handler covers both directions.
            clockCtrl.clockEUclock = !rbStandardClock.Checked;
            ClockPropertiesChanged = true;
        }

        private void chkShowSecondHand_CheckedChanged(object sender, EventArgs e)
        {
            clockCtrl.ClockShowSecondHand = chkShowSecondHand.Checked;
            ClockPropertiesChanged = true;
        }

        /// <summary>
        /// Shared by the button and its swatch panel. The other color handlers below follow the
        /// same seed, show, compare and apply pattern.
        /// </summary>
        private void btnBackColor_Click(object sender, EventArgs e)
        {
            // The dialog is seeded with the current swatch color, so a cancelled dialog leaves
            // Color as seeded and the comparison below finds nothing to apply.
            colorDialog.Color = panelBackColor.BackColor;
            colorDialog.ShowDialog();
            // Swatch, preview and flag are updated only when the dialog's Color is unequal to the
            // swatch's. Otherwise ClockPropertiesChanged keeps its value.
            if (panelBackColor.BackColor != colorDialog.Color)
            {
                ClockPropertiesChanged = true;
                panelBackColor.BackColor = colorDialog.Color;
                clockCtrl.BackColor = colorDialog.Color;
            }
        }

        private void btnBorderColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = panelBorderColor.BackColor;
            colorDialog.ShowDialog();
            if (panelBorderColor.BackColor != colorDialog.Color)
            {
                ClockPropertiesChanged = true;
                panelBorderColor.BackColor = colorDialog.Color;
                clockCtrl.ClockBorderColor = colorDialog.Color;
            }
        }

        private void btnFaceColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = panelFaceColor.BackColor;
            colorDialog.ShowDialog();
            if (panelFaceColor.BackColor != colorDialog.Color)
            {
                ClockPropertiesChanged = true;
                panelFaceColor.BackColor = colorDialog.Color;
                clockCtrl.ClockFaceColor = colorDialog.Color;
            }
        }

        private void btnScaleColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = panelScaleColor.BackColor;
            colorDialog.ShowDialog();
            if (panelScaleColor.BackColor != colorDialog.Color)
            {
                ClockPropertiesChanged = true;
                panelScaleColor.BackColor = colorDialog.Color;
                clockCtrl.ClockScaleColor = colorDialog.Color;
            }
        }

        private void btnLabelsColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = panelLabelsColor.BackColor;
            colorDialog.ShowDialog();
            if (panelLabelsColor.BackColor != colorDialog.Color)
            {
                ClockPropertiesChanged = true;
                panelLabelsColor.BackColor = colorDialog.Color;
                clockCtrl.ClockLabelsColor = colorDialog.Color;
            }
        }

        private void btnTextColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = panelTextColor.BackColor;
            colorDialog.ShowDialog();
            if (panelTextColor.BackColor != colorDialog.Color)
            {
                ClockPropertiesChanged = true;
                panelTextColor.BackColor = colorDialog.Color;
                clockCtrl.ClockTextColor = colorDialog.Color;
            }
        }

        private void btnHourHandColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = panelHourHandColor.BackColor;
            colorDialog.ShowDialog();
            if (panelHourHandColor.BackColor != colorDialog.Color)
            {
                ClockPropertiesChanged = true;
                panelHourHandColor.BackColor = colorDialog.Color;
                clockCtrl.ClockHourHandColor = colorDialog.Color;
            }
        }

        private void btnMinuteHandColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = panelMinuteHandColor.BackColor;
            colorDialog.ShowDialog();
            if (panelMinuteHandColor.BackColor != colorDialog.Color)
            {
                ClockPropertiesChanged = true;
                panelMinuteHandColor.BackColor = colorDialog.Color;
                clockCtrl.ClockMinuteHandColor = colorDialog.Color;
            }
        }

        private void btnSecondHandColor_Click(object sender, EventArgs e)
        {
            colorDialog.Color = panelSecondHandColor.BackColor;
            colorDialog.ShowDialog();
            if (panelSecondHandColor.BackColor != colorDialog.Color)
            {
                ClockPropertiesChanged = true;
                panelSecondHandColor.BackColor = colorDialog.Color;
                clockCtrl.ClockSecondHandColor = colorDialog.Color;
            }
        }

        private void numUpdatesPerSecond_ValueChanged(object sender, EventArgs e)
        {
            // In this form the spinner holds only 1..25, well within int range for the conversion.
            clockCtrl.ClockUpdatesPerSecond = Convert.ToInt32(numUpdatesPerSecond.Value);
            ClockPropertiesChanged = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which prompts if anything was edited. Answering Cancel
            // there keeps the form open.
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The copy happens first, and changesSaved is set before Close, so
            // frmClockSetup_FormClosing sees the flag and skips the prompt.
            saveChanges();
            changesSaved = true;
            Close();
        }

        private void frmClockSetup_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing with Cancel, Escape or the title-bar button arrives here with changesSaved
            // still false. An unedited form closes without a question.
            if (ClockPropertiesChanged == true && changesSaved == false)
            {
                switch (MessageBox.Show(this, "Clock properties where changed, do You want to save changes?", "Clock", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    // Yes copies the edits back and lets the close continue.
                    case DialogResult.Yes:
                        saveChanges();
                        break;

                    case DialogResult.No:
                        // No discards the edits: the preview is never copied back, and the flag is
                        // cleared.
                        ClockPropertiesChanged = false;
                        break;

                    case DialogResult.Cancel:
                        // Cancel aborts the close, so the form stays open with its pending edits.
                        e.Cancel = true;
                        break;
                }
            }
        }

        private void saveChanges()
        {
            // Copies all twelve properties from the preview to the caller's control. This is the
            // only place ClockControl is written.
            ClockControl.clockEUclock = clockCtrl.clockEUclock;
            ClockControl.ClockShowSecondHand = clockCtrl.ClockShowSecondHand;
            ClockControl.ClockUpdatesPerSecond = clockCtrl.ClockUpdatesPerSecond;
            ClockControl.BackColor = clockCtrl.BackColor;
            ClockControl.ClockBorderColor = clockCtrl.ClockBorderColor;
            ClockControl.ClockFaceColor = clockCtrl.ClockFaceColor;
            ClockControl.ClockScaleColor = clockCtrl.ClockScaleColor;
            ClockControl.ClockLabelsColor = clockCtrl.ClockLabelsColor;
            ClockControl.ClockTextColor = clockCtrl.ClockTextColor;
            ClockControl.ClockHourHandColor = clockCtrl.ClockHourHandColor;
            ClockControl.ClockMinuteHandColor = clockCtrl.ClockMinuteHandColor;
            ClockControl.ClockSecondHandColor = clockCtrl.ClockSecondHandColor;
        }


    }
}
