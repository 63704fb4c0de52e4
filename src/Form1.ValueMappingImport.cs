/*
 * Imports value mappings from a CSV file the user picks, posting one JSON request per data row to
 * the server type named by the omnivista setting. There is one branch each for "ovcirrus4",
 * "ov2500" and "ovcirrus10"; any other value does nothing. Each branch reads the header row into
 * field names and builds every later row into a payload by string concatenation. It then checks
 * the row's template name against dt_switchtemplates and awaits HTTPPOSTAsync with the URL and
 * token from the form. Outcomes are appended to a per-run text file in LogFolder, counted, and
 * shown in rtxtValueMappingsDebug after the last row.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HTTPWebCallApplication
{
    partial class Form1
    {
        /// <summary>
        /// This is an async void click handler, so each await on HTTPPOSTAsync resumes on the UI
        /// thread. That is what lets the loop keep touching the progress bar and text box after
        /// every request. Rows are posted strictly one at a time in file order, and exceptions
        /// outside the inner try blocks are not caught here.
        /// </summary>
        private async void btnValueMappingImport_Click(object sender, EventArgs e)
        {
            // The setting picks both the payload shape and the endpoint. The first two branches
            // share the request path and response format and differ only in how many columns each
            // row sends.
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                // Cancelling the dialog returns before the result file is touched, so the previous
                // import's results stay in place.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "csv |*.csv";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                // Every run and every branch uses this same fixed file name, and WriteAllText
                // below truncates it, so it only ever holds the latest import.
                var outputresultfile = LogFolder + "\\ValueMapping_last_import_result.txt";
                FileInfo fileinfo = new FileInfo(outputresultfile);
                // Only the folder is created here; the file itself comes into being with the
                // WriteAllText call that follows.
                if (!(fileinfo.Exists))
                {
                    System.IO.Directory.CreateDirectory(fileinfo.Directory.FullName);
                } 
                File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
                File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");
                List<string> csv_lines = File.ReadAllLines(dlg.FileName).ToList();
                var maxlines = csv_lines.Count;

                VMprogressBar_Import.Value = 0;
                VMprogressBar_Import.Minimum = 0;
                // The bar starts at 0 and gets one step per line, header included. For a 5-line
                // file Maximum is 4, and PerformStep, which stops at Maximum, fills the bar on the
                // fourth line. Math.Max keeps Maximum at 0 for an empty file instead of -1, which
                // the ProgressBar would reject.
                VMprogressBar_Import.Maximum = Math.Max(maxlines - 1, 0);
                VMprogressBar_Import.Step = 1;

                // Holds the header names in column order. Position l in this list is used as the
                // JSON key for column l of every data row.
                List<string> fields = new List<string>();
      
                int import_success = 0, import_failure = 0;
                for (int i = 0; i < maxlines; i++)
                {
                    // This is a plain comma split with no quote handling, so a value that contains
                    // a comma becomes two columns.
                    List<string> line = csv_lines[i].Split(',').ToList();
                    // A line whose first cell is empty is skipped without a request or a result
                    // entry, but it still advances the progress bar.
                    if (line[0] != "")
                    {
                        if (i == 0)
                        {
                            foreach (string importfield in line)
                            {
                                // Empty header cells are dropped, so names stay aligned with their
                                // columns only when the empty cells come after the last named one.
                                if (importfield != "")
                                {
                                    fields.Add(importfield);
                                }
                            }

                        }
                        else
                        {
                            // For header "name,template,vlan,port,extra" and row
                            // "vm1,tplA,10,5,x", the loop leaves {"name": "vm1", "template":
                            // "tplA", "valueMapping": { "vlan": "10", "port": "5", and appending
                            // "} }" plus the Replace turns the tail into "port": "5"} }.
                            string httppayload = "{";
                            if (line[0] != "")
                            {

                                // The loop stops one short of the row's column count, so the last
                                // column of each row is never sent in this branch. Columns 0 and 1
                                // become top-level keys, and columns from 2 on go inside the
                                // nested valueMapping object.
                                for (int l = 0; l < line.Count - 1; l++)
                                {
                                    if (l <= 1)
                                    {
                                        httppayload = httppayload + JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                    }
                                    else if (l == 2)
                                    {
                                        // Column 2 opens the nested object whose brace is closed
                                        // by the first "}" of the "} }" appended after the loop. A
                                        // row therefore needs at least three sent columns for the
                                        // braces to balance.
                                        httppayload = httppayload + "\"valueMapping\": { " + JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                    }
                                    else
                                    {
                                        httppayload = httppayload + JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                    }                                    
                                }
                            }
                            // Every pair is written with a trailing ", ", so the closing braces
                            // are appended first and the Replace then removes the separator left
                            // just before them.
                            httppayload = httppayload + "} }";
                            httppayload = httppayload.Replace(", }", "}");
                            // Column 1 must equal a Name in dt_switchtemplates exactly, an ordinal
                            // and case-sensitive compare; otherwise no request is sent and the row
                            // counts as a failure. The payload is built before this check in
                            // either case.
                            bool provisioning_template_exists = dt_switchtemplates.Select().ToList().Exists(row => row["Name"].ToString() == line[1]);
                            if (provisioning_template_exists == true)
                            {
                                // Posts to the fixed provisioning value-mapping path on the server
                                // in txtUrl, with the token from txtAccessToken.
                                var result = await HTTPPOSTAsync(txtUrl.Text, "api/provisioning/valuemapping", httppayload, txtAccessToken.Text);

                                HTTPResultMessage result_message = new HTTPResultMessage();
                                try
                                {
                                    // Expects a body with statusCode and
                                    // response.translated.statusTranslated and messageTranslated.
                                    // If the body can't be parsed or lacks response.translated,
                                    // the catch records "FAILED code: " with the HTTP code, plus
                                    // the raw body or, when that is null, the error message.
                                    dynamic JSONObject = JToken.Parse(result.result);
                                    result_message.code = JSONObject.statusCode;
                                    result_message.status = JSONObject.response.translated.statusTranslated;
                                    result_message.response = JSONObject.response.translated.messageTranslated;
                                }
                                catch (Exception ex)
                                {
                                    log.Info("Error while importing value mappings. " + ex.Message);
                                    result_message.status = "FAILED code: " + result.code.ToString();
                                    result_message.response = result.result ?? result.errorMessage;
                                }
                                
               
                                // Only an exact "SUCCESS" status counts as a success. A null
                                // status, any other text, or the catch's "FAILED code" text counts
                                // as a failure.
                                if (result_message.status == "SUCCESS")
                                {
                                    import_success = import_success + 1;
                                }
                                else
                                {
                                    import_failure = import_failure + 1;
                                }
   
                                    // Each posted row adds one line keyed by its template name
                                    // from column 1, such as "tplA: SUCCESS | " followed by the
                                    // server's message.
                                    File.AppendAllText(outputresultfile, line[1] + ": " + result_message.status + " | " + result_message.response?.ToString() + "\r\n");
                            }
                            else
                            {
                                import_failure = import_failure + 1;
                                // The Boolean printed here is always False, since this branch runs
                                // only when the template lookup found no match.
                                File.AppendAllText(outputresultfile, line[1] + ": Invalid paramter. Provisioning Template : " + provisioning_template_exists.ToString() + "\r\n");
                            }
                        }
                    }
                    VMprogressBar_Import.PerformStep();
                }
                // The totals line comes after all per-row lines. The header and skipped lines
                // count toward neither total.
                File.AppendAllText(outputresultfile, "Success: " + import_success + " | Failure: " + import_failure + "\r\n");
                // Rereads the result file from disk, so the text box shows exactly what was
                // written, summary included.
                rtxtValueMappingsDebug.Text = File.ReadAllText(LogFolder + "\\ValueMapping_last_import_result.txt");
                MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Called only after every row has been processed and the modal message box has
                // been closed.
                GetValueMappings();
            }
            else if (Properties.Settings.Default.omnivista == "ov2500")
            {
                // Repeats the ovcirrus4 steps with the same result file, endpoint and response
                // parsing; the only difference is the column loop below.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "csv |*.csv";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                var outputresultfile = LogFolder + "\\ValueMapping_last_import_result.txt";
                FileInfo fileinfo = new FileInfo(outputresultfile);
                if (!(fileinfo.Exists))
                {
                    System.IO.Directory.CreateDirectory(fileinfo.Directory.FullName);
                }
                File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
                File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");
                List<string> csv_lines = File.ReadAllLines(dlg.FileName).ToList();
                var maxlines = csv_lines.Count;

                VMprogressBar_Import.Value = 0;
                VMprogressBar_Import.Minimum = 0;
                // Sized the same way as in the first branch: one step per line, with Maximum
                // clamped at 0 for an empty file.
                VMprogressBar_Import.Maximum = Math.Max(maxlines - 1, 0);
                VMprogressBar_Import.Step = 1;

                List<string> fields = new List<string>();

                int import_success = 0, import_failure = 0;
                for (int i = 0; i < maxlines; i++)
                {
                    List<string> line = csv_lines[i].Split(',').ToList();
                    if (line[0] != "")
                    {
                        if (i == 0)
                        {
                            foreach (string importfield in line)
                            {
                                if (importfield != "")
                                {
                                    fields.Add(importfield);
                                }
                            }

                        }
                        else
                        {
                            string httppayload = "{";
                            if (line[0] != "")
                            {

                                // Unlike the ovcirrus4 branch, every column is sent. Each index l
                                // needs a name at fields[l], so a row with more columns than
                                // header names throws here, outside any try block.
                                for (int l = 0; l < line.Count; l++)
                                {
                                    if (l <= 1)
                                    {
                                        httppayload = httppayload + JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                    }
                                    else if (l == 2)
                                    {
                                        // Same layout as the first branch: columns 0 and 1 at top
                                        // level, columns from 2 on inside "valueMapping".
                                        httppayload = httppayload + "\"valueMapping\": { " + JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                    }
                                    else
                                    {
                                        httppayload = httppayload + JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                    }
                                }
                            }
                            httppayload = httppayload + "} }";
                            httppayload = httppayload.Replace(", }", "}");
                            // The template check again uses column 1 and only runs after the
                            // payload string is complete.
                            bool provisioning_template_exists = dt_switchtemplates.Select().ToList().Exists(row => row["Name"].ToString() == line[1]);
                            if (provisioning_template_exists == true)
                            {
                                var result = await HTTPPOSTAsync(txtUrl.Text, "api/provisioning/valuemapping", httppayload, txtAccessToken.Text);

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
                                    log.Info("Error while importing value mappings. " + ex.Message);
                                    result_message.status = "FAILED code: " + result.code.ToString();
                                    result_message.response = result.result ?? result.errorMessage;
                                }


                                // Success counting matches the first branch: only a parsed status
                                // of exactly "SUCCESS" counts.
                                if (result_message.status == "SUCCESS")
                                {
                                    import_success = import_success + 1;
                                }
                                else
                                {
                                    import_failure = import_failure + 1;
                                }

                                // Logged by the template name in column 1, as in the ovcirrus4
                                // branch.
                                File.AppendAllText(outputresultfile, line[1] + ": " + result_message.status + " | " + result_message.response?.ToString() + "\r\n");
                            }
                            else
                            {
                                import_failure = import_failure + 1;
                                File.AppendAllText(outputresultfile, line[1] + ": Invalid paramter. Provisioning Template : " + provisioning_template_exists.ToString() + "\r\n");
                            }
                        }
                    }
                    VMprogressBar_Import.PerformStep();
                }
                // The summary, text box refresh, message box and GetValueMappings call follow the
                // same order as in the first branch.
                File.AppendAllText(outputresultfile, "Success: " + import_success + " | Failure: " + import_failure + "\r\n");
                rtxtValueMappingsDebug.Text = File.ReadAllText(LogFolder + "\\ValueMapping_last_import_result.txt");
                MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                GetValueMappings();
            }
            else if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                // Uses the same file handling as the other branches, but with a different payload
                // shape, an endpoint scoped to the selected organization, and its own response
                // checks.
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "csv |*.csv";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                var outputresultfile = LogFolder + "\\ValueMapping_last_import_result.txt";
                FileInfo fileinfo = new FileInfo(outputresultfile);
                if (!(fileinfo.Exists))
                {
                    System.IO.Directory.CreateDirectory(fileinfo.Directory.FullName);
                }
                File.WriteAllText(outputresultfile, DateTime.Now.ToString() + "\r\n");
                File.AppendAllText(outputresultfile, "Import file: " + dlg.FileName + "\r\n");
                List<string> csv_lines = File.ReadAllLines(dlg.FileName).ToList();
                var maxlines = csv_lines.Count;

                VMprogressBar_Import.Value = 0;
                VMprogressBar_Import.Minimum = 0;
                VMprogressBar_Import.Maximum = Math.Max(maxlines - 1, 0);
                VMprogressBar_Import.Step = 1;

                List<string> fields = new List<string>();

                int import_success = 0, import_failure = 0;
                for (int i = 0; i < maxlines; i++)
                {
                    List<string> line = csv_lines[i].Split(',').ToList();
                    if (line[0] != "")
                    {
                        if (i == 0)
                        {
                            foreach (string importfield in line)
                            {
                                if (importfield != "")
                                {
                                    fields.Add(importfield);
                                }
                            }

                        }
                        else
                        {
                            // For header "name,template,vlan,port" and row "vm1,tplA,10,5", the
                            // loop produces {"data":{"name":"vm1","provisioningTemplateName":
                            // "tplA", "params": {  "vlan": "10", "port": "5", and the appended
                            // tail plus the Replace end it as "port": "5"} },"meta":{}}.
                            string httppayload = "{\"data\":{";
                            if (line[0] != "")
                            {

                                for (int l = 0; l < line.Count; l++)
                                {
                                    // Columns 0 and 1 get fixed key names, so the header text of
                                    // the first two columns is unused in this branch. Only headers
                                    // from column 2 on become keys inside "params".
                                    if (l <= 0)
                                    {
                                        httppayload = httppayload + "\"name\":" + JsonConvert.ToString(line[l]) + ",";                                                                                
                                    }
                                    else if (l == 1)
                                    {
                                        httppayload = httppayload + "\"provisioningTemplateName\": " + JsonConvert.ToString(line[l]) + ", \"params\": {  ";
                                    }
                                    else
                                    {
                                        // A row with only two columns leaves "params" empty. The
                                        // text "{  } }" contains no ", }", so the Replace changes
                                        // nothing and the JSON stays well formed.
                                        httppayload = httppayload + JsonConvert.ToString(fields[l]) + ": " + JsonConvert.ToString(line[l]) + ", ";
                                    }
                                }
                            }
                            httppayload = httppayload + "} },\"meta\":{}}";
                            httppayload = httppayload.Replace(", }", "}");

                            // CBorganizations must have a selected value; its text goes straight
                            // into the path, which ends with a slash.
                            string apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/lan-configuration/value-mappings/";

                            // Same exact-match check on column 1 as the other branches, so an
                            // unknown template still means no request.
                            bool provisioning_template_exists = dt_switchtemplates.Select().ToList().Exists(row => row["Name"].ToString() == line[1]);
                            if (provisioning_template_exists == true)
                            {
                                var result = await HTTPPOSTAsync(txtUrl.Text, apisuffix, httppayload, txtAccessToken.Text);

                                HTTPResultMessage result_message = new HTTPResultMessage();
                                try
                                {
                                    // Success is judged from the "status" field of the parsed
                                    // body, not from the HTTP code. "200" and "201" count as
                                    // successes and write the body's message.
                                    dynamic objresponse = JToken.Parse(result.result);

                                    if (objresponse.status == "200")
                                    {
   
                                    // Unlike the other branches, posted rows here are logged by
                                    // column 0, the mapping name.
                                    File.AppendAllText(outputresultfile, line[0]  + ": SUCCESS code: " + objresponse.status + " | " + objresponse.message + "\r\n");
                                        import_success = import_success + 1;
                                    }
                                    else if (objresponse.status == "201")
                                    {

                                        File.AppendAllText(outputresultfile, line[0] + ": SUCCESS code: " + objresponse.status + " | " + objresponse.message + "\r\n");
                                        import_success = import_success + 1;
                                    }
                                    else if (objresponse.errorCode == "400")
                                    {
                                        File.AppendAllText(outputresultfile, line[0] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg + "\r\n");
                                        import_failure = import_failure + 1;
                                    }
                                    else if (objresponse.errorCode == "401")
                                    {
                                        File.AppendAllText(outputresultfile, line[0] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                        import_failure = import_failure + 1;
                                    }
                                    else if (objresponse.errorCode == "403")
                                    {
                                        File.AppendAllText(outputresultfile, line[0] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                        import_failure = import_failure + 1;
                                    }
                                    else if (objresponse.errorCode == "404")
                                    {
                                        File.AppendAllText(outputresultfile, line[0] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                        import_failure = import_failure + 1;
                                    }
                                    else if (objresponse.errorCode == "406")
                                    {
                                        File.AppendAllText(outputresultfile, line[0] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errors[0].errorMsg + "\r\n");
                                        import_failure = import_failure + 1;
                                    }
                                    else if (objresponse.errorCode == "409")
                                    {
                                        File.AppendAllText(outputresultfile, line[0] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                        import_failure = import_failure + 1;
                                    }
                                    else if (objresponse.errorCode == "500")
                                    {
                                        File.AppendAllText(outputresultfile, line[0] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errorDetails + "\r\n");
                                        import_failure = import_failure + 1;
                                    }
                                    else
                                    {
                                        // Any other error code, or a body with neither a matching
                                        // status nor an errorCode, lands here. The
                                        // null-conditional access writes an empty message when
                                        // "errors" is absent.
                                        File.AppendAllText(outputresultfile, line[0] + ": FAILED code: " + objresponse.errorCode + " | " + objresponse.errors?[0]?.errorMsg + "\r\n");
                                        import_failure = import_failure + 1;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Lands here on parse failures and on errors raised while
                                    // reading an absent member, such as indexing a missing
                                    // "errors" array for code 400. Each counts once as a failure,
                                    // with the HTTP code and the raw body or error message.
                                    log.Info("Error while importing value mappings. " + ex.Message);
                                    File.AppendAllText(outputresultfile, line[0] + ": FAILED code: " + result.code.ToString() + " | " + (result.result ?? result.errorMessage) + "\r\n");
                                    import_failure = import_failure + 1;
                                }
                            }
                            else
                            {
                                import_failure = import_failure + 1;
                                // Rows with an unknown template are still logged by column 1 here,
                                // not by the mapping name used for posted rows.
                                File.AppendAllText(outputresultfile, line[1] + ": Invalid paramter. Provisioning Template : " + provisioning_template_exists.ToString() + "\r\n");
                            }
                        }
                    }
                    // Runs for every line, including the header and skipped lines, which keeps the
                    // bar in step with the line count used for Maximum.
                    VMprogressBar_Import.PerformStep();
                }
                File.AppendAllText(outputresultfile, "Success: " + import_success + " | Failure: " + import_failure + "\r\n");
                rtxtValueMappingsDebug.Text = File.ReadAllText(LogFolder + "\\ValueMapping_last_import_result.txt");
                MessageBox.Show("Import finished", "Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // As in the other branches, this runs only after all rows are posted and the
                // message box is dismissed.
                GetValueMappings();
            }

        }
    }
}

#pragma warning restore 1591
