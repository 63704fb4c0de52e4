/*
 * Declares the shared HTTP and logging members of the Form1 partial class, along with nested data
 * holders: one for the outcome of an HTTP call, one for a result message, and two for provisioning
 * rule rows in different column layouts.
 */
using System.Windows.Forms;
using System.Reflection;
using log4net;
using System.Security.Policy;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Net;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Being static, this single HttpClient is shared by every Form1 instance, so any change to
        /// its default headers or settings affects all callers.
        /// </summary>
        internal static HttpClient client = new HttpClient();
        /// <summary>
        /// The logger is named after the declaring type found through reflection during static
        /// initialization, which here resolves to Form1.
        /// </summary>
        public static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public class HTTPResults
        {
            public string result { get; set; }
            public string reasonPhrase { get; set; }
            public HttpResponseHeaders headers { get; set; }
            public HttpStatusCode code { get; set; }
            public string errorMessage { get; set; }
        }

        /// <summary>
        /// The status code is kept as a string and the response as an untyped object.
        /// </summary>
        public class HTTPResultMessage
        {
            public object response { get; set; }
            public string code { get; set; }
            public string status { get; set; }
        }


        private class CSVProvisioningRules
        {
            private string instanceid;
            private string serialnumber;
            private string template;
            private string mgttemplate;

            /// <summary>
            /// Each call overwrites all four fields together; the parameters share the field names,
            /// so "this." is needed to avoid assigning them to themselves.
            /// </summary>
            public void SetInfo(string instanceid, string serialnumber, string template, string mgttemplate)
            {
                this.instanceid = instanceid;
                this.serialnumber = serialnumber;
                this.template = template;
                this.mgttemplate = mgttemplate;
            }
        }
        private class CSVProvisioningRulesOVC10
        {
            string id;
            string name;
            string serialNumber;
            string template;
            string valueMapping;
            string mgmtUserTemplate;
            string siteid;
            string physicalLocation;
            string managementMode;

            /// <summary>
            /// Parameters whose names differ from a field only by letter case are assigned without
            /// "this.", while identically named ones need it.
            /// </summary>
            public void SetInfo(string id, string name, string serialnumber, string template, string valuemapping, string mgmtusertemplate, string siteid, string physicallocation, string managementmode)
            {
                this.id = id;
                this.name = name;
                serialNumber = serialnumber;
                this.template = template;
                valueMapping = valuemapping;
                mgmtUserTemplate = mgmtusertemplate;
                this.siteid = siteid;
                physicalLocation = physicallocation;
                managementMode = managementmode;
            }
        }
    }
}
