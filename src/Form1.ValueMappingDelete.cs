/*
 * Deletes the value mapping named in the selected grid row after a yes/no confirmation, shaping
 * the request by the stored "omnivista" setting. For "ovcirrus4" and "ov2500" it sends a JSON
 * array holding the name to a fixed provisioning path and reads statusCode, status and response
 * from the reply. For "ovcirrus10" it wraps the name in a "names" object under an
 * organization-specific path and branches on status or errorCode. Each branch passes the raw reply
 * to LastResult before parsing it, and reloads the grid through GetValueMappings after the
 * outcomes it treats as handled.
 */
using System;
using System.IO.Ports;
using System.Net.Http;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using HTTPWebCallApplication.Properties;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace HTTPWebCallApplication
{
	public partial class Form1 : Form
	{
        #region Value Mapping
		/// <summary>
		/// As an async void event handler it is never awaited by its caller, so the try/catch below
		/// is where errors from the awaited request or from parsing the reply are handled.
		/// </summary>
		private async void btnValueMappingDelete_Click(object sender, EventArgs e)
		{
            // Without this guard, reading SelectedCells[0] further down would throw when nothing
            // is selected; here the user gets an information box and the handler returns early.
            if (DGVValueMapping.SelectedCells.Count == 0)
            {
                MessageBox.Show("No Value Mapping is selected.", "Delete Value Mapping", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                // The setting is compared by exact string value, so a value other than the three
                // branches below matches none of them and the click does nothing.
                if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4")
                {
                    string apisuffix = "";
                    string bodypayload = "";
                    // Only one row is used, the row of the first entry in SelectedCells, even when
                    // cells from several rows are selected.
                    int selectedrowindex = DGVValueMapping.SelectedCells[0].RowIndex;
                    DataGridViewRow selectedRow = DGVValueMapping.Rows[selectedrowindex];
                    // Convert.ToString gives an empty string for a null cell value, so the
                    // confirmation and request still go ahead with an empty name.
                    string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);

                    if (MessageBox.Show("Are you sure to delete the value mapping " + cellValue, "Delete Value Mapping", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        apisuffix = "api/provisioning/valuemapping";
                        // JsonConvert.ToString quotes and escapes the name, so a row named VLAN10
                        // produces the body ["VLAN10"].
                        bodypayload = "[" + JsonConvert.ToString(cellValue) + "]";
                    
                        HTTPResults result = await HTTPDELETEAsync(this.txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);

                        // Recording the raw reply before JObject.Parse means it is kept even when
                        // the body is not valid JSON and parsing throws into the catch below.
                        LastResult(this.txtUrl.Text, apisuffix, result.result, result.code.ToString());

                        //2021-10-01 20:00:00:455  Response body:{"statusCode":"200","status":"OK","httpMethod":"DELETE","timestamp":"2021-10-01 20:00:00:454","response":{"code":200,"message":"Deleted successfully."}}

                        JObject jsonresult = JObject.Parse(result.result);

                        // Only "500" and "200" are acted on; any other statusCode shows no message
                        // and leaves the grid unreloaded.
                        string httpstatuscode = jsonresult.Value<string>("statusCode");
                        string httpstatus = jsonresult.Value<string>("status");
                        JObject httpresponse = jsonresult.Value<JObject>("response");

                        if (httpstatuscode == "500")
                        {
                            // When response.message is itself an object, its code is shown;
                            // otherwise the ?? falls back to the message value itself.
                            MessageBox.Show("Something went wrong. " +
                                "\nResult: " + httpstatus +
                                "\n\nMessage: " + ((httpresponse["message"] as JObject)?["code"] ?? httpresponse["message"]).ToString(), "Value Mapping not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            // The grid is reloaded after a failure as well, so it shows what the
                            // server currently holds.
                            GetValueMappings();
                        }
                        else if (httpstatuscode == "200")
                        {
                            MessageBox.Show("Result code: " + result.code.ToString() +
                                           "\nValue Mapping is deleted!", "Value Mapping deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            GetValueMappings();
                        }
                    
                    }
                }
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
                {
                    // This branch repeats the "ovcirrus4" branch exactly: same path, same array
                    // body and same reading of statusCode, status and response.
                    string apisuffix = "";
                    string bodypayload = "";
                    int selectedrowindex = DGVValueMapping.SelectedCells[0].RowIndex;
                    DataGridViewRow selectedRow = DGVValueMapping.Rows[selectedrowindex];
                    string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);

                    if (MessageBox.Show("Are you sure to delete the value mapping " + cellValue, "Delete Value Mapping", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        apisuffix = "api/provisioning/valuemapping";
                        bodypayload = "[" + JsonConvert.ToString(cellValue) + "]";
                    
                        HTTPResults result = await HTTPDELETEAsync(this.txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);

                        LastResult(this.txtUrl.Text, apisuffix, result.result, result.code.ToString());

                        //2021-10-01 20:00:00:455  Response body:{"statusCode":"200","status":"OK","httpMethod":"DELETE","timestamp":"2021-10-01 20:00:00:454","response":{"code":200,"message":"Deleted successfully."}}

                        JObject jsonresult = JObject.Parse(result.result);

                        string httpstatuscode = jsonresult.Value<string>("statusCode");
                        string httpstatus = jsonresult.Value<string>("status");
                        JObject httpresponse = jsonresult.Value<JObject>("response");

                        if (httpstatuscode == "500")
                        {
                            MessageBox.Show("Something went wrong. " +
                                "\nResult: " + httpstatus +
                                "\n\nMessage: " + ((httpresponse["message"] as JObject)?["code"] ?? httpresponse["message"]).ToString(), "Value Mapping not deleted", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            GetValueMappings();
                        }
                        else if (httpstatuscode == "200")
                        {
                            MessageBox.Show("Result code: " + result.code.ToString() +
                                           "\nValue Mapping is deleted!", "Value Mapping deleted", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            GetValueMappings();
                        }

                    }
                }
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
                {
                    //ovcloud 10 apicode
                    string apisuffix = "";
                    string bodypayload = "";
                    int selectedrowindex = DGVValueMapping.SelectedCells[0].RowIndex;
                    DataGridViewRow selectedRow = DGVValueMapping.Rows[selectedrowindex];
                    string cellValue = Convert.ToString(selectedRow.Cells["Name"].Value);

                    if (MessageBox.Show("Are you sure to delete the value mapping " + cellValue, "Delete Value Mapping", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // The organization id comes from CBorganizations, so an id of 123 yields
                        // api/organizations/123/lan-configuration/value-mappings; with no
                        // organization selected, SelectedValue is null and the call throws into
                        // the catch.
                        apisuffix = "api/organizations/"+CBorganizations.SelectedValue.ToString()+ "/lan-configuration/value-mappings";
                        // Here the name sits in a "names" array inside an object, so VLAN10 is
                        // sent as {"names": ["VLAN10"]}.
                        bodypayload = "{\"names\": [" + JsonConvert.ToString(cellValue) + "]}";
                    
                        HTTPResults result = await HTTPDELETEAsync(this.txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);

                        LastResult(this.txtUrl.Text, apisuffix, result.result, result.code.ToString());

                   
                        // The reply is read through dynamic binding, so its shape is not checked
                        // at compile time; status is tested first, and errorCode only when status
                        // matches neither 200 nor 207.
                        dynamic objresponse = JToken.Parse(result.result);

                        if (objresponse.status == "200")
                        {
                            MessageBox.Show("Result code: " + objresponse.status +
                                "\r\nStatus: " + objresponse.message,
                                "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            GetValueMappings();
                        }
                        else if (objresponse.status == "207")
                        {
                            // A 207 reply gets the same information box and grid reload as 200,
                            // showing the server's message instead of treating it as an error.
                            MessageBox.Show("Result code: " + objresponse.status +
                                "\r\nStatus: " + objresponse.message,
                                "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);

                            GetValueMappings();
                        }
                        else if (objresponse.errorCode == "400")
                        {
                            // For 400 the text comes from errorMsg of the first entry in the
                            // errors array, while 401, 403, 404 and 500 show errorDetails and 406
                            // shows errorMsg.
                            MessageBox.Show("Result code: " + objresponse.errorCode +
                                " | " + objresponse.errors[0].errorMsg,
                                "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if(objresponse.errorCode == "401")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode +
                                " | " + objresponse.errorDetails,
                                "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "403")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode +
                                " | " + objresponse.errorDetails,
                                "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "404")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode +
                                " | " + objresponse.errorDetails,
                                "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "406")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode +
                                " | " + objresponse.errorMsg,
                                "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else if (objresponse.errorCode == "500")
                        {
                            MessageBox.Show("Result code: " + objresponse.errorCode +
                                " | " + objresponse.errorDetails,
                                "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // Any other errorCode, including a reply carrying neither a matching
                            // status nor a listed errorCode, lands here and is shown with
                            // errorMsg.
                            MessageBox.Show("Result code: " + objresponse.errorCode +
                                " | " + objresponse.errorMsg,
                                "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is logged at info level and the stack trace at error level, and the
                // full exception text is then shown to the user.
                log.Info("Error while deleting value mapping. " + ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
