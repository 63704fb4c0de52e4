/*
 * Serves the provisioning buttons and the HTTP helpers they call. Each button reads the
 * Properties.Settings.Default.omnivista value and takes the device from the row of
 * DGVProvisioning's first selected cell. It then opens a modal device or Templates dialog filled
 * from the URL and token boxes, or sends a DELETE, and reloads the grid once the dialog closes or
 * the request returns. The four request helpers share one static client whose default headers each
 * call rewrites, and return an HTTPResults filled from the response, or with errorMessage set when
 * the request throws. Base URL and API suffix are joined by plain concatenation, which the
 * trailing slash that validateURL demands keeps well formed.
 */
using System;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        #region -- Events ---

        /// <summary>
        /// Opens the template of the selected device row; the template name comes from the
        /// "Provisioning Template" column for ovcirrus4 and ov2500 and from "Template" for
        /// ovcirrus10, and any other setting value makes the click do nothing.
        /// </summary>
        private void btnOpenTemplate_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                if (DGVProvisioning.SelectedCells.Count > 0)
                {
                    // The device is the row of the first entry in SelectedCells, so with several
                    // cells selected only that one row is used.
                    int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;
                    DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];
                    String provtemplate = Convert.ToString(selectedRow.Cells["Provisioning Template"].Value);
                    GetProvisioningTemplate(provtemplate);
                }
                else
                {
                    // Reached when no cell is selected at all, so SelectedCells[0] is never read
                    // on an empty selection.
                    MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                if (DGVProvisioning.SelectedCells.Count > 0)
                {
                    int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;
                    DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];
                    String provtemplate = Convert.ToString(selectedRow.Cells["Provisioning Template"].Value);
                    GetProvisioningTemplate(provtemplate);
                }
                else
                {
                    MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                if (DGVProvisioning.SelectedCells.Count > 0)
                {
                    int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;
                    DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];
                    // ovcirrus10 grids name this column "Template", so the "Provisioning Template"
                    // name used by the other branches would not find the cell here.
                    String provtemplate = Convert.ToString(selectedRow.Cells["Template"].Value);
                    GetProvisioningTemplate(provtemplate);
                }
                else
                {
                    MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

        }

        /// <summary>
        /// Opens the template creation dialog with the current connection values and reloads the
        /// form's data once it closes.
        /// </summary>
        private void btnCreateSwitchTemplate_Click(object sender, EventArgs e)
        {
            Templates newSwitchTemplateWindow = new Templates();
            newSwitchTemplateWindow.url = txtUrl.Text;
            newSwitchTemplateWindow.token = txtAccessToken.Text;
            // The null-conditional leaves organizationid null when no organization is selected
            // instead of throwing.
            newSwitchTemplateWindow.organizationid = CBorganizations.SelectedValue?.ToString();
            // ShowDialog is modal, so RefreshData below runs only after the user closes the
            // window.
            newSwitchTemplateWindow.ShowDialog();

            RefreshData();
        }

        /// <summary>
        /// Opens the device dialog prefilled from the selected row; ovcirrus4 and ov2500 read the
        /// same five columns, while ovcirrus10 reads nine differently named columns and also passes
        /// the organization.
        /// </summary>
        private void btnEditDevice_Click(object sender, EventArgs e)
        {
            // The selection check comes before the platform check, so with nothing selected the
            // message appears for every setting value, including values no branch below handles.
            if (DGVProvisioning.SelectedCells.Count > 0)
            {
                if (Properties.Settings.Default.omnivista == "ovcirrus4")
                {
                    int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;
                    DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];
                    String instanceID = Convert.ToString(selectedRow.Cells["Instance ID"].Value);
                    String serialnr = Convert.ToString(selectedRow.Cells["Serial Number"].Value);
                    String mgmtUser = Convert.ToString(selectedRow.Cells["Mgt User Template"].Value);
                    String provtemplate = Convert.ToString(selectedRow.Cells["Provisioning Template"].Value);
                    String valuemapping = Convert.ToString(selectedRow.Cells["Value Mapping"].Value);

                    device editDevice = new device();
                    editDevice.url = txtUrl.Text;
                    editDevice.token = txtAccessToken.Text;
                    editDevice.instanceid_data = instanceID;
                    editDevice.serialnr_data = serialnr;
                    editDevice.mgtusertemplate_data = mgmtUser;
                    // The dialog receives the same DataTable objects the form holds, not copies,
                    // so rows changed through the dialog are changed in the form's tables too.
                    editDevice.mgtusertemplate_datatable = dt_managementuser;
                    editDevice.provtemplate_data = provtemplate;
                    editDevice.switchtemplates_data = dt_switchtemplates;
                    editDevice.valuemapping_data = valuemapping;
                    editDevice.ShowDialog();

                    // Reloads the rules after the modal dialog closes so edits made in it show up
                    // in the grid.
                    ProvisioningRules();
                }
                else if (Properties.Settings.Default.omnivista == "ov2500")
                {
                    int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;
                    DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];
                    String instanceID = Convert.ToString(selectedRow.Cells["Instance ID"].Value);
                    String serialnr = Convert.ToString(selectedRow.Cells["Serial Number"].Value);
                    String mgmtUser = Convert.ToString(selectedRow.Cells["Mgt User Template"].Value);
                    String provtemplate = Convert.ToString(selectedRow.Cells["Provisioning Template"].Value);
                    String valuemapping = Convert.ToString(selectedRow.Cells["Value Mapping"].Value);

                    device editDevice = new device();
                    editDevice.url = txtUrl.Text;
                    editDevice.token = txtAccessToken.Text;
                    editDevice.instanceid_data = instanceID;
                    editDevice.serialnr_data = serialnr;
                    editDevice.mgtusertemplate_data = mgmtUser;
                    editDevice.mgtusertemplate_datatable = dt_managementuser;
                    editDevice.provtemplate_data = provtemplate;
                    editDevice.switchtemplates_data = dt_switchtemplates;
                    editDevice.valuemapping_data = valuemapping;
                    editDevice.ShowDialog();

                    ProvisioningRules();
                }
                else if (Properties.Settings.Default.omnivista == "ovcirrus10")
                {
                    int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;
                    DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];
                    // ovcirrus10 rows use API field names as column names, e.g. "serialNumber"
                    // where the other platforms use "Serial Number".
                    String instanceID = Convert.ToString(selectedRow.Cells["ID"].Value);
                    String devicename = Convert.ToString(selectedRow.Cells["name"].Value);
                    String serialnr = Convert.ToString(selectedRow.Cells["serialNumber"].Value);
                    String mgmtUser = Convert.ToString(selectedRow.Cells["mgmtUserTemplate"].Value);
                    String provtemplate = Convert.ToString(selectedRow.Cells["template"].Value);
                    String valuemapping = Convert.ToString(selectedRow.Cells["valueMapping"].Value);
                    String siteid = Convert.ToString(selectedRow.Cells["siteid"].Value);
                    String physicalLocation = Convert.ToString(selectedRow.Cells["physicalLocation"].Value);
                    String managementMode = Convert.ToString(selectedRow.Cells["managementMode"].Value);

                    device editDevice = new device();
                    editDevice.url = txtUrl.Text;
                    editDevice.token = txtAccessToken.Text;
                    // Unlike the add and template buttons this line has no null-conditional, so an
                    // organization must be selected in CBorganizations before editing an
                    // ovcirrus10 device.
                    editDevice.organizationid = CBorganizations.SelectedValue.ToString();
                    editDevice.instanceid_data = instanceID;
                    editDevice.devicename_data = devicename;
                    editDevice.siteid_data = siteid;
                    editDevice.physicalLocation_data = physicalLocation;
                    editDevice.managementMode_data = managementMode;
                    editDevice.serialnr_data = serialnr;
                    editDevice.mgtusertemplate_data = mgmtUser;
                    editDevice.mgtusertemplate_datatable = dt_managementuser;
                    editDevice.provtemplate_data = provtemplate;
                    editDevice.switchtemplates_data = dt_switchtemplates;
                    editDevice.valuemapping_data = valuemapping;
                    editDevice.ShowDialog();

                    ProvisioningRules();
                }

            }
            else
            {
                MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Deletes the selected device's provisioning rule after a Yes/No confirmation; being async
        /// void lets the handler await the request while the UI stays responsive, and ovcirrus10
        /// only gets a warning.
        /// </summary>
        private async void btnDeleteDeviceRule_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                // Returning early keeps the SelectedCells[0] lookup below from running on an empty
                // selection.
                if (DGVProvisioning.SelectedCells.Count == 0)
                {
                    MessageBox.Show("No Provisioning Rule is selected.", "Delete Provisioning Rule", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;
                DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];

                //get data from cell
                String instanceID = Convert.ToString(selectedRow.Cells["Instance ID"].Value);
                // The serial number is only shown in the confirmation text; the instance ID is
                // what identifies the rule to the API.
                String serialnr = Convert.ToString(selectedRow.Cells["Serial Number"].Value);

                DialogResult dialogResult = MessageBox.Show("Are you sure to delete the provisioning rule for " + serialnr, "Delete Provisioning Rule", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    var apisuffix = "api/provisioning/template/rule";
                    // The body is a JSON array holding one instance ID as a string; an ID of 42
                    // gives ["42"].
                    var bodypayload = "[\"" + instanceID + "\"]";

                    // txtUrl must end with a slash because HTTPDELETEAsync concatenates it
                    // directly with the suffix, giving e.g. ".../api/provisioning/template/rule".
                    var result = await HTTPDELETEAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);
                    // Records the URL, response body and status text of the call whether or not it
                    // succeeded.
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    // Only 200 counts as success; any other status, such as 204, or an exception,
                    // which leaves code unset, goes to the error branch.
                    if (result.code == HttpStatusCode.OK)
                    {
                        MessageBox.Show("Result code: " + result.code.ToString() + "\nProvisioning Rule is deleted!", "Rule deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ProvisioningRules();
                    }
                    else
                    {
                        MessageBox.Show("Something went wrong. \nResult code: " + result.code.ToString() + " | " + result.result, "Rule not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The grid is reloaded on failure as well, so it matches the server's
                        // current rules either way.
                        ProvisioningRules();
                    }
                }
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                if (DGVProvisioning.SelectedCells.Count == 0)
                {
                    MessageBox.Show("No Provisioning Rule is selected.", "Delete Provisioning Rule", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                int selectedrowindex = DGVProvisioning.SelectedCells[0].RowIndex;
                DataGridViewRow selectedRow = DGVProvisioning.Rows[selectedrowindex];

                //get data from cell
                String instanceID = Convert.ToString(selectedRow.Cells["Instance ID"].Value);
                String serialnr = Convert.ToString(selectedRow.Cells["Serial Number"].Value);

                DialogResult dialogResult = MessageBox.Show("Are you sure to delete the provisioning rule for " + serialnr, "Delete Provisioning Rule", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes)
                {
                    var apisuffix = "api/provisioning/template/rule";
                    var bodypayload = "[\"" + instanceID + "\"]";

                    var result = await HTTPDELETEAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    if (result.code == HttpStatusCode.OK)
                    {
                        MessageBox.Show("Result code: " + result.code.ToString() + "\nProvisioning Rule is deleted!", "Rule deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ProvisioningRules();
                    }
                    else
                    {
                        MessageBox.Show("Something went wrong. \nResult code: " + result.code.ToString() + " | " + result.result, "Rule not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        ProvisioningRules();
                    }
                }
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                MessageBox.Show("This feature is not yet available for OVC10.", "Not available", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Opens an empty device dialog for a new rule; only connection values, organization and
        /// lookup tables are passed, no row data, so no selection is needed.
        /// </summary>
        private void btnNewDeviceRule_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                device addDevice = new device();
                addDevice.url = txtUrl.Text;
                addDevice.token = txtAccessToken.Text;
                addDevice.organizationid = CBorganizations.SelectedValue?.ToString();
                addDevice.mgtusertemplate_datatable = dt_managementuser;
                addDevice.switchtemplates_data = dt_switchtemplates;
                addDevice.ShowDialog();

                ProvisioningRules();
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                device addDevice = new device();
                addDevice.url = txtUrl.Text;
                addDevice.token = txtAccessToken.Text;
                addDevice.organizationid = CBorganizations.SelectedValue?.ToString();
                addDevice.mgtusertemplate_datatable = dt_managementuser;
                addDevice.switchtemplates_data = dt_switchtemplates;
                addDevice.ShowDialog();

                ProvisioningRules();
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                // ovcirrus10 gets only a warning here, and setting values other than the three
                // checked do nothing.
                MessageBox.Show("This feature is not yet available for OVC10.", "Not available", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshData();
        }

        #endregion

        #region -- Internal Code --
        /// <summary>
        /// Sends payload as a UTF-8 JSON body via POST to url + suffix and copies body, reason
        /// phrase, headers and status into an HTTPResults; an exception is logged and stored in
        /// errorMessage instead of propagating, so callers must check both code and errorMessage.
        /// </summary>
        public static async Task<HTTPResults> HTTPPOSTAsync(string url, string suffix, string payload, string accesstoken)
        {
            HTTPResults result = new HTTPResults();

            // The OR keeps any protocols already enabled and adds TLS 1.0, 1.1 and 1.2; the
            // setting is process-wide, so it holds for every later connection, not just this call.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

            // Replaces the process-wide certificate callback with one that accepts a server
            // certificate only when there are no SSL policy errors; it stays in place after this
            // method returns, and of the four helpers only this one sets it.
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            // Clears Accept entries left on the shared client's default headers by earlier calls.
            client.DefaultRequestHeaders.Accept.Clear();

            // With an empty token the header is left untouched, so a bearer token set by an
            // earlier call on the shared client is still sent.
            if (accesstoken != "")
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);
            }

            // StringContent sets the body's Content-Type to application/json with a utf-8 charset,
            // so no separate header is needed for POST.
            var apipayload = new StringContent(payload, Encoding.UTF8, "application/json");

            try
            {
                // Non-success statuses do not throw; they are returned in code for the caller to
                // test, and only failures such as a bad URI or a failed connection reach the
                // catch.
                using (var response = await client.PostAsync(new Uri(url + suffix), apipayload))
                {
                    using (var content = response.Content)
                    {
                        var resultString = await content.ReadAsStringAsync();

                        var reasonPhrase = response.ReasonPhrase;
                        var headers = response.Headers;
                        var code = response.StatusCode;


                        log.Info("HTTPPostRequest " + url + suffix + " status code: " + response.StatusCode.ToString());
                        // The full response body is logged only at Debug level, while the status
                        // line goes to Info.
                        log.Debug("HTTPPostRequest Response: " + resultString);

                        result.result = resultString;
                        result.reasonPhrase = reasonPhrase;
                        result.headers = headers;
                        result.code = code;
                    }

                }
            }
            catch (Exception ex)
            {
                log.Error("Error on HTTPPostRequest");
                log.Error(ex.Message);
                // On failure result.result, headers and code keep whatever values a new
                // HTTPResults starts with.
                result.errorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// GET counterpart of the POST helper: no body, the bearer header is always set, even for
        /// an empty token, and a Content-Type entry is added to the default headers instead of
        /// Accept being cleared.
        /// </summary>
        static async Task<HTTPResults> HTTPGETAsync(string url, string suffix, string accesstoken)
        {
            HTTPResults result = new HTTPResults();

            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);
            // TryAddWithoutValidation is used because Content-Type belongs to content headers, and
            // the validating Add rejects it on request headers.
            client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");

            try
            {
                using (var response = await client.GetAsync(new Uri(url + suffix)))
                {


                    // Branch for a response that arrives without a content object; an empty string
                    // body is attached before the read below.
                    if (response.Content == null)
                    {
                        response.Content = new StringContent("");
                        response.Headers.Add("Content-Type", "application/json");
                    }
                    using (var content = response.Content)
                    {
                        var resultString = await content.ReadAsStringAsync();

                        var reasonPhrase = response.ReasonPhrase;
                        var headers = response.Headers;
                        var code = response.StatusCode;

                        log.Info("HTTPGetRequest " + url + suffix + " status code: " + response.StatusCode.ToString());
                        log.Debug("HTTPGetRequest Response: " + resultString);

                        result.result = resultString;
                        result.reasonPhrase = reasonPhrase;
                        result.headers = headers;
                        result.code = code;

                    }

                }
            }
            catch (Exception ex)
            {
                log.Error("Error on HTTPGetRequest");
                log.Error(ex.Message);
                result.errorMessage = ex.Message;
            }


            return result;
        }

        /// <summary>
        /// HttpClient's DeleteAsync takes no content, so a DELETE with a JSON body is built as an
        /// HttpRequestMessage and sent through SendAsync.
        /// </summary>
        static async Task<HTTPResults> HTTPDELETEAsync(string url, string suffix, string payload, string accesstoken)
        {
            HTTPResults result = new HTTPResults();

            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

            client.DefaultRequestHeaders.Accept.Clear();

            // As in GET, the bearer header is set unconditionally, replacing whatever token the
            // shared client carried.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);

            // The message, and with it the Uri, is built outside the try, so a malformed url +
            // suffix throws to the caller here rather than being stored in errorMessage as it is
            // in the POST and PUT helpers.
            HttpRequestMessage request = new HttpRequestMessage
            {
                Method = HttpMethod.Delete,
                RequestUri = new Uri(url + suffix),
                Content = new StringContent(payload, Encoding.UTF8, "application/json")
            };

            try
            {
                using (var response = await client.SendAsync(request))
                {
                    using (var content = response.Content)
                    {
                        var resultString = await content.ReadAsStringAsync();

                        var reasonPhrase = response.ReasonPhrase;
                        var headers = response.Headers;
                        var code = response.StatusCode;

                        // Logged with the same Info and Debug split as the other helpers so all
                        // four calls appear alike in the log.
                        log.Info("HTTPDeleteRequest " + url + suffix + " status code: " + response.StatusCode.ToString());
                        log.Debug("HTTPDeleteRequest Response: " + resultString);

                        result.result = resultString;
                        result.reasonPhrase = reasonPhrase;
                        result.headers = headers;
                        result.code = code;

                    }

                }
            }
            catch (Exception ex)
            {
                log.Error("Error on HTTPDeleteRequest");
                log.Error(ex.Message);
                result.errorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// PUT counterpart of the POST helper, with the same TLS, Accept and empty-token handling,
        /// but it does not set the certificate callback.
        /// </summary>
        public static async Task<HTTPResults> HTTPPUTAsync(string url, string suffix, string payload, string accesstoken)
        {
            HTTPResults result = new HTTPResults();

            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls12;

            client.DefaultRequestHeaders.Accept.Clear();

            if (accesstoken != "")
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);
            }

            var apipayload = new StringContent(payload, Encoding.UTF8, "application/json");

            try
            {
                // As in POST, the Uri is built inside the try, so a malformed address ends up in
                // errorMessage.
                using (var response = await client.PutAsync(new Uri(url + suffix), apipayload))
                {
                    using (var content = response.Content)
                    {
                        var resultString = await content.ReadAsStringAsync();

                        var reasonPhrase = response.ReasonPhrase;
                        var headers = response.Headers;
                        var code = response.StatusCode;

                        log.Info("HTTPPutRequest " + url + suffix + " status code: " + response.StatusCode.ToString());
                        log.Debug("HTTPPutRequest Response: " + resultString);

                        result.result = resultString;
                        result.reasonPhrase = reasonPhrase;
                        result.headers = headers;
                        result.code = code;

                    }

                }
            }
            catch (Exception ex)
            {
                log.Error("Error on HTTPPutRequest");
                log.Error(ex.Message);
                result.errorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Checks txtUrl, not an argument, against a pattern requiring http, https or ftp, then
        /// "://", at least two characters and a final slash; the slash is what lets the helpers
        /// above append suffixes such as "api/provisioning/template/rule" directly.
        /// </summary>
        bool validateURL()
        {

            // The first host character may not be whitespace or any of / $ . ? #, the next may be
            // anything, and the rest may not contain whitespace; so a single character between
            // "://" and the closing slash fails, two pass, and a missing final slash always fails.
            string RegexPatternUrl = "^(https?|ftp)://[^\\s/$.?#].[^\\s]*/$"; //The Pattern
            Regex r = new Regex(RegexPatternUrl, RegexOptions.IgnoreCase);    //The function for matching the pattern
            return r.IsMatch(txtUrl.Text);          //if pattern match return true otherwise false
        }

        #endregion

    }
}
