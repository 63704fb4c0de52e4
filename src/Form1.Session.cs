/*
 * Fills the connection fields from a saved developer account, records the last HTTP call's outcome
 * in the result fields, and reads the server's inactivity timeout using a request that depends on
 * the OmniVista type. It also checks whether the session has outlived that timeout and reloads
 * several data views one after another. InactivityTimeoutExpired uses sessionstart together with
 * the inactivitytimeout value that GetInactivityTimeout stores. RefreshData sets the status label
 * from txtResultCode, which LastResult writes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Security.Cryptography;
using log4net.Core;
using Newtonsoft.Json.Serialization;
using HTTPWebCallApplication.Properties;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Config;
using static HTTPWebCallApplication.Form1;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        private void CBdeveloperAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CBdeveloperAccounts.SelectedValue != null)
            {
                // Single quotes are doubled so that a name like O'Neil becomes 'O''Neil' in the
                // DataTable.Select filter, rather than ending the string literal early.
                DataRow[] dr = dt_developer.Select($"DisplayName = '{CBdeveloperAccounts.SelectedValue?.ToString().Replace("'", "''")}'");
                if (dr.Length > 0)
                {
                    txtUrl.Text = dr[0]["url"].ToString();
                    txtUsername.Text = dr[0]["username"].ToString();
                    
                    // Assuming the password is encrypted and needs decryption
                    txtPassword.Text = passwords.DecryptPassword(dr[0]["password"].ToString(), encryptionphrase);

                    // The three type checks are independent, so a type that matches none of them
                    // leaves the radio buttons as they were.
                    if (dr[0]["type"].ToString() == "ovcirrus4")
                    {
                        RBovcirrus4.Checked = true;
                    }
                    if (dr[0]["type"].ToString() == "ov2500")
                    {
                        RBov2500.Checked = true;
                    }
                    if (dr[0]["type"].ToString() == "ovcirrus10")
                    {
                        RBovcirrus10.Checked = true;
                    }
                }
            }
        }
        /// <summary>
        /// The suffix is appended without a separator, so the base URL must already end in a slash:
        /// for example, host/ plus api/x shows host/api/x. The last-activity time is local time.
        /// </summary>
        private void LastResult(string url, string apisuffix, string result, string code)
        {
            rtxtResults.Text = result;
            txtResultURL.Text = url + apisuffix;
            txtResultCode.Text = code;
            txtDebugSessionLastActivity.Text = DateTime.Now.ToString();
        }

        /// <summary>
        /// The branch follows Settings.Default.omnivista, not the radio buttons, and an unknown
        /// value does nothing. Because the method is async void, callers cannot await it, and a
        /// parse exception is not returned to them.
        /// </summary>
        private async void GetInactivityTimeout()
        {
            if (Settings.Default.omnivista == "ovcirrus4")
            {
                string apisuffix = "api/preferredInfo/inactivityTimeout";
                HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                // JToken.Parse throws if the body is not JSON, for example an HTML error page.
                dynamic JSONObject = JToken.Parse(result.result);

                dynamic objresponse = JSONObject.response;
                //Save Inactivity Timeout
                inactivitytimeout = objresponse.inactivityTimeout;
                txtDebugSessionInactivityTimeout.Text = inactivitytimeout.ToString();
            }
            else if (Settings.Default.omnivista == "ov2500")
            {
                string apisuffix = "api/preferredInfo/inactivityTimeout";
                HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                // Check for the specific error message indicating "password-expired"
                if (result.result.Contains("password-expired"))
                {
                    // This test runs before parsing, so an expired-password reply is not read as a
                    // timeout. Instead, it blocks inventory loading.
                    btnGetInventory.Enabled = false;
                    MessageBox.Show("Your password is expired. Please change your password and try again.", "Password Expired", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    dynamic JSONObject = JToken.Parse(result.result);

                    dynamic objresponse = JSONObject.response;
                    //Save Inactivity Timeout
                    inactivitytimeout = objresponse.inactivityTimeout;
                    txtDebugSessionInactivityTimeout.Text = inactivitytimeout.ToString();
                }
            }
            else if (Settings.Default.omnivista == "ovcirrus10")
            {
                // The organization id comes from the combo box, so an organization must be
                // selected before this branch runs.
                string apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/settings/basic";
                HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                dynamic JSONObject = JToken.Parse(result.result);

                // This branch reads data.idleTimeout, while the other two read
                // response.inactivityTimeout.
                dynamic objresponse = JSONObject.data;
                //Save Inactivity Timeout
                inactivitytimeout = objresponse.idleTimeout;
                txtDebugSessionInactivityTimeout.Text = inactivitytimeout.ToString();
            }
        }

        private bool InactivityTimeoutExpired()
        {
            // The timeout is counted in minutes. With a start of 10:00 and a timeout of 30, expiry
            // is 10:30. At 10:29 Compare gives -1 and the method returns false; at exactly 10:30
            // it gives 0 and returns true.
            DateTime expirationtime = sessionstart.AddMinutes(inactivitytimeout);
            int result = System.DateTime.Compare(DateTime.Now, expirationtime);
            if (result == -1)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public async void RefreshData()
        {

            //Populate GetDevicesInventory
            GetDevicesInventory();

            // The loaders are called without await, so these fixed 2-second pauses are what space
            // the calls apart, about 8 seconds in total before the status check.
            await Task.Delay(2000);

            //Populate SwitchTemplates
            GetSwitchTemplates();

            await Task.Delay(2000);

            //Populate ManagementUsers
            GetManagementUsers();

            await Task.Delay(2000);

            //Populate ProvisioningRules
            ProvisioningRules();

            await Task.Delay(2000);

            //Results check

            if (txtResultCode.Text == "OK")
            {
                // Only the code written last is tested, so an earlier failure followed by a
                // successful call still shows Ready.
                toolStripStatusLabel.Text = "Ready";
            }
            else
            {
                toolStripStatusLabel.Text = "Check logs";
            }
        }

    }
}
