// Stand-in for an OmniVista server, which commands switches and can't be had here. It serves, on
// 127.0.0.1, the calls that the Switch Provisioning Tool makes (../shared/omnivista-api.md) for
// OmniVista 2500 and Cirrus 4 (one API, "OV") and Cirrus 10 ("C10") at once. Its data lives in memory,
// seeded from a JSON file; every answer is computed from that data and the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace OmniVistaStub
{
    public class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly JObject data;
        private readonly Dictionary<string, JObject> sessions = new Dictionary<string, JObject>();
        private readonly object gate = new object();

        public string Url { get; }

        public Server(string seedFile, int port)
        {
            data = JObject.Parse(File.ReadAllText(seedFile));
            foreach (string list in new[] { "ovUsers", "c10Users", "organizations", "ovDevices", "switchTemplates", "managementUserTemplates", "valueMappings", "rules" })
            {
                if (data[list] == null) data[list] = new JArray();
            }
            foreach (JObject org in Organizations)
            {
                foreach (string list in new[] { "devices", "switchTemplates", "valueMappings", "mgmtUserTemplates" })
                {
                    if (org[list] == null) org[list] = new JArray();
                }
            }
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
        }

        public void Start()
        {
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    Serve(context);
                }
            });
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve(HttpListenerContext context)
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            Answer answer;
            try
            {
                lock (gate)
                {
                    answer = Route(context.Request, body);
                }
            }
            catch (Exception ex)
            {
                answer = new Answer(400, new JObject { ["errorCode"] = "400", ["errors"] = new JArray(new JObject { ["errorMsg"] = ex.Message }) });
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer.Text);
            context.Response.StatusCode = answer.Code;
            context.Response.ContentType = answer.Type;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private class Answer
        {
            public int Code;
            public string Text;
            public string Type = "application/json";
            public Answer(int code, JToken json) { Code = code; Text = json.ToString(); }
        }

        private JArray Organizations => (JArray)data["organizations"];

        private Answer Route(HttpListenerRequest request, string body)
        {
            string method = request.HttpMethod;
            string[] path = request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            string route = string.Join("/", path);

            if (path.Length == 0)
            {
                return new Answer(200, "") { Text = "<html><head><title>OmniVista</title></head><body><h1>OmniVista stand-in</h1><p>This is the OmniVista stand-in of the Switch Provisioning Tool.</p></body></html>", Type = "text/html" };
            }
            if (method == "POST" && route == "api/login") return OVLogin(JObject.Parse(body));
            if (method == "POST" && route == "api/user/signin") return C10SignIn(JObject.Parse(body));
            if (method == "POST" && route == "api/user/signin/googleAuthenticator/verify") return C10Verify(JObject.Parse(body));

            string authorization = request.Headers["Authorization"] ?? "";
            string token = authorization.StartsWith("Bearer ") ? authorization.Substring(7) : "";
            JObject user;
            if (!sessions.TryGetValue(token, out user))
            {
                return new Answer(401, new JObject { ["errorCode"] = "401", ["errorDetails"] = "The access token is missing, invalid or expired" });
            }
            JToken json = body.Trim() == "" ? null : JToken.Parse(body);
            if (path.Length >= 3 && path[1] == "organizations")
            {
                JObject org = Organizations.Children<JObject>().FirstOrDefault(o => (string)o["id"] == path[2]);
                if (org == null || !OrganizationsOf(user).Contains(path[2]))
                {
                    return C10Error(403, "No access to organization " + path[2]);
                }
                return C10Organization(method, path.Skip(3).ToArray(), json, org);
            }
            switch (method + " " + route)
            {
                case "GET api/logout":
                case "POST api/user/signout":
                    sessions.Remove(token);
                    return new Answer(200, new JObject { ["status"] = "200", ["message"] = "Logged out" });
                case "GET api/preferredInfo/inactivityTimeout":
                    if ((bool?)user["passwordExpired"] == true)
                    {
                        return new Answer(403, new JObject { ["errorCode"] = "403", ["errorMsg"] = "password-expired" });
                    }
                    return new Answer(200, new JObject { ["response"] = new JObject { ["inactivityTimeout"] = (int?)data["inactivityTimeout"] ?? 30 } });
                case "GET api/user/authSetting":
                    return C10AuthSetting(user);
                case "GET api/devices":
                    return new Answer(200, new JObject
                    {
                        ["response"] = new JArray(data["ovDevices"].Select(d => new JObject
                        {
                            ["others"] = new JObject { ["ChassisName"] = d["modelName"], ["serialNumber"] = new JArray(new JObject { ["chassisSerialNumber"] = d["serialNumber"] }) },
                            ["status"] = d["status"],
                            ["licenseType"] = d["licenseType"],
                            ["version"] = d["version"]
                        }))
                    });
                case "POST api/inventory/license/devices":
                    return new Answer(200, new JObject
                    {
                        ["response"] = new JObject
                        {
                            ["licensedList"] = new JArray(data["ovDevices"].Select(d => new JObject
                            {
                                ["modelName"] = d["modelName"],
                                ["serialNumber"] = d["serialNumber"],
                                ["deviceStatus"] = d["status"],
                                ["deviceCategory"] = d["licenseType"],
                                ["currentSwVer"] = d["version"]
                            }))
                        }
                    });
            }
            if (path.Length == 5 && path[1] == "msps")
            {
                if (method == "GET" && (string)user["msp"] == path[2])
                {
                    return new Answer(200, new JObject { ["status"] = "200", ["data"] = new JArray(Organizations.Where(o => OrganizationsOf(user).Contains((string)o["id"])).Select(o => new JObject { ["name"] = o["name"], ["id"] = o["id"] })) });
                }
                return C10Error(403, "No access to MSP " + path[2]);
            }
            if (path.Length >= 3 && path[1] == "provisioning")
            {
                return OVProvisioning(method, path.Skip(2).ToArray(), request.QueryString["templateName"], json);
            }
            return new Answer(404, new JObject { ["errorCode"] = "404", ["errorDetails"] = "No such call: " + method + " " + route });
        }

        // ---------------------------------------------------------------- sign-in

        private string NewSession(JObject user)
        {
            string token = Guid.NewGuid().ToString("N");
            sessions[token] = user;
            return token;
        }

        private Answer OVLogin(JObject body)
        {
            JObject user = data["ovUsers"].Children<JObject>().FirstOrDefault(u => (string)u["userName"] == (string)body["userName"] && (string)u["password"] == (string)body["password"]);
            if (user == null)
            {
                return new Answer(401, new JObject { ["errorCode"] = "401", ["errorMsg"] = "Invalid user name or password" });
            }
            return new Answer(200, new JObject { ["accessToken"] = NewSession(user) });
        }

        private Answer C10SignIn(JObject body)
        {
            JObject user = data["c10Users"].Children<JObject>().FirstOrDefault(u => (string)u["email"] == (string)body["email"] && (string)u["password"] == (string)body["password"]);
            if (user == null)
            {
                return C10Error(401, "Invalid email or password");
            }
            bool twoFactor = !string.IsNullOrEmpty((string)user["twoFactorToken"]);
            return new Answer(200, new JObject
            {
                // with two-factor authentication on, the access token comes from the verification
                ["access_token"] = twoFactor ? "" : NewSession(user),
                ["data"] = new JObject { ["isTwoFAEnabled"] = twoFactor, ["userId"] = user["email"] }
            });
        }

        private Answer C10Verify(JObject body)
        {
            JObject user = data["c10Users"].Children<JObject>().FirstOrDefault(u => (string)u["email"] == (string)body["id"]);
            if (user == null || string.IsNullOrEmpty((string)user["twoFactorToken"]) || (string)user["twoFactorToken"] != (string)body["token"])
            {
                return C10Error(401, "Invalid token");
            }
            return new Answer(200, new JObject { ["access_token"] = NewSession(user) });
        }

        private Answer C10AuthSetting(JObject user)
        {
            JObject role = new JObject { ["id"] = "role-" + user["email"] };
            if ((string)user["level"] == "ORG")
            {
                JToken org = Organizations.First(o => (string)o["id"] == (string)user["organization"]);
                role["organization"] = new JObject { ["id"] = org["id"], ["name"] = org["name"] };
            }
            else
            {
                role["msp"] = new JObject { ["id"] = user["msp"] };
            }
            return new Answer(200, new JObject { ["status"] = "200", ["data"] = new JObject { ["level"] = user["level"], ["role"] = role } });
        }

        private static List<string> OrganizationsOf(JObject user)
        {
            if ((string)user["level"] == "ORG") return new List<string> { (string)user["organization"] };
            return user["organizations"]?.Values<string>().ToList() ?? new List<string>();
        }

        // ---------------------------------------------------------------- OV: provisioning

        private static List<string> Variables(string commands)
        {
            return Regex.Matches(commands ?? "", @"\$([A-Za-z0-9_-]+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
        }

        private static JObject Named(JToken list, string name, string key = "name")
        {
            return list.Children<JObject>().FirstOrDefault(t => (string)t[key] == name);
        }

        // The answer of an OV create or update
        private static Answer OVPosted(int code, string message)
        {
            bool success = code == 200 || code == 201;
            return new Answer(code, new JObject
            {
                ["statusCode"] = code.ToString(),
                ["status"] = success ? (code == 201 ? "CREATED" : "OK") : "ERROR",
                ["response"] = new JObject { ["translated"] = new JObject { ["statusTranslated"] = success ? "SUCCESS" : "FAILURE", ["messageTranslated"] = message } }
            });
        }

        private static Answer OVDeleted(JArray list, IEnumerable<string> names, string key, string what, int failure = 404)
        {
            List<JObject> found = names.Select(n => Named(list, n, key)).ToList();
            if (found.Count == 0 || found.Contains(null))
            {
                return new Answer(failure, new JObject { ["statusCode"] = failure.ToString(), ["status"] = "NOT_FOUND", ["response"] = new JObject { ["message"] = new JObject { ["code"] = what.ToUpper().Replace(' ', '_') + "_NOT_FOUND" } } });
            }
            found.ForEach(t => t.Remove());
            return new Answer(200, new JObject { ["statusCode"] = "200", ["status"] = "OK", ["response"] = new JObject { ["code"] = 200, ["message"] = "Deleted successfully." } });
        }

        private Answer OVProvisioning(string method, string[] path, string templateName, JToken body)
        {
            JArray templates = (JArray)data["switchTemplates"];
            JArray valueMappings = (JArray)data["valueMappings"];
            JArray users = (JArray)data["managementUserTemplates"];
            JArray rules = (JArray)data["rules"];
            string call = method + " " + string.Join("/", path);

            if (path[0] == "template" && path.Length == 1 || call == "DELETE template/switch")
            {
                if (method == "GET")
                {
                    return new Answer(200, new JObject { ["response"] = new JObject { ["data"] = new JArray(templates.Select(t => new JObject { ["name"] = t["name"], ["commandString"] = t["commandString"] })) } });
                }
                if (method == "DELETE")
                {
                    return OVDeleted(templates, body.Values<string>(), "name", "template");
                }
                JObject template = Named(templates, (string)body["name"]);
                if (method == "POST")
                {
                    if (string.IsNullOrEmpty((string)body["name"])) return OVPosted(400, "The template needs a name");
                    if (template != null) return OVPosted(409, "Template " + body["name"] + " exists already");
                    templates.Add(new JObject { ["name"] = body["name"], ["commandString"] = body["commandString"] });
                    return OVPosted(201, "Template " + body["name"] + " created");
                }
                if (template == null) return OVPosted(404, "Template " + body["name"] + " does not exist");
                template["commandString"] = body["commandString"];
                return OVPosted(200, "Template " + body["name"] + " updated");
            }
            if (call == "GET template/variables")
            {
                return new Answer(200, new JObject { ["response"] = new JObject { ["data"] = new JArray(Variables((string)Named(templates, templateName)?["commandString"])) } });
            }
            if (call == "GET template/valuemappings")
            {
                JObject template = Named(templates, templateName);
                JArray names = new JArray(valueMappings.Where(v => (string)v["templateName"] == templateName).Select(v => v["name"]));
                string status = template == null ? "FAILURE" : names.Count > 0 ? "SUCCESS" : "NOTHING";
                // NOTHING lists the variables that still want a value mapping
                JArray list = status == "NOTHING" ? new JArray(Variables((string)template["commandString"])) : names;
                return new Answer(200, new JObject
                {
                    ["data"] = new JObject { ["response"] = names },
                    ["response"] = new JObject { ["status"] = status, ["data"] = list }
                });
            }
            if (path[0] == "template" && path[1] == "rule")
            {
                if (method == "GET")
                {
                    return new Answer(200, new JObject { ["data"] = new JObject { ["response"] = new JArray(rules.Select(r => r.DeepClone())) } });
                }
                if (method == "DELETE")
                {
                    return OVDeleted(rules, body.Values<string>(), "instanceid", "rule");
                }
                string problem = RuleProblem(body);
                JObject rule = Named(rules, (string)body["instanceid"], "instanceid");
                if (method == "POST")
                {
                    if (Named(rules, (string)body["serialOrMac"], "serialOrMac") != null) problem = "A rule for " + body["serialOrMac"] + " exists already";
                    if (problem != null) return OVPosted(400, problem);
                    int id = rules.Select(r => (int)r["instanceid"]).DefaultIfEmpty(0).Max() + 1;
                    rules.Add(new JObject
                    {
                        ["instanceid"] = id.ToString(),
                        ["serialOrMac"] = body["serialOrMac"],
                        ["status"] = "PENDING",
                        ["provisioningTemplate"] = body["provisioningTemplate"],
                        ["valueMapping"] = body["valueMapping"],
                        ["mgmtUsersTemplate"] = body["mgmtUsersTemplate"]
                    });
                    return OVPosted(201, "Rule for " + body["serialOrMac"] + " created");
                }
                if (rule == null) problem = "Rule " + body["instanceid"] + " does not exist";
                if (problem != null) return OVPosted(404, problem);
                foreach (string key in new[] { "serialOrMac", "provisioningTemplate", "valueMapping", "mgmtUsersTemplate" }) rule[key] = body[key];
                return new Answer(200, new JObject { ["statusCode"] = "200", ["status"] = "OK", ["response"] = rule.DeepClone() });
            }
            if (path[0] == "template" && path.Length == 2 && method == "GET")
            {
                JObject template = Named(templates, path[1]);
                return new Answer(template == null ? 404 : 200, new JObject { ["data"] = new JObject { ["response"] = template?.DeepClone() } });
            }
            if (path[0] == "valuemapping")
            {
                if (method == "GET")
                {
                    // an unknown value mapping is an empty one
                    return new Answer(200, new JObject { ["data"] = new JObject { ["response"] = Named(valueMappings, path.Length > 1 ? path[1] : null)?.DeepClone() ?? new JObject() } });
                }
                if (method == "DELETE")
                {
                    return OVDeleted(valueMappings, body.Values<string>(), "name", "value mapping", 500);
                }
                JObject mapping = Named(valueMappings, (string)body["name"]);
                bool templateExists = Named(templates, (string)body["templateName"]) != null;
                if (method == "POST")
                {
                    if (!templateExists) return OVPosted(404, "Template " + body["templateName"] + " does not exist");
                    if (mapping != null) return OVPosted(409, "Value mapping " + body["name"] + " exists already");
                    valueMappings.Add(new JObject { ["name"] = body["name"], ["templateName"] = body["templateName"], ["valueMapping"] = body["valueMapping"] ?? new JObject() });
                    return OVPosted(201, "Value mapping " + body["name"] + " created");
                }
                if (mapping == null || !templateExists)
                {
                    return new Answer(404, new JObject { ["status"] = "FAILURE", ["errorResponse"] = new JObject { ["errorKey"] = "VALUE_MAPPING_NOT_FOUND", ["errorDescription"] = "Value mapping " + body["name"] + " of template " + body["templateName"] + " does not exist" } });
                }
                mapping["valueMapping"] = body["valueMapping"] ?? new JObject();
                return new Answer(200, new JObject { ["status"] = "SUCCESS", ["response"] = new JObject { ["status"] = "SUCCESS", ["messageTranslated"] = new JObject { ["translated"] = "Value mapping " + body["name"] + " updated" } } });
            }
            if (path[0] == "mgmtuserstemplate")
            {
                if (method == "GET" && path.Length == 1)
                {
                    return new Answer(200, new JObject { ["data"] = new JObject { ["response"] = new JArray(users.Select(u => u.DeepClone())) } });
                }
                if (method == "GET")
                {
                    JObject found = Named(users, path[1]);
                    return new Answer(found == null ? 404 : 200, new JObject { ["response"] = new JObject { ["data"] = found?.DeepClone() } });
                }
                if (method == "DELETE")
                {
                    return OVDeleted(users, body.Values<string>(), "name", "management user template");
                }
                JObject template = Named(users, (string)body["name"]);
                if (method == "POST")
                {
                    if (string.IsNullOrEmpty((string)body["name"])) return OVPosted(400, "The template needs a name");
                    if (template != null) return OVPosted(409, "Management user template " + body["name"] + " exists already");
                    users.Add(body.DeepClone());
                    return OVPosted(201, "Management user template " + body["name"] + " created");
                }
                if (template == null) return OVPosted(404, "Management user template " + body["name"] + " does not exist");
                template.Replace(body.DeepClone());
                return OVPosted(200, "Management user template " + body["name"] + " updated");
            }
            return new Answer(404, new JObject { ["statusCode"] = "404", ["status"] = "NOT_FOUND", ["response"] = new JObject { ["message"] = "No such call: " + call } });
        }

        // Why an OV rule can't be saved, or null
        private string RuleProblem(JToken rule)
        {
            JObject template = Named(data["switchTemplates"], (string)rule["provisioningTemplate"]);
            string mapping = (string)rule["valueMapping"];
            string user = (string)rule["mgmtUsersTemplate"];
            if (template == null) return "Template " + rule["provisioningTemplate"] + " does not exist";
            if (!string.IsNullOrEmpty(mapping) && (string)Named(data["valueMappings"], mapping)?["templateName"] != (string)template["name"]) return "Value mapping " + mapping + " of template " + template["name"] + " does not exist";
            if (!string.IsNullOrEmpty(user) && Named(data["managementUserTemplates"], user) == null) return "Management user template " + user + " does not exist";
            return null;
        }

        // ---------------------------------------------------------------- C10: one organization

        private static Answer C10Error(int code, string details)
        {
            return new Answer(code, new JObject { ["errorCode"] = code.ToString(), ["errorDetails"] = details, ["errorMsg"] = details, ["errors"] = new JArray(new JObject { ["errorMsg"] = details }) });
        }

        private static Answer C10Done(int code, string message, JToken result = null)
        {
            return new Answer(code, new JObject { ["status"] = code.ToString(), ["message"] = message, ["data"] = result });
        }

        // Deletes {"names": [...]}: 200 all, 207 some, 404 none
        private static Answer C10Deleted(JArray list, JToken body, string what)
        {
            List<string> names = body["names"].Values<string>().ToList();
            List<JObject> found = names.Select(n => Named(list, n)).Where(t => t != null).ToList();
            found.ForEach(t => t.Remove());
            if (found.Count == 0) return C10Error(404, "No " + what + " found");
            return C10Done(found.Count == names.Count ? 200 : 207, found.Count + " of " + names.Count + " " + what + "(s) deleted");
        }

        private Answer C10Organization(string method, string[] path, JToken body, JObject org)
        {
            JArray devices = (JArray)org["devices"];
            JArray templates = (JArray)org["switchTemplates"];
            JArray valueMappings = (JArray)org["valueMappings"];
            JArray users = (JArray)org["mgmtUserTemplates"];
            string call = method + " " + string.Join("/", path);

            if (call == "GET sites/devices")
            {
                return C10Done(200, "OK", new JArray(devices.Select(d => new JObject
                {
                    ["id"] = d["id"],
                    ["modelName"] = d["modelName"],
                    ["name"] = d["name"],
                    ["serialNumber"] = d["serialNumber"],
                    ["deviceStatus"] = d["deviceStatus"],
                    ["deviceFamily"] = d["deviceFamily"],
                    ["currentSwVer"] = d["currentSwVer"],
                    ["site"] = new JObject { ["id"] = d["siteId"] },
                    ["physicalLocation"] = d["physicalLocation"],
                    ["managementMode"] = d["managementMode"]
                })));
            }
            if (method == "PUT" && path.Length == 4 && path[0] == "sites" && path[2] == "devices")
            {
                JObject device = devices.Children<JObject>().FirstOrDefault(d => (string)d["id"] == path[3] && (string)d["siteId"] == path[1]);
                if (device == null) return C10Error(404, "Device " + path[3] + " not found in site " + path[1]);
                string template = (string)body["provisioningTemplate"], mapping = (string)body["valueMappingTemplate"], user = (string)body["mgmtUsersTemplate"];
                if (!string.IsNullOrEmpty(template) && Named(templates, template) == null) return C10Error(400, "Switch template " + template + " does not exist");
                if (!string.IsNullOrEmpty(mapping) && (string)Named(valueMappings, mapping)?["provisioningTemplateName"] != template) return C10Error(400, "Value mapping " + mapping + " of switch template " + template + " does not exist");
                if (!string.IsNullOrEmpty(user) && Named(users, user) == null) return C10Error(400, "Management user template " + user + " does not exist");
                device["name"] = body["name"];
                device["physicalLocation"] = body["physicalLocation"];
                device["managementMode"] = body["managementMode"];
                device["template"] = template;
                device["valueMapping"] = mapping;
                device["mgmtUserTemplate"] = user;
                return C10Done(200, "Device " + device["name"] + " updated");
            }
            if (call == "GET lan-configuration/provisioning-configurations/results")
            {
                return C10Done(200, "OK", new JArray(devices.Where(d => !string.IsNullOrEmpty((string)d["template"])).Select(d => new JObject
                {
                    ["deviceName"] = d["name"],
                    ["serialNumber"] = d["serialNumber"],
                    ["status"] = d["provisioningStatus"] ?? "PENDING",
                    ["template"] = d["template"],
                    ["valueMapping"] = d["valueMapping"],
                    ["mgmtUserTemplate"] = d["mgmtUserTemplate"]
                })));
            }
            if (path.Length < 2 || path[0] != "lan-configuration")
            {
                return C10Error(404, "No such call: " + call);
            }
            string name = path.Length > 2 ? path[2] : null;
            switch (path[1])
            {
                case "switch-config-templates":
                    JObject template = Named(templates, name ?? (string)body?["data"]?["name"]);
                    if (path.Length == 4 && path[3] == "value-mappings" && method == "GET")
                    {
                        if (template == null) return new Answer(404, new JObject { ["errorCode"] = "404", ["errorDetails"] = "Switch template " + name + " does not exist", ["data"] = new JArray() });
                        return C10Done(200, "OK", new JArray(valueMappings.Where(v => (string)v["provisioningTemplateName"] == name).Select(v => new JObject { ["name"] = v["name"], ["params"] = v["params"] })));
                    }
                    if (method == "GET" && name == null) return C10Done(200, "OK", new JArray(templates.Select(t => t.DeepClone())));
                    if (method == "DELETE") return C10Deleted(templates, body, "switch template");
                    if (method == "POST")
                    {
                        if (string.IsNullOrEmpty((string)body["data"]["name"])) return C10Error(400, "The switch template needs a name");
                        if (template != null) return C10Error(409, "Switch template " + template["name"] + " exists already");
                        templates.Add(new JObject { ["name"] = body["data"]["name"], ["details"] = body["data"]["details"], ["templateType"] = body["data"]["templateType"] });
                        return C10Done(201, "Switch template " + body["data"]["name"] + " created");
                    }
                    if (template == null) return C10Error(404, "Switch template " + name + " does not exist");
                    if (method == "GET") return C10Done(200, "OK", template.DeepClone());
                    template["details"] = body["data"]["details"];
                    return C10Done(200, "Switch template " + name + " updated");
                case "value-mappings":
                    if (method == "DELETE") return C10Deleted(valueMappings, body, "value mapping");
                    JObject mapping = Named(valueMappings, name ?? (string)body["data"]["name"]);
                    if (method == "POST")
                    {
                        string templateName = (string)body["data"]["provisioningTemplateName"];
                        if (Named(templates, templateName) == null) return C10Error(404, "Switch template " + templateName + " does not exist");
                        if (mapping != null) return C10Error(409, "Value mapping " + mapping["name"] + " exists already");
                        valueMappings.Add(new JObject { ["name"] = body["data"]["name"], ["provisioningTemplateName"] = templateName, ["params"] = body["data"]["params"] ?? new JObject() });
                        return C10Done(201, "Value mapping " + body["data"]["name"] + " created");
                    }
                    if (mapping == null || method != "PUT") return C10Error(404, "Value mapping " + name + " does not exist");
                    // only the switch template's variables are parameters
                    List<string> variables = Variables((string)Named(templates, (string)mapping["provisioningTemplateName"])?["details"]);
                    mapping["params"] = new JObject(((JObject)body["data"]["params"]).Properties().Where(p => variables.Contains(p.Name)));
                    return C10Done(200, "Value mapping " + name + " updated");
                case "mgmt-user-templates":
                    if (method == "DELETE") return C10Deleted(users, body, "management user template");
                    if (method == "GET" && name == null) return C10Done(200, "OK", new JArray(users.Select(u => u.DeepClone())));
                    JObject userTemplate = Named(users, name ?? (string)body["data"]["name"]);
                    if (method == "POST")
                    {
                        if (string.IsNullOrEmpty((string)body["data"]["name"])) return C10Error(400, "The management user template needs a name");
                        if (userTemplate != null) return C10Error(409, "Management user template " + userTemplate["name"] + " exists already");
                        users.Add(body["data"].DeepClone());
                        return C10Done(201, "Management user template " + body["data"]["name"] + " created");
                    }
                    if (userTemplate == null) return C10Error(404, "Management user template " + name + " does not exist");
                    if (method == "GET") return C10Done(200, "OK", userTemplate.DeepClone());
                    JObject updated = (JObject)body["data"].DeepClone();
                    updated["name"] = name;
                    userTemplate.Replace(updated);
                    return C10Done(200, "Management user template " + name + " updated");
            }
            return C10Error(404, "No such call: " + call);
        }
    }
}
