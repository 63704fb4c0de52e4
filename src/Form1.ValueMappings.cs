/*
 * Loads the value mappings of the switch template chosen in CBvaluemappingswitchtemplate and shows
 * them in DGVValueMapping through a freshly built DataTable kept in dt_valuemapping. The branch is
 * picked by the omnivista setting. For "ovcirrus4" and "ov2500" the code takes two steps: one GET
 * lists the mapping identifiers, then one GET per identifier fetches its details. For "ovcirrus10"
 * a single organization-scoped GET returns every mapping at once. Each branch passes every
 * response to LastResult before parsing it, and all failures end in the shared catch block.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Runtime.Remoting.Messaging;
using System.Security.Policy;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using log4net;
using System.Data.OleDb;
using System.Diagnostics;
using log4net.Appender;
using log4net.Layout;
using System.Security.Cryptography;
using Newtonsoft.Json;
using DataTable = System.Data.DataTable;
using JObject = Newtonsoft.Json.Linq.JObject;
using Application = System.Windows.Forms.Application;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs as async void, so callers cannot await it or see its exceptions; the catch block
        /// below is where any parse, network or dynamic-binding failure ends up. Any other
        /// omnivista value matches no branch and leaves the grid untouched.
        /// </summary>
        private async void GetValueMappings()
        {
            try
            {
                if (Properties.Settings.Default.omnivista == "ovcirrus4")
                {
                    // The template name is escaped because it goes into a query string, where
                    // spaces or ampersands would otherwise split or corrupt it.
                    string apisuffix = "api/provisioning/template/valuemappings?templateName=" + Uri.EscapeDataString(CBvaluemappingswitchtemplate.Text);
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    // Records the raw response before parsing, so it is still available when
                    // JToken.Parse or a later property access throws.
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    // JSONObject is dynamic, so a missing data or response property fails only at
                    // run time and lands in the catch block.
                    dynamic JSONObject = JToken.Parse(result.result);
                    var objresponse = JSONObject.data.response;
                    // Starts a new table and clears the grid's columns so columns from a previous
                    // template do not carry over. On the empty path below, DataSource is not
                    // reassigned.
                    dt_valuemapping = new DataTable();
                    DGVValueMapping.Columns.Clear();
                    if (objresponse.HasValues == false)
                    {
                        MessageBox.Show("No Value Mapping Attributes defined in the Switch Template.", "Attributes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // The fixed columns come first, and the per-mapping attribute columns are
                        // appended as they appear in the responses.
                        dt_valuemapping.Columns.Add("name");
                        dt_valuemapping.Columns.Add("templateName");
                        foreach (var item in objresponse)
                        {
                            // Each element of the first response is turned into text and appended
                            // to the path, so it must be the identifier that the detail endpoint
                            // expects.
                            var apisuffixvaluemapping = "api/provisioning/valuemapping/" + item.ToString();
                            HTTPResults result_valuemapping = await HTTPGETAsync(txtUrl.Text, apisuffixvaluemapping, txtAccessToken.Text);
                            LastResult(txtUrl.Text, apisuffixvaluemapping, result_valuemapping.result, result_valuemapping.code.ToString());
                            dynamic JSONObject_valuemapping = JToken.Parse(result_valuemapping.result);
                            var objresponse_valuemapping = JSONObject_valuemapping.data.response;
                            // An empty detail response shows a warning and break stops the loop,
                            // so no later identifiers are fetched. Rows added before the break
                            // stay in the table, and the table is still bound below.
                            if (objresponse_valuemapping.HasValues == false)
                            {
                                MessageBox.Show("Switch template \"" + CBvaluemappingswitchtemplate.Text + "\" has no Value Mapping Rules yet. Start creating a new Value Mapping.", "Value Mapping", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                            else
                            {
                                // The column set is the union of attribute names across all
                                // mappings, added in first-seen order. For example, mappings
                                // {vlan, port} and then {vlan, ip} give the columns name,
                                // templateName, vlan, port, ip. The second row then has no port
                                // value, and that cell shows empty.
                                foreach (var columnitem in objresponse_valuemapping.valueMapping)
                                {
                                    bool alreadyExist = dt_valuemapping.Columns.Contains(columnitem.Name);
                                    if (alreadyExist == false)
                                    {
                                        dt_valuemapping.Columns.Add(columnitem.Name);
                                    }
                                }
                                DataRow myDataRow = dt_valuemapping.NewRow();
                                // "Name" and "TemplateName" resolve to the lowercase columns added
                                // above, because DataTable column lookup falls back to a
                                // case-insensitive match when no exact match exists and only one
                                // candidate fits.
                                myDataRow["Name"] = objresponse_valuemapping.name;
                                myDataRow["TemplateName"] = objresponse_valuemapping.templateName;

                                // Every attribute name already has a column at this point, because
                                // the union loop above ran for this same mapping.
                                foreach (var rowitem in objresponse_valuemapping.valueMapping)
                                {
                                    myDataRow[rowitem.Name] = rowitem.Value;
                                }
                                dt_valuemapping.Rows.Add(myDataRow);
                            }
                        }
                        // Binding after the table is fully built lets the grid auto-generate one
                        // column per table column. The lookups that follow use the names "name"
                        // and "templateName", which exist only on this non-empty path.
                        DGVValueMapping.DataSource = dt_valuemapping;
                        DGVValueMapping.Columns["name"].ReadOnly = true;
                        DGVValueMapping.Columns["name"].HeaderText = "Name";
                        DGVValueMapping.Columns["templateName"].ReadOnly = true;
                        DGVValueMapping.Columns["templateName"].HeaderText = "Switch Template";

                   

                        // Rows are sorted by mapping name no matter in which order the identifiers
                        // came back. The columns are then sized to their contents.
                        DGVValueMapping.Sort(DGVValueMapping.Columns["name"], ListSortDirection.Ascending);
                        DGVValueMapping.AutoResizeColumns();
                        DGVValueMapping.Refresh();

                    }
                }
                else if (Properties.Settings.Default.omnivista == "ov2500")
                {
                    // Same two-step request flow and table layout as the "ovcirrus4" branch.
                    string apisuffix = "api/provisioning/template/valuemappings?templateName=" + Uri.EscapeDataString(CBvaluemappingswitchtemplate.Text);
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    dynamic JSONObject = JToken.Parse(result.result);
                    var objresponse = JSONObject.data.response;
                    dt_valuemapping = new DataTable();
                    DGVValueMapping.Columns.Clear();
                    if (objresponse.HasValues == false)
                    {
                        MessageBox.Show("No Value Mapping Attributes defined in the Switch Template.", "Attributes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        dt_valuemapping.Columns.Add("name");
                        dt_valuemapping.Columns.Add("templateName");
                        foreach (var item in objresponse)
                        {
                            var apisuffixvaluemapping = "api/provisioning/valuemapping/" + item.ToString();
                            HTTPResults result_valuemapping = await HTTPGETAsync(txtUrl.Text, apisuffixvaluemapping, txtAccessToken.Text);
                            LastResult(txtUrl.Text, apisuffixvaluemapping, result_valuemapping.result, result_valuemapping.code.ToString());
                            dynamic JSONObject_valuemapping = JToken.Parse(result_valuemapping.result);
                            var objresponse_valuemapping = JSONObject_valuemapping.data.response;
                            if (objresponse_valuemapping.HasValues == false)
                            {
                                MessageBox.Show("Switch template \"" + CBvaluemappingswitchtemplate.Text + "\" has no Value Mapping Rules yet. Start creating a new Value Mapping.", "Value Mapping", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                            else
                            {
                                foreach (var columnitem in objresponse_valuemapping.valueMapping)
                                {
                                    bool alreadyExist = dt_valuemapping.Columns.Contains(columnitem.Name);
                                    if (alreadyExist == false)
                                    {
                                        dt_valuemapping.Columns.Add(columnitem.Name);
                                    }
                                }
                                DataRow myDataRow = dt_valuemapping.NewRow();
                                myDataRow["Name"] = objresponse_valuemapping.name;
                                myDataRow["TemplateName"] = objresponse_valuemapping.templateName;

                                foreach (var rowitem in objresponse_valuemapping.valueMapping)
                                {
                                    myDataRow[rowitem.Name] = rowitem.Value;
                                }
                                dt_valuemapping.Rows.Add(myDataRow);
                            }
                        }
                        DGVValueMapping.DataSource = dt_valuemapping;
                        DGVValueMapping.Columns["name"].ReadOnly = true;
                        DGVValueMapping.Columns["name"].HeaderText = "Name";
                        DGVValueMapping.Columns["templateName"].ReadOnly = true;
                        DGVValueMapping.Columns["templateName"].HeaderText = "Switch Template";



                        DGVValueMapping.Sort(DGVValueMapping.Columns["name"], ListSortDirection.Ascending);
                        DGVValueMapping.AutoResizeColumns();
                        DGVValueMapping.Refresh();

                    }
                }
                else if (Properties.Settings.Default.omnivista == "ovcirrus10")
                {
                    // SelectedValue must be set, because ToString() on a null value throws here.
                    // The template name is escaped because it is a path segment of this URL.
                    string apisuffix = "api/organizations/" + CBorganizations.SelectedValue.ToString() + "/lan-configuration/switch-config-templates/" + Uri.EscapeDataString(CBvaluemappingswitchtemplate.Text) + "/value-mappings";
                    HTTPResults result = await HTTPGETAsync(txtUrl.Text, apisuffix, txtAccessToken.Text);
                    LastResult(txtUrl.Text, apisuffix, result.result, result.code.ToString());

                    dynamic JSONObject = JToken.Parse(result.result);
                    // In this API, data is itself the array of mappings, so no per-item detail
                    // requests are needed.
                    var objresponse = JSONObject.data;
                    dt_valuemapping = new DataTable();
                    DGVValueMapping.Columns.Clear();
                    if (objresponse.HasValues == false)
                    {
                        MessageBox.Show("No Value Mapping Attributes defined in the Switch Template.", "Attributes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        dt_valuemapping.Columns.Add("name");
                        // This branch names the second fixed column provisioningTemplateName
                        // instead of templateName, so the grid setup below refers to that name.
                        dt_valuemapping.Columns.Add("provisioningTemplateName");
                        foreach (var item in objresponse)
                        {
                            // @params is needed because params is a C# keyword. Each property of
                            // params becomes a column the first time its name is seen, which
                            // builds the same union of columns as the other branches.
                            foreach (var columnitem in item.@params)
                            {
                                bool alreadyExist = dt_valuemapping.Columns.Contains(columnitem.Name);
                                if (alreadyExist == false)
                                {
                                    dt_valuemapping.Columns.Add(columnitem.Name);
                                }
                            }
                            DataRow myDataRow = dt_valuemapping.NewRow();
                            myDataRow["Name"] = item.name;
                            // The template column is filled from the combo box text, not from the
                            // response, so every row shows the template that was requested.
                            myDataRow["provisioningTemplateName"] = CBvaluemappingswitchtemplate.Text;

                            foreach (var rowitem in item.@params)
                            {
                                myDataRow[rowitem.Name] = rowitem.Value;
                            }
                            dt_valuemapping.Rows.Add(myDataRow);
                        }
                        // The grid setup matches the other branches, except that it refers to
                        // provisioningTemplateName.
                        DGVValueMapping.DataSource = dt_valuemapping;
                        DGVValueMapping.Columns["name"].ReadOnly = true;
                        DGVValueMapping.Columns["name"].HeaderText = "Name";
                        DGVValueMapping.Columns["provisioningTemplateName"].ReadOnly = true;
                        DGVValueMapping.Columns["provisioningTemplateName"].HeaderText = "Switch Template";



                        DGVValueMapping.Sort(DGVValueMapping.Columns["name"], ListSortDirection.Ascending);
                        DGVValueMapping.AutoResizeColumns();
                        DGVValueMapping.Refresh();

                    }
                }
            }
            catch (Exception ex)
            {
                // The message is logged at Info level and the stack trace at Error level. The user
                // then sees the full exception text, including its type and inner exceptions.
                log.Info("Error while getting value mappings. " + ex.Message);
                log.Error(ex.StackTrace);
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
