/*
 * Builds the dialog's layout: nested percentage-sized TableLayoutPanels hold a heading bar, two
 * owner-drawn list boxes with move buttons between them, up/down reorder buttons beside the right
 * list, an OK button and a status strip of key hints. It wires Click, DrawItem and Load to
 * handlers in the other partial class, and Dispose releases components before the base form.
 */
namespace JalsaVan {
    partial class CustomReportColumnsSelectUI {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // InitializeComponent never assigns components, so it can still be null here and the
            // check skips it.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomReportColumnsSelectUI));
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            listBox2 = new System.Windows.Forms.ListBox();
            listBox1 = new System.Windows.Forms.ListBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            altavexHeadingBar1 = new ALTAVEXHeadingBar();
            altavexButton_right = new ALTAVEXButton();
            altavexButton_left = new ALTAVEXButton();
            altavexButton_up = new ALTAVEXButton();
            altavexButton_down = new ALTAVEXButton();
            altavexButton3 = new ALTAVEXButton();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(altavexHeadingBar1, 0, 0);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 0, 1);
            tableLayoutPanel1.Controls.Add(tableLayoutPanel6, 0, 2);
            tableLayoutPanel1.Controls.Add(statusStrip1, 0, 3);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 83F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4F));
            tableLayoutPanel1.Size = new System.Drawing.Size(982, 853);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 3;
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 98F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1F));
            tableLayoutPanel3.Controls.Add(tableLayoutPanel4, 1, 1);
            tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(2, 46);
            tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 3;
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1F));
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 98F));
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1F));
            tableLayoutPanel3.Size = new System.Drawing.Size(978, 699);
            tableLayoutPanel3.TabIndex = 2;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.OutsetDouble;
            tableLayoutPanel4.ColumnCount = 1;
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel4.Controls.Add(tableLayoutPanel2, 0, 0);
            tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel4.Location = new System.Drawing.Point(9, 6);
            tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 682F));
            tableLayoutPanel4.Size = new System.Drawing.Size(958, 685);
            tableLayoutPanel4.TabIndex = 0;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 5;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 3F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.5F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 41.5F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 3F));
            tableLayoutPanel2.Controls.Add(listBox2, 3, 1);
            tableLayoutPanel2.Controls.Add(listBox1, 1, 1);
            tableLayoutPanel2.Controls.Add(label1, 1, 0);
            tableLayoutPanel2.Controls.Add(label2, 3, 0);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel5, 2, 1);
            tableLayoutPanel2.Controls.Add(tableLayoutPanel7, 4, 1);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 3;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 87F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            tableLayoutPanel2.Size = new System.Drawing.Size(952, 679);
            tableLayoutPanel2.TabIndex = 1;
            // 
            // listBox2
            // 
            listBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            listBox2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            listBox2.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            listBox2.FormattingEnabled = true;
            listBox2.ItemHeight = 23;
            listBox2.Location = new System.Drawing.Point(530, 57);
            listBox2.Name = "listBox2";
            listBox2.Size = new System.Drawing.Size(389, 584);
            listBox2.TabIndex = 1;
            listBox2.DrawItem += listBox_DrawItem;
            // 
            // listBox1
            // 
            listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            listBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            listBox1.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            listBox1.FormattingEnabled = true;
            listBox1.ItemHeight = 23;
            listBox1.Location = new System.Drawing.Point(31, 57);
            listBox1.Name = "listBox1";
            listBox1.Size = new System.Drawing.Size(389, 584);
            listBox1.Sorted = true;
            listBox1.TabIndex = 0;
            listBox1.DrawItem += listBox_DrawItem;
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.Color.Navy;
            label1.Location = new System.Drawing.Point(150, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(151, 23);
            label1.TabIndex = 2;
            label1.Text = "Available Columns";
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label2.ForeColor = System.Drawing.Color.Navy;
            label2.Location = new System.Drawing.Point(657, 15);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(134, 23);
            label2.TabIndex = 3;
            label2.Text = "Report Columns";
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.ColumnCount = 3;
            tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            tableLayoutPanel5.Controls.Add(altavexButton_right, 1, 1);
            tableLayoutPanel5.Controls.Add(altavexButton_left, 1, 2);
            tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel5.Location = new System.Drawing.Point(423, 54);
            tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 4;
            tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.5F));
            tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.5F));
            tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.5F));
            tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 42.5F));
            tableLayoutPanel5.Size = new System.Drawing.Size(104, 590);
            tableLayoutPanel5.TabIndex = 4;
            // 
            // tableLayoutPanel7
            // 
            tableLayoutPanel7.ColumnCount = 1;
            tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel7.Controls.Add(altavexButton_up, 0, 1);
            tableLayoutPanel7.Controls.Add(altavexButton_down, 0, 3);
            tableLayoutPanel7.Controls.Add(label3, 0, 0);
            tableLayoutPanel7.Controls.Add(label4, 0, 4);
            tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel7.Location = new System.Drawing.Point(922, 54);
            tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 5;
            tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.5F));
            tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 5F));
            tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 37.5F));
            tableLayoutPanel7.Size = new System.Drawing.Size(30, 590);
            tableLayoutPanel7.TabIndex = 5;
            // 
            // label3
            // 
            label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label3.ForeColor = System.Drawing.Color.Black;
            label3.Location = new System.Drawing.Point(5, 201);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(19, 20);
            label3.TabIndex = 2;
            label3.Text = "-";
            // 
            // label4
            // 
            label4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label4.Location = new System.Drawing.Point(5, 368);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(19, 20);
            label4.TabIndex = 3;
            label4.Text = "+";
            // 
            // tableLayoutPanel6
            // 
            tableLayoutPanel6.ColumnCount = 3;
            tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43F));
            tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14F));
            tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43F));
            tableLayoutPanel6.Controls.Add(altavexButton3, 1, 1);
            tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel6.Location = new System.Drawing.Point(2, 747);
            tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel6.Name = "tableLayoutPanel6";
            tableLayoutPanel6.RowCount = 3;
            tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.5F));
            tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 83F));
            tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8.5F));
            tableLayoutPanel6.Size = new System.Drawing.Size(978, 67);
            tableLayoutPanel6.TabIndex = 3;
            // 
            // statusStrip1
            // 
            statusStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            statusStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            statusStrip1.Font = new System.Drawing.Font("Courier New", 9F);
            statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolStripStatusLabel1 });
            statusStrip1.Location = new System.Drawing.Point(2, 816);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(978, 35);
            statusStrip1.TabIndex = 4;
            statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Font = new System.Drawing.Font("Courier New", 8.5F);
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new System.Drawing.Size(656, 30);
            toolStripStatusLabel1.Text = "[SPACEBAR] : Move item left/right  |  [-/+] : Move selected item up/down";
            // 
            // altavexHeadingBar1
            // 
            altavexHeadingBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            altavexHeadingBar1.HeadingFont = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            altavexHeadingBar1.HeadingText = "Select Columns ";
            altavexHeadingBar1.Location = new System.Drawing.Point(2, 2);
            altavexHeadingBar1.Margin = new System.Windows.Forms.Padding(0);
            altavexHeadingBar1.Name = "altavexHeadingBar1";
            altavexHeadingBar1.Size = new System.Drawing.Size(978, 42);
            altavexHeadingBar1.TabIndex = 0;
            altavexHeadingBar1.TabStop = false;
            // 
            // altavexButton_right
            // 
            altavexButton_right.BackColor = System.Drawing.Color.SlateGray;
            altavexButton_right.Dock = System.Windows.Forms.DockStyle.Fill;
            altavexButton_right.FlatAppearance.BorderSize = 0;
            altavexButton_right.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            altavexButton_right.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            altavexButton_right.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            altavexButton_right.ForeColor = System.Drawing.Color.White;
            altavexButton_right.Location = new System.Drawing.Point(18, 253);
            altavexButton_right.Name = "altavexButton_right";
            altavexButton_right.Size = new System.Drawing.Size(66, 38);
            altavexButton_right.TabIndex = 0;
            altavexButton_right.TabStop = false;
            altavexButton_right.Text = ">";
            altavexButton_right.UseVisualStyleBackColor = false;
            altavexButton_right.Click += altavexButton_Right_Click;
            // 
            // altavexButton_left
            // 
            altavexButton_left.BackColor = System.Drawing.Color.SlateGray;
            altavexButton_left.Dock = System.Windows.Forms.DockStyle.Fill;
            altavexButton_left.FlatAppearance.BorderSize = 0;
            altavexButton_left.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            altavexButton_left.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            altavexButton_left.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            altavexButton_left.ForeColor = System.Drawing.Color.White;
            altavexButton_left.Location = new System.Drawing.Point(18, 297);
            altavexButton_left.Name = "altavexButton_left";
            altavexButton_left.Size = new System.Drawing.Size(66, 38);
            altavexButton_left.TabIndex = 1;
            altavexButton_left.TabStop = false;
            altavexButton_left.Text = "<";
            altavexButton_left.UseVisualStyleBackColor = false;
            altavexButton_left.Click += altavexButton_Left_Click;
            // 
            // altavexButton_up
            // 
            altavexButton_up.BackColor = System.Drawing.Color.SlateGray;
            altavexButton_up.Dock = System.Windows.Forms.DockStyle.Fill;
            altavexButton_up.FlatAppearance.BorderSize = 0;
            altavexButton_up.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            altavexButton_up.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            altavexButton_up.Font = new System.Drawing.Font("Consolas", 12F);
            altavexButton_up.ForeColor = System.Drawing.Color.White;
            altavexButton_up.Location = new System.Drawing.Point(3, 224);
            altavexButton_up.Name = "altavexButton_up";
            altavexButton_up.Size = new System.Drawing.Size(24, 53);
            altavexButton_up.TabIndex = 0;
            altavexButton_up.TabStop = false;
            altavexButton_up.Text = "^";
            altavexButton_up.UseVisualStyleBackColor = false;
            altavexButton_up.Click += altavexButton_Up_Click;
            // 
            // altavexButton_down
            // 
            altavexButton_down.BackColor = System.Drawing.Color.SlateGray;
            altavexButton_down.Dock = System.Windows.Forms.DockStyle.Fill;
            altavexButton_down.FlatAppearance.BorderSize = 0;
            altavexButton_down.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            altavexButton_down.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            altavexButton_down.Font = new System.Drawing.Font("Consolas", 10F);
            altavexButton_down.ForeColor = System.Drawing.Color.White;
            altavexButton_down.Location = new System.Drawing.Point(3, 312);
            altavexButton_down.Name = "altavexButton_down";
            altavexButton_down.Size = new System.Drawing.Size(24, 53);
            altavexButton_down.TabIndex = 1;
            altavexButton_down.TabStop = false;
            altavexButton_down.Text = "v\r\n";
            altavexButton_down.UseVisualStyleBackColor = false;
            altavexButton_down.Click += altavexButton_Down_Click;
            // 
            // altavexButton3
            // 
            altavexButton3.BackColor = System.Drawing.Color.SlateGray;
            altavexButton3.Dock = System.Windows.Forms.DockStyle.Fill;
            altavexButton3.FlatAppearance.BorderSize = 0;
            altavexButton3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            altavexButton3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            altavexButton3.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            altavexButton3.ForeColor = System.Drawing.Color.White;
            altavexButton3.Location = new System.Drawing.Point(423, 8);
            altavexButton3.Name = "altavexButton3";
            altavexButton3.Size = new System.Drawing.Size(130, 49);
            altavexButton3.TabIndex = 3;
            altavexButton3.Text = "OK";
            altavexButton3.UseVisualStyleBackColor = false;
            altavexButton3.Click += altavexButton_Ok_Click;
            // 
            // CustomerReportColumnSelectUI
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(982, 853);
            Controls.Add(tableLayoutPanel1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CustomReportColumnsSelectUI";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = " ";
            Load += CustomReportColumnsSelectUI_Load;
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel5.ResumeLayout(false);
            tableLayoutPanel7.ResumeLayout(false);
            tableLayoutPanel7.PerformLayout();
            tableLayoutPanel6.ResumeLayout(false);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ALTAVEXHeadingBar altavexHeadingBar1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// Sorted is set, so a column moved back here reappears in alphabetical order rather than
        /// at its old place.
        /// </summary>
        private System.Windows.Forms.ListBox listBox1;
        /// <summary>
        /// Unsorted: its item order becomes the saved column or filter order, which the up/down
        /// buttons change.
        /// </summary>
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private ALTAVEXButton altavexButton_right;
        private ALTAVEXButton altavexButton_left;
        private ALTAVEXButton altavexButton3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private ALTAVEXButton altavexButton_up;
        private ALTAVEXButton altavexButton_down;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
