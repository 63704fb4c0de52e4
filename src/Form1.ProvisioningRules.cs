/*
 * Loads provisioning rules from an OmniVista server into the DGVProvisioning grid, choosing one of
 * three request and table layouts from the saved omnivista setting. The ovcirrus4 and ov2500
 * branches are the same: they GET a fixed rule endpoint and copy data.response into a six-column
 * table. The ovcirrus10 branch asks for per-organization results, then inner-joins them on serial
 * number with dt_devices, which must already be filled, to add device id, name, site and location.
 * Each branch passes the raw reply to LastResult and keeps the rules table in the form field
 * dt_provisioningrules. Any exception is logged, shown in a dialog and reported on the status
 * label.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Being async void, callers cannot await it or see its exceptions, so everything after the
        /// first await is wrapped in the try block. Started from the UI thread, the awaits resume
        /// there, which lets the grid and label be touched directly.
        /// </summary>
        private async void ProvisioningRules()
        {
            toolStripStatusLabel.Text = "Getting provisioning rules...";

            try
            {
                // The match is exact and case-sensitive. A value matching none of the three
                // branches does nothing, leaving the status label at "Getting provisioning
                // rules...".
                if (Properties.Settings.Default.omnivista == "ovcirrus4")
                {
                    string apisuffix = "api/provisioning/template/rule";
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    // The reply is recorded before parsing, so a body that is not valid JSON is
                    // still captured before the parse throws.
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    // Parsing as dynamic means a reply without a data member fails only when it is
                    // accessed, and that failure ends in the catch block.
                    dynamic JSONObject = JToken.Parse(result.result);

                    dynamic objresponse = JSONObject.data.response;

                    // A fresh table replaces the previous one on every call. Columns added by name
                    // alone hold strings.
                    dt_provisioningrules = new DataTable();
                    dt_provisioningrules.Columns.Add("Instance ID");
                    dt_provisioningrules.Columns.Add("Serial Number");
                    dt_provisioningrules.Columns.Add("Provisioning State");
                    dt_provisioningrules.Columns.Add("Provisioning Template");
                    dt_provisioningrules.Columns.Add("Value Mapping");
                    dt_provisioningrules.Columns.Add("Mgt User Template");

                    foreach (var item in objresponse)
                    {
                        // Arguments are matched to columns by position, so their order must follow
                        // the column order above.
                        dt_provisioningrules.Rows.Add(item.instanceid, item.serialOrMac, item.status, item.provisioningTemplate, item.valueMapping, item.mgmtUsersTemplate);
                    }

                    DGVProvisioning.DataSource = dt_provisioningrules;
                    // Optional: Autoadjust the Columnwidth based on the Columnwidth
                    DGVProvisioning.AutoResizeColumns();
                    // Instance ID stays in the bound table but is hidden from the user.
                    DGVProvisioning.Columns[0].Visible = false;
                    DGVProvisioning.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    // Value Mapping takes the leftover width. Mgt User Template, column 5, keeps
                    // its default sizing.
                    DGVProvisioning.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    // The sort looks up the column by its header text, so renaming the column
                    // above also means changing this string.
                    DGVProvisioning.Sort(DGVProvisioning.Columns["Serial Number"], ListSortDirection.Ascending);
                    DGVProvisioning.Refresh();

                    toolStripStatusLabel.Text = "Provisioning rules loaded";
                }
                else if (Properties.Settings.Default.omnivista == "ov2500")
                {
                    // Same endpoint, parsing and layout as the ovcirrus4 branch.
                    string apisuffix = "api/provisioning/template/rule";
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    dynamic JSONObject = JToken.Parse(result.result);

                    dynamic objresponse = JSONObject.data.response;

                    dt_provisioningrules = new DataTable();
                    dt_provisioningrules.Columns.Add("Instance ID");
                    dt_provisioningrules.Columns.Add("Serial Number");
                    dt_provisioningrules.Columns.Add("Provisioning State");
                    dt_provisioningrules.Columns.Add("Provisioning Template");
                    dt_provisioningrules.Columns.Add("Value Mapping");
                    dt_provisioningrules.Columns.Add("Mgt User Template");

                    foreach (var item in objresponse)
                    {
                        dt_provisioningrules.Rows.Add(item.instanceid, item.serialOrMac, item.status, item.provisioningTemplate, item.valueMapping, item.mgmtUsersTemplate);
                    }

                    DGVProvisioning.DataSource = dt_provisioningrules;
                    // Optional: Autoadjust the Columnwidth based on the Columnwidth
                    DGVProvisioning.AutoResizeColumns();
                    DGVProvisioning.Columns[0].Visible = false;
                    DGVProvisioning.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    DGVProvisioning.Sort(DGVProvisioning.Columns["Serial Number"], ListSortDirection.Ascending);
                    DGVProvisioning.Refresh();

                    toolStripStatusLabel.Text = "Provisioning rules loaded";
                }
                else if (Properties.Settings.Default.omnivista == "ovcirrus10")
                {
                    // An organization must be selected. A null SelectedValue throws here and is
                    // reported through the catch block.
                    string apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/lan-configuration/provisioning-configurations/results";
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    dynamic JSONObject = JToken.Parse(result.result);

                    // In this API the rule array is data itself, not data.response.
                    dynamic objresponse = JSONObject.data;

                    // Create DataTable to store provisioning rules
                    dt_provisioningrules = new DataTable();
                    // Column names follow the JSON property names, and the join below reads
                    // "serialNumber" by this exact name.
                    dt_provisioningrules.Columns.Add("deviceName");
                    dt_provisioningrules.Columns.Add("serialNumber");
                    dt_provisioningrules.Columns.Add("status");
                    dt_provisioningrules.Columns.Add("template");
                    dt_provisioningrules.Columns.Add("valueMapping");
                    dt_provisioningrules.Columns.Add("mgmtUserTemplate");

                    foreach (var item in objresponse)
                    {
                        dt_provisioningrules.Rows.Add(
                            item.deviceName,
                            item.serialNumber,
                            item.status,
                            item.template,
                            item.valueMapping,
                            item.mgmtUserTemplate
                        );
                    }

                    DGVProvisioning.AutoResizeColumns();

                    // Inner join, so a rule whose serial number has no row in dt_devices is
                    // dropped from the grid. A serial found on two device rows yields two grid
                    // rows. dt_devices must have the columns named here, or the field access
                    // throws. The join is lazy and runs during the foreach below.
                    var GridData = dt_provisioningrules.AsEnumerable().Join(dt_devices.AsEnumerable(),
                    t1 => t1["serialNumber"],
                    t2 => t2["serialNumber"],
                    (t1, t2) => new
                    {
                        ID = t2["deviceId"],
                        Name = t2["name"],
                        SerialNumber = t1["serialNumber"],
                        Status = t1["status"],
                        Template = t1["template"],
                        valueMapping = t1["valueMapping"],
                        mgmtUserTemplate = t1["mgmtUserTemplate"],
                        siteid = t2["siteid"],
                        physicalLocation = t2["physicalLocation"],
                        managementMode = t2["managementMode"]
                    });

                    // This holds the joined rows in a form the grid can bind to, because the join
                    // yields anonymous objects.
                    DataTable resultTable = new DataTable();

                    resultTable.Columns.Add("ID");
                    resultTable.Columns.Add("name");
                    resultTable.Columns.Add("SerialNumber");
                    resultTable.Columns.Add("Status");
                    resultTable.Columns.Add("Template");
                    resultTable.Columns.Add("valueMapping");
                    resultTable.Columns.Add("mgmtUserTemplate");
                    resultTable.Columns.Add("siteid");
                    resultTable.Columns.Add("physicalLocation");
                    resultTable.Columns.Add("managementMode");

                    foreach (var row in GridData)
                    {
                        // Values go in by position, in the column order declared above.
                        resultTable.Rows.Add(
                            row.ID,
                            row.Name,
                            row.SerialNumber,
                            row.Status,
                            row.Template,
                            row.valueMapping,
                            row.mgmtUserTemplate,
                            row.siteid,
                            row.physicalLocation,
                            row.managementMode
                        );
                    }

                    // Visible columns: 1 name through 6 mgmtUserTemplate, with the last one
                    // filling the width. ID (0) and siteid, physicalLocation and managementMode (7
                    // to 9) stay in the bound table but are hidden.
                    DGVProvisioning.DataSource = resultTable;
                    // Adjust the Columnwidth based on the Columnwidth
                    DGVProvisioning.Columns[0].Visible = false;
                    DGVProvisioning.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVProvisioning.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                    DGVProvisioning.Columns[7].Visible = false;
                    DGVProvisioning.Columns[8].Visible = false;
                    DGVProvisioning.Columns[9].Visible = false;
                    // The sort uses the joined table's column name "SerialNumber", not the rules
                    // table's "serialNumber".
                    DGVProvisioning.Sort(DGVProvisioning.Columns["SerialNumber"], ListSortDirection.Ascending);
                    DGVProvisioning.Refresh();

                    toolStripStatusLabel.Text = "Provisioning rules loaded";
                }
            }
            catch (Exception ex)
            {
                // The message is logged at Info level and the stack trace at Error level.
                log.Info("Error while getting provisioning rules. " + ex.Message);
                log.Error(ex.StackTrace);
                // The dialog shows the full exception text, including its stack trace.
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                toolStripStatusLabel.Text = "Error getting provisioning rules";
            }
        }
    }
}
