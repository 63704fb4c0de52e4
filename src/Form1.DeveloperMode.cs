/*
 * When a developer.json file is present, this reveals the hidden debug controls and loads the
 * file's "data" array into a table that feeds the account dropdown. It then fills the login fields
 * and picks the protocol radio button from the file's top-level fields. The stored password is
 * decrypted with the form's encryptionphrase before it is shown. Without the file, the form is
 * left untouched.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using log4net;
using log4net.Config;
using System.Security;
using System.Security.Authentication;
using log4net.Appender;
using log4net.Layout;
using System.IO;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        private void DeveloperMode()
        {
            // A relative path, so it is looked up in the process's current working directory.
            string developerpath = "developer.json";

            if (System.IO.File.Exists(developerpath))
            {
                // Show developer mode UI elements
                CBdeveloperAccounts.Visible = true;
                label11.Visible = true;
                label19.Visible = true;
                label20.Visible = true;
                txtDBGPlainTextPassword.Visible = true;
                txtDBGHashPassword.Visible = true;
                btnDBGDecodePassword.Visible = true;
                btnDBGHashPassword.Visible = true;

                // A fresh table on every call, so rows from an earlier load are not kept.
                dt_developer = new DataTable();

                log.Info("Developer file found");

                // Read and parse JSON file

                string json_local = System.IO.File.ReadAllText(developerpath);
                // Parsing into a dynamic JToken; a malformed file throws here, and nothing in this
                // method catches it.
                dynamic array_local = JToken.Parse(json_local);
                dynamic data_local = array_local.data;

                // Create DataTable columns

                dt_developer.Columns.Add("DisplayName");
                dt_developer.Columns.Add("URL");
                dt_developer.Columns.Add("UserName");
                dt_developer.Columns.Add("Password");
                dt_developer.Columns.Add("Type");

                // Populate DataTable from JSON array

                foreach (var v in data_local)
                {
                    // Values go in column order, so they must stay aligned with the five
                    // Columns.Add calls above; entry passwords are stored as they appear in the
                    // file.
                    dt_developer.Rows.Add(
                    v.displayName,
                    v.url,
                    v.username,
                    v.password,
                    v.type
                    );
                }

                // Bind data to ComboBox

                CBdeveloperAccounts.DataSource = dt_developer;
                CBdeveloperAccounts.DisplayMember = "DisplayName"; // Show DisplayName in dropdown
                // SelectedValue returns the display text, so two entries with the same name cannot
                // be told apart.
                CBdeveloperAccounts.ValueMember = "DisplayName"; // Value stored internally

                log.Debug("Developer Username: " + array_local.username);
                log.Debug("Developer URL: " + array_local.url);
                log.Debug("Developer Type: " + array_local.type);

                // Pre-fill credentials

                txtUsername.Text = array_local.username;
                // The top-level password is expected in encrypted form; only this field is
                // decrypted.
                txtPassword.Text = passwords.DecryptPassword(array_local.password, encryptionphrase);
                txtUrl.Text = array_local.url;

                // Set connection protocol based on type

                if (array_local.type == "ovcirrus4")
                {
                    // Exact, case-sensitive matches; a type matching none of the three leaves the
                    // radio buttons as they were.
                    RBovcirrus4.Checked = true;
                }

                if (array_local.type == "ov2500")
                {
                    RBov2500.Checked = true;
                }
                
                if (array_local.type == "ovcirrus10")
                {
                    RBovcirrus10.Checked = true;
                }

                // Notify user
                MessageBox.Show("Developer file is found. Developer credentials are loaded.", "Developer Mode", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
