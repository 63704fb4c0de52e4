/*
 * Deletes the switch template selected in the grid. A stored setting picks one of three request
 * shapes. Each shape confirms the chosen name with the user, sends it in the body of a DELETE
 * request through HTTPDELETEAsync, records the exchange with LastResult, and reports the outcome.
 * After a success, GetSwitchTemplates reloads the grid. The first two variants judge the outcome
 * by the HTTP status code, while the third reads status fields from the JSON response body.
 */
using log4net;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Reflection.Emit;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Security.Policy;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using static System.Net.WebRequestMethods;
using Newtonsoft.Json;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs as an async void click handler, so the UI thread stays free while the request is
        /// awaited and the dialogs run after it resumes.
        /// </summary>
        private async void btnDeleteTemplate_Click(object sender, EventArgs e)
        {
            // This guard must come first, because each branch indexes SelectedCells[0], which
            // would throw on an empty selection.
            if (DGVSwitchTemplates.SelectedCells.Count == 0)
            {
                MessageBox.Show("No Switch Template is selected.", "Delete Switch Template", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // If the setting matches none of the three compared values, the click does nothing
            // beyond the selection check.
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                // The template is taken from the row of the cell at index 0 of the selection, so
                // only one template is deleted even when cells in several rows are selected.
                int selectedrowindex = DGVSwitchTemplates.SelectedCells[0].RowIndex;
                DataGridViewRow selectedRow = DGVSwitchTemplates.Rows[selectedrowindex];
                // Convert.ToString turns a null cell value into an empty string, so an empty name
                // would still be sent.
                string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);
                if (MessageBox.Show("Are you sure to delete the template " + cellValue, "Delete Switch Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string apisuffix = "api/provisioning/template/switch";
                    // JsonConvert.ToString quotes and escapes the name, so Edge1 becomes the body
                    // ["Edge1"] and embedded quotes cannot break the array.
                    string bodypayload = "[" + JsonConvert.ToString(cellValue) + "]";

                    //send DELETE request with body and access token in authorization header
                    HTTPResults result = await HTTPDELETEAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);

                    // The exchange is recorded before the outcome is checked, so failed deletes
                    // are logged as well.
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                    // Only status 200 counts as success. Any other code, including other 2xx
                    // codes, shows the error dialog, and the grid is reloaded in both cases.
                    if (result.code == HttpStatusCode.OK)
                    {
                        MessageBox.Show("Result code: " + result.code.ToString() + "\nSwitch Template is deleted!", "Template deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        GetSwitchTemplates();
                    }
                    else
                    {
                        MessageBox.Show("Something went wrong. \nResult code: " + result.code.ToString() + " | " + result.result, "Template not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        GetSwitchTemplates();
                    }
                }
            }
            //on On-premise 2500 SDN instance
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                // This repeats the first branch, with the same path and array body.
                int selectedrowindex = DGVSwitchTemplates.SelectedCells[0].RowIndex;
                DataGridViewRow selectedRow = DGVSwitchTemplates.Rows[selectedrowindex];
                string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);
                if (MessageBox.Show("Are you sure to delete the template " + cellValue, "Delete Switch Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    string apisuffix = "api/provisioning/template/switch";
                    string bodypayload = "[" + JsonConvert.ToString(cellValue) + "]";

                    //send DELETE request with body and access token in authorization header
                    HTTPResults result = await HTTPDELETEAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);

                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                    if (result.code == HttpStatusCode.OK)
                    {
                        MessageBox.Show("Result code: " + result.code.ToString() + "\nSwitch Template is deleted!", "Template deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        GetSwitchTemplates();
                    }
                    else
                    {
                        MessageBox.Show("Something went wrong. \nResult code: " + result.code.ToString() + " | " + result.result, "Template not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        GetSwitchTemplates();
                    }
                }
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                int selectedrowindex = DGVSwitchTemplates.SelectedCells[0].RowIndex;
                DataGridViewRow selectedRow = DGVSwitchTemplates.Rows[selectedrowindex];
                string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);
                if (MessageBox.Show("Are you sure to delete the template " + cellValue, "Delete Switch Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The selected organization value is embedded in the path, so a value abc
                    // gives api/organizations/abc/lan-configuration/switch-config-templates.
                    string apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/lan-configuration/switch-config-templates";
                    // This variant wraps the name in an object, so Edge1 becomes {"names":
                    // ["Edge1"]}.
                    string bodypayload = "{\"names\": [" + JsonConvert.ToString(cellValue) + "]}";

                    //send DELETE request with body and access token in authorization header
                    HTTPResults result = await HTTPDELETEAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);

                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    // Here the result is judged by fields in the response body rather than
                    // result.code, and parsing and display failures are caught below.
                    try
                    {
                        // The parsed token is used dynamically, so field names are resolved only
                        // at run time. A body that is not JSON throws and lands in the catch.
                        dynamic objresponse = JToken.Parse(result.result);
                        // Status values 200 and 207 are handled the same way: show the message and
                        // reload the grid.
                        if (objresponse.status == "200")
                        {
                            MessageBox.Show("Result code: " + objresponse.status + "\r\nStatus: " + objresponse.message, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            GetSwitchTemplates();
                        }
                        else if (objresponse.status == "207")
                        {
                            MessageBox.Show("Result code: " + objresponse.status + "\r\nStatus: " + objresponse.message, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            GetSwitchTemplates();
                        }
                        else if (objresponse.errorCode == "400")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg, "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "401")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorDetails, "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "403")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorDetails, "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "404")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorDetails, "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "406")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorMsg, "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "500")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorDetails, "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorMsg, "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message is logged at Info level and the stack trace at Error level.
                        log.Info("Error while deleting switch template. " + ex.Message);
                        log.Error(ex.StackTrace);
                        // The full exception text, including its type and stack, is shown to the
                        // user.
                        MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
    }
}
