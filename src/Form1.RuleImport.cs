/*
 * Imports rows from a user-chosen CSV file into the management server selected by the saved
 * omnivista setting, sending one HTTP request per data row and logging each row's outcome to a
 * fixed result file. The ovcirrus4 and ov2500 branches are identical: they check the template and
 * management-user names against the loaded tables, then POST a rule JSON. The ovcirrus10 branch
 * uses a wider column layout and PUTs a device record to an organization/site/device path,
 * classifying the reply by its status or errorCode. Each branch truncates the log, counts
 * successes and failures, steps the progress bar per row, shows the log, and finally calls
 * ProvisioningRules().
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Windows.Forms;
using log4net;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// If the omnivista setting matches none of the three compared strings, the handler does
        /// nothing; requests are awaited one after another, so rows are sent strictly in file
        /// order.
        /// </summary>
        private async void btnImportRules_Click(object sender, EventArgs e)
        {
            if(Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                OpenFileDialog dlg = new OpenFileDialog();

                // The filter shows only files ending in .csv.
                dlg.Filter = "csv |*.csv";
                // Cancelling returns before the result file is touched, so the previous import's
                // log survives.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                // The file name is fixed, so every import in any branch overwrites the last
                // import's result.
                string outputresultfile = LogFolder + @"\" + @"ProvisioningRules_last_import_result.txt";
                FileInfo fileresult = new FileInfo(outputresultfile);

                // CreateDirectory makes the log folder when the result file is missing and does
                // nothing if the folder already exists.
                if (!fileresult.Exists)
                {
                    Directory.CreateDirectory(fileresult.Directory.FullName);
                }
                // WriteAllText truncates the file, so the log starts with the import timestamp.
                File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
                File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");
                // Skip(1) drops the header row; every remaining line, blank ones included, counts
                // toward maxlines.
                var csv_lines = System.IO.File.ReadAllLines(dlg.FileName).Skip(1).ToList();


                int maxlines = csv_lines.Count;

                progressBar_Import.Value = 0;
                progressBar_Import.Minimum = 0;
                // Maximum is rows minus one, clamped to zero for a header-only file; with 5 rows
                // Maximum is 4 and PerformStep runs 5 times, so the bar is full after the fourth
                // row and stays at 4.
                progressBar_Import.Maximum = Math.Max(maxlines - 1, 0);
                progressBar_Import.Step = 1;

                // Indexed like csv_lines; entries for skipped or rejected rows stay null.
                CSVProvisioningRules[] P = new CSVProvisioningRules[maxlines];

                int import_success = 0;
                int import_failure = 0;

                int i = 0;
                for (; i < maxlines; i++)
                {
                    // Fields are split on every comma with no quote handling; columns are 0 serial
                    // or MAC, 1 provisioning template, 2 value mapping, 3 management users
                    // template, so a row needs at least four fields.
                    var line = csv_lines[i].Split(',').ToList();
                    // Rows with an empty first field send nothing and count as neither success nor
                    // failure, but still advance the progress bar.
                    if (line[0] != "")
                    {
                        // Exact, case-sensitive comparison against the Name column of the loaded
                        // template table; column 3 is checked the same way against the management
                        // user table.
                        bool provisioning_template_exists = dt_switchtemplates.Select().ToList().Exists(row => row["Name"].ToString() == line[1]);
                        bool management_user_exists = dt_managementuser.Select().ToList().Exists(row => row["Name"].ToString() == line[3]);
                        // Both lookups have already run, so the non-short-circuit & only combines
                        // them; the row is sent only when both names exist.
                        if (provisioning_template_exists & management_user_exists)
                        {
                            P[i] = new CSVProvisioningRules();
                            P[i].SetInfo(line[0], line[1], line[2], line[3]);

                            // JsonConvert.ToString quotes and escapes each field so quotes or
                            // backslashes in a value keep the JSON valid; writeMemory is sent as
                            // the string "true", not a JSON boolean.
                            string httppayload = "{\"serialOrMac\": " + JsonConvert.ToString(line[0]) + ",\"provisioningTemplate\": " + JsonConvert.ToString(line[1]) + ",\"valueMapping\": " + JsonConvert.ToString(line[2]) + ",\"mgmtUsersTemplate\": " + JsonConvert.ToString(line[3]) + ",\"writeMemory\": \"true\"}";
                            // The base URL and access token are read from the text boxes on every
                            // row.
                            HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, @"api/provisioning/template/rule", httppayload, txtAccessToken.Text);
                            HTTPResultMessage result_message = new HTTPResultMessage();
                            try
                            {
                                // Expects statusCode plus response.translated.statusTranslated and
                                // messageTranslated; a non-JSON body or a missing response object
                                // throws and moves to the catch.
                                dynamic JSONObject = JToken.Parse(result.result);
                                result_message.code = JSONObject.statusCode;
                                result_message.status = JSONObject.response.translated.statusTranslated;
                                result_message.response = JSONObject.response.translated.messageTranslated;
                            }
                            catch (Exception ex)
                            {
                                log.Info("Error while importing provisioning rules. " + ex.Message);
                                // Prefixing the HTTP code guarantees the status is not "SUCCESS",
                                // so the row counts as a failure; the response falls back to
                                // errorMessage when the body is null.
                                result_message.status = "FAILED code: " + result.code.ToString();
                                result_message.response = result.result ?? result.errorMessage;
                            }

                            // Only the exact string "SUCCESS" counts as success.
                            if (result_message.status == "SUCCESS")
                            {
                                import_success++;
                            }
                            else
                            {
                                import_failure++;
                            }
                            // One log line per row, keyed by the serial or MAC in column 0.
                            File.AppendAllText(outputresultfile, line[0] + ": " + result_message.status + " | " + result_message.response?.ToString() + "\r\n");

                        }
                        else
                        {
                            import_failure++;
                            // No request is sent; the log shows True or False for each of the two
                            // lookups so the missing name can be identified.
                            File.AppendAllText(outputresultfile, line[0] + ": Invalid paramter. Provisioning Template : " + provisioning_template_exists.ToString() + "; Management User Template : " + management_user_exists.ToString() + "\r\n");

                        }
                    }
                    // Runs for every row, including skipped and rejected ones.
                    progressBar_Import.PerformStep();
                }

                // Blank-serial rows appear in neither count, so the total can be less than the
                // number of rows.
                File.AppendAllText(outputresultfile, "Success: " + import_success.ToString() + " | Failure: " + import_failure.ToString() + "\r\n");

                // Rereads the whole result file into the debug box so the user sees every row's
                // outcome.
                rtxtProvisioningRulesDebug.Text = File.ReadAllText(LogFolder + @"\" + @"ProvisioningRules_last_import_result.txt");
                MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // MessageBox.Show blocks until dismissed, so this call runs only after the user
                // closes the message.
                ProvisioningRules();
            }
            else if(Properties.Settings.Default.omnivista == "ov2500")
            {
                // Repeats the ovcirrus4 branch statement for statement, with the same endpoint,
                // payload, column layout and result file; the two stay identical only if edited
                // together.
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Filter = "csv |*.csv";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                string outputresultfile = LogFolder + @"\" + @"ProvisioningRules_last_import_result.txt";
                FileInfo fileresult = new FileInfo(outputresultfile);

                if (!fileresult.Exists)
                {
                    Directory.CreateDirectory(fileresult.Directory.FullName);
                }
                File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
                File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");
                var csv_lines = System.IO.File.ReadAllLines(dlg.FileName).Skip(1).ToList();


                int maxlines = csv_lines.Count;

                progressBar_Import.Value = 0;
                progressBar_Import.Minimum = 0;
                progressBar_Import.Maximum = Math.Max(maxlines - 1, 0);
                progressBar_Import.Step = 1;

                CSVProvisioningRules[] P = new CSVProvisioningRules[maxlines];

                int import_success = 0;
                int import_failure = 0;

                int i = 0;
                for (; i < maxlines; i++)
                {
                    var line = csv_lines[i].Split(',').ToList();
                    if (line[0] != "")
                    {
                        bool provisioning_template_exists = dt_switchtemplates.Select().ToList().Exists(row => row["Name"].ToString() == line[1]);
                        bool management_user_exists = dt_managementuser.Select().ToList().Exists(row => row["Name"].ToString() == line[3]);
                        if (provisioning_template_exists & management_user_exists)
                        {
                            P[i] = new CSVProvisioningRules();
                            P[i].SetInfo(line[0], line[1], line[2], line[3]);

                            string httppayload = "{\"serialOrMac\": " + JsonConvert.ToString(line[0]) + ",\"provisioningTemplate\": " + JsonConvert.ToString(line[1]) + ",\"valueMapping\": " + JsonConvert.ToString(line[2]) + ",\"mgmtUsersTemplate\": " + JsonConvert.ToString(line[3]) + ",\"writeMemory\": \"true\"}";
                            HTTPResults result = await HTTPPOSTAsync(txtUrl.Text, @"api/provisioning/template/rule", httppayload, txtAccessToken.Text);
                            HTTPResultMessage result_message = new HTTPResultMessage();
                            try
                            {
                                dynamic JSONObject = JToken.Parse(result.result);
                                result_message.code = JSONObject.statusCode;
                                result_message.status = JSONObject.response.translated.statusTranslated;
                                result_message.response = JSONObject.response.translated.messageTranslated;
                            }
                            catch (Exception ex)
                            {
                                log.Info("Error while importing provisioning rules. " + ex.Message);
                                result_message.status = "FAILED code: " + result.code.ToString();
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
                            File.AppendAllText(outputresultfile, line[0] + ": " + result_message.status + " | " + result_message.response?.ToString() + "\r\n");

                        }
                        else
                        {
                            import_failure++;
                            File.AppendAllText(outputresultfile, line[0] + ": Invalid paramter. Provisioning Template : " + provisioning_template_exists.ToString() + "; Management User Template : " + management_user_exists.ToString() + "\r\n");

                        }
                    }
                    progressBar_Import.PerformStep();
                }

                File.AppendAllText(outputresultfile, "Success: " + import_success.ToString() + " | Failure: " + import_failure.ToString() + "\r\n");

                rtxtProvisioningRulesDebug.Text = File.ReadAllText(LogFolder + @"\" + @"ProvisioningRules_last_import_result.txt");
                MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);

                ProvisioningRules();
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                // Differs from the other branches: one PUT per device to an organization and site
                // path, with a ten-column row layout.
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Filter = "csv |*.csv";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                string outputresultfile = LogFolder + @"\" + @"ProvisioningRules_last_import_result.txt";
                FileInfo fileresult = new FileInfo(outputresultfile);

                if (!fileresult.Exists)
                {
                    Directory.CreateDirectory(fileresult.Directory.FullName);
                }
                File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
                File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");
                var csv_lines = System.IO.File.ReadAllLines(dlg.FileName).Skip(1).ToList();


                int maxlines = csv_lines.Count;

                progressBar_Import.Value = 0;
                progressBar_Import.Minimum = 0;
                progressBar_Import.Maximum = Math.Max(maxlines - 1, 0);
                progressBar_Import.Step = 1;

                CSVProvisioningRulesOVC10[] P = new CSVProvisioningRulesOVC10[maxlines];

                int import_success = 0;
                int import_failure = 0;

                int i = 0;
                for (; i < maxlines; i++)
                {
                    // Columns used are 0 device id, 1 name, 2 serial, 4 provisioning template, 5
                    // value mapping, 6 management users template, 7 site id, 8 physical location,
                    // 9 management mode, so a row needs at least ten fields; column 3 is not sent.
                    var line = csv_lines[i].Split(',').ToList();
                    if (line[0] != "")
                    {
                        bool provisioning_template_exists = dt_switchtemplates.Select().ToList().Exists(row => row["Name"].ToString() == line[1]);
                        bool management_user_exists = dt_managementuser.Select().ToList().Exists(row => row["Name"].ToString() == line[3]);

                        // Every row with a non-empty first field is sent here; no lookup result
                        // decides whether it goes out.
                        P[i] = new CSVProvisioningRulesOVC10();
                        P[i].SetInfo(line[0], line[1], line[2], line[4], line[5], line[6], line[7], line[8], line[9]);

                        string PhysicalLocation = "";
                        // An empty location becomes "Unknown"; for example the row
                        // A1,sw1,SN1,x,T,V,U,site9,,managed sends physicalLocation "Unknown".
                        if (line[8] == "")
                        {
                            PhysicalLocation = "Unknown";
                        }
                        else
                        {
                            PhysicalLocation = line[8];
                        }

                        // orgId comes from the selected organization; createAnother false and
                        // deviceFamily AOS are fixed for every row.
                        string httppayload = "{\"deviceId\":" + JsonConvert.ToString(line[0]) + "," +
                            "\"physicalLocation\":" + JsonConvert.ToString(PhysicalLocation) + "," +
                            "\"orgId\":" + JsonConvert.ToString(CBorganizations.SelectedValue.ToString()) + "," +
                            "\"createAnother\":false," +
                            "\"managementMode\":" + JsonConvert.ToString(line[9]) + "," +
                            "\"serialNumber\":" + JsonConvert.ToString(line[2]) + "," +
                            "\"name\":" + JsonConvert.ToString(line[1]) + "," +
                            "\"deviceFamily\":\"AOS\"," +
                            "\"mgmtUsersTemplate\":" + JsonConvert.ToString(line[6]) + "," +
                            "\"provisioningTemplate\":" + JsonConvert.ToString(line[4]) + "," +
                            "\"valueMappingTemplate\":" + JsonConvert.ToString(line[5]) + "}";
                        // Ids are concatenated into the path unescaped; organization o1, site s2
                        // and device d3 give api/organizations/o1/sites/s2/devices/d3.
                        string apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/sites/" + line[7] + "/devices/" + line[0];
                        HTTPResults result = await HTTPPUTAsync(txtUrl.Text, apisuffix, httppayload, txtAccessToken.Text);
                        HTTPResultMessage result_message = new HTTPResultMessage();

                        // Any HTTP status other than 200, 201 included, is logged as a failure
                        // with the raw body and not parsed; this branch keys log lines by the
                        // serial in column 2, not column 0.
                        if (result.code != HttpStatusCode.OK)
                        {
                            File.AppendAllText(outputresultfile, line[2] + ": FAILED code: " + result.result + "\r\n");
                            import_failure++;
                        }
                        else
                        {
                            dynamic JSONObject = JToken.Parse(result.result);

                            result_message.status = JSONObject.status;
                            result_message.response = JSONObject.data;
                            var objresponse = JSONObject;
                            // Within an HTTP 200 reply, the body's own status field decides: 200
                            // or 201 counts as success and the body's message is logged.
                            if (objresponse.status == "200")
                            {
                                File.AppendAllText(outputresultfile, line[2] + ": SUCCESS code: " + objresponse.status + " | " + objresponse.message + "\r\n");
                                import_success++;
                            }
                            else if (objresponse.status == "201")
                            {
                                File.AppendAllText(outputresultfile, line[2] + ": SUCCESS code: " + objresponse.status + " | " + objresponse.message + "\r\n");
                                import_success++;
                            }
                            else if (objresponse.errorCode == "400")
                            {
                                // For errorCode 400 the detail comes from the first entry of the
                                // errors array, which must be present.
                                File.AppendAllText(outputresultfile, line[2] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg + "\r\n");
                                import_failure++;
                            }
                            else if (objresponse.errorCode == "401")
                            {
                                // Codes 401, 403, 404, 409 and 500 log errorDetails instead of the
                                // errors array.
                                File.AppendAllText(outputresultfile, line[2] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else if (objresponse.errorCode == "403")
                            {
                                File.AppendAllText(outputresultfile, line[2] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else if (objresponse.errorCode == "404")
                            {
                                File.AppendAllText(outputresultfile, line[2] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else if (objresponse.errorCode == "406")
                            {
                                // 406 reads errors[0].errorMsg like 400.
                                File.AppendAllText(outputresultfile, line[2] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg + "\r\n");
                                import_failure++;
                            }
                            else if (objresponse.errorCode == "409")
                            {
                                File.AppendAllText(outputresultfile, line[2] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else if (objresponse.errorCode == "500")
                            {
                                File.AppendAllText(outputresultfile, line[2] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                import_failure++;
                            }
                            else
                            {
                                // Any other errorCode, including an absent one, lands here and
                                // also reads errors[0].errorMsg.
                                File.AppendAllText(outputresultfile, line[2] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg + "\r\n");
                                import_failure++;
                            }
                        }
                    }
                    // Steps once per row, whether it was sent or skipped.
                    progressBar_Import.PerformStep();
                }

                // Blank-first-field rows are again excluded from both counts.
                File.AppendAllText(outputresultfile, "Success: " + import_success.ToString() + " | Failure: " + import_failure.ToString() + "\r\n");

                // Shows the full result log in the debug box.
                rtxtProvisioningRulesDebug.Text = File.ReadAllText(LogFolder + @"\" + @"ProvisioningRules_last_import_result.txt");
                MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Called only after the message box is closed, as in the other branches.
                ProvisioningRules();
            }
        }
    }
}
