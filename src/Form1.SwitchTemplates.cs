/*
 * Fetches the list of switch templates from the server type named in the application settings and
 * shows it in a grid and a combo box, and opens a browser window that carries the current
 * connection fields. The three server branches differ only in endpoint path, JSON layout and
 * second column name; each rebuilds the shared dt_switchtemplates table and binds both controls to
 * it. The URL and access token are read from the form's text boxes at call time, so they must be
 * filled in first. Failures are logged, shown in a message box and reported in the status label.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using Newtonsoft.Json.Linq;
using log4net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Data;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// If the setting matches none of the three values, nothing is requested and the status
        /// label keeps the text set on the next line. Exceptions inside each branch are caught
        /// locally, which matters because this method is async void and cannot pass errors to its
        /// caller.
        /// </summary>
        private async void GetSwitchTemplates() {
            this.toolStripStatusLabel.Text = "Getting switch templates...";
            if (Properties.Settings.Default.omnivista == "ovcirrus4") {
                try {
                    string apisuffix = "api/provisioning/template";
                    HTTPResults result = await HTTPGETAsync(this.txtUrl.Text, apisuffix, this.txtAccessToken.Text);
                    // LastResult receives the raw body and status code before parsing, so it still
                    // gets them when the parse below throws.
                    LastResult(this.txtUrl.Text, apisuffix, result.result, result.code.ToString());
                    // A body that is not valid JSON throws in JToken.Parse and ends up in the
                    // catch block.
                    dynamic JSONObject = JToken.Parse(result.result);
                    var objresponse = JSONObject.response.data;
                    // A new table is built on every call, replacing the one the grid and combo box
                    // were bound to before.
                    dt_switchtemplates = new System.Data.DataTable();
                    dt_switchtemplates.Columns.Add("Name");
                    dt_switchtemplates.Columns.Add("commandString");
                    foreach (var item in objresponse) {
                        dt_switchtemplates.Rows.Add(new object[] { item.name, item.commandString });
                    }
                    this.DGVSwitchTemplates.DataSource = dt_switchtemplates;
                    DGVSwitchTemplates.AutoResizeColumns();
                    // Columns are addressed by index here, so they rely on Name being added first
                    // and commandString second.
                    DGVSwitchTemplates.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVSwitchTemplates.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    // The sort column is looked up by name, so it must match the name added at
                    // table construction.
                    DGVSwitchTemplates.Sort(DGVSwitchTemplates.Columns["Name"], System.ComponentModel.ListSortDirection.Ascending);
                    DGVSwitchTemplates.Refresh();
                    this.toolStripStatusLabel.Text = "Switch templates loaded";
                    // The combo box shares the grid's table, so both show the same rows; only the
                    // Name column is displayed.
                    this.CBvaluemappingswitchtemplate.DataSource = dt_switchtemplates;
                    this.CBvaluemappingswitchtemplate.DisplayMember = "Name";
                } catch(Exception ex) {
                    // The message goes to the Info level and the stack trace to the Error level,
                    // as two separate entries.
                    log.Info("Error while getting switch templates. " + ex.Message);
                    log.Error(ex.StackTrace);
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.toolStripStatusLabel.Text = "Error getting switch templates";
                }
            } else if (Properties.Settings.Default.omnivista == "ov2500") {
                // This repeats the status text already set at the start of the method.
                this.toolStripStatusLabel.Text = "Getting switch templates...";
                try {
                    string apisuffix = "api/provisioning/template";
                    HTTPResults result = await HTTPGETAsync(this.txtUrl.Text, apisuffix, this.txtAccessToken.Text);
                    LastResult(this.txtUrl.Text, apisuffix, result.result, result.code.ToString());
                    dynamic JSONObject = JToken.Parse(result.result);
                    var objresponse = JSONObject.response.data;
                    dt_switchtemplates = new System.Data.DataTable();
                    dt_switchtemplates.Columns.Add("Name");
                    dt_switchtemplates.Columns.Add("commandString");
                    foreach (var item in objresponse) {
                        dt_switchtemplates.Rows.Add(new object[] { item.name, item.commandString });
                    }
                    this.DGVSwitchTemplates.DataSource = dt_switchtemplates;
                    DGVSwitchTemplates.AutoResizeColumns();
                    DGVSwitchTemplates.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVSwitchTemplates.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    DGVSwitchTemplates.Sort(DGVSwitchTemplates.Columns["Name"], System.ComponentModel.ListSortDirection.Ascending);
                    DGVSwitchTemplates.Refresh();
                    this.toolStripStatusLabel.Text = "Switch templates loaded";
                    this.CBvaluemappingswitchtemplate.DataSource = dt_switchtemplates;
                    this.CBvaluemappingswitchtemplate.DisplayMember = "Name";
                } catch(Exception ex) {
                    log.Info("Error while getting switch templates. " + ex.Message);
                    log.Error(ex.StackTrace);
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.toolStripStatusLabel.Text = "Error getting switch templates";
                }
            } else if (Properties.Settings.Default.omnivista == "ovcirrus10") {
                try {
                    // The path includes the selected organization, for example a selected value of
                    // 42 gives api/organizations/42/lan-configuration/switch-config-templates;
                    // with no selection SelectedValue is null and the ToString call throws into
                    // the catch block.
                    string apisuffix = $"api/organizations/{this.CBorganizations.SelectedValue.ToString()}/lan-configuration/switch-config-templates";
                    HTTPResults result = await HTTPGETAsync(this.txtUrl.Text, apisuffix, this.txtAccessToken.Text);
                    LastResult(this.txtUrl.Text, apisuffix, result.result, result.code.ToString());
                    dynamic JSONObject = JToken.Parse(result.result);
                    // Here the template array is at the top-level data property rather than under
                    // response.
                    var objresponse = JSONObject.data;
                    dt_switchtemplates = new System.Data.DataTable();
                    dt_switchtemplates.Columns.Add("Name");
                    // This branch's second column is named details, so the grid's second column
                    // header differs from the other two branches.
                    dt_switchtemplates.Columns.Add("details");
                    foreach (var item in objresponse) {
                        dt_switchtemplates.Rows.Add(new object[] { item.name, item.details });
                    }
                    this.DGVSwitchTemplates.DataSource = dt_switchtemplates;
                    DGVSwitchTemplates.AutoResizeColumns();
                    DGVSwitchTemplates.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVSwitchTemplates.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    DGVSwitchTemplates.Sort(DGVSwitchTemplates.Columns["Name"], System.ComponentModel.ListSortDirection.Ascending);
                    DGVSwitchTemplates.Refresh();
                    this.toolStripStatusLabel.Text = "Switch templates loaded";
                    this.CBvaluemappingswitchtemplate.DataSource = dt_switchtemplates;
                    this.CBvaluemappingswitchtemplate.DisplayMember = "Name";
                } catch(Exception ex) {
                    log.Info("Error while getting switch templates. " + ex.Message);
                    log.Error(ex.StackTrace);
                    System.Windows.Forms.MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.toolStripStatusLabel.Text = "Error getting switch templates";
                }
            }
        }

        /// <summary>
        /// Each call creates a separate window initialised from the current text box values and the
        /// given suffix; Show opens it without blocking this form.
        /// </summary>
        private void OpenWebBrowser(string urlsuffix) {
            webbrowser browser = new webbrowser { url = this.txtUrl.Text, urlsuffix = urlsuffix, token = this.txtAccessToken.Text, username = this.txtUsername.Text, password = this.txtPassword.Text, mspid = this.txtMSPID.Text };
            browser.Show();
        }

    }
}
