/*
 * When the switch template selection changes, this code fetches that template's value mappings
 * from the server type chosen in settings and fills the value-mapping combo box with the sorted
 * names. It also enables or disables that combo box and the save button according to the response.
 * The first two branches call the same query-string endpoint and read a nested
 * response.status/response.data shape. The third calls an organization-scoped path and reads
 * top-level status/data. All branches share the form's url, token, counter and valuemapping_data,
 * and counter decides whether a load restores valuemapping_data or clears the selection.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using static HTTPWebCallApplication.Form1;

namespace HTTPWebCallApplication
{
    public partial class device : Form
    {
        private async void cbSwitchTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The template is captured before the await so the later comparison can tell whether
            // the selection changed while the request was in flight.
            string template = cbSwitchTemplate.Text;
            // Any setting value other than the three handled here leaves the value-mapping
            // controls untouched.
            if (Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                try
                {
                    List<string> valuemappinglist = new List<string>();
                    // The template name is escaped so spaces or ampersands in it cannot break the
                    // query string.
                    String apisuffix = "api/provisioning/template/valuemappings?templateName=" + Uri.EscapeDataString(cbSwitchTemplate.Text);
                    HTTPResults result = await HTTPGETAsync(url, apisuffix, token);
                    // This drops a stale response. Example: select A, then B before A's reply
                    // arrives; A's handler sees Text "B" != "A" and returns, so B's result alone
                    // fills the list.
                    if (template != cbSwitchTemplate.Text) return;
                    // A body that is not JSON throws here and ends in the catch below.
                    dynamic JSONObject = JToken.Parse(result.result);
                    var objresponse = JSONObject.response.data;
                    if ((JSONObject.response.status.Value == "SUCCESS") && (objresponse.HasValues == true))
                    {
                        foreach (var item in objresponse)
                        {
                            // Each element of data is taken as a plain string value.
                            valuemappinglist.Add(item.Value);
                        }
                        // Sorting uses the default culture-sensitive string comparison before the
                        // list is bound, so the combo box shows names alphabetically.
                        valuemappinglist.Sort();
                        cbValueMapping.DataSource = valuemappinglist;
                        cbValueMapping.Enabled = true;
                        btnSave.Enabled = true;
                        // When counter is 1, the previously stored valuemapping_data is restored;
                        // otherwise the selection is cleared. counter grows either way, so a
                        // template change after that load clears instead of restoring. Example:
                        // counter 1 restores and becomes 2, and the next successful load clears.
                        if (counter == 1)
                        {
                            cbValueMapping.Text = valuemapping_data;
                            counter++;
                        }
                        else
                        {
                            cbValueMapping.Text = "";
                            counter++;
                        }
                    }
                    else
                    if ((JSONObject.response.status.Value == "NOTHING") && (objresponse.HasValues == true))
                    {
                        // This branch needs both status "NOTHING" and a non-empty data value; it
                        // warns and blocks saving until mappings exist.
                        cbValueMapping.Enabled = false;
                        MessageBox.Show("No Value Mappings configured for this template. Create Value Mappings first before creating a Provisioning Rule.", "Value Mapping Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        btnSave.Enabled = false;
                        cbValueMapping.Text = "";
                    }
                    else
                    {
                        // Any other response disables the combo box but leaves saving enabled with
                        // an empty mapping.
                        cbValueMapping.Enabled = false;
                        btnSave.Enabled = true;
                        cbValueMapping.Text = "";
                    }
                }
                catch (Exception ex)
                {
                    // ex.ToString() includes the exception type and stack trace, not just the
                    // message.
                    MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            else
                if (Properties.Settings.Default.omnivista == "ov2500")
            {
                // This branch repeats the previous one against the same endpoint and response
                // shape.
                try
                {
                    List<string> valuemappinglist = new List<string>();
                    String apisuffix = "api/provisioning/template/valuemappings?templateName=" + Uri.EscapeDataString(cbSwitchTemplate.Text);
                    HTTPResults result = await HTTPGETAsync(url, apisuffix, token);
                    // This is the same stale-response check as in the first branch.
                    if (template != cbSwitchTemplate.Text) return;
                    dynamic JSONObject = JToken.Parse(result.result);
                    var objresponse = JSONObject.response.data;
                    if ((JSONObject.response.status.Value == "SUCCESS") && (objresponse.HasValues == true))
                    {
                        foreach (var item in objresponse)
                        {
                            valuemappinglist.Add(item.Value);
                        }
                        valuemappinglist.Sort();
                        cbValueMapping.DataSource = valuemappinglist;
                        cbValueMapping.Enabled = true;
                        btnSave.Enabled = true;
                        if (counter == 1)
                        {
                            cbValueMapping.Text = valuemapping_data;
                            counter++;
                        }
                        else
                        {
                            cbValueMapping.Text = "";
                            counter++;
                        }
                    }
                    else
                    if ((JSONObject.response.status.Value == "NOTHING") && (objresponse.HasValues == true))
                    {
                        cbValueMapping.Enabled = false;
                        MessageBox.Show("No Value Mappings configured for this template. Create Value Mappings first before creating a Provisioning Rule.", "Value Mapping Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        btnSave.Enabled = false;
                        cbValueMapping.Text = "";
                    }
                    else
                    {
                        cbValueMapping.Enabled = false;
                        btnSave.Enabled = true;
                        cbValueMapping.Text = "";
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            if (Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                try
                {
                    List<string> valuemappinglist = new List<string>();
                    // The organization id and the escaped template name form path segments rather
                    // than a query parameter.
                    String apisuffix = "api/organizations/" + organizationid + "/lan-configuration/switch-config-templates/" + Uri.EscapeDataString(cbSwitchTemplate.Text) + "/value-mappings";
                    HTTPResults result = await HTTPGETAsync(url, apisuffix, token);
                    if (template != cbSwitchTemplate.Text) return;
                    dynamic JSONObject = JToken.Parse(result.result);
                    // In this API shape, data and status sit at the top level of the body instead
                    // of under response.
                    var objresponse = JSONObject.data;
                    if ((JSONObject.status == "200") && (objresponse.HasValues == true))
                    {
                        foreach (var item in objresponse)
                        {
                            // Each element is an object, and only its name property is collected.
                            valuemappinglist.Add(item.name.Value);
                        }
                        valuemappinglist.Sort();
                        cbValueMapping.DataSource = valuemappinglist;
                        cbValueMapping.DisplayMember = "name";
                        cbValueMapping.Enabled = true;
                        btnSave.Enabled = true;
                        // The counter rule is the same as above: a load with counter at 1 restores
                        // valuemapping_data, and any other load clears the selection.
                        if (counter == 1)
                        {
                            cbValueMapping.Text = valuemapping_data;
                            counter++;
                        }
                        else
                        {
                            cbValueMapping.Text = "";
                            counter++;
                        }
                    }
                    else
                    if ((JSONObject.status == "404") && (objresponse.HasValues == true))
                    {
                        // A "404" status with non-empty data is treated as a template without
                        // mappings, so saving is blocked.
                        cbValueMapping.Enabled = false;
                        MessageBox.Show("No Value Mappings configured for this template. Create Value Mappings first before creating a Provisioning Rule.", "Value Mapping Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        btnSave.Enabled = false;
                        cbValueMapping.Text = "";
                    }
                    else
                    {
                        // Other responses leave saving enabled with the combo box disabled and
                        // empty.
                        cbValueMapping.Enabled = false;
                        btnSave.Enabled = true;
                        cbValueMapping.Text = "";
                    }
                }
                catch (Exception ex)
                {
                    // Errors from the request, the parsing or the dynamic member access surface
                    // here as a message box.
                    MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
