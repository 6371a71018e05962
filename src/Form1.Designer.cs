namespace FreeSEO
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDomain = new System.Windows.Forms.Label();
            this.textBoxDomain = new System.Windows.Forms.TextBox();
            this.labelKeywords = new System.Windows.Forms.Label();
            this.textBoxKeywords = new System.Windows.Forms.TextBox();
            this.labelMaxResults = new System.Windows.Forms.Label();
            this.numericUpDownMaxResults = new System.Windows.Forms.NumericUpDown();
            this.buttonCheck = new System.Windows.Forms.Button();
            this.buttonTopPositions = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.columnKeyword = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnSearchEngine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPrevious = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnBest = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTP = new System.Windows.Forms.DataGridView();
            this.columnTPKeyword = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTPPosition = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTPUrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTPSearchEngine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTP)).BeginInit();
            this.SuspendLayout();
            // 
            // labelDomain
            // 
            this.labelDomain.AutoSize = true;
            this.labelDomain.Location = new System.Drawing.Point(12, 15);
            this.labelDomain.Name = "labelDomain";
            this.labelDomain.Text = "Domain:";
            // 
            // textBoxDomain
            // 
            this.textBoxDomain.Location = new System.Drawing.Point(100, 12);
            this.textBoxDomain.Name = "textBoxDomain";
            this.textBoxDomain.Size = new System.Drawing.Size(250, 20);
            this.textBoxDomain.TabIndex = 0;
            // 
            // labelKeywords
            // 
            this.labelKeywords.AutoSize = true;
            this.labelKeywords.Location = new System.Drawing.Point(12, 41);
            this.labelKeywords.Name = "labelKeywords";
            this.labelKeywords.Text = "Keywords:";
            // 
            // textBoxKeywords
            // 
            this.textBoxKeywords.Location = new System.Drawing.Point(100, 38);
            this.textBoxKeywords.Multiline = true;
            this.textBoxKeywords.Name = "textBoxKeywords";
            this.textBoxKeywords.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxKeywords.Size = new System.Drawing.Size(250, 100);
            this.textBoxKeywords.TabIndex = 1;
            // 
            // labelMaxResults
            // 
            this.labelMaxResults.AutoSize = true;
            this.labelMaxResults.Location = new System.Drawing.Point(12, 147);
            this.labelMaxResults.Name = "labelMaxResults";
            this.labelMaxResults.Text = "Max results:";
            // 
            // numericUpDownMaxResults
            // 
            this.numericUpDownMaxResults.Location = new System.Drawing.Point(100, 144);
            this.numericUpDownMaxResults.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.numericUpDownMaxResults.Name = "numericUpDownMaxResults";
            this.numericUpDownMaxResults.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownMaxResults.TabIndex = 2;
            this.numericUpDownMaxResults.Value = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // buttonCheck
            // 
            this.buttonCheck.Location = new System.Drawing.Point(370, 10);
            this.buttonCheck.Name = "buttonCheck";
            this.buttonCheck.Size = new System.Drawing.Size(120, 23);
            this.buttonCheck.TabIndex = 3;
            this.buttonCheck.Text = "Check rankings";
            this.buttonCheck.Click += new System.EventHandler(this.buttonCheck_Click);
            // 
            // buttonTopPositions
            // 
            this.buttonTopPositions.Location = new System.Drawing.Point(370, 38);
            this.buttonTopPositions.Name = "buttonTopPositions";
            this.buttonTopPositions.Size = new System.Drawing.Size(120, 23);
            this.buttonTopPositions.TabIndex = 4;
            this.buttonTopPositions.Text = "Top positions";
            this.buttonTopPositions.Click += new System.EventHandler(this.buttonTopPositions_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnKeyword,
            this.columnSearchEngine,
            this.columnPosition,
            this.columnPage,
            this.columnPrevious,
            this.columnBest,
            this.columnDate});
            this.dataGridView1.Location = new System.Drawing.Point(12, 175);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(760, 200);
            this.dataGridView1.TabIndex = 5;
            // 
            // columnKeyword
            // 
            this.columnKeyword.HeaderText = "Keyword";
            this.columnKeyword.Name = "columnKeyword";
            // 
            // columnSearchEngine
            // 
            this.columnSearchEngine.HeaderText = "Search engine";
            this.columnSearchEngine.Name = "columnSearchEngine";
            // 
            // columnPosition
            // 
            this.columnPosition.HeaderText = "Position";
            this.columnPosition.Name = "columnPosition";
            // 
            // columnPage
            // 
            this.columnPage.HeaderText = "Page";
            this.columnPage.Name = "columnPage";
            // 
            // columnPrevious
            // 
            this.columnPrevious.HeaderText = "Previous";
            this.columnPrevious.Name = "columnPrevious";
            // 
            // columnBest
            // 
            this.columnBest.HeaderText = "Best";
            this.columnBest.Name = "columnBest";
            // 
            // columnDate
            // 
            this.columnDate.HeaderText = "Date";
            this.columnDate.Name = "columnDate";
            // 
            // dataGridViewTP
            // 
            this.dataGridViewTP.AllowUserToAddRows = false;
            this.dataGridViewTP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewTP.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnTPKeyword,
            this.columnTPPosition,
            this.columnTPUrl,
            this.columnTPSearchEngine});
            this.dataGridViewTP.Location = new System.Drawing.Point(12, 385);
            this.dataGridViewTP.Name = "dataGridViewTP";
            this.dataGridViewTP.Size = new System.Drawing.Size(760, 165);
            this.dataGridViewTP.TabIndex = 6;
            // 
            // columnTPKeyword
            // 
            this.columnTPKeyword.HeaderText = "Keyword";
            this.columnTPKeyword.Name = "columnTPKeyword";
            // 
            // columnTPPosition
            // 
            this.columnTPPosition.HeaderText = "Position";
            this.columnTPPosition.Name = "columnTPPosition";
            // 
            // columnTPUrl
            // 
            this.columnTPUrl.HeaderText = "URL";
            this.columnTPUrl.Name = "columnTPUrl";
            this.columnTPUrl.Width = 400;
            // 
            // columnTPSearchEngine
            // 
            this.columnTPSearchEngine.HeaderText = "Search engine";
            this.columnTPSearchEngine.Name = "columnTPSearchEngine";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.labelDomain);
            this.Controls.Add(this.textBoxDomain);
            this.Controls.Add(this.labelKeywords);
            this.Controls.Add(this.textBoxKeywords);
            this.Controls.Add(this.labelMaxResults);
            this.Controls.Add(this.numericUpDownMaxResults);
            this.Controls.Add(this.buttonCheck);
            this.Controls.Add(this.buttonTopPositions);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.dataGridViewTP);
            this.Name = "Form1";
            this.Text = "FreeSEO";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTP)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelDomain;
        private System.Windows.Forms.TextBox textBoxDomain;
        private System.Windows.Forms.Label labelKeywords;
        private System.Windows.Forms.TextBox textBoxKeywords;
        private System.Windows.Forms.Label labelMaxResults;
        private System.Windows.Forms.NumericUpDown numericUpDownMaxResults;
        private System.Windows.Forms.Button buttonCheck;
        private System.Windows.Forms.Button buttonTopPositions;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnKeyword;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSearchEngine;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPosition;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPage;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPrevious;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnBest;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDate;
        private System.Windows.Forms.DataGridView dataGridViewTP;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTPKeyword;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTPPosition;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTPUrl;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTPSearchEngine;
    }
}
