/*
 * Holds a dialog that shows one device's settings, plus static helpers that send PUT, POST and GET
 * requests. The caller sets the public properties before showing the form, and device_Load copies
 * them into the combo boxes and text boxes. The three helpers use a shared static client and
 * logger and change that client's default headers on each call. Each helper returns an HTTPResults
 * carrying the body, reason phrase, headers and status code, or only an error message when the
 * request throws.
 */
using HTTPWebCallApplication;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using static HTTPWebCallApplication.Form1;

namespace HTTPWebCallApplication
{
    public partial class device : System.Windows.Forms.Form
    {
        //Device Instance Data
        public string instanceid_data { get; set; }
        public string serialnr_data { get; set; }
        public string mgtusertemplate_data { get; set; }
        public string devicename_data { get; set; }
        public string siteid_data { get; set; }
        public string provtemplate_data { get; set; }
        public string physicalLocation_data { get; set; }
        public string managementMode_data { get; set; }

        /// <summary>
        /// Row sources for the two template combo boxes; device_Load binds them and shows their
        /// "name" and "Name" columns.
        /// </summary>
        public System.Data.DataTable switchtemplates_data { get; set; }
        public System.Data.DataTable mgtusertemplate_datatable { get; set; }
        public string valuemapping_data { get; set; }



        //Omnivista Access Data
        public string url { get; set; }
        public string token { get; set; }
        public string organizationid { get; set; }

        public int counter = 1;
        private System.ComponentModel.IContainer components = null;
        public device()
        {
           
            InitializeComponent();
        }
        /// <summary>
        /// Fills the controls from the properties the caller set, so those properties must be
        /// assigned before the form loads.
        /// </summary>
        private void device_Load(object sender, EventArgs e)
        {
            cbSwitchTemplate.DisplayMember = "name";
            cbSwitchTemplate.DataSource = switchtemplates_data;
            // Set after DataSource because binding selects the first row; assigning the stored
            // template name afterwards shows that name instead.
            cbSwitchTemplate.Text = provtemplate_data;

            CBMgtTemplate.DataSource = mgtusertemplate_datatable;
            CBMgtTemplate.DisplayMember = "Name";
            // Same order as above: bind first, then show the stored management template name.
            CBMgtTemplate.Text = mgtusertemplate_data;

            txtInstanceId.Text = instanceid_data;
            cbValueMapping.Text = valuemapping_data;
            
            txtSerialNr.Text = serialnr_data;
            // Only a null serial makes the box editable; an empty string still counts as a given
            // serial and keeps the box's existing ReadOnly setting.
            if (serialnr_data == null)
            {
                txtSerialNr.ReadOnly = false;
            }
       }
        
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSerialNr;
        private System.Windows.Forms.ComboBox cbSwitchTemplate;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox CBMgtTemplate;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbValueMapping;
        private System.Windows.Forms.Label messagevaluemapping;
        private System.Windows.Forms.TextBox txtInstanceId;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Sends payload as a UTF-8 JSON body by PUT to url + suffix and collects the response into
        /// an HTTPResults.
        /// </summary>
        public static async Task<HTTPResults> HTTPPUTAsync(string url, string suffix, string payload, string accesstoken)
        {
            // Call asynchronous network methods in a try/catch block to handle exceptions.
            HTTPResults result = new HTTPResults();
            //As of 01/01/2023, TLS 1.3 is still not supported.  Supported protocols are Tls | Tls11 | Tls12
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            // Accept and, when a token is given, Authorization are set on the shared client's
            // default headers, so they carry into later calls; an empty accesstoken leaves any
            // token an earlier call set.
            client.DefaultRequestHeaders.Accept.Clear();
            //If the accesstoken is set, include it in the Authorization header
            if (accesstoken != "") { client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken); }
            // Built before the try, so a null payload throws to the caller instead of ending up in
            // errorMessage.
            var apipayload = new StringContent(payload, System.Text.Encoding.UTF8, "application/json");
            try
            {
                using (HttpResponseMessage response = await client.PutAsync(new Uri(url + suffix), apipayload))
                using (HttpContent content = response.Content)
                {
                    // ... Read the string.
                    string resultString = await content.ReadAsStringAsync();
                    string reasonPhrase = response.ReasonPhrase;
                    HttpResponseHeaders headers = response.Headers;
                    HttpStatusCode code = response.StatusCode;
                    log.Info("HTTPPutRequest status code: " + response.StatusCode.ToString());
                    log.Debug("HTTPPutRequest Response: " + resultString);
                    // Error status codes such as 404 do not throw; they arrive here with code set,
                    // so callers need to check code as well as errorMessage.
                    result.result = resultString;
                    result.reasonPhrase = reasonPhrase;
                    result.headers = headers;
                    result.code = code;


                }


            }
            catch (Exception ex) { result.errorMessage = ex.Message; }

            // After an exception only errorMessage is filled; result, reasonPhrase, headers and
            // code keep their defaults.
            return result;

        }
        /// <summary>
        /// Works like HTTPPUTAsync but uses POST, and also writes failures to the error log.
        /// </summary>
        public static async Task<HTTPResults> HTTPPOSTAsync(string url, string suffix, string payload, string accesstoken)
        {
            // Call asynchronous network methods in a try/catch block to handle exceptions.
            HTTPResults result = new HTTPResults();
            //As of 01/01/2023, TLS 1.3 is still not supported.  Supported protocols are Tls | Tls11 | Tls12
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            client.DefaultRequestHeaders.Accept.Clear();
            //If the accesstoken is set, include it in the Authorization header
            if (accesstoken != "") { client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken); }
            var apipayload = new StringContent(payload, System.Text.Encoding.UTF8, "application/json");
            try
            {
                // A failed connection or a bad address throws here and goes to the catch below.
                using (HttpResponseMessage response = await client.PostAsync(new Uri(url + suffix), apipayload))
                using (HttpContent content = response.Content)
                {
                    // ... Read the string.
                    string resultString = await content.ReadAsStringAsync();
                    string reasonPhrase = response.ReasonPhrase;
                    HttpResponseHeaders headers = response.Headers;
                    HttpStatusCode code = response.StatusCode;
                    log.Info("HTTPPostRequest status code: " + response.StatusCode.ToString());
                    log.Debug("HTTPPostRequest Response: " + resultString);
                    result.result = resultString;
                    result.reasonPhrase = reasonPhrase;
                    result.headers = headers;
                    result.code = code;
                }
            }
            catch (Exception ex)
            {
                // Only this helper logs exceptions; the PUT and GET helpers just store the
                // message.
                log.Error("Error on HTTPPostRequest");
                log.Error(ex.Message);
                result.errorMessage = ex.Message;

            }
            return result;
        }
        /// <summary>
        /// Reads url + suffix with GET. Unlike the other helpers it always replaces the
        /// Authorization header, even when accesstoken is empty.
        /// </summary>
        private static async Task<HTTPResults> HTTPGETAsync(string url, string suffix, string accesstoken)
        {
            // Call asynchronous network methods in a try/catch block to handle exceptions.
            HTTPResults result = new HTTPResults();
            //As of 01/01/2023, TLS 1.3 is still not supported.  Supported protocols are Tls | Tls11 | Tls12
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            //This is actually the Authentication Bearer and so should be "identified" as such
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", accesstoken); ;
            // Runs against the shared default headers on every call, so the same header may
            // already be present from an earlier request.
            client.DefaultRequestHeaders.TryAddWithoutValidation("Content-Type", "application/json");
            
                try
            {
                using (HttpResponseMessage response = await client.GetAsync(new Uri(url + suffix)))
                {
                    // When the response has no content, an empty StringContent is put in its place
                    // so the read below yields "" instead of failing on null.
                    if (response.Content == null) { response.Content = new StringContent(""); response.Headers.Add("Content-Type", "application/json"); }
                using (HttpContent content = response.Content)
                    {
                        // ... Read the string.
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
                catch (Exception ex) { result.errorMessage = ex.Message; }
            // As in the other helpers, a thrown exception leaves only errorMessage set, while an
            // error status code is returned in code.
            return result;
            }
        }
}
