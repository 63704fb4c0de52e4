/*
 * Sends the device form's fields to the management server chosen by the omnivista setting, either
 * to create or update a provisioning rule, and shows the server's answer in a message box. For
 * ovcirrus4 and ov2500, an empty instance id box sends a POST that creates a rule, and a filled
 * box sends a PUT that updates one, with the id added to the body. Both of those use the same
 * endpoint and payload shape. For ovcirrus10 only updates are sent, as a PUT to an
 * organization/site/device path, with a larger body and a different reply shape. The form closes
 * only after a success code; otherwise it stays open with the error shown.
 */
using HTTPWebCallApplication.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;
using static HTTPWebCallApplication.Form1;

namespace HTTPWebCallApplication
{
    public partial class device : Form
    {
        /// <summary>
        /// Runs on the UI thread, and each await resumes there through the Windows Forms
        /// synchronization context, so the message boxes and Close after a request can touch the
        /// form directly. Because the handler is async void, nothing awaits it. The surrounding
        /// try/catch keeps a failed request or parse from escaping as an unhandled exception.
        /// </summary>
        private async void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The setting is compared by exact text, so a value other than ovcirrus4, ov2500
                // or ovcirrus10 matches no branch and the click does nothing.
                if (Settings.Default.omnivista == "ovcirrus4")
                {
                    // An empty instance id box selects creation; any text, even a single space,
                    // selects the update path below.
                    if (txtInstanceId.Text == "")
                    {
                        #region CollectInfoForm
                        // JsonConvert.ToString wraps each value in quotes and escapes quotes and
                        // backslashes, so a serial containing a double quote still yields valid
                        // JSON. An empty box becomes an empty string, not a missing field.
                        string httppayload = "{\"serialOrMac\": " + JsonConvert.ToString(txtSerialNr.Text) + ",\"provisioningTemplate\": " + JsonConvert.ToString(cbSwitchTemplate.Text) + ",\"valueMapping\": " + JsonConvert.ToString(cbValueMapping.Text) + ",\"mgmtUsersTemplate\": " + JsonConvert.ToString(CBMgtTemplate.Text) + "}";
                        log.Debug("Payload: " + httppayload);
                        #endregion
                        // Success below is decided by the statusCode field inside the parsed
                        // result text, not by anything else on the result object.
                        HTTPResults result = await HTTPPOSTAsync(url, "api/provisioning/template/rule", httppayload,token);
                        HTTPResultMessage result_message = new HTTPResultMessage();
                        // JToken.Parse throws on an empty or non-JSON body, which lands in the
                        // catch and shows the exception text. Reading the fields through dynamic
                        // gives null for a missing key instead of throwing.
                        dynamic JSONObject = JToken.Parse(result.result);
                        result_message.code = JSONObject.statusCode;
                        result_message.status = JSONObject.status;
                        result_message.response = JSONObject.response;

                        // For a create, both 200 and 201 count as success; each shows the code and
                        // status, then closes the form.
                        if (result_message.code == "200")
                        {
                            MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Close();
                        }
                        else
                        if (result_message.code == "201")
                        {
                            MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Close();
                        }
                        else
                        {
                            // The failure text joins code, status and response with bars. The
                            // null-conditional keeps a missing response from throwing and leaves
                            // that segment empty.
                            MessageBox.Show("Result code: " + result_message.code + " | " + result_message.status+ " | " + result_message.response?.ToString(), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                    else
                    {
                        #region CollectInfoForm
                        // Same fields as the create payload plus instanceid, taken from the box
                        // that chose this path.
                        string httppayload = "{\"instanceid\": " + JsonConvert.ToString(txtInstanceId.Text) + ",\"serialOrMac\": " + JsonConvert.ToString(txtSerialNr.Text) + ",\"provisioningTemplate\": " + JsonConvert.ToString(cbSwitchTemplate.Text) + ",\"valueMapping\": " + JsonConvert.ToString(cbValueMapping.Text) + ",\"mgmtUsersTemplate\": " + JsonConvert.ToString(CBMgtTemplate.Text) + "}";
                        log.Debug("Payload: " + httppayload);
                        #endregion
                        // PUT goes to the same rule endpoint used for creation; the id travels
                        // only in the body, not in the path.
                        HTTPResults result = await HTTPPUTAsync(url, "api/provisioning/template/rule", httppayload, token);
                        HTTPResultMessage result_message = new HTTPResultMessage();
                        dynamic JSONObject = JToken.Parse(result.result);
                        result_message.code = JSONObject.statusCode;
                        result_message.status = JSONObject.status;
                        result_message.response = JSONObject.response;

                        // Unlike the create path, only 200 counts as success here; a 201 reply
                        // falls through to the error box and leaves the form open.
                        if (result_message.code == "200")
                        {
                            MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show("Result code: " + result_message.code + " | " + result_message.status + " | " + result_message.response?.ToString(), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }

                else
            
                if (Settings.Default.omnivista == "ov2500")
                {
                    // The ov2500 branch repeats the ovcirrus4 logic line for line: same endpoint,
                    // payloads, verbs and success codes, so keep the two in step when changing
                    // either.
                    if (txtInstanceId.Text == "")
                    {
                        #region CollectInfoForm
                        string httppayload = "{\"serialOrMac\": " + JsonConvert.ToString(txtSerialNr.Text) + ",\"provisioningTemplate\": " + JsonConvert.ToString(cbSwitchTemplate.Text) + ",\"valueMapping\": " + JsonConvert.ToString(cbValueMapping.Text) + ",\"mgmtUsersTemplate\": " + JsonConvert.ToString(CBMgtTemplate.Text) + "}";
                        log.Debug("Payload: " + httppayload);
                        #endregion
                        HTTPResults result = await HTTPPOSTAsync(url, "api/provisioning/template/rule", httppayload,token);
                        HTTPResultMessage result_message = new HTTPResultMessage();
                        dynamic JSONObject = JToken.Parse(result.result);
                        result_message.code = JSONObject.statusCode;
                        result_message.status = JSONObject.status;
                        result_message.response = JSONObject.response;
                        if (result_message.code == "200")
                        {
                            MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Close();
                        }
                        else
                        if (result_message.code == "201")
                        {
                            MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show("Result code: " + result_message.code + " | " + result_message.status + " | " + result_message.response?.ToString(), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                    }
                    else
                    {
                        #region CollectInfoForm
                        string httppayload = "{\"instanceid\": " + JsonConvert.ToString(txtInstanceId.Text) + ",\"serialOrMac\": " + JsonConvert.ToString(txtSerialNr.Text) + ",\"provisioningTemplate\": " + JsonConvert.ToString(cbSwitchTemplate.Text) + ",\"valueMapping\": " + JsonConvert.ToString(cbValueMapping.Text) + ",\"mgmtUsersTemplate\": " + JsonConvert.ToString(CBMgtTemplate.Text) + "}";
                        log.Debug("Payload: " + httppayload);
                        #endregion
                        HTTPResults result = await HTTPPUTAsync(url, "api/provisioning/template/rule", httppayload,token);
                        HTTPResultMessage result_message = new HTTPResultMessage();
                        dynamic JSONObject = JToken.Parse(result.result);
                        result_message.code = JSONObject.statusCode;
                        result_message.status = JSONObject.status;
                        result_message.response = JSONObject.response;
                        // As with ovcirrus4, an update succeeds only on 200.
                        if (result_message.code == "200")
                        {
                            MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Close();
                        }                  
                        else
                        {
                            MessageBox.Show("Result code: " + result_message.code + " | " + result_message.status + " | " + result_message.response?.ToString(), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }               
                }
                else

                if (Settings.Default.omnivista == "ovcirrus10")
                {
                    // An empty instance id gets no request for this server type, only a notice,
                    // and the form stays open.
                    if (txtInstanceId.Text == "")
                    {
                        MessageBox.Show("To add new devices and provisioning rules, use the OVC10 dashboard web application", "New Rule", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                   
                    }
                    else
                    {
                        // Falls back to Unknown when the stored location is empty. A null stored
                        // value does not equal an empty string, so it passes through and
                        // JsonConvert.ToString writes it as JSON null.
                        string physicalLocation = "";
                        if (physicalLocation_data == "")
                        {
                            physicalLocation = "Unknown";
                        } else
                        {
                            physicalLocation = physicalLocation_data;
                        }


                        #region CollectInfoForm
                        // Mixes form input with stored device data. deviceId, serialNumber and the
                        // three template names come from the boxes, while location, management
                        // mode, name and organization come from fields. deviceFamily is fixed at
                        // AOS and createAnother at false. The value mapping key here is
                        // valueMappingTemplate, not valueMapping as in the other branches.
                        string httppayload = "{\"deviceId\":" + JsonConvert.ToString(txtInstanceId.Text) + ",\"physicalLocation\":" + JsonConvert.ToString(physicalLocation) + ",\"orgId\":" + JsonConvert.ToString(organizationid) + ",\"createAnother\":false,\"managementMode\":" + JsonConvert.ToString(managementMode_data) + ",\"serialNumber\":" + JsonConvert.ToString(txtSerialNr.Text) + ",\"name\":" + JsonConvert.ToString(devicename_data) + ",\"deviceFamily\":\"AOS\",\"mgmtUsersTemplate\":" + JsonConvert.ToString(CBMgtTemplate.Text) + ",\"provisioningTemplate\":" + JsonConvert.ToString(cbSwitchTemplate.Text) + ",\"valueMappingTemplate\":" + JsonConvert.ToString(cbValueMapping.Text) + "}";
                        log.Debug("Payload: " + httppayload);
                        #endregion

                        // The device in the path is instanceid_data, while deviceId in the body
                        // comes from the instance id box. For example, organizationid org1,
                        // siteid_data s1 and instanceid_data d1 give
                        // api/organizations/org1/sites/s1/devices/d1. Nothing is URL-encoded, so
                        // the values are used exactly as stored.
                        string apisuffix = "api/organizations/"+ organizationid + "/sites/" +siteid_data+ "/devices/" + instanceid_data;
                        HTTPResults result = await HTTPPUTAsync(url, apisuffix, httppayload, token);
                        HTTPResultMessage result_message = new HTTPResultMessage();
                        // This reply uses status and data rather than statusCode and response.
                        // result_message is filled, but the checks below read the parsed object
                        // directly.
                        dynamic JSONObject = JToken.Parse(result.result);
                        result_message.status = JSONObject.status;
                        result_message.response = JSONObject.data;

                        dynamic objresponse = JSONObject;

                        // Success is judged by the status key, and failures are told apart by
                        // errorCode, with each error code reading its detail from its own key.
                        if (objresponse["status"] == "200")
                        {
                            MessageBox.Show("Result code: " + objresponse["status"] +
                                "\r\nStatus: " + 
                                objresponse["message"], "Response", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Close();
                        }
                        else
                        if (objresponse["status"] == "201")
                        {
                            MessageBox.Show("Result code: " + objresponse["status"] +
                                "\r\nStatus: " + 
                                objresponse["message"], "Response", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            this.Close();
                        }
                        else
                        if (objresponse["errorCode"] == "400")
                        {
                            // A 400 reply carries a list of errors, and only the first errorMsg is
                            // shown. An absent or empty list makes the indexing throw into the
                            // catch.
                            MessageBox.Show("Result code: " + objresponse["errorCode"] +
                                " | " +
                                objresponse["errors"][0]["errorMsg"]
                                , "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        if (objresponse["errorCode"] == "401")
                        {
                            // 401, 403, 404, 409 and 500 all show errorDetails in the same format,
                            // while 406 and unlisted codes show errorMsg instead.
                            MessageBox.Show("Result code: " + objresponse["errorCode"] +
                                " | " +
                                objresponse["errorDetails"]
                                , "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        if (objresponse["errorCode"] == "403")
                        {
                            MessageBox.Show("Result code: " + objresponse["errorCode"] +
                                " | " +
                                objresponse["errorDetails"]
                                , "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        if (objresponse["errorCode"] == "404")
                        {
                            MessageBox.Show("Result code: " + objresponse["errorCode"] +
                                " | " +
                                objresponse["errorDetails"]
                                , "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        if (objresponse["errorCode"] == "406")
                        {
                            MessageBox.Show("Result code: " + objresponse["errorCode"] +
                                " | " +
                                objresponse["errorMsg"]
                                , "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        if (objresponse["errorCode"] == "409")
                        {
                            MessageBox.Show("Result code: " + objresponse["errorCode"] +
                                " | " +
                                objresponse["errorDetails"]
                                , "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        if (objresponse["errorCode"] == "500")
                        {
                            MessageBox.Show("Result code: " + objresponse["errorCode"] +
                                " | " +
                                objresponse["errorDetails"]
                                , "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            // Any reply with neither a success status nor a listed errorCode lands
                            // here; missing keys print as empty text.
                            MessageBox.Show("Result code: " + objresponse["errorCode"] +
                                " | " +
                                objresponse["errorMsg"]
                                , "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Network errors, unparsable bodies and failed dynamic lookups all end here.
                // ex.ToString() shows type, message and stack trace, and the form stays open for
                // another try.
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
