/*
 * Passes the typed code to Form1 by writing the static Form1.mfa_token when OK is pressed; closing
 * the window any other way leaves that field unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    // Asks for the two-factor authentication token of an OmniVista Cirrus 10 login.
    public class mfatoken : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblToken;
        private TextBox txtToken;
        private Button btnOK;

        public mfatoken()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Pressing Enter also lands here, because btnOK is the form's AcceptButton.
            Form1.mfa_token = txtToken.Text;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblToken = new System.Windows.Forms.Label();
            this.txtToken = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblToken
            // 
            this.lblToken.AutoSize = true;
            this.lblToken.ForeColor = System.Drawing.Color.White;
            this.lblToken.Location = new System.Drawing.Point(12, 15);
            this.lblToken.Name = "lblToken";
            this.lblToken.Size = new System.Drawing.Size(150, 13);
            this.lblToken.TabIndex = 0;
            this.lblToken.Text = "Two-factor authentication token:";
            // 
            // txtToken
            // 
            this.txtToken.Location = new System.Drawing.Point(15, 35);
            this.txtToken.Name = "txtToken";
            this.txtToken.Size = new System.Drawing.Size(200, 20);
            this.txtToken.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(140, 65);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // mfatoken
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(51)))), ((int)(((byte)(73)))));
            this.ClientSize = new System.Drawing.Size(230, 100);
            this.Controls.Add(this.lblToken);
            this.Controls.Add(this.txtToken);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "mfatoken";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MFA Token";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
