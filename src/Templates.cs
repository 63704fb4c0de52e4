/*
 * Edits one switch template and saves it through Form1's static HTTPPOSTAsync and HTTPPUTAsync,
 * which the using static import brings in. The caller sets the public properties before the form
 * loads. Templates_Load copies them into the text boxes, and btnSave_Click builds the JSON body
 * for the platform named in Settings.Default.omnivista. The dialog closes only when OVAnswer or
 * C10Answer returns true, so the user's edits stay on screen after a refused save.
 */
using System;
using System.Windows.Forms;
using HTTPWebCallApplication.Properties;
using Newtonsoft.Json;
using static HTTPWebCallApplication.Form1;

namespace HTTPWebCallApplication
{
    // Shows a switch template's name and commands; Save creates it (no template_name given) or updates it.
    public class Templates : Form
    {
        /// <summary>
        /// Null or empty means a new template: the name box stays editable and Save posts instead
        /// of putting.
        /// </summary>
        public string template_name { get; set; }
        public string template_data { get; set; }

        //Omnivista Access Data
        public string url { get; set; }
        public string token { get; set; }
        /// <summary>
        /// Read only by the ovcirrus10 branch, where it goes into the API path.
        /// </summary>
        public string organizationid { get; set; }

        private System.ComponentModel.IContainer components = null;
        private Label lblName;
        private TextBox txtTemplateName;
        private Label lblCommands;
        private TextBox txtTemplateData;
        private Button btnSave;

        public Templates()
        {
            InitializeComponent();
        }

        private void Templates_Load(object sender, EventArgs e)
        {
            txtTemplateName.Text = template_name;
            // Locking the name keeps the name in the body equal to template_name, which the
            // ovcirrus10 branch puts in the PUT path.
            txtTemplateName.ReadOnly = !string.IsNullOrEmpty(template_name);
            txtTemplateData.Text = template_data;
        }

        private async void btnSave_Click(object sender, EventArgs e)
        {
            // Multiline text boxes hold CRLF line ends, so "a\r\nb" is sent as "a\nb"; a lone "\r"
            // is left as it is.
            string commands = txtTemplateData.Text.Replace("\r\n", "\n");
            // If the setting matches none of the three platforms, Save sends nothing and the form
            // stays open.
            if (Settings.Default.omnivista == "ovcirrus4")
            {
                // JsonConvert.ToString quotes and escapes the text, so a name with a quote or a
                // newline still gives valid JSON.
                string httppayload = "{\"name\": " + JsonConvert.ToString(txtTemplateName.Text) + ",\"commandString\": " + JsonConvert.ToString(commands) + "}";
                HTTPResults result = string.IsNullOrEmpty(template_name)
                    ? await HTTPPOSTAsync(url, "api/provisioning/template", httppayload, token)
                    : await HTTPPUTAsync(url, "api/provisioning/template", httppayload, token);
                if (OVAnswer(result.result))
                {
                    this.Close();
                }
            }
            else if (Settings.Default.omnivista == "ov2500")
            {
                // The body and endpoint are the same as in the ovcirrus4 branch.
                string httppayload = "{\"name\": " + JsonConvert.ToString(txtTemplateName.Text) + ",\"commandString\": " + JsonConvert.ToString(commands) + "}";
                HTTPResults result = string.IsNullOrEmpty(template_name)
                    ? await HTTPPOSTAsync(url, "api/provisioning/template", httppayload, token)
                    : await HTTPPUTAsync(url, "api/provisioning/template", httppayload, token);
                if (OVAnswer(result.result))
                {
                    this.Close();
                }
            }
            else if (Settings.Default.omnivista == "ovcirrus10")
            {
                // Cirrus 10 wraps the fields in a data/meta envelope, puts the commands under
                // "details" and always sends the type INITIAL.
                string httppayload = "{\"data\":{\"name\": " + JsonConvert.ToString(txtTemplateName.Text) + ",\"details\": " + JsonConvert.ToString(commands) + ",\"templateType\": \"INITIAL\"},\"meta\":{}}";
                string apisuffix = "api/organizations/" + organizationid + "/lan-configuration/switch-config-templates";
                // An update addresses the template by the name given at load, not by the text box.
                HTTPResults result = string.IsNullOrEmpty(template_name)
                    ? await HTTPPOSTAsync(url, apisuffix, httppayload, token)
                    : await HTTPPUTAsync(url, apisuffix + "/" + template_name, httppayload, token);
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
            this.txtTemplateName = new System.Windows.Forms.TextBox();
            this.lblCommands = new System.Windows.Forms.Label();
            this.txtTemplateData = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.ForeColor = System.Drawing.Color.White;
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // txtTemplateName
            // 
            this.txtTemplateName.Location = new System.Drawing.Point(90, 12);
            this.txtTemplateName.Name = "txtTemplateName";
            this.txtTemplateName.Size = new System.Drawing.Size(300, 20);
            this.txtTemplateName.TabIndex = 1;
            // 
            // lblCommands
            // 
            this.lblCommands.AutoSize = true;
            this.lblCommands.ForeColor = System.Drawing.Color.White;
            this.lblCommands.Location = new System.Drawing.Point(12, 41);
            this.lblCommands.Name = "lblCommands";
            this.lblCommands.Size = new System.Drawing.Size(59, 13);
            this.lblCommands.TabIndex = 2;
            this.lblCommands.Text = "Commands";
            // 
            // txtTemplateData
            // 
            this.txtTemplateData.AcceptsReturn = true;
            this.txtTemplateData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTemplateData.Font = new System.Drawing.Font("Courier New", 9F);
            this.txtTemplateData.Location = new System.Drawing.Point(15, 60);
            this.txtTemplateData.Multiline = true;
            this.txtTemplateData.Name = "txtTemplateData";
            this.txtTemplateData.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtTemplateData.Size = new System.Drawing.Size(570, 350);
            this.txtTemplateData.TabIndex = 3;
            this.txtTemplateData.WordWrap = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(510, 420);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // Templates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(46)))), ((int)(((byte)(51)))), ((int)(((byte)(73)))));
            this.ClientSize = new System.Drawing.Size(600, 455);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtTemplateName);
            this.Controls.Add(this.lblCommands);
            this.Controls.Add(this.txtTemplateData);
            this.Controls.Add(this.btnSave);
            this.Name = "Templates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Switch Template";
            this.Load += new System.EventHandler(this.Templates_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
