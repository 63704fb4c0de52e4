/*
 * Fetches a switch provisioning template from the OmniVista server chosen in settings, shows it in
 * a modal editor, and also provides JSON helpers for tables and access tokens.
 * Settings.Default.omnivista picks the API shape: "ovcirrus4" and "ov2500" use
 * api/provisioning/template/{name} and read data.response.commandString, while "ovcirrus10" uses
 * an organization-scoped path and reads data.details. Each fetch is recorded through LastResult,
 * stored in the shared template_data field with converted line endings, and handed to the
 * Templates window; RefreshData runs after that window closes. The template flow logs and displays
 * errors, while the static helpers return a fallback value instead.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using HTTPWebCallApplication.Properties;
using System.Diagnostics.Eventing.Reader;
using System.Security.Cryptography;
using log4net;
using System.Runtime.CompilerServices;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// This is async void, so callers cannot await it and every error must be handled inside.
        /// Each branch has its own try/catch for that reason. An empty cellValue only shows an
        /// information box. A setting value other than the three handled ones does nothing at all.
        /// </summary>
        private async void GetProvisioningTemplate(string cellValue)
        {
            if (Settings.Default.omnivista == "ovcirrus4")
            {
                try
                {
                    if (cellValue != "")
                    {
                        var apisuffix = "api/provisioning/template/" + cellValue;
                        // The body and status code go to LastResult before parsing, so a reply
                        // that later fails to parse is still recorded.
                        var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                        LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                        // Members are read dynamically from the parsed JSON. If data or response
                        // is absent, the member access or the Replace call on a null string
                        // throws, and the catch below reports it.
                        dynamic JSONObject = JToken.Parse(result.result);

                        var objresponse = JSONObject.data.response;
                        string templateoutput = objresponse.commandString;
                        // Converts bare line feeds to CR LF so the Windows text box shows separate
                        // lines; for example, "vlan 10\nexit" becomes "vlan 10\r\nexit".
                        template_data = templateoutput.Replace("\n", "\r\n");

                        // Call Template Change Window
                        Templates TemplateWindow = new Templates();
                        TemplateWindow.template_name = cellValue;
                        TemplateWindow.template_data = template_data;
                        TemplateWindow.url = txtUrl.Text;
                        TemplateWindow.token = txtAccessToken.Text;
                        // ShowDialog blocks until the window closes, so RefreshData only runs
                        // after the user has finished with the template.
                        TemplateWindow.ShowDialog();
                        RefreshData();

                    }
                    else
                    {
                        MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                catch (Exception ex)
                {
                    log.Info("Error while getting provisioning templates. " + ex.Message);
                    log.Error(ex.StackTrace);
                    // ex.ToString() includes the type, message and stack trace, so the user sees
                    // the full detail, not only the logged message.
                    MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }

            else if (Settings.Default.omnivista == "ov2500")
            {
                try
                {
                    if (cellValue != "")
                    {
                        var apisuffix = "api/provisioning/template/" + cellValue;
                        var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                        LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                        dynamic JSONObject = JToken.Parse(result.result);

                        var objresponse = JSONObject.data.response;
                        string templateoutput = objresponse.commandString;
                        template_data = templateoutput.Replace("\n", "\r\n");

                        // Call Template Change Window
                        Templates TemplateWindow = new Templates();
                        TemplateWindow.template_name = cellValue;
                        TemplateWindow.template_data = template_data;
                        TemplateWindow.url = txtUrl.Text;
                        TemplateWindow.token = txtAccessToken.Text;
                        TemplateWindow.ShowDialog();
                        RefreshData();

                    }
                    else
                    {
                        MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                catch (Exception ex)
                {
                    log.Info("Error while getting provisioning templates. " + ex.Message);
                    log.Error(ex.StackTrace);
                    MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }

            else if (Settings.Default.omnivista == "ovcirrus10")
            {
                try
                {
                    if (cellValue != "")
                    {
                        // The path embeds the selected organization. If CBorganizations has no
                        // SelectedValue, ToString throws and the catch reports it.
                        var apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/lan-configuration/switch-config-templates/" + cellValue;
                        var result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                        LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());
                        dynamic JSONObject = JToken.Parse(result.result);

                        // This API nests the template text directly under data.details, with no
                        // response object.
                        var objresponse = JSONObject.data;
                        string templateoutput = objresponse.details;
                        template_data = templateoutput.Replace("\n", "\r\n");

                        // Call Template Change Window
                        Templates TemplateWindow = new Templates();
                        TemplateWindow.template_name = cellValue;
                        TemplateWindow.template_data = template_data;
                        TemplateWindow.url = txtUrl.Text;
                        TemplateWindow.token = txtAccessToken.Text;
                        // Only this branch sets organizationid on the window, alongside the URL
                        // and token shared by all branches.
                        TemplateWindow.organizationid = CBorganizations.SelectedValue.ToString();
                        TemplateWindow.ShowDialog();
                        RefreshData();

                    }
                    else
                    {
                        MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                catch (Exception ex)
                {
                    log.Info("Error while getting provisioning templates. " + ex.Message);
                    log.Error(ex.StackTrace);
                    MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }


        }


        /// <summary>
        /// Newtonsoft builds the DataTable from a JSON array of objects, with columns taken from
        /// their properties. Any parse or shape error returns null instead of throwing, so callers
        /// must check for null.
        /// </summary>
        private static System.Data.DataTable ConvertJsonToDataTable(string jsonData)
        {
            try
            {
                return JsonConvert.DeserializeObject<System.Data.DataTable>(jsonData);

            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Picks the token field name from the configured platform: accessToken for "ovcirrus4" and
        /// "ov2500", access_token for "ovcirrus10". Invalid JSON or any other exception yields "".
        /// A missing field gives a null dynamic value, which is returned as null.
        /// </summary>
        public static string JSONAccessToken(string json)
        {
            try
            {
                if (Settings.Default.omnivista == "ovcirrus4")
                {
                    // Parse the JSON data
                    dynamic jsonobject = JToken.Parse(json);
                    var jsonaccesstoken = jsonobject.accessToken;
                    // Convert the results to a string
                    return jsonaccesstoken;
                }

                if (Settings.Default.omnivista == "ov2500")
                {
                    // Parse the JSON data
                    dynamic jsonobject = JToken.Parse(json);
                    var jsonaccesstoken = jsonobject.accessToken;
                    // Convert the results to a string
                    return jsonaccesstoken;
                }

                if (Settings.Default.omnivista == "ovcirrus10")
                {
                    // Parse the JSON data
                    dynamic jsonobject = JToken.Parse(json);
                    // The "ovcirrus10" login reply uses the snake_case field name.
                    var jsonaccesstoken = jsonobject.access_token;
                    // Convert the results to a string
                    return jsonaccesstoken;
                }

                // Reached only when the setting matches none of the three platforms.
                return "";
            }
            catch
            {
                return "";
            }
        }
    }
}
