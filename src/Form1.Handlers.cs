/*
 * Handlers for Form1 that unlock the data tabs and load the inventory, round-trip a debug password
 * through the passwords helper, open the value-mapping dialog and reload mappings when it closes,
 * and show the JSON answer of create or update calls. OVAnswer and C10Answer parse the answer
 * text, show a message box and return true only when the status is 200 or 201. Parse failures are
 * caught and shown with the exception text, and also return false.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        // Enables or disables the controls on a tab page
        public static void EnableTab(TabPage page, bool enable)
        {
            // Only direct children of the page are set; controls inside a container follow that
            // container's own Enabled state.
            foreach (Control ctl in page.Controls)
            {
                ctl.Enabled = enable;
            }
        }

        private void btnGetInventory_Click(object sender, EventArgs e)
        {
            // Pages 1 to 5 are unlocked and page 0 is left as it is; a tab control with fewer than
            // six pages would throw here.
            EnableTab(tabControl1.TabPages[1], true);
            EnableTab(tabControl1.TabPages[2], true);
            EnableTab(tabControl1.TabPages[3], true);
            EnableTab(tabControl1.TabPages[4], true);
            EnableTab(tabControl1.TabPages[5], true);
            // The tabs are enabled before RefreshData so the loaded data lands on usable controls.
            RefreshData();
        }

        private void btnDBGHashPassword_Click(object sender, EventArgs e)
        {
            // Both debug buttons use the same encryptionphrase, so hashing and then decoding
            // should return the typed text.
            txtDBGHashPassword.Text = passwords.EncryptPassword(txtDBGPlainTextPassword.Text, encryptionphrase);
        }

        private void btnDBGDecodePassword_Click(object sender, EventArgs e)
        {
            txtDBGPlainTextPassword.Text = passwords.DecryptPassword(txtDBGHashPassword.Text, encryptionphrase);
        }

        private void btnValueMappingNew_Click(object sender, EventArgs e)
        {
            valuemapping ValueMappingWindow = new valuemapping();
            ValueMappingWindow.switch_template_data = dt_switchtemplates;
            ValueMappingWindow.url = txtUrl.Text;
            ValueMappingWindow.token = txtAccessToken.Text;
            // With nothing selected, SelectedValue is null and the dialog gets a null organization
            // id.
            ValueMappingWindow.organizationid = CBorganizations.SelectedValue?.ToString();
            ValueMappingWindow.ShowDialog();

            // ShowDialog blocks until the dialog closes, so the mappings reload after either Save
            // or Close.
            GetValueMappings();
        }

        // Shows the answer of an OmniVista (2500, Cirrus 4) create or update, as the device dialog does; true on success
        internal static bool OVAnswer(string answer)
        {
            try
            {
                // Non-JSON text makes Parse throw, which the catch below reports.
                dynamic JSONObject = JToken.Parse(answer);
                HTTPResultMessage result_message = new HTTPResultMessage();
                result_message.code = JSONObject.statusCode;
                result_message.status = JSONObject.status;
                result_message.response = JSONObject.response;
                // Only 200 and 201 count as success; any other code is shown with the status and
                // response text and returns false.
                if (result_message.code == "200" || result_message.code == "201")
                {
                    MessageBox.Show("Result code: " + result_message.code + "\r\nStatus: " + result_message.status, "Response", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return true;
                }
                MessageBox.Show("Result code: " + result_message.code + " | " + result_message.status + " | " + result_message.response?.ToString(), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        // Shows the answer of an OmniVista Cirrus 10 create or update, as the other OVC10 calls do; true on success
        internal static bool C10Answer(string answer)
        {
            try
            {
                dynamic objresponse = JToken.Parse(answer);
                if (objresponse.status == "200" || objresponse.status == "201")
                {
                    MessageBox.Show("Result code: " + objresponse.status + "\r\nStatus: " + objresponse.message, "Response", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return true;
                }
                // The error text is errorDetails, else errorMsg, else the errorMsg of the first
                // entry in errors.
                MessageBox.Show("Result code: " + objresponse.errorCode + " | " + (objresponse.errorDetails ?? objresponse.errorMsg ?? objresponse.errors?[0]?.errorMsg), "Response", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
