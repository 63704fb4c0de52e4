namespace HTTPWebCallApplication
{
    partial class device
    {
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
            this.label6 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtInstanceId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSerialNr = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbSwitchTemplate = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbValueMapping = new System.Windows.Forms.ComboBox();
            this.messagevaluemapping = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.CBMgtTemplate = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(12, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(140, 20);
            this.label6.TabIndex = 0;
            this.label6.Text = "Provisioning Rule";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Instance ID";
            // 
            // txtInstanceId
            // 
            this.txtInstanceId.Location = new System.Drawing.Point(130, 45);
            this.txtInstanceId.Name = "txtInstanceId";
            this.txtInstanceId.ReadOnly = true;
            this.txtInstanceId.Size = new System.Drawing.Size(220, 20);
            this.txtInstanceId.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(12, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Serial Number";
            // 
            // txtSerialNr
            // 
            this.txtSerialNr.Location = new System.Drawing.Point(130, 71);
            this.txtSerialNr.Name = "txtSerialNr";
            this.txtSerialNr.ReadOnly = true;
            this.txtSerialNr.Size = new System.Drawing.Size(220, 20);
            this.txtSerialNr.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(12, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Switch Template";
            // 
            // cbSwitchTemplate
            // 
            this.cbSwitchTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSwitchTemplate.FormattingEnabled = true;
            this.cbSwitchTemplate.Location = new System.Drawing.Point(130, 97);
            this.cbSwitchTemplate.Name = "cbSwitchTemplate";
            this.cbSwitchTemplate.Size = new System.Drawing.Size(220, 21);
            this.cbSwitchTemplate.TabIndex = 6;
            this.cbSwitchTemplate.SelectedIndexChanged += new System.EventHandler(this.cbSwitchTemplate_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(12, 127);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Value Mapping";
            // 
            // cbValueMapping
            // 
            this.cbValueMapping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbValueMapping.Enabled = false;
            this.cbValueMapping.FormattingEnabled = true;
            this.cbValueMapping.Location = new System.Drawing.Point(130, 124);
            this.cbValueMapping.Name = "cbValueMapping";
            this.cbValueMapping.Size = new System.Drawing.Size(220, 21);
            this.cbValueMapping.TabIndex = 8;
            // 
            // messagevaluemapping
            // 
            this.messagevaluemapping.AutoSize = true;
            this.messagevaluemapping.ForeColor = System.Drawing.Color.Silver;
            this.messagevaluemapping.Location = new System.Drawing.Point(127, 148);
            this.messagevaluemapping.Name = "messagevaluemapping";
            this.messagevaluemapping.Size = new System.Drawing.Size(200, 13);
            this.messagevaluemapping.TabIndex = 9;
            this.messagevaluemapping.Text = "The value mappings of the switch template";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(12, 174);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(90, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Management User";
            // 
            // CBMgtTemplate
            // 
            this.CBMgtTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBMgtTemplate.FormattingEnabled = true;
            this.CBMgtTemplate.Location = new System.Drawing.Point(130, 171);
            this.CBMgtTemplate.Name = "CBMgtTemplate";
            this.CBMgtTemplate.Size = new System.Drawing.Size(220, 21);
            this.CBMgtTemplate.TabIndex = 11;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(275, 205);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 12;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(318, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 13;
            this.pictureBox1.TabStop = false;
            // 
            // device
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(51)))), ((int)(((byte)(73)))));
            this.ClientSize = new System.Drawing.Size(364, 240);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtInstanceId);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSerialNr);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbSwitchTemplate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbValueMapping);
            this.Controls.Add(this.messagevaluemapping);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.CBMgtTemplate);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "device";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Provisioning Rule";
            this.Load += new System.EventHandler(this.device_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
