/*
 * Loads the device inventory into the devices grid, using one of three request shapes picked by
 * the omnivista setting: a POST for "ovcirrus4", a plain GET for "ov2500", and an
 * organization-scoped GET for "ovcirrus10". Each branch passes the raw response to LastResult,
 * then flattens the JSON into a new dt_devices table. It adds a hidden tab-joined search column,
 * binds the table to DGVDevices and sorts it by serial number. Any parse or binding failure logs
 * out the session: it clears the token, disables tabs 1 to 4, unbinds four grids and drops the
 * shared client's Accept and Authorization headers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Timers;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using HTTPWebCallApplication.Properties;
using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Layout;
using log4net.Core;
using System.Linq.Expressions;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {

        #region MAIN

        // Loading Devices Inventory (with await style)
        async void GetDevicesInventory()
        {
            // The status text is set before any await, so it shows while the request runs; the
            // awaited HTTP call sits outside each try below, so only parsing and binding failures
            // reach the reset in the catch blocks.
            toolStripStatusLabel.Text = "Getting devices inventory...";

            // Each recognized branch assigns apisuffix before use; the final else returns without
            // touching it.
            string apisuffix;
            string bodypayload;

            // The comparison is exact and case-sensitive, so any other setting value, including an
            // empty one, falls through to the warning in the final else.
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                apisuffix = "api/inventory/license/devices";
                // In this verbatim string each doubled quote becomes one quote, giving a JSON body
                // with both tenantId and subscriptionType set to empty strings.
                bodypayload = @"{""DeviceListForChoosingLicense"": {""tenantId"": """",""subscriptionType"": """"}}";

                HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);

                // The raw body and status code are handed over before any parsing, so they are
                // recorded even when the body turns out not to be valid JSON.
                LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                try
                {

                    // JToken.Parse throws on a body that is not JSON, and a missing response or
                    // licensedList property makes the next access or the foreach throw; either way
                    // control goes to the catch.
                    dynamic JSONObject = JToken.Parse(result.result);
                    dynamic objresponse = JSONObject.response.licensedList;

                    // A fresh table is built on every call, so rows from an earlier load or
                    // another branch never mix in; the column order here must match the value
                    // order in Rows.Add.
                    dt_devices = new DataTable();
                    dt_devices.Columns.Add("modelName");
                    dt_devices.Columns.Add("serialNumber");
                    dt_devices.Columns.Add("deviceStatus");
                    dt_devices.Columns.Add("deviceCategory");
                    dt_devices.Columns.Add("currentSwVer");

                    foreach (dynamic i in objresponse)
                    {
                        dt_devices.Rows.Add(new object[] {
                                i.modelName,
                                i.serialNumber,
                                i.deviceStatus,
                                i.deviceCategory,
                                i.currentSwVer
                            });
                    }

                    //add a hidden colum to support search
                    DataColumn dcRowString = dt_devices.Columns.Add("_RowString", typeof(string));
                    // The search string joins every data column with a trailing tab, e.g. values
                    // OS6860, SN1, up, switch, 8.9 give "OS6860\tSN1\tup\tswitch\t8.9\t"; with six
                    // columns the loop stops at index 4 and skips _RowString.
                    foreach (DataRow dataRow in dt_devices.Rows)
                    {
                        StringBuilder sb = new StringBuilder();
                        // exclude last column because is _RowString
                        for (int i = 0; i < dt_devices.Columns.Count - 1; i++)
                        {
                            sb.Append(dataRow[i].ToString());
                            sb.Append('\t');  // TAB  \t
                        }
                        // The string is computed once here, so it reflects the values at load time
                        // only.
                        dataRow[dcRowString] = sb.ToString();
                    }

                    //Bind the DataTable to the DataGridView
                    DGVDevices.DataSource = dt_devices;
                    // The column is hidden by name, so this works no matter where it sits; it
                    // stays in the table so the search string is still available.
                    DGVDevices.Columns["_RowString"].Visible = false;
                    DGVDevices.AutoResizeColumns();

                    // Indexes 0 to 4 are the five data columns in the order they were added; only
                    // the last one uses Fill, so it absorbs the remaining grid width.
                    DGVDevices.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    // Sorting goes through the grid's bound data source and uses the column name,
                    // so the order of columns does not matter here.
                    DGVDevices.Sort(DGVDevices.Columns["serialNumber"], ListSortDirection.Ascending);

                    DGVDevices.Refresh();

                    toolStripStatusLabel.Text = "Devices loaded";
                }
                catch (Exception ex)
                {
                    // The message goes to the Info level and the stack trace to the Error level,
                    // so both appear only if those levels are enabled.
                    log.Info("Error while getting devices. " + ex.Message);
                    log.Error(ex.StackTrace);
                    toolStripStatusLabel.Text = "Error gettings devices";
                    // Clearing the token and disabling tabs 1 to 4 forces the user to reconnect
                    // before any other tab can be used.
                    txtAccessToken.Text = "";
                    EnableTab(tabControl1.TabPages[1], false);
                    EnableTab(tabControl1.TabPages[2], false);
                    EnableTab(tabControl1.TabPages[3], false);
                    EnableTab(tabControl1.TabPages[4], false);
                    DGVDevices.DataSource = null;
                    DGVManagementUser.DataSource = null;
                    DGVProvisioning.DataSource = null;
                    DGVSwitchTemplates.DataSource = null;
                    // Removing the Accept values and the Authorization header from the shared
                    // client stops later requests on it from carrying the old token.
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Remove("Authorization");
                    MessageBox.Show("Error while getting data. Please check the connectivity and parameters and try again.", "Error getting data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                // This branch sends no body; the query string asks for the discovery field set.
                apisuffix = "api/devices?fieldSetName=discovery";

                HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);

                LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                try
                {

                    dynamic JSONObject = JToken.Parse(result.result);
                    dynamic objresponse = JSONObject.response;

                    dt_devices = new DataTable();
                    dt_devices.Columns.Add("modelName");
                    dt_devices.Columns.Add("serialNumber");
                    dt_devices.Columns.Add("deviceStatus");
                    dt_devices.Columns.Add("deviceCategory");
                    dt_devices.Columns.Add("currentSwVer");

                    foreach (dynamic i in objresponse)
                    {
                        // The fields map onto the same five column names as the other branch:
                        // ChassisName fills modelName, licenseType fills deviceCategory, and only
                        // the first entry of the serialNumber array is used, so an empty array
                        // throws and fails the whole load.
                        dt_devices.Rows.Add(new object[] {
                                i.others.ChassisName,
                                i.others.serialNumber[0].chassisSerialNumber,
                                i.status,
                                i.licenseType,
                                i.version
                            });

                    }

                    //add a hidden colum to support search
                    DataColumn dcRowString = dt_devices.Columns.Add("_RowString", typeof(string));
                    // The search string is built the same way as in the first branch: five values,
                    // each followed by a tab.
                    foreach (DataRow dataRow in dt_devices.Rows)
                    {
                        StringBuilder sb = new StringBuilder();
                        // exclude last column because is _RowString
                        for (int i = 0; i < dt_devices.Columns.Count - 1; i++)
                        {
                            sb.Append(dataRow[i].ToString());
                            sb.Append('\t');  // TAB  \t
                        }
                        dataRow[dcRowString] = sb.ToString();
                    }

                    //Bind the DataTable to the DataGridView
                    DGVDevices.DataSource = dt_devices;
                    DGVDevices.Columns["_RowString"].Visible = false;
                    DGVDevices.AutoResizeColumns();

                    DGVDevices.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    DGVDevices.Sort(DGVDevices.Columns["serialNumber"], ListSortDirection.Ascending);

                    DGVDevices.Refresh();

                    toolStripStatusLabel.Text = "Devices loaded";
                } catch (Exception ex)
                {
                    // The reset below matches the first branch, but the message box points the
                    // user to the logs instead.
                    log.Info("Error while getting devices. " + ex.Message);
                    log.Error(ex.StackTrace);
                    toolStripStatusLabel.Text = "Error gettings devices";
                    txtAccessToken.Text = "";
                    EnableTab(tabControl1.TabPages[1], false);
                    EnableTab(tabControl1.TabPages[2], false);
                    EnableTab(tabControl1.TabPages[3], false);
                    EnableTab(tabControl1.TabPages[4], false);
                    DGVDevices.DataSource = null;
                    DGVManagementUser.DataSource = null;
                    DGVProvisioning.DataSource = null;
                    DGVSwitchTemplates.DataSource = null;
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Remove("Authorization");
                    MessageBox.Show("Error while getting data. See logs for more information.", "Error getting data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                // SelectedValue must hold an organization; if it is null, ToString throws here,
                // before the try, so the reset in this branch's catch does not run.
                apisuffix = "api/organizations/" + this.CBorganizations.SelectedValue.ToString() + "/sites/devices?isDynamicAttributesRequired=true";

                HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);

                LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                try
                {

                    dynamic JSONObject = JToken.Parse(result.result);
                    // This platform returns the device list under data instead of response.
                    dynamic objresponse = JSONObject.data;

                    // Ten columns are added, with deviceId first so it can be hidden by index
                    // further down.
                    dt_devices = new DataTable();
                    dt_devices.Columns.Add("deviceId");
                    dt_devices.Columns.Add("modelName");
                    dt_devices.Columns.Add("name");
                    dt_devices.Columns.Add("serialNumber");
                    dt_devices.Columns.Add("deviceStatus");
                    dt_devices.Columns.Add("deviceFamily");
                    dt_devices.Columns.Add("currentSwVer");
                    dt_devices.Columns.Add("siteid");
                    dt_devices.Columns.Add("physicalLocation");
                    dt_devices.Columns.Add("managementMode");


                    foreach (dynamic i in objresponse)
                    {
                        // A device without a site object makes i.site.id throw, which aborts the
                        // whole load into the catch.
                        dt_devices.Rows.Add(new object[] {
                                i.id,
                                i.modelName,
                                i.name,
                                i.serialNumber,
                                i.deviceStatus,
                                i.deviceFamily,
                                i.currentSwVer,
                                i.site.id,
                                i.physicalLocation,
                                i.managementMode
                            });
                    }

                    //add a hidden colum to support search
                    DataColumn dcRowString = dt_devices.Columns.Add("_RowString", typeof(string));
                    // Here the search string covers all ten data columns, including the hidden
                    // deviceId, so a search can match on the id too.
                    foreach (DataRow dataRow in dt_devices.Rows)
                    {
                        StringBuilder sb = new StringBuilder();
                        // exclude last column because is _RowString
                        for (int i = 0; i < dt_devices.Columns.Count - 1; i++)
                        {
                            sb.Append(dataRow[i].ToString());
                            sb.Append('\t');  // TAB  \t
                        }
                        dataRow[dcRowString] = sb.ToString();
                    }

                    //Bind the DataTable to the DataGridView
                    DGVDevices.DataSource = dt_devices;
                    DGVDevices.Columns["_RowString"].Visible = false;
                    DGVDevices.AutoResizeColumns();

                    // Column 0 is deviceId; it is hidden from view but stays in the table and in
                    // the search string.
                    DGVDevices.Columns[0].Visible = false;
                    DGVDevices.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[7].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    DGVDevices.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    // Column 9 is managementMode, the last data column, so it takes the remaining
                    // width.
                    DGVDevices.Columns[9].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                    DGVDevices.Sort(DGVDevices.Columns["serialNumber"], ListSortDirection.Ascending);

                    DGVDevices.Refresh();

                    toolStripStatusLabel.Text = "Devices loaded";
                }
                catch (Exception ex)
                {
                    log.Info("Error while getting devices. " + ex.Message);
                    log.Error(ex.StackTrace);
                    toolStripStatusLabel.Text = "Error gettings devices";
                    txtAccessToken.Text = "";
                    EnableTab(tabControl1.TabPages[1], false);
                    EnableTab(tabControl1.TabPages[2], false);
                    EnableTab(tabControl1.TabPages[3], false);
                    EnableTab(tabControl1.TabPages[4], false);
                    DGVDevices.DataSource = null;
                    DGVManagementUser.DataSource = null;
                    DGVProvisioning.DataSource = null;
                    DGVSwitchTemplates.DataSource = null;
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Remove("Authorization");
                    MessageBox.Show("Error while getting data. See logs for more information.", "Error getting data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            else
            {
                // This branch sends no request and leaves the grids and the token unchanged; it
                // only warns and updates the status text.
                MessageBox.Show("There are no devices found or loaded. Please check the settings.", "Devices", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                toolStripStatusLabel.Text = "No devices loaded";
                return;
            }
        }

        #endregion

    }
}
