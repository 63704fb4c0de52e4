/*
 * Edits the name and the SNMP and FTP/CLI profile usernames and credential types of one management
 * user template, for OmniVista 2500 and Cirrus 4. The caller sets mgtusertemplate_data, url and
 * token before showing the form. Load copies the fields into the boxes. Save writes the box values
 * into a copy of the loaded object and sends it with Form1's HTTPPOSTAsync or HTTPPUTAsync, and
 * the form closes only when OVAnswer returns true.
 */
using System;
using System.Windows.Forms;
using HTTPWebCallApplication.Properties;
using Newtonsoft.Json.Linq;
using static HTTPWebCallApplication.Form1;

namespace HTTPWebCallApplication
{
    // Shows and edits an OmniVista 2500 / Cirrus 4 management user template; Save creates it (none given) or updates it.
    public class managementuser : Form
    {
        /// <summary>
        /// When set, this must be a JObject, because Save casts its DeepClone to JObject. Null
        /// means create and non-null means update.
        /// </summary>
        public dynamic mgtusertemplate_data { get; set; }

        //Omnivista Access Data
        public string url { get; set; }
        public string token { get; set; }

        private System.ComponentModel.IContainer components = null;
        private Label lblName;
        private TextBox txtName;
        private Label lblSNMPUsername;
        private TextBox txtSNMPUsername;
        private Label lblSNMPCredentialType;
        private TextBox txtSNMPCredentialType;
        private Label lblFTPCLIUsername;
        private TextBox txtFTPCLIUsername;
        private Label lblFTPCLICredentialType;
        private TextBox txtFTPCLICredentialType;
        private Button btnSave;

        public managementuser()
        {
            InitializeComponent();
        }

        private void managementuser_Load(object sender, EventArgs e)
        {
            if (mgtusertemplate_data != null)
            {
                txtName.Text = mgtusertemplate_data.name;
                // The name is locked for an existing template so that the PUT carries the name
                // that was loaded.
                txtName.ReadOnly = true;
                // The ?. leaves the box empty when the loaded template has no snmpProfile.
                txtSNMPUsername.Text = mgtusertemplate_data.snmpProfile?.username;
                txtSNMPCredentialType.Text = mgtusertemplate_data.snmpProfile?.credentialsType;
                txtFTPCLIUsername.Text = mgtusertemplate_data.ftpCLIProfile?.username;
                txtFTPCLICredentialType.Text = mgtusertemplate_data.ftpCLIProfile?.credentialsType;
            }
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            // Cloning keeps every field of the loaded template that this form does not show, and
            // leaves mgtusertemplate_data untouched. Each Save starts again from the original
            // object, and a new template starts from an empty object.
            JObject template = mgtusertemplate_data != null ? (JObject)mgtusertemplate_data.DeepClone() : new JObject();
            template["name"] = txtName.Text;
            // A profile missing from the loaded template is created here; without it,
            // template["snmpProfile"] is null and the indexer on the next line throws.
            template["snmpProfile"] = template["snmpProfile"] ?? new JObject();
            template["snmpProfile"]["username"] = txtSNMPUsername.Text;
            template["snmpProfile"]["credentialsType"] = txtSNMPCredentialType.Text;
            template["ftpCLIProfile"] = template["ftpCLIProfile"] ?? new JObject();
            template["ftpCLIProfile"]["username"] = txtFTPCLIUsername.Text;
            template["ftpCLIProfile"]["credentialsType"] = txtFTPCLICredentialType.Text;
            string httppayload = template.ToString();
            log.Debug("Payload: " + httppayload);

            // Both branches are identical. Any other setting, ovcirrus10 included, sends nothing
            // and leaves the form open.
            if (Settings.Default.omnivista == "ovcirrus4")
            {
                // POST or PUT depends on whether data was given at load, not on what is in the
                // name box.
                HTTPResults result = mgtusertemplate_data == null
                    ? await HTTPPOSTAsync(url, "api/provisioning/mgmtuserstemplate", httppayload, token)
                    : await HTTPPUTAsync(url, "api/provisioning/mgmtuserstemplate", httppayload, token);
                if (OVAnswer(result.result))
                {
                    this.Close();
                }
            }
            else if (Settings.Default.omnivista == "ov2500")
            {
                HTTPResults result = mgtusertemplate_data == null
                    ? await HTTPPOSTAsync(url, "api/provisioning/mgmtuserstemplate", httppayload, token)
                    : await HTTPPUTAsync(url, "api/provisioning/mgmtuserstemplate", httppayload, token);
                if (OVAnswer(result.result))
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
            this.lblSNMPUsername = new System.Windows.Forms.Label();
            this.txtSNMPUsername = new System.Windows.Forms.TextBox();
            this.lblSNMPCredentialType = new System.Windows.Forms.Label();
            this.txtSNMPCredentialType = new System.Windows.Forms.TextBox();
            this.lblFTPCLIUsername = new System.Windows.Forms.Label();
            this.txtFTPCLIUsername = new System.Windows.Forms.TextBox();
            this.lblFTPCLICredentialType = new System.Windows.Forms.Label();
            this.txtFTPCLICredentialType = new System.Windows.Forms.TextBox();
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
            // lblSNMPUsername
            // 
            this.lblSNMPUsername.AutoSize = true;
            this.lblSNMPUsername.ForeColor = System.Drawing.Color.White;
            this.lblSNMPUsername.Location = new System.Drawing.Point(12, 41);
            this.lblSNMPUsername.Name = "lblSNMPUsername";
            this.lblSNMPUsername.Size = new System.Drawing.Size(78, 13);
            this.lblSNMPUsername.TabIndex = 2;
            this.lblSNMPUsername.Text = "SNMP Username";
            // 
            // txtSNMPUsername
            // 
            this.txtSNMPUsername.Location = new System.Drawing.Point(150, 38);
            this.txtSNMPUsername.Name = "txtSNMPUsername";
            this.txtSNMPUsername.Size = new System.Drawing.Size(200, 20);
            this.txtSNMPUsername.TabIndex = 3;
            // 
            // lblSNMPCredentialType
            // 
            this.lblSNMPCredentialType.AutoSize = true;
            this.lblSNMPCredentialType.ForeColor = System.Drawing.Color.White;
            this.lblSNMPCredentialType.Location = new System.Drawing.Point(12, 67);
            this.lblSNMPCredentialType.Name = "lblSNMPCredentialType";
            this.lblSNMPCredentialType.Size = new System.Drawing.Size(120, 13);
            this.lblSNMPCredentialType.TabIndex = 4;
            this.lblSNMPCredentialType.Text = "SNMP Credential Type";
            // 
            // txtSNMPCredentialType
            // 
            this.txtSNMPCredentialType.Location = new System.Drawing.Point(150, 64);
            this.txtSNMPCredentialType.Name = "txtSNMPCredentialType";
            this.txtSNMPCredentialType.Size = new System.Drawing.Size(200, 20);
            this.txtSNMPCredentialType.TabIndex = 5;
            // 
            // lblFTPCLIUsername
            // 
            this.lblFTPCLIUsername.AutoSize = true;
            this.lblFTPCLIUsername.ForeColor = System.Drawing.Color.White;
            this.lblFTPCLIUsername.Location = new System.Drawing.Point(12, 93);
            this.lblFTPCLIUsername.Name = "lblFTPCLIUsername";
            this.lblFTPCLIUsername.Size = new System.Drawing.Size(96, 13);
            this.lblFTPCLIUsername.TabIndex = 6;
            this.lblFTPCLIUsername.Text = "FTP/CLI Username";
            // 
            // txtFTPCLIUsername
            // 
            this.txtFTPCLIUsername.Location = new System.Drawing.Point(150, 90);
            this.txtFTPCLIUsername.Name = "txtFTPCLIUsername";
            this.txtFTPCLIUsername.Size = new System.Drawing.Size(200, 20);
            this.txtFTPCLIUsername.TabIndex = 7;
            // 
            // lblFTPCLICredentialType
            // 
            this.lblFTPCLICredentialType.AutoSize = true;
            this.lblFTPCLICredentialType.ForeColor = System.Drawing.Color.White;
            this.lblFTPCLICredentialType.Location = new System.Drawing.Point(12, 119);
            this.lblFTPCLICredentialType.Name = "lblFTPCLICredentialType";
            this.lblFTPCLICredentialType.Size = new System.Drawing.Size(138, 13);
            this.lblFTPCLICredentialType.TabIndex = 8;
            this.lblFTPCLICredentialType.Text = "FTP/CLI Credential Type";
            // 
            // txtFTPCLICredentialType
            // 
            this.txtFTPCLICredentialType.Location = new System.Drawing.Point(150, 116);
            this.txtFTPCLICredentialType.Name = "txtFTPCLICredentialType";
            this.txtFTPCLICredentialType.Size = new System.Drawing.Size(200, 20);
            this.txtFTPCLICredentialType.TabIndex = 9;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(275, 145);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // managementuser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(51)))), ((int)(((byte)(73)))));
            this.ClientSize = new System.Drawing.Size(364, 180);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblSNMPUsername);
            this.Controls.Add(this.txtSNMPUsername);
            this.Controls.Add(this.lblSNMPCredentialType);
            this.Controls.Add(this.txtSNMPCredentialType);
            this.Controls.Add(this.lblFTPCLIUsername);
            this.Controls.Add(this.txtFTPCLIUsername);
            this.Controls.Add(this.lblFTPCLICredentialType);
            this.Controls.Add(this.txtFTPCLICredentialType);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "managementuser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Management User Template";
            this.Load += new System.EventHandler(this.managementuser_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
