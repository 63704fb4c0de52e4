/*
 * Imports switch configuration templates from a JSON array file the user picks, posting the
 * entries one at a time to the server whose flavour is named by the stored omnivista setting. Two
 * branches send a name/commandString body to a provisioning endpoint and read a translated status.
 * The third wraps name and details in a data/meta envelope, sends it to an organization-scoped
 * endpoint and sorts replies by status or errorCode. Each branch rewrites a report file, steps a
 * progress bar for each entry and appends a success/failure tally. It then shows the report in the
 * text box and calls GetSwitchTemplates to reload the list.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Because the handler is async void, it yields to the UI thread at each awaited POST.
        /// Exceptions outside the per-entry try blocks (reading or parsing the import file, a
        /// missing property on an entry) are not handled inside this method.
        /// </summary>
        private async void btnSwitchTemplateImport_Click(object sender, EventArgs e)
        {
            // The setting is compared as an exact string, so any value other than the three
            // handled here makes the click do nothing.
            if(Properties.Settings.Default.omnivista=="ovcirrus4") // OV4
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "JSON |*.json";
                if (dlg.ShowDialog() == DialogResult.OK)
                {


                    // The report path is fixed under LogFolder, so each import replaces the
                    // previous run's report.
                    var outputresultfile = LogFolder + "\\SwitchTemplates_last_import_result.txt";
                    FileInfo fileinfo = new FileInfo(outputresultfile);
                    // The folder is created only when the report file is missing; CreateDirectory
                    // does nothing if the folder already exists.
                    if (!fileinfo.Exists)
                    {
                        System.IO.Directory.CreateDirectory(fileinfo.Directory.FullName);
                    }
                    // WriteAllText truncates the report, so it always starts with this run's
                    // timestamp; later lines are appended.
                    File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
                    File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");

                    // An untyped DeserializeObject yields a JArray for a top-level array. Each
                    // element must be an object with keys Name and commandString, and dynamic
                    // member lookup on a JObject matches key names exactly.
                    dynamic import_array = JsonConvert.DeserializeObject(File.ReadAllText(dlg.FileName));
                    int maxlines = import_array.Count;

                    STprogressBar_Import.Value = 0;
                    STprogressBar_Import.Minimum = 0;
                    // Maximum is count minus one while PerformStep runs once per entry. With 5
                    // entries, Maximum is 4 and the fifth step is clamped at 4. An empty array
                    // gives Maximum 0, and the loop never runs.
                    STprogressBar_Import.Maximum = Math.Max(maxlines - 1, 0);
                    STprogressBar_Import.Step = 1;

                    int import_success = 0;
                    int import_failure = 0;

                    foreach (var item in import_array)
                    {

                        string name = item.Name;
                        string details = item.commandString;
                        // Curly double quotes are turned into straight ones, so “vlan” is sent as
                        // "vlan".
                        details = details.Replace("“", "\"");
                        details = details.Replace("”", "\"");


                        // JsonConvert.ToString quotes and escapes each value, so quotes and line
                        // breaks inside command text still give valid JSON; a name ab"c becomes
                        // "ab\"c".
                        var httppayload = "{\"name\": " + JsonConvert.ToString(name) + ",\"commandString\": " + JsonConvert.ToString(details) + "}";
                        string apisuffix = "api/provisioning/template";

                        // Each POST is awaited before the next entry is read, so templates are
                        // created in file order, one at a time. The URL and token are read from
                        // the text boxes on every iteration.
                        HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, httppayload, txtAccessToken.Text);
                        HTTPResultMessage result_message = new HTTPResultMessage();

                        try
                        {
                            // Parsing and the nested property reads sit inside try: a non-JSON
                            // body, or a reply lacking response.translated (reading a member of a
                            // null dynamic throws), ends in the catch block.
                            dynamic JSONObject = Newtonsoft.Json.Linq.JToken.Parse(result.result);

                            result_message.code = JSONObject.statusCode;
                            result_message.status = JSONObject.response.translated.statusTranslated;
                            result_message.response = JSONObject.response.translated.messageTranslated;
                        }
                        catch (Exception ex)
                        {
                            log.Info("Error while importing switch templates. " + ex.Message);
                            // The fallback status starts with "FAIL Code: ", so it can never equal
                            // "SUCCESS" and the entry is counted as a failure. The message is the
                            // reply body when there is one, otherwise the transport error text.
                            result_message.status = "FAIL Code: " + result.code.ToString();
                            result_message.response = result.result ?? result.errorMessage;
                        }

                        // The comparison is exact and case-sensitive; any other status, including
                        // null, counts as a failure.
                        if(result_message.status == "SUCCESS")
                        {
                            import_success++;
                        }
                        else
                        {
                            import_failure++;
                        }

                        // One line per entry, in the form name: status | message.
                        File.AppendAllText(outputresultfile, name + ": " + result_message.status + " | " + result_message.response + "\r\n");

                        // The bar advances after the entry's line is written, whatever the
                        // outcome.
                        STprogressBar_Import.PerformStep();

                    }

                    File.AppendAllText(outputresultfile, "Success: " + import_success.ToString() + " | Failure: " + import_failure.ToString() + "\r\n");
                    // The whole report, header included, is read back from disk to fill the text
                    // box.
                    rtxtSwitchTemplates.Text = File.ReadAllText(LogFolder + "\\SwitchTemplates_last_import_result.txt");
                    MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // MessageBox.Show is modal, so the template list is reloaded only after the
                    // user closes the dialog.
                    GetSwitchTemplates();
                }
                else return;
            }
            else
            if(Properties.Settings.Default.omnivista== "ov2500") // OV2500
            {
                // This branch uses the same payload, endpoint and result handling as the ovcirrus4
                // branch, and changes to one need copying to the other.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "JSON |*.json";
                if (dlg.ShowDialog() == DialogResult.OK)
                {


                    var outputresultfile = LogFolder + "\\SwitchTemplates_last_import_result.txt";
                    FileInfo fileinfo = new FileInfo(outputresultfile);
                    if (!fileinfo.Exists)
                    {
                        System.IO.Directory.CreateDirectory(fileinfo.Directory.FullName);
                    }
                    File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
                    File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");

                    // The file must have the same shape as in the first branch: an array of
                    // objects with Name and commandString.
                    dynamic import_array = JsonConvert.DeserializeObject(File.ReadAllText(dlg.FileName));
                    int maxlines = import_array.Count;

                    STprogressBar_Import.Value = 0;
                    STprogressBar_Import.Minimum = 0;
                    STprogressBar_Import.Maximum = Math.Max(maxlines - 1, 0);
                    STprogressBar_Import.Step = 1;

                    int import_success = 0;
                    int import_failure = 0;

                    foreach (var item in import_array)
                    {

                        string name = item.Name;
                        string details = item.commandString;
                        details = details.Replace("“", "\"");
                        details = details.Replace("”", "\"");


                        var httppayload = "{\"name\": " + JsonConvert.ToString(name) + ",\"commandString\": " + JsonConvert.ToString(details) + "}";
                        string apisuffix = "api/provisioning/template";

                        // Requests go one after another here too. A slow server leaves the form
                        // responsive but the progress bar still.
                        HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, httppayload, txtAccessToken.Text);
                        HTTPResultMessage result_message = new HTTPResultMessage();

                        try
                        {
                            dynamic JSONObject = Newtonsoft.Json.Linq.JToken.Parse(result.result);

                            result_message.code = JSONObject.statusCode;
                            result_message.status = JSONObject.response.translated.statusTranslated;
                            result_message.response = JSONObject.response.translated.messageTranslated;
                        }
                        catch (Exception ex)
                        {
                            log.Info("Error while importing switch templates. " + ex.Message);
                            // As above, any parse or lookup failure is recorded with the raw HTTP
                            // code and counted as a failure.
                            result_message.status = "FAIL Code: " + result.code.ToString();
                            result_message.response = result.result ?? result.errorMessage;
                        }

                        if (result_message.status == "SUCCESS")
                        {
                            import_success++;
                        }
                        else
                        {
                            import_failure++;
                        }

                        // Report lines use the same format as in the first branch, so both server
                        // types give comparable reports.
                        File.AppendAllText(outputresultfile, name + ": " + result_message.status + " | " + result_message.response + "\r\n");

                        STprogressBar_Import.PerformStep();

                    }

                    File.AppendAllText(outputresultfile, "Success: " + import_success.ToString() + " | Failure: " + import_failure.ToString() + "\r\n");
                    rtxtSwitchTemplates.Text = File.ReadAllText(LogFolder + "\\SwitchTemplates_last_import_result.txt");
                    MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    GetSwitchTemplates();
                }
                else return;
            }
            else
            if(Properties.Settings.Default.omnivista=="ovcirrus10") // OV CIRRUS 10
            {
                // In this branch each entry carries its template text under the key details, not
                // commandString.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "json |*.json";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    
                    var outputresultfile = LogFolder + "\\SwitchTemplates_last_import_result.txt";
                    FileInfo fileinfo = new FileInfo(outputresultfile);
                    if (!fileinfo.Exists)
                    {
                        System.IO.Directory.CreateDirectory(fileinfo.Directory.FullName);
                    }
                    File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
                    File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");

                    dynamic import_array = JsonConvert.DeserializeObject(File.ReadAllText(dlg.FileName));
                    int maxlines = import_array.Count;

                    STprogressBar_Import.Value = 0;
                    STprogressBar_Import.Minimum = 0;
                    STprogressBar_Import.Maximum = Math.Max(maxlines - 1, 0);
                    STprogressBar_Import.Step = 1;

                    int import_success = 0;
                    int import_failure = 0;

                    foreach (var item in import_array)
                    {

                        string name = item.Name;
                        // A missing details key gives null, and the Replace below then throws
                        // outside the try block, which stops the import for the remaining entries.
                        string details = item.details;

                        details = details.Replace("“", "\"");
                        details = details.Replace("”", "\"");
                        

                        // The body nests the fields under data, fixes templateType to INITIAL and
                        // sends an empty meta object.
                        var httppayload = "{\"data\":{\"name\": " + JsonConvert.ToString(name) + ",\"details\": " + JsonConvert.ToString(details) + ",\"templateType\": \"INITIAL\"},\"meta\":{}}";
                        // The organization id comes from the combo box's SelectedValue. If no
                        // organization is selected, ToString throws here, before any request is
                        // sent.
                        string apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/lan-configuration/switch-config-templates";

                        HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, httppayload, txtAccessToken.Text);
                        HTTPResultMessage result_message = new HTTPResultMessage();

                        try
                        {
                            // In this branch the report line and counters are set inside the if
                            // chain below, not from result_message.
                            dynamic JSONObject = Newtonsoft.Json.Linq.JToken.Parse(result.result);

                            result_message.status = JSONObject.status;
                            result_message.response = JSONObject.data;

                            var objresponse = JSONObject;

                            // status is checked first, and 200 or 201 counts as success. Only
                            // after that is errorCode checked, so a reply carrying both fields is
                            // judged by status.
                            if ((objresponse.status == "200"))
                            {
                                File.AppendAllText(outputresultfile, name + ": " + "SUCCESS Code: " + objresponse.status + " | " + objresponse.message + "\r\n");
                                import_success++;
                            }
                            else if ((objresponse.status == "201"))
                            {
                                File.AppendAllText(outputresultfile, name + ": " + "SUCCESS Code: " + objresponse.status + " | " + objresponse.message + "\r\n");
                                import_success++;
                            }
                            else if ((objresponse.errorCode == "400"))
                            {
                                // The 400 and 406 cases and the final else read
                                // errors[0].errorMsg, while the others read errorDetails. Indexing
                                // a missing errors array throws, and the catch then writes its own
                                // line.
                                File.AppendAllText(outputresultfile, name + ": " + "FAIL Code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg + "\r\n");
                                import_failure++;
                            }
                            else if ((objresponse.errorCode == "401"))
                            {
                                File.AppendAllText(outputresultfile, name + ": " + "FAIL Code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else if ((objresponse.errorCode == "403"))
                            {
                                File.AppendAllText(outputresultfile, name + ": " + "FAIL Code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else if ((objresponse.errorCode == "404"))
                            {
                                File.AppendAllText(outputresultfile, name + ": " + "FAIL Code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else if ((objresponse.errorCode == "406"))
                            {
                                File.AppendAllText(outputresultfile, name + ": " + "FAIL Code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg + "\r\n");
                                import_failure++;
                            }
                            else if ((objresponse.errorCode == "409"))
                            {
                                File.AppendAllText(outputresultfile, name + ": " + "FAIL Code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else if ((objresponse.errorCode == "500"))
                            {
                                File.AppendAllText(outputresultfile, name + ": " + "FAIL Code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else
                            {
                                // Unknown codes are counted as failures. Because the append comes
                                // before the increment, a throw here counts the entry once, in the
                                // catch block.
                                File.AppendAllText(outputresultfile, name + ": " + "FAIL Code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg + "\r\n");
                                import_failure++;
                            }
                        }
                        catch (Exception ex)
                        {
                            log.Info("Error while importing switch templates. " + ex.Message);
                            // The fallback line holds the raw HTTP code and the body, or the
                            // transport error if there is no body.
                            File.AppendAllText(outputresultfile, name + ": " + "FAIL Code: " + result.code.ToString() + " | " + (result.result ?? result.errorMessage) + "\r\n");
                            import_failure++;
                        }

                        // The progress bar steps once per entry, whether the entry succeeded,
                        // failed or threw.
                        STprogressBar_Import.PerformStep();
                        
                    }

                    // The tally line is the report's last line; the two counts together equal the
                    // number of entries processed.
                    File.AppendAllText(outputresultfile, "Success: " + import_success.ToString() + " | Failure: " + import_failure.ToString() + "\r\n");
                    rtxtSwitchTemplates.Text = File.ReadAllText(LogFolder + "\\SwitchTemplates_last_import_result.txt");
                    MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // The server list is reloaded so newly created templates appear in the form.
                    GetSwitchTemplates();
                }
                else return;
            }
    }


}
}
