/*
 * Lets the user pick a switch configuration template and builds one label and text box per
 * template variable so that values can be typed in for each. The template list comes from a
 * DataTable bound to the combo box when the form loads. Each selection change removes the
 * previously generated controls and then fetches the chosen template's variables over HTTP from a
 * REST API. The Omnivista setting picks which request is made and how the variable names are
 * pulled from the JSON reply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static HTTPWebCallApplication.Form1;

namespace HTTPWebCallApplication
{
    public partial class valuemapping : Form
    {
        private TextBox txtValueMappingName;
        private ComboBox CBValueMappingTemplateName;
        private Button btnSave;
        private Label lblName;
        private Label lblSwitchTemplate;
        private Label label6;
        private Button btnClose;

        /// <summary>
        /// Rows shown in the template combo box; its "Name" column supplies the displayed text.
        /// </summary>
        public DataTable switch_template_data { get; set; }
        public string template_name { get; set; }
        /// <summary>
        /// Base address joined with each API suffix; token is sent as the Bearer credential and
        /// organizationid is put into the ovcirrus10 path.
        /// </summary>
        public string url { get; set; }
        public string token { get; set; }
        public string organizationid { get; set; }
        /// <summary>
        /// Generated text boxes and labels are added in pairs, so index i in both lists belongs to
        /// the same variable; DeleteInputFields relies on this.
        /// </summary>
        private List<TextBox> generatedTextboxes = new List<TextBox>();
        private List<Label> generatedLabels = new List<Label>();
        private System.ComponentModel.IContainer components = null;

        public valuemapping()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sends a GET and copies the body, reason phrase, headers and status code into an
        /// HTTPResults; an exception only fills errorMessage and is not rethrown.
        /// </summary>
        private static async Task<HTTPResults> HTTPGETAsync(string url, string suffix, string accesstoken)
        {

            HTTPResults result = new HTTPResults();
            // The |= keeps any protocols already enabled and adds TLS 1.0 to 1.2 for the whole
            // process.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Headers go on the static client's defaults, so they stay in place for every later
            // request made through it.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);
            client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(new Uri(url + suffix)))
                {
                    // With no content object, the body is replaced by an empty string so the read
                    // below still has something to read.
                    if (response.Content == null)
                    {
                        response.Content = new StringContent("");
                        response.Headers.Add("Content-Type", "application/json");
                    }
                    using (HttpContent content = response.Content)
                    {
                        string resultString = await content.ReadAsStringAsync();
                        string reasonPhrase = response.ReasonPhrase;
                        HttpResponseHeaders headers = response.Headers;
                        HttpStatusCode code = response.StatusCode;
                        log.Info("HTTPGetRequest status code: " + response.StatusCode.ToString());
                        result.result = resultString;
                        result.reasonPhrase = reasonPhrase;
                        result.headers = headers;
                        result.code = code;
                    }
                }
            }
            catch (Exception ex)
            {
                result.errorMessage = ex.Message;
            }
            return result;
        }

        public static async Task<HTTPResults> HTTPPOSTAsync(string url, string suffix, string payload, string accesstoken)
        {

            HTTPResults result = new HTTPResults();
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            client.DefaultRequestHeaders.Accept.Clear();
            // With an empty token, no Authorization is set here, so any header an earlier call put
            // on the shared client is still sent.
            if (accesstoken != "")
            {

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken);

            }

            StringContent apipayload = new StringContent(payload, System.Text.Encoding.UTF8, "application/json");
            try
            {
                using (HttpResponseMessage response = await client.PostAsync(new Uri(url + suffix), apipayload))
                {
                    using (HttpContent content = response.Content)
                    {
                        string resultString = await content.ReadAsStringAsync();
                        string reasonPhrase = response.ReasonPhrase;
                        HttpResponseHeaders headers = response.Headers;
                        HttpStatusCode code = response.StatusCode;
                        log.Info("HTTPPostRequest status code: " + response.StatusCode.ToString());
                        result.result = resultString;
                        result.reasonPhrase = reasonPhrase;
                        result.headers = headers;
                        result.code = code;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error on HTTPPostRequest");
                log.Error(ex.Message);
                result.errorMessage = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Places a text box and label one row below the fields already present, using the number
        /// of TextBoxes on the form to pick the row.
        /// </summary>
        private void CreateInputFields(string name)
        {
            TextBox textBox = new TextBox();
            // This count includes the name box and every generated box still on the form, which is
            // why DeleteInputFields must run before a new set is built.
            int controlamount = Controls.OfType<TextBox>().ToList().Count;
            // With only one box present, the first row sits at y=98 (label 101); otherwise y is
            // 25n+71, so n=2 gives 121 and n=3 gives 146, with each label 3 px lower.
            if (controlamount == 1)
            {
                textBox.Location = new Point(170, 98);
            }
            else
            {
                textBox.Location = new Point(170, (25 * controlamount) + 71);
            }
            textBox.Size = new Size(145, 20);
            textBox.Name = "txt_" + name;
            Controls.Add(textBox);
            generatedTextboxes.Add(textBox);

            Label label = new Label();
            if (controlamount == 1)
            {
                label.Location = new Point(12, 101);
            }
            else
            {
                label.Location = new Point(12, (25 * controlamount) + 74);
            }
            label.Name = "lbl_" + name;
            label.Text = name;
            label.Size = new Size(165, 18);
            label.ForeColor = Color.White;
            Controls.Add(label);
            generatedLabels.Add(label);

        }

        /// <summary>
        /// Removes each generated pair from the form, disposes it, and then empties both lists so
        /// the next layout starts again from the first row.
        /// </summary>
        private void DeleteInputFields()
        {
            for (int i = 1; i <= generatedTextboxes.Count; i++)
            {
                this.Controls.Remove(generatedTextboxes[i - 1]);
                this.Controls.Remove(generatedLabels[i - 1]);
                generatedTextboxes[i - 1].Dispose();
                generatedLabels[i - 1].Dispose();
            }
            generatedTextboxes.Clear();
            generatedLabels.Clear();
        }

        /// <summary>
        /// Runs as async void from the selection handler, so its errors are handled here and shown
        /// rather than passed back to the caller.
        /// </summary>
        private async void GetValueMappingData()
        {
            // The template text is saved before the await so the check after the response can tell
            // whether the selection changed while waiting.
            string template = CBValueMappingTemplateName.Text;
            try
            {
                if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4")
                {
                    string apisuffix = "api/provisioning/template/variables?templateName=" + Uri.EscapeDataString(CBValueMappingTemplateName.Text);

                    HTTPResults result = await HTTPGETAsync(url, apisuffix, token);
                    // If another template was chosen during the request, this reply is dropped so
                    // its fields are not added next to the newer template's fields.
                    if (template != CBValueMappingTemplateName.Text) return;
                    dynamic JSONObject = JToken.Parse(result.result);
                    dynamic response = JSONObject.response.data;
                    if (response != null)
                    {
                        // Each element's Value becomes a field name; names are not de-duplicated
                        // in this branch.
                        foreach (dynamic obj in response)
                        {
                            CreateInputFields(obj.Value);
                        }
                    }
                }
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
                {
                    string apisuffix = "api/provisioning/template/variables?templateName=" + Uri.EscapeDataString(CBValueMappingTemplateName.Text);

                    HTTPResults result = await HTTPGETAsync(url, apisuffix, token);
                    if (template != CBValueMappingTemplateName.Text) return;
                    dynamic JSONObject = JToken.Parse(result.result);
                    dynamic response = JSONObject.response.data;
                    if (response != null)
                    {
                        foreach (dynamic obj in response)
                        {
                            CreateInputFields(obj.Value);
                        }
                    }
                }
                else if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
                {

                    // This skips the request when the combo shows the bound row's type name
                    // instead of a template name.
                    if (CBValueMappingTemplateName.Text != "System.Data.DataRowView")
                    {
                        string apisuffix = "api/organizations/" + organizationid + "/lan-configuration/switch-config-templates/" + Uri.EscapeDataString(CBValueMappingTemplateName.Text);

                        HTTPResults result = await HTTPGETAsync(url, apisuffix, token);
                        if (template != CBValueMappingTemplateName.Text) return;
                        dynamic JSONObject = JToken.Parse(result.result);
                        dynamic objresponse = JSONObject.data.details;
                        List<string> stringvalues = new List<string>();
                        // The template body is split on spaces and newlines, and every word
                        // containing "$" is treated as a variable.
                        string[] words = objresponse.ToString().Split(new[] { " ", "\n" }, StringSplitOptions.None);
                        foreach (string word in words)
                        {
                            if (word.Contains("$"))
                            {
                                //remove all symbols 
                                string wordtoadd = Regex.Replace(word, "[^0-9A-Za-z _-]", "");
                                stringvalues.Add(wordtoadd);
                            }
                        }
                        // Duplicates are removed so a variable used several times in the template
                        // gets a single field.
                        List<string> distinctstringvalues = stringvalues.Distinct().ToList();
                        if (distinctstringvalues.Count != 0)
                        {
                            foreach (string stringvalue in distinctstringvalues)
                            {
                                CreateInputFields(stringvalue);
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }



        private void valuemapping_Load(object sender, EventArgs e)
        {
            // DisplayMember is set before DataSource so the list shows the Name column as soon as
            // it is bound.
            CBValueMappingTemplateName.DisplayMember = "Name";
            CBValueMappingTemplateName.DataSource = switch_template_data;
        }

        private void CBValueMappingTemplateName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Old fields are removed synchronously before the fetch starts, so a new template's
            // fields are laid out from the first row.
            DeleteInputFields();
            GetValueMappingData();
        }
    }
}
