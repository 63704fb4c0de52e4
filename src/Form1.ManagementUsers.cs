/*
 * Loads the management user templates from the server into the management user grid. The saved
 * omnivista setting picks the request path and the JSON layout. Each branch sends one GET through
 * HTTPGETAsync with the URL and access token from the settings boxes, passes the raw reply to
 * LastResult, then rebuilds dt_managementuser from scratch and binds it to DGVManagementUser. The
 * first two branches send the same request and build the same five-column table, while the third
 * needs a selected organization and builds two columns. Errors are logged, shown in a message box
 * and reported in the status bar.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO.Compression;
using System.Net.Http;
using System.Windows.Forms;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using log4net;                 


namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        #region HTTP API calls in Omnivista

        /**********************************************/
        /*************  MANAGEMENT USERS **************/
        /**********************************************/

        private async void GetManagementUsers()
        {
            // Set before the request starts so the status bar shows progress while the await is
            // pending. If the setting matches none of the three branches below, no request is made
            // and this text stays.
            toolStripStatusLabel.Text = "Getting management user templates...";

            // The branches compare exact strings, so a saved value that differs in case or
            // spelling falls through all three.
            if (Properties.Settings.Default.omnivista == "ovcirrus4") // Cirrus Core release 4 premium
            {
                // The method is async void, so no caller can observe its failures. This try is
                // where an exception from the request, the parsing or the grid setup is handled.
                try
                {
                    string apisuffix = "api/provisioning/mgmtuserstemplate";
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    
                    // The raw reply text and status code go to LastResult before parsing, so they
                    // are handed over even when the body is not valid JSON and JToken.Parse
                    // throws.
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                    dynamic JSONObject = JToken.Parse(result.result);
                    // Templates are read as an array under data.response. Each element needs
                    // snmpProfile and ftpCLIProfile objects, otherwise the nested member lookup
                    // fails at run time and the catch handles it.
                    dynamic objresponse = JSONObject.data.response;
                    // A new table is built on every call, so rows from an earlier load never pile
                    // up; the previous table object is replaced rather than cleared.
                    dt_managementuser = new DataTable();
                    dt_managementuser.Columns.Add("Name");
                    dt_managementuser.Columns.Add("SNMP Username");
                    dt_managementuser.Columns.Add("SNMP Credential Type");
                    dt_managementuser.Columns.Add("FTP/CLI Username");
                    dt_managementuser.Columns.Add("FTP/CLI Credential Type");
                    foreach (var item in objresponse)
                    {
                        // For an element with name A, snmpProfile {username u, credentialsType t1}
                        // and ftpCLIProfile {username v, credentialsType t2}, the row becomes A,
                        // u, t1, v, t2, matching the column order added above.
                        dt_managementuser.Rows.Add(new object[] {
                            item.name,
                            item.snmpProfile.username,
                            item.snmpProfile.credentialsType,
                            item.ftpCLIProfile.username,
                            item.ftpCLIProfile.credentialsType
                        });
                    }

                    DGVManagementUser.DataSource = dt_managementuser;
                    // Columns are first sized to their content. Then the first four keep the width
                    // of their displayed cells and the last one fills the rest of the grid.
                    // Indexes 0 to 4 follow the order in which the columns were added to the
                    // table.
                    DGVManagementUser.AutoResizeColumns();
                    DGVManagementUser.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVManagementUser.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVManagementUser.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVManagementUser.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVManagementUser.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    // Sorting looks up the grid column by the table's column name Name, so
                    // renaming that column breaks this lookup.
                    DGVManagementUser.Sort(DGVManagementUser.Columns["Name"], ListSortDirection.Ascending);
                    DGVManagementUser.Refresh();
                    toolStripStatusLabel.Text = "Management user templates loaded";
                }
                catch (Exception ex)
                {
                    // The log receives the message and the stack trace as separate entries, while
                    // the user sees the full exception text.
                    log.Info("Error while getting management user templates. " + ex.Message);
                    log.Error(ex.StackTrace);
                    MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    toolStripStatusLabel.Text = "Error getting management user templates";
                }
            }
            else if (Properties.Settings.Default.omnivista == "ov2500") // Legacy OV2500
            {
                // This branch uses the same endpoint, response layout and grid setup as the first
                // one, but it is a separate copy, so a change made in one branch does not reach
                // the other.
                try
                {
                    string apisuffix = "api/provisioning/mgmtuserstemplate";
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                    dynamic JSONObject = JToken.Parse(result.result);
                    dynamic objresponse = JSONObject.data.response;
                    dt_managementuser = new DataTable();
                    dt_managementuser.Columns.Add("Name");
                    dt_managementuser.Columns.Add("SNMP Username");
                    dt_managementuser.Columns.Add("SNMP Credential Type");
                    dt_managementuser.Columns.Add("FTP/CLI Username");
                    dt_managementuser.Columns.Add("FTP/CLI Credential Type");
                    foreach (var item in objresponse)
                    {
                        dt_managementuser.Rows.Add(new object[] {
                            item.name,
                            item.snmpProfile.username,
                            item.snmpProfile.credentialsType,
                            item.ftpCLIProfile.username,
                            item.ftpCLIProfile.credentialsType
                        });
                    }
                    DGVManagementUser.DataSource = dt_managementuser;
                    DGVManagementUser.AutoResizeColumns();
                    DGVManagementUser.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVManagementUser.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVManagementUser.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVManagementUser.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVManagementUser.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    DGVManagementUser.Sort(DGVManagementUser.Columns["Name"], ListSortDirection.Ascending);
                    DGVManagementUser.Refresh();
                    toolStripStatusLabel.Text = "Management user templates loaded";
                }
                catch (Exception ex)
                {
                    log.Info("Error while getting management user templates. " + ex.Message);
                    log.Error(ex.StackTrace);
                    MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    toolStripStatusLabel.Text = "Error getting management user templates";
                }
            }

            else if (Properties.Settings.Default.omnivista == "ovcirrus10") // Cirrus release 10
            {
                try
                {
                    // The organization id comes from the selected combo box value. If nothing is
                    // selected, SelectedValue is null, ToString throws and the catch reports it.
                    // For example, a selected value of 42 gives
                    // api/organizations/42/lan-configuration/mgmt-user-templates.
                    string apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/lan-configuration/mgmt-user-templates";
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                    dynamic JSONObject = JToken.Parse(result.result);
                    // This endpoint returns the templates directly as the array under data. The
                    // FTP/CLI user name arrives as a flat ftpCliProfileUserName field instead of
                    // inside a nested profile.
                    dynamic objresponse = JSONObject.data;
                    dt_managementuser = new DataTable();
                    dt_managementuser.Columns.Add("Name");
                    dt_managementuser.Columns.Add("FTP/CLI Username");
                    foreach (var item in objresponse)
                    {
                        dt_managementuser.Rows.Add(new object[] {
                            item.name,
                            item.ftpCliProfileUserName
                        });
                    }
                    DGVManagementUser.DataSource = dt_managementuser;
                    DGVManagementUser.AutoResizeColumns();
                    DGVManagementUser.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    // With only two columns, the second one takes whatever width the name column
                    // leaves.
                    DGVManagementUser.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    DGVManagementUser.Sort(DGVManagementUser.Columns["Name"], ListSortDirection.Ascending);
                    DGVManagementUser.Refresh();
                    toolStripStatusLabel.Text = "Management user templates loaded";
                }
                catch (Exception ex)
                {
                    log.Info("Error while getting management user templates. " + ex.Message);
                    log.Error(ex.StackTrace);
                    MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    toolStripStatusLabel.Text = "Error getting management user templates";
                }
            }
        }

        #endregion
    }
}
