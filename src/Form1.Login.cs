/*
 * Logs a user in to an OmniVista server whose flavour comes from the omnivista application
 * setting, with a separate branch for each of the three values handled. Every branch posts the
 * typed username and password as JSON, shows the response through LastResult and stores the
 * returned access token in txtAccessToken for later calls. The ovcirrus4 and ov2500 branches then
 * record the session start, call GetInactivityTimeout and enable inventory retrieval. The
 * ovcirrus10 branch can also ask for a second-factor token. It then reads the user's authorization
 * level and fills the organizations combo box before enabling inventory retrieval.
 */
using System;
using System.Data;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs as an async void UI handler, so each await resumes on the form's thread and control
        /// updates after an await need no marshalling.
        /// </summary>
        private async void btnLogin_Click(object sender, EventArgs e)
        {
            // Clears the session and identity fields from any previous login so a failed attempt
            // leaves no stale values behind.
            txtDebugSessionEnd.Text = "";
            txtDebugSessionStart.Text = "";
            txtDebugSessionInactivityTimeout.Text = "";
            txtDebugSessionLastActivity.Text = "";
            // Clearing the token here means the first sign-in POST in every branch is sent with an
            // empty token.
            txtAccessToken.Text = "";
            txtUserProfileId.Text = "";
            txtMSPID.Text = "";

            // When the URL check fails, no request is sent and only the else branch at the end
            // runs.
            Boolean isValid = validateURL();
            if (isValid)
            {
                string apisuffix = "";
                string bodypayload = "";

                log.Info("LOGIN STARTED!");

                toolStripStatusLabel.Text = "Logging in...";

                // A setting value that matches none of the three branches sends no request and
                // leaves the status at "Logging in...".
                if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4")
                {
                    apisuffix = "api/login";
                    // JsonConvert.ToString quotes and escapes each value, so a username of ab"c is
                    // written as "ab\"c" and cannot break the JSON body.
                    bodypayload = "{\"userName\": " + JsonConvert.ToString(txtUsername.Text) + ", \"password\": " + JsonConvert.ToString(txtPassword.Text) + ", \"support\": false}";

                    HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    // The token field is overwritten from the response before the status check, so
                    // it holds whatever JSONAccessToken returns even for a failed login.
                    txtAccessToken.Text = JSONAccessToken(result.result);

                    // The status code is compared by its enum name, so a 200 response becomes "OK"
                    // and any other code takes the error branch.
                    if (result.code.ToString() == "OK")
                    {
                        toolStripStatusLabel.Text = "Logged in. Getting data...";

                        // sessionstart is only set after a successful login and is shown in the
                        // debug field.
                        sessionstart = DateTime.Now;
                        txtDebugSessionStart.Text = sessionstart.ToString();

                        GetInactivityTimeout();

                        toolStripStatusLabel.Text = "Logged in as " + txtUsername.Text;
                        // Inventory retrieval is enabled only after a successful login.
                        btnGetInventory.Enabled = true;
                    }
                    else
                    {
                        // Shows the enum name of the status, for example "Unauthorized" for a 401.
                        MessageBox.Show("Login Error: " + result.code.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        toolStripStatusLabel.Text = "Error logging in";
                    }
                }
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
                {
                    apisuffix = "api/login";
                    bodypayload = "{\"userName\": " + JsonConvert.ToString(txtUsername.Text) + ", \"password\": " + JsonConvert.ToString(txtPassword.Text) + ", \"support\": false}";

                    HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    txtAccessToken.Text = JSONAccessToken(result.result);

                    if (result.code.ToString() == "OK")
                    {
                        toolStripStatusLabel.Text = "Logged in. Getting data...";

                        sessionstart = DateTime.Now;
                        txtDebugSessionStart.Text = sessionstart.ToString();

                        GetInactivityTimeout();

                        toolStripStatusLabel.Text = "Logged in as " + txtUsername.Text;
                        btnGetInventory.Enabled = true;
                    }
                    else if (result.code.ToString() == "Unauthorized")
                    {
                        // A 401 reports the status name; other failures fall through to the next
                        // branch and report result.errorMessage instead.
                        MessageBox.Show("Login Error: " + result.code.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        toolStripStatusLabel.Text = "Error logging in";
                    }
                    else
                    {
                        MessageBox.Show("Login Error: " + result.errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        toolStripStatusLabel.Text = "Error logging in";
                    }
                }
                // CIRRUS 10/MSP
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
                {
                    // Becomes true only when a usable token has been obtained, with or without the
                    // second factor, and gates the authorization-level request below.
                    Boolean LoginAuthorized = false;
                    apisuffix = "api/user/signin";
                    // This flavour signs in by email rather than userName and sends no support
                    // flag.
                    bodypayload = "{\"email\": " + JsonConvert.ToString(txtUsername.Text) + ", \"password\": " + JsonConvert.ToString(txtPassword.Text) + "}";

                    HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                    txtAccessToken.Text = JSONAccessToken(result.result);

                    // Any non-200 sign-in response skips both the second-factor step and the
                    // authorization-level lookup.
                    if (result.code.ToString() == "OK")
                    {
                        sessionstart = DateTime.Now;
                        txtDebugSessionStart.Text = sessionstart.ToString();

                        // The sign-in body is parsed dynamically; its data object carries the
                        // two-factor flag and the userId used for verification.
                        dynamic JSONObject = JToken.Parse(result.result);
                        dynamic objresponse = JSONObject.data;
                        if (objresponse != null)
                        {
                            // When data reports two-factor authentication as enabled, the first
                            // token is only provisional until the code is verified.
                            if (objresponse.isTwoFAEnabled == true)
                            {
                                // Two-Factory Authorization is enabled. Needs to enter MFA token.
                                mfatoken mfaform = new mfatoken();
                                // ShowDialog blocks until the user closes the token dialog, and
                                // mfa_token is read only after that.
                                mfaform.ShowDialog();
                                mfaform.Dispose();

                                apisuffix = "api/user/signin/googleAuthenticator/verify";
                                // The verify request pairs the signed-in userId with the entered
                                // token and sends the provisional access token.
                                bodypayload = "{\"id\": \"" + objresponse.userId + "\", \"token\": \"" + mfa_token + "\"}";
                                HTTPResults result_mfa = await HTTPPOSTAsync(txtUrl.Text, apisuffix, bodypayload, txtAccessToken.Text);
                                // On a 200 the token from the verify response replaces the
                                // provisional one.
                                if (result_mfa.code == HttpStatusCode.OK)
                                {
                                    //you are authenticated
                                    txtAccessToken.Text = JSONAccessToken(result_mfa.result);
                                    LoginAuthorized = true;
                                }
                                else if (result_mfa.code == HttpStatusCode.Unauthorized)
                                {
                                    // A 401 here means the entered code was rejected, so the user
                                    // must start the login again.
                                    LoginAuthorized = false;
                                    MessageBox.Show("You entered an invalid token. Please login again.", "Invalid Token", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    toolStripStatusLabel.Text = "Error logging in";
                                }
                                else
                                {
                                    LoginAuthorized = false;
                                    MessageBox.Show("Unable to login: " + result_mfa.code.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    toolStripStatusLabel.Text = "Error logging in";
                                }
                            }
                            else
                            {
                                // Without two-factor authentication, the token from the first
                                // response is used as is.
                                txtAccessToken.Text = JSONAccessToken(result.result);
                                LoginAuthorized = true;
                            }
                        }
                        else
                        {
                            // When the response has no data object, the token is read again from
                            // the sign-in response and the login counts as authorized.
                            if (result.code == HttpStatusCode.OK)
                            {
                                txtAccessToken.Text = JSONAccessToken(result.result);
                                LoginAuthorized = true;
                            }
                        }

                        //--------------------------------------------------------
                        //Get auth level
                        if (LoginAuthorized)
                        {
                            // authSetting returns the user's role and level, which decide how the
                            // organizations list is filled.
                            string apisuffixprofile = "api/user/authSetting";

                            HTTPResults result_profile = await HTTPGETAsync(txtUrl.Text, apisuffixprofile, txtAccessToken.Text);
                            LastResult(txtUrl.Text, apisuffixprofile, result_profile.result, result_profile.code.ToString());

                            // Parse user level
                            dynamic JSONObject_profile = JToken.Parse(result_profile.result);
                            // The code expects data.level and data.role in this response.
                            dynamic objresponse_profile = JSONObject_profile.data;
                            var user_level = objresponse_profile.level;

                            // Organization admin level - the auth stays in the organization dashboard
                            if (user_level == "ORG")
                            {
                                // An ORG-level user is limited to its own organization, whose id
                                // is also stored in the MSP id field.
                                txtUserProfileId.Text = objresponse_profile.role.id;
                                txtMSPID.Text = objresponse_profile.role.organization.id;

                                //create DataTable
                                dt_msporganizations = new DataTable();
                                // A new table is built on each login, so rows from an earlier
                                // session never carry over into the combo box.
                                dt_msporganizations.Columns.Add("Name");
                                dt_msporganizations.Columns.Add("id");

                                //fill DataTable
                                DataRowCollection dr = dt_msporganizations.Rows;

                                // Column order matches the table: the organization name fills Name
                                // and its id fills id.
                                object[] row = {
                                    objresponse_profile.role.organization.name,
                                    objresponse_profile.role.organization.id
                                };
                                dr.Add(row);

                                // The combo box shows each Name and exposes the matching id as its
                                // selected value.
                                CBorganizations.DataSource = dt_msporganizations;
                                CBorganizations.DisplayMember = "Name";
                                CBorganizations.ValueMember = "id";

                                toolStripStatusLabel.Text = "Logged in as " + txtUsername.Text;
                                btnGetInventory.Enabled = true;
                            }

                            // MSP level - go to root MSP dashboard
                            else if (user_level == "MSP")
                            {
                                // An MSP-level user can switch between every organization of its
                                // MSP, so the combo box is enabled only in this branch.
                                txtUserProfileId.Text = objresponse_profile.role.id;
                                txtMSPID.Text = objresponse_profile.role.msp.id;
                                CBorganizations.Enabled = true;

                                //--------------------------------------------------------
                                //Get Organizations associated with MSP
                                
                                string apisuffixmsp = "api/msps/" + txtMSPID.Text + "/organizations/summary";

                                // The MSP id read from the role is placed into the request path to
                                // list the MSP's organizations.
                                HTTPResults result_msp = await HTTPGETAsync(txtUrl.Text, apisuffixmsp, txtAccessToken.Text);
                                LastResult(txtUrl.Text, apisuffixmsp, result_msp.result, result_msp.code.ToString());

                                // Parse if admin is MSP level; Fill orgnizations dropdown with summary
                                dynamic JSONObject_msp = JToken.Parse(result_msp.result);
                                // data is iterated as an array, and each element supplies the name
                                // and id for one row.
                                dynamic objresponse_msp = JSONObject_msp.data;

                                //create DataTable
                                dt_msporganizations = new DataTable();
                                dt_msporganizations.Columns.Add("Name");
                                dt_msporganizations.Columns.Add("id");

                                //fill DataTable
                                foreach (var item in objresponse_msp)
                                {
                                    // Each organization adds one row, so an empty data array
                                    // leaves the combo box with no entries.
                                    DataRowCollection dr = dt_msporganizations.Rows;

                                    object[] row = {
                                        item.name,
                                        item.id
                                    };
                                    dr.Add(row);
                                }

                                // Binds the rebuilt table in the same way as the ORG branch.
                                CBorganizations.DataSource = dt_msporganizations;
                                CBorganizations.DisplayMember = "Name";
                                CBorganizations.ValueMember = "id";

                                toolStripStatusLabel.Text = "Logged in as " + txtUsername.Text;
                                btnGetInventory.Enabled = true;
                            }

                            // Unknown level
                            else
                            {
                                // A level other than ORG or MSP keeps the token but leaves
                                // inventory retrieval disabled.
                                MessageBox.Show("An unknown usertype is used. Please contact your support administrator.", "Unknown usertype", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                toolStripStatusLabel.Text = "Error logging in";
                            }
                        }
                    }
                    else
                    {
                        // Reports the enum name of the failing sign-in status.
                        MessageBox.Show("Login Error: " + result.code.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        toolStripStatusLabel.Text = "Error logging in";
                    }
                }//cirrus
            }
            else
            {
                // Tells the user the expected URL format, with scheme and trailing slash.
                MessageBox.Show("The URL is invalid. Please check the url and try to login again. Format should be: http://url_or_ipaddress/ or https://url_or_ipaddress/.", "Invalid URL", MessageBoxButtons.OK, MessageBoxIcon.Error);
                toolStripStatusLabel.Text = "Invalid URL. Not logged in.";
            }
        }
    }
}
