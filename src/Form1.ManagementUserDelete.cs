/*
 * Deletes the management user template named in the selected grid row once the user confirms,
 * sending the name in the body of an HTTP DELETE. The request depends on the stored omnivista
 * setting. For "ovcirrus4" and "ov2500" it sends a bare JSON array to one provisioning path and
 * judges the outcome by the HTTP status code. For "ovcirrus10" it targets the organization chosen
 * in the combo box, wraps the name in a "names" object and reads the outcome from fields in the
 * JSON response body. Each path records the call with LastResult before reporting, and any other
 * setting value does nothing.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Windows.Forms;
using HTTPWebCallApplication.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        private async void btnDeleteManagementUser_Click(object sender, EventArgs e)
        {
            // Guards the later SelectedCells[0] lookup, which would throw on an empty selection.
            if (DGVManagementUser.SelectedCells.Count == 0)
            {
                MessageBox.Show("No Management User Template is selected.", "Delete Management User Template", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // OmniVista 4
            if (Settings.Default.omnivista == "ovcirrus4")
            {
                // Only the row of the cell at index 0 of SelectedCells is used, so one template is
                // deleted per click even when several rows are selected.
                int selectedrowindex = DGVManagementUser.SelectedCells[0].RowIndex;

                DataGridViewRow selectedRow = DGVManagementUser.Rows[selectedrowindex];

                // Convert.ToString turns a null cell value into an empty string, so the
                // confirmation and the payload still get built.
                string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);
                string messageBoxText = "Are you sure to delete the template " + cellValue;

                DialogResult resultMB = MessageBox.Show(messageBoxText, "Delete Management User Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (resultMB == DialogResult.Yes)
                {
                    string APISUFFIX = "api/provisioning/mgmtuserstemplate";
                    // JsonConvert.ToString adds quotes and escapes the name, so a template named
                    // admin becomes the body ["admin"].
                    string bodypayload = "[" + JsonConvert.ToString(cellValue) + "]";

                    HTTPResults result = await HTTPDELETEAsync(txtUrl.Text, APISUFFIX, bodypayload, txtAccessToken.Text);
                    LastResult(txtUrl.Text, APISUFFIX, result.result, result.code.ToString());
                    // Only exactly 200 counts as success, so any other status, including other 2xx
                    // codes, takes the error message.
                    if (result.code == HttpStatusCode.OK)
                    {
                        MessageBox.Show("Result code: " + result.code.ToString() + "Management User Template is deleted!", "Template deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The grid is reloaded on both outcomes, so it reflects the server state
                        // either way.
                        GetManagementUsers();
                    }
                    else
                    {
                        MessageBox.Show("Something went wrong. \nResult code: " + result.code.ToString() + " | " + result.result, "Template not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        GetManagementUsers();
                    }

                }
            }
            // OmniVista 2500
            else if (Settings.Default.omnivista == "ov2500")
            {
                // Same flow and endpoint as the branch above, including the selection lookup, the
                // payload shape and the status check.
                int selectedrowindex = DGVManagementUser.SelectedCells[0].RowIndex;

                DataGridViewRow selectedRow = DGVManagementUser.Rows[selectedrowindex];

                string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);
                string messageBoxText = "Are you sure to delete the template " + cellValue;

                DialogResult resultMB = MessageBox.Show(messageBoxText, "Delete Management User Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (resultMB == DialogResult.Yes)
                {
                    string APISUFFIX = "api/provisioning/mgmtuserstemplate";
                    string bodypayload = "[" + JsonConvert.ToString(cellValue) + "]";

                    HTTPResults result = await HTTPDELETEAsync(txtUrl.Text, APISUFFIX, bodypayload, txtAccessToken.Text);
                    LastResult(txtUrl.Text, APISUFFIX, result.result, result.code.ToString());
                    if (result.code == HttpStatusCode.OK)
                    {
                        MessageBox.Show("Result code: " + result.code.ToString() + "Management User Template is deleted!", "Template deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        GetManagementUsers();
                    }
                    else
                    {
                        MessageBox.Show("Something went wrong. \nResult code: " + result.code.ToString() + " | " + result.result, "Template not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        GetManagementUsers();
                    }

                }
            }
            // OmniVista Cirrus
            else if (Settings.Default.omnivista == "ovcirrus10")
            {
                int selectedrowindex = DGVManagementUser.SelectedCells[0].RowIndex;

                DataGridViewRow selectedRow = DGVManagementUser.Rows[selectedrowindex];

                string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);
                string messageBoxText = "Are you sure to delete the template " + cellValue;

                DialogResult resultMB = MessageBox.Show(messageBoxText, "Delete Management User Template", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (resultMB == DialogResult.Yes)
                {
                    // The organization comes from the combo box's selected value and is placed in
                    // the path, which keeps its trailing slash.
                    string APISUFFIX = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/lan-configuration/mgmt-user-templates/" ;
                    // Wraps the escaped name in an object, so admin becomes {"names": ["admin"]}.
                    string bodypayload = "{\"names\": [" + JsonConvert.ToString(cellValue) + "]}";
                               
                    HTTPResults result = await HTTPDELETEAsync(txtUrl.Text,APISUFFIX, bodypayload, txtAccessToken.Text);
                    LastResult(txtUrl.Text, APISUFFIX, result.result, result.code.ToString());
   
                    // The try block covers both parsing and the dynamic field reads, so a body
                    // that is not JSON or lacks an expected field ends in the catch below instead
                    // of escaping the handler.
                    try
                    {
                        dynamic objresponse = JToken.Parse(result.result);
                        // The outcome is read from the body rather than from result.code: success
                        // cases carry a status field, failures an errorCode field.
                        if (objresponse.status == "200")
                        {
                            MessageBox.Show("Result code: " + objresponse.status + "\r\nStatus: " + objresponse.message,"Response", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            GetManagementUsers();
                        }
                        else if (objresponse.status == "207")
                        {
                            MessageBox.Show("Result code: " + objresponse.status + "\r\nStatus: " + objresponse.message, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            GetManagementUsers();
                        }
                        else if (objresponse.errorCode == "400")
                        {
                            // For 400 the text comes from the first entry of the errors array
                            // rather than a top-level field.
                            MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg, "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "401")
                        {
                            // For 401, 403, 404 and 500 the text comes from errorDetails, while
                            // 406 and unlisted codes use errorMsg.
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
                            // Unlisted codes land here, and a response with neither a matching
                            // status nor a matching errorCode is also shown as an error.
                            MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorMsg, "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message is logged at Info and the stack trace at Error, and then the
                        // full exception is shown to the user.
                        log.Info("Error while deleting management user template. " + ex.Message);
                        log.Error(ex.StackTrace);
                        MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
            }
        }
    }
}
