/*
 * Button and radio-button handlers for the main form. Nearly every handler branches on the string
 * Properties.Settings.Default.omnivista, which the three radio-button handlers at the end set to
 * "ovcirrus4", "ov2500" or "ovcirrus10"; with any other value those handlers do nothing. The
 * buttons open web pages through OpenWebBrowser, open modal dialogs for management user templates,
 * or log out. Editing runs from btnManagementUserEdit_Click, which reads the selected row's Name,
 * into GetManagementUserTemplate, which fetches the template with HTTPGETAsync, records it with
 * LastResult, hands the parsed data, URL and token to a dialog, and then refreshes the list with
 * GetManagementUsers. Logout clears the token, the grids, the tabs and the shared client's default
 * headers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Policy;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Contexts;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Builds the path from LogFolder plus a fixed file name and hands it to the shell, which
        /// opens the .txt file with its associated program.
        /// </summary>
        private void btnOpenImportLog_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(@LogFolder + "\\ProvisioningRules_last_import_result.txt");
        }

        /// <summary>
        /// ovcirrus4 and ov2500 open the same rules page fragment; ovcirrus10 passes an empty
        /// string instead of a page path.
        /// </summary>
        private void btnOpenWebProvisioning_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                OpenWebBrowser("#/preProvisioning/rules");
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                OpenWebBrowser("#/preProvisioning/rules");
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                OpenWebBrowser("");
            }
        }

        private void btnOpenOmniVistaDevices_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                OpenWebBrowser("#/inventory/device-catalog");
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                OpenWebBrowser("#/inventory/device-catalog");
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                OpenWebBrowser("");
            }
        }

        /// <summary>
        /// For ovcirrus10 the path includes the MSP ID typed in txtMSPID, so an ID of 42 gives
        /// "msps/42/organizations".
        /// </summary>
        private void btnOpenOmniVistaMain_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                OpenWebBrowser("#/dashboard");
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                OpenWebBrowser("#/dashboard");
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                OpenWebBrowser("msps/" + txtMSPID.Text + "/organizations");
            }
        }

        /// <summary>
        /// Fetches one template by name and opens it for editing. Being async void, the callers
        /// cannot await it, so any failure must be handled by the catch block here. An empty
        /// cellValue, which is what a null Name cell becomes in btnManagementUserEdit_Click, shows
        /// a message instead of making a request. For example, "Admins" becomes
        /// "api/provisioning/mgmtuserstemplate/Admins" in the first two branches.
        /// </summary>
        private async void GetManagementUserTemplate(string cellValue)
        {
            try
            {
                if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4")
                {
                    if (cellValue != "")
                    {
                        string apisuffix = "api/provisioning/mgmtuserstemplate/" + cellValue;
                        // The await resumes on the UI thread, so the controls read and the dialog
                        // created below are touched from the correct thread.
                        var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                        // The raw response is recorded before parsing, so it is kept even when the
                        // body turns out not to be JSON.
                        LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                        // JToken.Parse throws on a body that is not JSON, and that exception is
                        // reported by the catch block below.
                        dynamic JSONObject = Newtonsoft.Json.Linq.JToken.Parse(result.result);
                        dynamic objresponse = JSONObject.response.data; // extract json from response part
                        managementuser ManagementUserWindow = new managementuser();
                        ManagementUserWindow.mgtusertemplate_data = objresponse;
                        ManagementUserWindow.url = txtUrl.Text;
                        ManagementUserWindow.token = txtAccessToken.Text;
                        // ShowDialog blocks until the dialog closes, so the refresh on the next
                        // line reflects whatever the user saved in it.
                        ManagementUserWindow.ShowDialog();
                        GetManagementUsers();
                    }
                    else
                    {
                        MessageBox.Show("No Management User Template is selected.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
                {
                    if (cellValue != "")
                    {
                        string apisuffix = "api/provisioning/mgmtuserstemplate/" + cellValue;
                        var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                        LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                        dynamic JSONObject = Newtonsoft.Json.Linq.JToken.Parse(result.result);
                        dynamic objresponse = JSONObject.response.data; // extract json from response part
                        managementuser ManagementUserWindow = new managementuser();
                        ManagementUserWindow.mgtusertemplate_data = objresponse;
                        ManagementUserWindow.url = txtUrl.Text;
                        ManagementUserWindow.token = txtAccessToken.Text;
                        ManagementUserWindow.ShowDialog();
                        GetManagementUsers();
                    }
                    else
                    {
                        MessageBox.Show("No Management User Template is selected.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
                {
                    if (cellValue != "")
                    {
                        // The organization id comes from the combo box, e.g. org 123 and name
                        // Admins give
                        // "api/organizations/123/lan-configuration/mgmt-user-templates/Admins". If
                        // no organization is selected, SelectedValue is null, and the exception
                        // from ToString ends in the catch block.
                        string apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/lan-configuration/mgmt-user-templates/" + cellValue;
                        var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                        LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                        dynamic JSONObject = Newtonsoft.Json.Linq.JToken.Parse(result.result);
                        // The response layout differs here: the template sits directly under data
                        // rather than under response.data.
                        dynamic objresponse = JSONObject.data; // extract json from response part
                        managementuserovng ManagementUserWindow = new managementuserovng();
                        ManagementUserWindow.mgtusertemplate_data = objresponse;
                        ManagementUserWindow.url = txtUrl.Text;
                        ManagementUserWindow.token = txtAccessToken.Text;
                        ManagementUserWindow.organizationid = CBorganizations.SelectedValue.ToString();
                        // The same dialog class serves creation as well;
                        // btnManagementUserNew_Click passes "NEW" instead of "EDIT".
                        ManagementUserWindow.purpose = "EDIT";
                        ManagementUserWindow.ShowDialog();
                        GetManagementUsers();
                    }
                    else
                    {
                        MessageBox.Show("No Management User Template is selected.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message goes to the Info level and the stack trace to the Error level, while
                // the user sees the full exception text.
                log.Info("Error while getting management user template. " + ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Without this guard, SelectedCells[0] below would throw when nothing is selected.
        /// </summary>
        private void btnManagementUserEdit_Click(object sender, EventArgs e)
        {
            if (DGVManagementUser.SelectedCells.Count == 0)
            {
                MessageBox.Show("No Management User Template is selected.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                // Only the row of the first entry in SelectedCells is used, so with several rows
                // selected just one template is opened.
                int intindex = DGVManagementUser.SelectedCells[0].RowIndex;
                DataGridViewRow gridrow = DGVManagementUser.Rows[intindex];
                // Convert.ToString returns an empty string for a null cell value, which
                // GetManagementUserTemplate reports as no selection.
                var CellValue = Convert.ToString(gridrow.Cells["Name"].Value);

                // The call is not awaited, so this handler returns while the request is still
                // running.
                GetManagementUserTemplate(CellValue);
            }
            else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
            {
                int intindex = DGVManagementUser.SelectedCells[0].RowIndex;
                DataGridViewRow gridrow = DGVManagementUser.Rows[intindex];
                var CellValue = Convert.ToString(gridrow.Cells["Name"].Value);

                GetManagementUserTemplate(CellValue);
            }
            else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                int intindex = DGVManagementUser.SelectedCells[0].RowIndex;
                DataGridViewRow gridrow = DGVManagementUser.Rows[intindex];
                var CellValue = Convert.ToString(gridrow.Cells["Name"].Value);

                GetManagementUserTemplate(CellValue);
            }
        }

        /// <summary>
        /// Opens the template dialog with no template data, so it starts empty; the grid is
        /// reloaded after it closes.
        /// </summary>
        private void btnManagementUserNew_Click(object sender, EventArgs e)
        {
            if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                managementuser ManagementUserWindow = new managementuser();
                ManagementUserWindow.url = txtUrl.Text;
                ManagementUserWindow.token = txtAccessToken.Text;
                ManagementUserWindow.ShowDialog();
                GetManagementUsers();
            }
            else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
            {
                managementuser ManagementUserWindow = new managementuser();
                ManagementUserWindow.url = txtUrl.Text;
                ManagementUserWindow.token = txtAccessToken.Text;
                ManagementUserWindow.ShowDialog();
                GetManagementUsers();
            }
            else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                managementuserovng ManagementUserWindow = new managementuserovng();
                ManagementUserWindow.url = txtUrl.Text;
                ManagementUserWindow.token = txtAccessToken.Text;
                // Throws if no organization is selected, because SelectedValue is then null.
                ManagementUserWindow.organizationid = CBorganizations.SelectedValue.ToString();
                ManagementUserWindow.purpose = "NEW";
                ManagementUserWindow.ShowDialog();
                GetManagementUsers();
            }
        }

        /// <summary>
        /// Show is modeless, so each click opens another About window next to the form.
        /// </summary>
        private void btnAbout_Click(object sender, EventArgs e)
        {
            AboutBox1 ab = new AboutBox1();
            ab.Show();
        }

        /// <summary>
        /// ovcirrus4 and ov2500 log out with a GET on the same endpoint, while ovcirrus10 POSTs the
        /// user's email to a sign-out endpoint. Local state is reset only when the status code's
        /// text is "OK". Any other code leaves the token, tabs and grids in place and only shows
        /// the code in the status bar.
        /// </summary>
        private async void btnLogout_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                log.Info("LOGOUT!");
                toolStripStatusLabel.Text = "Logging out...";
                string apisuffix = "api/logout?closeOvApps=true";
                var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                if (result.code.ToString() == "OK")
                {
                    toolStripStatusLabel.Text = "Logged out";
                    txtAccessToken.Text = "";
                    // close tabs again!
                    EnableTab(tabControl1.TabPages[1], false);
                    EnableTab(tabControl1.TabPages[2], false);
                    EnableTab(tabControl1.TabPages[3], false);
                    EnableTab(tabControl1.TabPages[4], false);
                    EnableTab(tabControl1.TabPages[5], false);
                    // The client's default headers carry over to every later request, so the
                    // Authorization header is removed to stop the old token from being sent again.
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Remove("Authorization");
                    // Clearing the data sources empties the grids so that no data from the closed
                    // session stays visible.
                    DGVDevices.DataSource = null;
                    DGVManagementUser.DataSource = null;
                    DGVProvisioning.DataSource = null;
                    DGVSwitchTemplates.DataSource = null;
                    DGVValueMapping.DataSource = null;
                    rtxtProvisioningRulesDebug.Text = "";
                    rtxtSwitchTemplates.Text = "";
                    rtxtValueMappingsDebug.Text = "";
                    // Stamps the session end with the local time in the current culture's format.
                    txtDebugSessionEnd.Text = DateTime.Now.ToString();
                    btnGetInventory.Enabled = false;
                }
                else
                {
                    toolStripStatusLabel.Text = "Error: " + result.code;
                }
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                log.Info("LOGOUT!");
                toolStripStatusLabel.Text = "Logging out...";
                string apisuffix = "api/logout?closeOvApps=true";
                var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                if (result.code.ToString() == "OK")
                {
                    toolStripStatusLabel.Text = "Logged out";
                    txtAccessToken.Text = "";
                    // close tabs again!
                    EnableTab(tabControl1.TabPages[1], false);
                    EnableTab(tabControl1.TabPages[2], false);
                    EnableTab(tabControl1.TabPages[3], false);
                    EnableTab(tabControl1.TabPages[4], false);
                    EnableTab(tabControl1.TabPages[5], false);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Remove("Authorization");
                    DGVDevices.DataSource = null;
                    DGVManagementUser.DataSource = null;
                    DGVProvisioning.DataSource = null;
                    DGVSwitchTemplates.DataSource = null;
                    DGVValueMapping.DataSource = null;
                    rtxtProvisioningRulesDebug.Text = "";
                    rtxtSwitchTemplates.Text = "";
                    rtxtValueMappingsDebug.Text = "";
                    txtDebugSessionEnd.Text = DateTime.Now.ToString();
                    btnGetInventory.Enabled = false;
                }
                else
                {
                    toolStripStatusLabel.Text = "Error: " + result.code;
                }
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                log.Info("LOGOUT!");
                toolStripStatusLabel.Text = "Logging out...";
                string apisuffix = "api/user/signout";
                // JsonConvert.ToString quotes and escapes the user name, so a"b is written as
                // "a\"b" and the body stays valid JSON.
                string bodypayload = "{\"email\": " + JsonConvert.ToString(txtUsername.Text) + "}";
                var result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);
                LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                if (result.code.ToString() == "OK")
                {
                    toolStripStatusLabel.Text = "Logged out";
                    txtAccessToken.Text = "";
                    // Only this branch resets the organization selector, which only the ovcirrus10
                    // mode shows.
                    CBorganizations.Text = "";
                    CBorganizations.DataSource = null;
                    CBorganizations.Enabled = false;
                    // close tabs again!
                    EnableTab(tabControl1.TabPages[1], false);
                    EnableTab(tabControl1.TabPages[2], false);
                    EnableTab(tabControl1.TabPages[3], false);
                    EnableTab(tabControl1.TabPages[4], false);
                    EnableTab(tabControl1.TabPages[5], false);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Remove("Authorization");
                    DGVDevices.DataSource = null;
                    DGVManagementUser.DataSource = null;
                    DGVProvisioning.DataSource = null;
                    DGVSwitchTemplates.DataSource = null;
                    DGVValueMapping.DataSource = null;
                    rtxtProvisioningRulesDebug.Text = "";
                    rtxtSwitchTemplates.Text = "";
                    rtxtValueMappingsDebug.Text = "";
                    txtDebugSessionEnd.Text = DateTime.Now.ToString();
                    btnGetInventory.Enabled = false;
                }
                else
                {
                    toolStripStatusLabel.Text = "Error: " + result.code;
                }
            }
        }

        /// <summary>
        /// CheckedChanged fires both on the button that becomes checked and on the one that is
        /// cleared, hence the else branch that only logs. The checked branch changes the mode
        /// setting in memory, shows the create-rule button and hides the organization selector with
        /// label17.
        /// </summary>
        private void RBovcirrus4_CheckedChanged(object sender, EventArgs e)
        {
            if (RBovcirrus4.Checked)
            {
                log.Info("OVCirrus 4 checked");
                HTTPWebCallApplication.Properties.Settings.Default.omnivista = "ovcirrus4";
                btnDeviceCreateProvRule.Visible = true;
                label17.Visible = false;
                CBorganizations.Visible = false;
            }
            else
            {
                log.Info("OVCirrus 4 unchecked");
            }
        }
        /// <summary>
        /// Same as the ovcirrus4 handler but stores "ov2500", so both modes present the same
        /// controls.
        /// </summary>
        private void RBov2500_CheckedChanged(object sender, EventArgs e)
        {
            if (RBov2500.Checked)
            {
                log.Info("OV2500 checked");
                HTTPWebCallApplication.Properties.Settings.Default.omnivista = "ov2500";
                btnDeviceCreateProvRule.Visible = true;
                label17.Visible = false;
                CBorganizations.Visible = false;
            }
            else
            {
                log.Info("OV2500 unchecked");
            }
        }
        /// <summary>
        /// The ovcirrus10 mode hides btnDeviceCreateProvRule and shows the organization selector
        /// with label17, which the ovcirrus10 branches above read through
        /// CBorganizations.SelectedValue.
        /// </summary>
        private void RBovcirrus10_CheckedChanged(object sender, EventArgs e)
        {
            if (RBovcirrus10.Checked)
            {
                log.Info("OVCirrus 10 checked");
                HTTPWebCallApplication.Properties.Settings.Default.omnivista = "ovcirrus10";
                btnDeviceCreateProvRule.Visible = false;
                label17.Visible = true;
                CBorganizations.Visible = true;
            }
            else
            {
                log.Info("OVCirrus 10 unchecked");
            }
        }
    }

}
