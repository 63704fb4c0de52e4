namespace HTTPWebCallApplication
{
    partial class valuemapping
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
            this.lblName = new System.Windows.Forms.Label();
            this.txtValueMappingName = new System.Windows.Forms.TextBox();
            this.lblSwitchTemplate = new System.Windows.Forms.Label();
            this.CBValueMappingTemplateName = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(12, 9);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 20);
            this.label6.TabIndex = 0;
            this.label6.Text = "Value Mapping";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.ForeColor = System.Drawing.Color.White;
            this.lblName.Location = new System.Drawing.Point(12, 49);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Name";
            // 
            // txtValueMappingName
            // 
            this.txtValueMappingName.Location = new System.Drawing.Point(170, 46);
            this.txtValueMappingName.Name = "txtValueMappingName";
            this.txtValueMappingName.Size = new System.Drawing.Size(145, 20);
            this.txtValueMappingName.TabIndex = 2;
            // 
            // lblSwitchTemplate
            // 
            this.lblSwitchTemplate.AutoSize = true;
            this.lblSwitchTemplate.ForeColor = System.Drawing.Color.White;
            this.lblSwitchTemplate.Location = new System.Drawing.Point(12, 75);
            this.lblSwitchTemplate.Name = "lblSwitchTemplate";
            this.lblSwitchTemplate.Size = new System.Drawing.Size(87, 13);
            this.lblSwitchTemplate.TabIndex = 3;
            this.lblSwitchTemplate.Text = "Switch Template";
            // 
            // CBValueMappingTemplateName
            // 
            this.CBValueMappingTemplateName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBValueMappingTemplateName.FormattingEnabled = true;
            this.CBValueMappingTemplateName.Location = new System.Drawing.Point(170, 72);
            this.CBValueMappingTemplateName.Name = "CBValueMappingTemplateName";
            this.CBValueMappingTemplateName.Size = new System.Drawing.Size(145, 21);
            this.CBValueMappingTemplateName.TabIndex = 4;
            this.CBValueMappingTemplateName.SelectedIndexChanged += new System.EventHandler(this.CBValueMappingTemplateName_SelectedIndexChanged);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(159, 365);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(240, 365);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // valuemapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(51)))), ((int)(((byte)(73)))));
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(334, 400);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtValueMappingName);
            this.Controls.Add(this.lblSwitchTemplate);
            this.Controls.Add(this.CBValueMappingTemplateName);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "valuemapping";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Value Mapping";
            this.Load += new System.EventHandler(this.valuemapping_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
