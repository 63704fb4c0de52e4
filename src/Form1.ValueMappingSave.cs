/*
 * Sends each row of the value-mapping grid to the server as its own HTTP PUT, building the JSON
 * body by hand from the cells, and reports each row's outcome in a debug text box and a final
 * count dialog. The omnivista setting picks the request shape. The ovcirrus4 and ov2500 branches
 * are identical: they PUT to a fixed provisioning path and nest the third and later columns under
 * a valueMapping object. The ovcirrus10 branch wraps the cells in data/params and puts the first
 * column's value into the URL under the selected organization. Each PUT is awaited before the next
 * row is built, so requests go out one at a time and are recorded through the shared LastResult
 * and log members.
 */
using System;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Media;
using System.Net.Http;
using System.Security.Cryptography;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using static HTTPWebCallApplication.Form1;
using System.Security.AccessControl;
using System.Data.SqlTypes;
using Newtonsoft.Json.Linq;
using System.Management.Instrumentation;
using System.Security.Policy;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using System.Data.Common;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the save for every grid row under whichever of the three omnivista modes is
        /// configured; any other setting value makes the click do nothing.
        /// </summary>
        private async void btnValueMappingSave_Click(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                string httppayload = "";
                rtxtValueMappingsDebug.Text = "";

                // Every row ends in exactly one increment, either a success or a failure, so the
                // two counters always add up to the number of rows processed.
                int save_success = 0;
                int save_failure = 0;
                // Rows are handled in grid order, and the payload variable is rebuilt from scratch
                // for each one.
                foreach (DataGridViewRow row in DGVValueMapping.Rows)
                {
                    rtxtValueMappingsDebug.Text += "Save " + row.Cells[0].Value?.ToString() + ": ";

                    httppayload = "{";
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Columns 0 and 1 become top-level keys named after the column Name;
                        // JsonConvert.ToString quotes and escapes both key and value, and a null
                        // cell value is written as JSON null.
                        if (cell.ColumnIndex <= 1)
                        {
                            httppayload += JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                        }
                        else if (cell.ColumnIndex == 2)
                        {
                            // Column 2 opens the nested valueMapping object, so it and all later
                            // columns land inside it; for columns name, desc, a, b holding X, Y,
                            // 1, 2 the text so far is {"name": "X", "desc": "Y", "valueMapping": {
                            // "a": "1", "b": "2",
                            httppayload += "\"valueMapping\": { " + JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                        }
                        else
                        {
                            httppayload += JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                        }
                    }
                    // The two braces close valueMapping and then the outer object, which presumes
                    // column 2 exists to open the inner one.
                    httppayload += "} }";
                    // Removes the trailing comma left by the last cell: in the example, "2", } }
                    // becomes "2"} }, giving valid JSON.
                    httppayload = httppayload.Replace(", }", "}");

                    try
                    {
                        var apisuffix = "api/provisioning/valuemapping";

                        // Awaiting here lets the UI keep processing messages while each row's
                        // request is in flight.
                        HTTPResults result = await HTTPPUTAsync(txtUrl.Text, apisuffix, httppayload, txtAccessToken.Text);
                        LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                        // The reply is read dynamically; a non-JSON body, or a missing response or
                        // error field that is then dereferenced, throws and falls into the catch,
                        // where it counts as a failure.
                        dynamic JSONObject = Newtonsoft.Json.Linq.JToken.Parse(result.result);
                        dynamic objresponse = JSONObject.response;
                        dynamic objerror = JSONObject.errorResponse;

                        // Only a top-level status of SUCCESS counts as a saved row; any other
                        // status is reported from the errorResponse object.
                        if (JSONObject.status == "SUCCESS")
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + objresponse.status + " | " + objresponse.messageTranslated.translated + "\r\n";
                            save_success++;
                        }
                        else
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + objerror.errorKey + " | " + objerror.errorDescription + "\r\n";
                            save_failure++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one row is logged together with the URL and the exact
                        // payload, and the loop moves on to the next row instead of stopping.
                        rtxtValueMappingsDebug.Text += "Result code: FAIL : " + ex.Message + "\r\n";
                        log.Info("Error while saving valuemappings. " + ex.Message);
                        log.Error("HTTP REQUEST URL:" + txtUrl.Text + " - PAYLOAD: " + httppayload);
                        log.Error(ex.StackTrace);
                        save_failure++; 
                    }
                }
                // Shown once after the last row, whatever mix of results occurred.
                MessageBox.Show("Save completed. \nSuccess: " + save_success + " | Failure: " + save_failure, "Save", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                // Same endpoint, body layout and result handling as the ovcirrus4 branch.
                string httppayload = "";
                rtxtValueMappingsDebug.Text = "";

                int save_success = 0;
                int save_failure = 0;
                foreach (DataGridViewRow row in DGVValueMapping.Rows)
                {
                    rtxtValueMappingsDebug.Text += "Save " + row.Cells[0].Value?.ToString() + ": ";

                    httppayload = "{";
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // As above, columns 0 and 1 sit at the top level and column 2 onward is
                        // nested under valueMapping.
                        if (cell.ColumnIndex <= 1)
                        {
                            httppayload += JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                        }
                        else if (cell.ColumnIndex == 2)
                        {
                            httppayload += "\"valueMapping\": { " + JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                        }
                        else
                        {
                            httppayload += JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                        }
                    }
                    httppayload += "} }";
                    httppayload = httppayload.Replace(", }", "}");

                    try
                    {
                        var apisuffix = "api/provisioning/valuemapping";

                        HTTPResults result = await HTTPPUTAsync(txtUrl.Text, apisuffix, httppayload, txtAccessToken.Text);
                        LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                        dynamic JSONObject = Newtonsoft.Json.Linq.JToken.Parse(result.result);
                        dynamic objresponse = JSONObject.response;
                        dynamic objerror = JSONObject.errorResponse;

                        // Success again depends on the top-level status being SUCCESS.
                        if (JSONObject.status == "SUCCESS")
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + objresponse.status + " | " + objresponse.messageTranslated.translated + "\r\n";
                            save_success++;
                        }
                        else
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + objerror.errorKey + " | " + objerror.errorDescription + "\r\n";
                            save_failure++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logs this row's URL and payload and counts it as a failure.
                        rtxtValueMappingsDebug.Text += "Result code: FAIL : " + ex.Message + "\r\n";
                        log.Info("Error while saving valuemappings. " + ex.Message);
                        log.Error("HTTP REQUEST URL:" + txtUrl.Text + " - PAYLOAD: " + httppayload);
                        log.Error(ex.StackTrace);
                        save_failure++;
                    }
                }
                MessageBox.Show("Save completed. \nSuccess: " + save_success + " | Failure: " + save_failure, "Save", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                string httppayload = "";
                rtxtValueMappingsDebug.Text = "";

                // Holds column 0's value for the current row; it is overwritten on each row before
                // the URL is built.
                string valuemappingname = "";
                int save_success = 0;
                int save_failure = 0;
                foreach (DataGridViewRow row in DGVValueMapping.Rows)
                {
                    rtxtValueMappingsDebug.Text += "Save " + row.Cells[0].Value?.ToString() + ": ";

                    // This mode expects the fields inside data.params, with an empty meta object
                    // added at the end.
                    httppayload = "{\"data\":{\"params\":{";
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        // Column 0 is left out of the body; it only names the mapping in the URL
                        // path.
                        if (cell.ColumnIndex == 0)
                        {
                            valuemappingname = Convert.ToString(cell.Value);
                        }
                        else if (cell.ColumnIndex == 2)
                        {
                            // Column 2 is written flat here, exactly like the else branch, so from
                            // column 1 on every column is a direct key of params.
                            httppayload += JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                        }
                        else
                        {
                            httppayload += JsonConvert.ToString(cell.OwningColumn.Name) + ": " + JsonConvert.ToString(cell.Value?.ToString()) + ", ";
                        }
                    }
                    // Closes params and data and appends meta; for columns name, desc, a holding
                    // X, Y, 1 the final text is {"data":{"params":{"desc": "Y", "a": "1"}
                    // },"meta":{}} after the comma is stripped.
                    httppayload += "} },\"meta\":{}}";
                    httppayload = httppayload.Replace(", }", "}");

                    // The path holds the selected organization's value and the escaped mapping
                    // name, so "My Map" is sent as My%20Map; a null selection leaves that path
                    // segment empty.
                    var apisuffix = "api/organizations/" + CBorganizations.SelectedValue?.ToString() + "/lan-configuration/value-mappings/" + Uri.EscapeDataString(valuemappingname);

                    try
                    {
                        HTTPResults result = await HTTPPUTAsync(txtUrl.Text, apisuffix, httppayload, txtAccessToken.Text);
                        LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                        dynamic objresponse = Newtonsoft.Json.Linq.JToken.Parse(result.result);

                        // Success is recognised only by a status field equal to "200" in the reply
                        // body.
                        if (objresponse.status == "200")
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + "SUCCESS " + objresponse.status + " | " + objresponse.message + "\r\n";
                            save_success++;
                        }
                        else if (objresponse.errorCode == "400")
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + "FAILED " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg + "\r\n";
                            save_failure++;
                        }
                        else if (objresponse.errorCode == "401")
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + "FAILED " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n";
                            save_failure++;
                        }
                        else if (objresponse.errorCode == "403")
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + "FAILED " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n";
                            save_failure++;
                        }
                        else if (objresponse.errorCode == "404")
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + "FAILED " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n";
                            save_failure++;
                        }
                        else if (objresponse.errorCode == "406")
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + "FAILED " + objresponse.errorCode + " | " + objresponse.errorMsg + "\r\n";
                            save_failure++;
                        }
                        else if (objresponse.errorCode == "500")
                        {
                            rtxtValueMappingsDebug.Text += "Result: " + "FAILED " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n";
                            save_failure++;
                        }
                        else
                        {
                            // Any unlisted code, including a reply with no errorCode at all, is
                            // still counted as a failure.
                            rtxtValueMappingsDebug.Text += "Result: " + "FAILED " + objresponse.errorCode + " | " + objresponse.errorMsg + "\r\n";
                            save_failure++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Uses a dash instead of a colon after FAIL but otherwise logs and counts
                        // exactly like the other two modes.
                        rtxtValueMappingsDebug.Text += "Result code: FAIL - " + ex.Message + "\r\n";
                        log.Info("Error while saving valuemappings. " + ex.Message);
                        log.Error("HTTP REQUEST URL:" + txtUrl.Text + " - PAYLOAD: " + httppayload);
                        log.Error(ex.StackTrace);
                        save_failure++;
                    }
                }
                // Reports the totals for this mode once all rows have been tried.
                MessageBox.Show("Save completed. \nSuccess: " + save_success + " | Failure: " + save_failure, "Save", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
    }
}
