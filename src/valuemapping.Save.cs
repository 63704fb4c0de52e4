/*
 * Sends a value-mapping record to a server as a JSON POST, and picks the payload shape and
 * endpoint from the saved omnivista setting. The record is built from the name box, the template
 * combo box and the generated label/textbox pairs. The ovcirrus4 and ov2500 branches send the same
 * body to the same path. The ovcirrus10 branch wraps the fields in a data/meta envelope and posts
 * to an organization-scoped path. Each branch parses the reply as JSON: a 200 or 201 shows an
 * information box and closes the form, other codes show an error box and leave it open so the user
 * can correct the input.
 */
using HTTPWebCallApplication;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using static HTTPWebCallApplication.Form1;

namespace HTTPWebCallApplication
{
    public partial class valuemapping : Form
    {

        /// <summary>
        /// Handles the Save button. As an async void handler, it resumes on the UI thread after the
        /// awaited POST, so the message boxes and Close run there. If the setting matches none of
        /// the three strings, the click does nothing.
        /// </summary>
        private async void btnSave_Click(object sender, EventArgs e)
        {

            // The match is exact and case-sensitive, so "OvCirrus4" would fall through to the next
            // branch.
            if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                try
                {
                    // JsonConvert.ToString adds the quotes and escapes the text, so a name like He
                    // said "x" is written as "He said \"x\"" and the JSON stays valid.
                    string httppayload = "{" +
                        "\"name\":" + JsonConvert.ToString(txtValueMappingName.Text) + "," +
                        "\"templateName\":" + JsonConvert.ToString(CBValueMappingTemplateName.Text) + ", " +
                        "\"valueMapping\": { ";
                    // Label i-1 supplies the key and textbox i-1 the value. The count comes from
                    // the textboxes, so there must be at least as many labels; if there are fewer,
                    // an index exception is thrown and caught below.
                    for (int i = 1; i <= generatedTextboxes.Count; i++)
                    {
                        httppayload = httppayload + JsonConvert.ToString(generatedLabels[i - 1].Text) + ": " + JsonConvert.ToString(generatedTextboxes[i - 1].Text) + ", ";
                    }

                    // Every pair ends with ", ", so closing the braces leaves ", }" behind.
                    httppayload = httppayload + "} }";
                    // Removes that trailing comma. Two pairs end as "b": "2", } } and become "b":
                    // "2"} }. With no pairs the body ends in { } }, which has no ", }" and stays
                    // valid.
                    httppayload = httppayload.Replace(", }", "}");

                    // Logs the exact body before sending, which helps match a server error to its
                    // input.
                    log.Debug("Payload: " + httppayload);

                    HTTPResults result = await HTTPPOSTAsync(url, "api/provisioning/valuemapping", httppayload, token);

                    HTTPResultMessage result_message = new HTTPResultMessage();

                    // If the reply is not JSON, JToken.Parse throws and the catch below shows the
                    // exception.
                    dynamic JSONObject = JToken.Parse(result.result);
                    result_message.code = JSONObject.statusCode;
                    result_message.status = JSONObject.status;
                    result_message.response = JSONObject.response;
                    // Here the code is read from statusCode and compared as a string; both 200 and
                    // 201 count as success and close the form.
                    if (result_message.code == "200")
                    {
                        MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        this.Close();
                    }

                    else if (result_message.code == "201")
                    {
                        MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        this.Close();
                    }

                    else
                    {
                        // With ?. a missing response becomes empty text instead of throwing.
                        MessageBox.Show("Result code: " + result_message.code + " | " + result_message.status + " | " + result_message.response?.ToString(), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    // ex.ToString shows the type, message and stack trace, not just the message.
                    MessageBox.Show(ex.ToString());
                }
            }

            else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
            {
                try
                {
                    // Same body, path and response handling as the ovcirrus4 branch.
                    string httppayload = "{" +
                        "\"name\":" + JsonConvert.ToString(txtValueMappingName.Text) + "," +
                        "\"templateName\":" + JsonConvert.ToString(CBValueMappingTemplateName.Text) + ", " +
                        "\"valueMapping\": { ";
                    for (int i = 1; i <= generatedTextboxes.Count; i++)
                    {
                        httppayload = httppayload + JsonConvert.ToString(generatedLabels[i - 1].Text) + ": " + JsonConvert.ToString(generatedTextboxes[i - 1].Text) + ", ";
                    }

                    httppayload = httppayload + "} }";
                    httppayload = httppayload.Replace(", }", "}");

                    log.Debug("Payload: " + httppayload);

                    HTTPResults result = await HTTPPOSTAsync(url, "api/provisioning/valuemapping", httppayload, token);

                    HTTPResultMessage result_message = new HTTPResultMessage();

                    dynamic JSONObject = JToken.Parse(result.result);
                    result_message.code = JSONObject.statusCode;
                    result_message.status = JSONObject.status;
                    result_message.response = JSONObject.response;
                    if (result_message.code == "200")
                    {
                        MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        this.Close();
                    }

                    else if (result_message.code == "201")
                    {
                        MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        this.Close();
                    }

                    else
                    {
                        MessageBox.Show("Result code: " + result_message.code + " | " + result_message.status + " | " + result_message.response?.ToString(), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }

            else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                try
                {
                    // This API expects the fields inside a data object, with
                    // provisioningTemplateName and params in place of templateName and
                    // valueMapping.
                    string httppayload = "{\"data\": {" +
                        "\"name\":" + JsonConvert.ToString(txtValueMappingName.Text) + "," +
                        "\"provisioningTemplateName\":" + JsonConvert.ToString(CBValueMappingTemplateName.Text) + ", " +
                        "\"params\": { ";
                    for (int i = 1; i <= generatedTextboxes.Count; i++)
                    {
                        httppayload = httppayload + JsonConvert.ToString(generatedLabels[i - 1].Text) + ": " + JsonConvert.ToString(generatedTextboxes[i - 1].Text) + ", ";
                    }

                    // The first two braces close params and data; an empty meta object follows.
                    // The Replace below still removes the comma after the last pair.
                    httppayload = httppayload + "} },\"meta\":{}}";
                    httppayload = httppayload.Replace(", }", "}");

                    log.Debug("Payload: " + httppayload);

                    // organizationid is inserted into the path as it stands, without encoding.
                    string apisuffix = "api/organizations/" + organizationid + "/lan-configuration/value-mappings";

                    HTTPResults result = await HTTPPOSTAsync(url, apisuffix, httppayload, token);

                    dynamic objresponse = JToken.Parse(result.result);
                    // Success is read from status and its text from message. Failures are told
                    // apart by errorCode, which is tested only after both status checks fail.
                    if (objresponse.status == "200")
                    {
                        MessageBox.Show("Result code: " + objresponse.status + "\r\nStatus: " + objresponse.message,
                                        "Response",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);

                        this.Close();
                    }
                    else if (objresponse.status == "201")
                    {
                        MessageBox.Show("Result code: " + objresponse.status + "\r\nStatus: " + objresponse.message,
                                        "Response",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);

                        this.Close();
                    }
                    else if (objresponse.errorCode == "400")
                    {
                        // A 400 reply takes its text from the first entry of the errors array. If
                        // that array is missing or empty, the lookup throws and the catch shows
                        // the exception.
                        MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg,
                                        "Response",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }

                    else if (objresponse.errorCode == "401")
                    {
                        // The 401, 403, 404, 409 and 500 branches all show errorDetails.
                        MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorDetails,
                                        "Response",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                    else if (objresponse.errorCode == "403")
                    {
                        MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorDetails,
                                       "Response",
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    }
                    else if (objresponse.errorCode == "404")
                    {
                        MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorDetails,
                                       "Response",
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    }
                    else if (objresponse.errorCode == "406")
                    {
                        // A 406 reply shows errorMsg instead of errorDetails.
                        MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorMsg,
                                       "Response",
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    }
                    else if (objresponse.errorCode == "409")
                    {
                        MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorDetails,
                                       "Response",
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    }
                    else if (objresponse.errorCode == "500")
                    {
                        MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorDetails,
                                       "Response",
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Any other code, or a reply with no errorCode, also shows errorMsg.
                        MessageBox.Show("Result code: " + objresponse.errorCode + " | " + objresponse.errorMsg,
                                       "Response",
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures from the POST, from parsing and from the dynamic member
                    // lookups above.
                    MessageBox.Show(ex.ToString());
                }
            }
        }
    }
}
