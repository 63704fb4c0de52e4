/*
 * Drives the Switch Templates tab, the template dialog, the provisioning tab's Open Template
 * button and the OmniVista browser window. It checks grid rows, message texts, the import results
 * box and the import log file. Templates presses the switch templates button and waits for a new
 * DataSource object; tests that save through the dialog repeat that before-and-after DataSource
 * comparison inline. Names flattens the Name column for list comparisons. Dialogs are answered by
 * OnDialog handlers registered before the click that opens them, and the failure test disposes
 * app.Stub first so that the requests after it fail.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp.WinForms;
using Xunit;

namespace HTTPWebCallApplication.Tests
{
    // The Switch Templates tab's jobs, the template dialog and the OmniVista browser window
    public class TemplateTests
    {
        /// <summary>
        /// Idle comes first so a refresh left over from Ready is not taken as this one. Success is
        /// a different DataSource object, not changed rows.
        /// </summary>
        private static async Task<DataGridView> Templates(App app)
        {
            await app.Idle();
            DataGridView templates = app.Get<DataGridView>("DGVSwitchTemplates");
            object before = templates.DataSource;
            app.Click("btnSwitchTemplates");
            await app.Until(() => templates.DataSource != before, "the switch templates");
            return templates;
        }

        /// <summary>
        /// The cast to string throws if a Name cell holds any other type.
        /// </summary>
        private static string[] Names(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Name"].Value).ToArray();

        [Theory]
        [InlineData("ov2500", new[] { "Access", "Core", "Distribution", "Plain" })]
        [InlineData("ovcirrus4", new[] { "Access", "Core", "Distribution", "Plain" })]
        [InlineData("ovcirrus10", new[] { "Access", "Distribution", "Plain" })]
        public void Lists_the_switch_templates(string flavour, string[] names) => App.Run(async app =>
        {
            await app.Ready(flavour);
            Assert.Equal(names, Names(await Templates(app)));
            // The value mapping combo box is filled from the same list, one item per template.
            Assert.Equal(names.Length, app.Get<ComboBox>("CBvaluemappingswitchtemplate").Items.Count);
        });

        [Theory]
        [InlineData("ov2500", "Result code: 409", "Response: Result code: 201")]
        [InlineData("ovcirrus10", "Result code: 409", "Response: Result code: 201")]
        public void Creates_a_switch_template_whose_name_is_new(string flavour, string taken, string created) => App.Run(async app =>
        {
            await app.Ready(flavour);
            // One dialog is used twice. The first save reuses the taken name Access and must get
            // 409, and the dialog stays open so the name can be changed to Edge and saved again.
            app.OnDialog("Templates", async form =>
            {
                Assert.Equal("", App.Get<TextBox>(form, "txtTemplateData").Text);
                App.Get<TextBox>(form, "txtTemplateName").Text = "Access";
                App.Get<TextBox>(form, "txtTemplateData").Text = "system name $hostname\r\nvlan $vlan";
                App.Click(App.Get<Button>(form, "btnSave"));
                await app.Message(taken);
                App.Get<TextBox>(form, "txtTemplateName").Text = "Edge";
                App.Click(App.Get<Button>(form, "btnSave"));
            });
            object before = app.Get<DataGridView>("DGVSwitchTemplates").DataSource;
            app.Click("btnCreateSwitchTemplate");
            await app.Message(created);
            await app.Until(() => app.Get<DataGridView>("DGVSwitchTemplates").DataSource != before, "the refresh");
            DataGridViewRow edge = app.Get<DataGridView>("DGVSwitchTemplates").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Name"].Value == "Edge");
            // The \r\n typed into the box comes back from the server as \n.
            Assert.Equal("system name $hostname\nvlan $vlan", edge.Cells[1].Value);
        });

        [Theory]
        [InlineData("ov2500", "Template deleted: Result code: OK")]
        [InlineData("ovcirrus4", "Template deleted: Result code: OK")]
        [InlineData("ovcirrus10", "Response: Result code: 200")]
        public void Deletes_the_chosen_switch_template_and_asks_for_one(string flavour, string message) => App.Run(async app =>
        {
            await app.Ready(flavour);
            app.Select("TPSwitchTemplates");
            // With the selection cleared, Delete must answer with a message instead of sending a
            // request.
            app.Get<DataGridView>("DGVSwitchTemplates").ClearSelection();
            app.Click("btnDeleteTemplate");
            await app.Message("Delete Switch Template: No Switch Template is selected.");
            app.SelectRow("DGVSwitchTemplates", "Name", "Plain");
            app.Click("btnDeleteTemplate");
            await app.Message("Delete Switch Template: Are you sure to delete the template Plain");
            await app.Message(message);
            await app.Until(() => !Names(app.Get<DataGridView>("DGVSwitchTemplates")).Contains("Plain"), "the template to go");
        });

        /// <summary>
        /// The commands field is commandString for ov2500 and details for ovcirrus10. The Edge
        /// commands contain escaped quotes, a backslash and a newline, which the check on the grid
        /// must see intact.
        /// </summary>
        [Theory]
        [InlineData("ov2500", "[{\"Name\": \"Edge\", \"commandString\": \"system contact \\\"ops\\\\lab\\\"\\nvlan 10\"}, {\"Name\": \"Access\", \"commandString\": \"vlan 20\"}]")]
        [InlineData("ovcirrus10", "[{\"Name\": \"Edge\", \"details\": \"system contact \\\"ops\\\\lab\\\"\\nvlan 10\"}, {\"Name\": \"Access\", \"details\": \"vlan 20\"}]")]
        public void Imports_switch_templates_from_a_json_file(string flavour, string json) => App.Run(async app =>
        {
            await app.Ready(flavour);
            string file = Path.Combine(Path.GetTempPath(), "templates-" + flavour + ".json");
            File.WriteAllText(file, json);
            app.OpenFile(file);
            app.Click("btnSwitchTemplateImport");
            await app.Message("Import: Import finished");
            // Access already exists, so one template is imported and one fails. The totals appear
            // both in the results box and in the log file.
            Assert.Contains("Success: 1 | Failure: 1", app.Get<RichTextBox>("rtxtSwitchTemplates").Text);
            Assert.Contains("Success: 1 | Failure: 1", File.ReadAllText(app.Main.LogFolder + "\\SwitchTemplates_last_import_result.txt"));
            await app.Until(() => Names(app.Get<DataGridView>("DGVSwitchTemplates")).Contains("Edge"), "the imported template");
            DataGridViewRow edge = app.Get<DataGridView>("DGVSwitchTemplates").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Name"].Value == "Edge");
            Assert.Equal("system contact \"ops\\lab\"\nvlan 10", edge.Cells[1].Value);
        });

        // Import, Delete and a new template with the server gone: each says what went wrong, and the program goes on
        [Theory]
        [InlineData("ov2500", "[{\"Name\": \"Edge\", \"commandString\": \"vlan 10\"}]", "Template not deleted: Something went wrong.")]
        [InlineData("ovcirrus10", "[{\"Name\": \"Edge\", \"details\": \"vlan 10\"}]", "Exception: System.")]
        public void Template_jobs_with_the_server_gone_show_the_error(string flavour, string json, string deleteError) => App.Run(async app =>
        {
            await app.Ready(flavour);
            // Every request from here fails, including the import, the delete and the save.
            app.Stub.Dispose();
            string file = Path.Combine(Path.GetTempPath(), "templates-gone-" + flavour + ".json");
            File.WriteAllText(file, json);
            app.OpenFile(file);
            app.Click("btnSwitchTemplateImport");
            await app.Message("Import: Import finished");
            Assert.Contains("Success: 0 | Failure: 1", app.Get<RichTextBox>("rtxtSwitchTemplates").Text);
            await app.Message("Exception: System.");
            await app.Idle();
            app.SelectRow("DGVSwitchTemplates", "Name", "Plain");
            // Clearing after Idle means the next wait can only match the delete's message.
            app.Messages.Clear();
            app.Click("btnDeleteTemplate");
            await app.Message(deleteError);
            await app.Idle();
            Form dialog = null;
            app.OnDialog("Templates", form =>
            {
                dialog = form;
                App.Get<TextBox>(form, "txtTemplateName").Text = "Edge";
                App.Click(App.Get<Button>(form, "btnSave"));
            });
            app.Click("btnCreateSwitchTemplate");
            await app.Message("Error: System.");
            // A failed save leaves the dialog open, and closing it starts a refresh that fails
            // too.
            Assert.True(dialog.Visible);
            dialog.Close();
            // The status line reads Check logs once that refresh has failed.
            await app.Until(() => app.Status == "Check logs", "the refresh that the closed dialog starts");
        });

        [Theory]
        [InlineData("ov2500", "Serial Number", "T1000001")]
        [InlineData("ovcirrus10", "SerialNumber", "C1000001")]
        public void Opens_the_rules_template_and_saves_an_edit(string flavour, string column, string serial) => App.Run(async app =>
        {
            await app.Ready(flavour);
            app.OnDialog("Templates", form =>
            {
                Assert.Equal("Access", App.Get<TextBox>(form, "txtTemplateName").Text);
                TextBox commands = App.Get<TextBox>(form, "txtTemplateData");
                Assert.StartsWith("system name $hostname\r\nip interface", commands.Text);
                commands.Text += "\r\nvlan 10";
                App.Click(App.Get<Button>(form, "btnSave"));
            });
            // The rule row is found by serial number, and its column header differs by flavour.
            app.SelectRow("DGVProvisioning", column, serial);
            object before = app.Get<DataGridView>("DGVSwitchTemplates").DataSource;
            app.Click("btnOpenTemplate");
            await app.Message("Response: Result code: 200");
            await app.Until(() => app.Get<DataGridView>("DGVSwitchTemplates").DataSource != before, "the refresh");
            DataGridViewRow access = app.Get<DataGridView>("DGVSwitchTemplates").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Name"].Value == "Access");
            // The appended line follows the template's existing last line, vlan 1, and its \r\n is
            // stored as \n.
            Assert.EndsWith("vlan 1\nvlan 10", (string)access.Cells[1].Value);
        });

        [Fact]
        public void Open_template_without_a_chosen_rule_says_none_is_configured() => App.Run(async app =>
        {
            await app.Ready("ov2500");
            app.Select("TPProvisioning");
            // With no rule row chosen, Open Template cannot find a template name and says so.
            app.Get<DataGridView>("DGVProvisioning").ClearSelection();
            app.Click("btnOpenTemplate");
            await app.Message("Template Information: No switchtemplate is configured");
        });

        [Theory]
        [InlineData("ov2500", "admin", "switch", "#/dashboard")]
        [InlineData("ovcirrus4", "admin", "switch", "#/dashboard")]
        [InlineData("ovcirrus10", "org@example.com", "cirrus", "")]
        public void Opens_OmniVista_in_the_browser_window(string flavour, string user, string password, string suffix) => App.Run(async app =>
        {
            // Credentials differ per flavour, so Login is used instead of Ready.
            await app.Login(flavour, user, password);
            ChromiumWebBrowser browser = null;
            app.OnDialog("webbrowser", form => browser = App.Get<ChromiumWebBrowser>(form, "chromeBrowser"));
            app.Click("btnOpenOmniVistaMain");
            // The browser must land on app.Url plus the flavour's suffix; ovcirrus10 adds none.
            await app.Until(() => browser != null && browser.Address == app.Url + suffix, "the OmniVista page");
            Assert.Contains("OmniVista stand-in", browser.PageText);
        });
    }
}
