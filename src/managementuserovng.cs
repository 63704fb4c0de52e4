/*
 * Edits the name and FTP/CLI username of one Cirrus 10 management user template. The caller sets
 * purpose, mgtusertemplate_data, url, token and organizationid before showing the form. Load fills
 * the boxes. Save copies the loaded object, overwrites those two fields, wraps the result in a
 * data/meta envelope and sends it under the organization's mgmt-user-templates path. The form
 * closes only when C10Answer returns true.
 */
using System;
using System.Windows.Forms;
using HTTPWebCallApplication.Properties;
using Newtonsoft.Json.Linq;
using static HTTPWebCallApplication.Form1;

namespace HTTPWebCallApplication
{
    // Shows and edits an OmniVista Cirrus 10 management user template; Save creates it (purpose NEW) or updates it (purpose EDIT).
    public class managementuserovng : Form
    {
        public dynamic mgtusertemplate_data { get; set; }
        /// <summary>
        /// Only "NEW" posts; any other value, null included, sends a PUT. Only "EDIT" locks the
        /// name, so another value leaves the name editable but still sends a PUT.
        /// </summary>
        public string purpose { get; set; }

        //Omnivista Access Data
        public string url { get; set; }
        public string token { get; set; }
        public string organizationid { get; set; }

        private System.ComponentModel.IContainer components = null;
        private Label lblName;
        private TextBox txtName;
        private Label lblFTPCLIUsername;
        private TextBox txtFTPCLIUsername;
        private Button btnSave;

        public managementuserovng()
        {
            InitializeComponent();
        }

        private void managementuserovng_Load(object sender, EventArgs e)
        {
            if (mgtusertemplate_data != null)
            {
                txtName.Text = mgtusertemplate_data.name;
                // Reads the flat ftpCliProfileUserName field, not a nested profile object.
                txtFTPCLIUsername.Text = mgtusertemplate_data.ftpCliProfileUserName;
            }
            txtName.ReadOnly = purpose == "EDIT";
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            // With any other platform setting, Save does nothing.
            if (Settings.Default.omnivista == "ovcirrus10")
            {
                // Cloning keeps the loaded template's other fields in the body and leaves
                // mgtusertemplate_data unchanged.
                JObject template = mgtusertemplate_data != null ? (JObject)mgtusertemplate_data.DeepClone() : new JObject();
                template["name"] = txtName.Text;
                template["ftpCliProfileUserName"] = txtFTPCLIUsername.Text;
                string httppayload = "{\"data\":" + template.ToString() + ",\"meta\":{}}";
                log.Debug("Payload: " + httppayload);

                string apisuffix = "api/organizations/" + organizationid + "/lan-configuration/mgmt-user-templates";
                // The PUT path takes the name from the text box, which Load locks for "EDIT" so
                // that it matches the stored template.
                HTTPResults result = purpose == "NEW"
                    ? await HTTPPOSTAsync(url, apisuffix, httppayload, token)
                    : await HTTPPUTAsync(url, apisuffix + "/" + txtName.Text, httppayload, token);
                if (C10Answer(result.result))
                {
                    this.Close();
                }
            }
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
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblFTPCLIUsername = new System.Windows.Forms.Label();
            this.txtFTPCLIUsername = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.ForeColor = System.Drawing.Color.White;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(24, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(150, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblFTPCLIUsername
            // 
            this.lblFTPCLIUsername.AutoSize = true;
            this.lblFTPCLIUsername.ForeColor = System.Drawing.Color.White;
            this.lblFTPCLIUsername.Location = new System.Drawing.Point(12, 41);
            this.lblFTPCLIUsername.Name = "lblFTPCLIUsername";
            this.lblFTPCLIUsername.Size = new System.Drawing.Size(96, 13);
            this.lblFTPCLIUsername.TabIndex = 2;
            this.lblFTPCLIUsername.Text = "FTP/CLI Username";
            // 
            // txtFTPCLIUsername
            // 
            this.txtFTPCLIUsername.Location = new System.Drawing.Point(150, 38);
            this.txtFTPCLIUsername.Name = "txtFTPCLIUsername";
            this.txtFTPCLIUsername.Size = new System.Drawing.Size(200, 20);
            this.txtFTPCLIUsername.TabIndex = 3;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(275, 70);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // managementuserovng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(51)))), ((int)(((byte)(73)))));
            this.ClientSize = new System.Drawing.Size(364, 105);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblFTPCLIUsername);
            this.Controls.Add(this.txtFTPCLIUsername);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "managementuserovng";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Management User Template";
            this.Load += new System.EventHandler(this.managementuserovng_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
