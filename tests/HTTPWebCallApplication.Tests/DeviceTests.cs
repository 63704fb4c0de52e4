/*
 * Drives the Devices and Provisioning Rules tabs of the main window through the App harness. Each
 * test runs against a fresh server on its own port, with one of the flavours ov2500, ovcirrus4 or
 * ovcirrus10. Most tests first call Ready, which logs in and loads the inventory. They then click
 * buttons, answer the device dialog through OnDialog handlers, and wait with Until or Message for
 * the status bar, a grid's data source or a message box. SaveRule and Rules are shared steps:
 * SaveRule queues the answer for the next device dialog, and Rules reloads the rules grid and
 * waits for its new data source.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace HTTPWebCallApplication.Tests
{
    // The Devices and Provisioning Rules tabs' jobs
    public class DeviceTests
    {
        /// <summary>
        /// The seed data is expected to give two devices for each flavour. After sorting, the first
        /// row is T1000001 for both OV flavours and C1000001 for ovcirrus10.
        /// </summary>
        [Theory]
        [InlineData("ov2500", "T1000001")]
        [InlineData("ovcirrus4", "T1000001")]
        [InlineData("ovcirrus10", "C1000001")]
        public void Lists_the_devices_sorted_by_serial_number(string flavour, string first) => App.Run(async app =>
        {
            await app.Ready(flavour);
            app.Click("btnGetDevices");
            // Clicks are posted rather than run at once, so the grid is read only after the status
            // bar reports the load.
            await app.Until(() => app.Status == "Devices loaded", "the devices");
            DataGridView devices = app.Get<DataGridView>("DGVDevices");
            Assert.Equal(2, devices.Rows.Count);
            Assert.Equal(first, devices.Rows[0].Cells["serialNumber"].Value);
        });

        [Fact]
        public void A_failed_device_load_empties_the_grids_and_closes_the_tabs() => App.Run(async app =>
        {
            await app.Ready("ov2500");
            // Port 1 on the loopback address is expected to refuse the connection. The final slash
            // stops the URL from being rejected as invalid before any request is sent.
            app.Type("txtUrl", "http://127.0.0.1:1/");
            app.Click("btnGetDevices");
            await app.Message("Error getting data: Error while getting data");
            // After the failure both grids lose their data source and Get Devices is disabled
            // again, which is the state the test expects before a new login.
            Assert.Null(app.Get<DataGridView>("DGVDevices").DataSource);
            Assert.Null(app.Get<DataGridView>("DGVProvisioning").DataSource);
            Assert.False(app.Get<Button>("btnGetDevices").Enabled);
        });

        [Fact]
        public void Filter_keeps_the_rows_that_hold_the_text_and_escapes_wildcards() => App.Run(async app =>
        {
            await app.Ready("ov2500");
            DataGridView devices = app.Get<DataGridView>("DGVDevices");
            // Setting Text raises TextChanged at once, so the grid is checked with no wait. Single
            // fails unless exactly T2000002 is left.
            app.Type("txtFilterDevices", "OS6860");
            Assert.Equal("T2000002", devices.Rows.Cast<DataGridViewRow>().Single().Cells["serialNumber"].Value);
            // Read as a wildcard or a character class, '%' and '[T]' would each match both rows,
            // since both serials start with T. Zero rows shows they are matched as plain text.
            app.Type("txtFilterDevices", "%");
            Assert.Equal(0, devices.Rows.Count);
            app.Type("txtFilterDevices", "[T]");
            Assert.Equal(0, devices.Rows.Count);
            // An empty filter brings back both rows.
            app.Type("txtFilterDevices", "");
            Assert.Equal(2, devices.Rows.Count);
        });

        // Answers the device dialog: the serial number (when it is free), template, value mapping and management user, then Save
        private static void SaveRule(App app, string serial, string template, string valueMapping)
        {
            // The watcher removes the handler when a form of type "device" shows, so each call
            // answers exactly one dialog. If an Assert in the handler throws, the watcher adds
            // "handler of device failed" to Messages and closes the form, and the test's next wait
            // times out listing it.
            app.OnDialog("device", async form =>
            {
                TextBox serialNr = App.Get<TextBox>(form, "txtSerialNr");
                // The box is read-only when an existing rule is edited. Then nothing is typed, and
                // the assert checks that the dialog shows that rule's serial.
                if (!serialNr.ReadOnly) serialNr.Text = serial;
                Assert.Equal(serial, serialNr.Text);
                ComboBox templates = App.Get<ComboBox>(form, "cbSwitchTemplate"), mappings = App.Get<ComboBox>(form, "cbValueMapping");
                App.Choose(templates, template);
                if (valueMapping != null)
                {
                    // The mapping list is filled after the template is chosen and may lag behind
                    // it. Choose on an absent entry would set SelectedIndex to -1, so the wait
                    // comes first.
                    await app.Until(() => mappings.Enabled && mappings.FindStringExact(valueMapping) >= 0, "the template's value mappings");
                    App.Choose(mappings, valueMapping);
                }
                else
                {
                    // A null mapping stands for a template without value mappings, which the
                    // dialog shows by disabling the box.
                    await app.Until(() => !mappings.Enabled, "the template without value mappings");
                }
                App.Choose(App.Get<ComboBox>(form, "CBMgtTemplate"), "admins");
                await Task.Delay(300);
                App.Click(App.Get<Button>(form, "btnSave"));
            });
        }

        /// <summary>
        /// Reloads the rules grid and returns it once it holds a new data source.
        /// </summary>
        private static async Task<DataGridView> Rules(App app)
        {
            // A dialog or message box still open from an earlier step would keep the main window
            // from taking the click.
            await app.Idle();
            DataGridView rules = app.Get<DataGridView>("DGVProvisioning");
            // The reload is detected by reference: any new data source object counts, even if it
            // holds the same rows.
            object before = rules.DataSource;
            app.Click("btnGetProvisioningRules");
            await app.Until(() => rules.DataSource != before, "the rules");
            return rules;
        }

        [Theory]
        [InlineData("ov2500")]
        [InlineData("ovcirrus4")]
        public void Creates_a_rule_for_the_chosen_device(string flavour) => App.Run(async app =>
        {
            await app.Ready(flavour);
            // With the device's row selected, Create Rule opens the dialog for that device.
            // SaveRule queues the answer before the click opens it.
            app.SelectRow("DGVDevices", "serialNumber", "T2000002");
            SaveRule(app, "T2000002", "Access", "access-1");
            app.Click("btnDeviceCreateProvRule");
            await app.Message("Response: Result code: 201");
            // Single with the serial predicate fails if the new rule is missing or is listed
            // twice.
            DataGridViewRow rule = (await Rules(app)).Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Serial Number"].Value == "T2000002");
            Assert.Equal("access-1", rule.Cells["Value Mapping"].Value);
            Assert.Equal("admins", rule.Cells["Mgt User Template"].Value);
        });

        [Fact]
        public void A_template_without_value_mappings_can_not_be_saved() => App.Run(async app =>
        {
            await app.Ready("ov2500");
            Form dialog = null;
            // Only the template is chosen and Save is never clicked, so the dialog stays open for
            // the assertions.
            app.OnDialog("device", form =>
            {
                dialog = form;
                App.Choose(App.Get<ComboBox>(form, "cbSwitchTemplate"), "Core");
            });
            app.Click("btnNewDeviceRule");
            // Choosing "Core" raises a warning box, which the watcher answers with OK, and Save
            // stays disabled.
            await app.Message("Value Mapping Warning: No Value Mappings configured for this template");
            Assert.False(App.Get<Button>(dialog, "btnSave").Enabled);
            dialog.Close();
        });

        /// <summary>
        /// The serial column's header differs by flavour, "Serial Number" or "SerialNumber". Each
        /// case expects exactly one seeded rule.
        /// </summary>
        [Theory]
        [InlineData("ov2500", "Serial Number", "T1000001")]
        [InlineData("ovcirrus10", "SerialNumber", "C1000001")]
        public void Lists_the_rules(string flavour, string column, string serial) => App.Run(async app =>
        {
            await app.Ready(flavour);
            DataGridViewRow rule = (await Rules(app)).Rows.Cast<DataGridViewRow>().Single();
            Assert.Equal(serial, rule.Cells[column].Value);
            // Only the ovcirrus10 grid has ID and name columns.
            if (flavour == "ovcirrus10")
            {
                Assert.Equal("dev1", rule.Cells["ID"].Value);
                Assert.Equal("core-1", rule.Cells["name"].Value);
            }
        });

        [Theory]
        [InlineData("ov2500")]
        [InlineData("ovcirrus4")]
        public void New_rule_posts_it(string flavour) => App.Run(async app =>
        {
            await app.Ready(flavour);
            // No device is selected, so the serial box is free and SaveRule types T3000003.
            // "Plain" is expected to have no value mappings.
            SaveRule(app, "T3000003", "Plain", null);
            app.Click("btnNewDeviceRule");
            await app.Message("Response: Result code: 201");
            // Contains is used rather than Single because the seeded rule stays in the list.
            Assert.Contains((await Rules(app)).Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["Serial Number"].Value == "T3000003");
        });

        [Fact]
        public void Cirrus10_new_and_delete_rule_are_not_yet_available() => App.Run(async app =>
        {
            await app.Ready("ovcirrus10");
            app.Click("btnNewDeviceRule");
            await app.Message("Not available: This feature is not yet available for OVC10.");
            // Clearing stops the second wait from being met by the first, identical message.
            app.Messages.Clear();
            app.SelectRow("DGVProvisioning", "SerialNumber", "C1000001");
            app.Click("btnDeleteDeviceRule");
            await app.Message("Not available: This feature is not yet available for OVC10.");
        });

        // Edit Rule shows the rule's value mapping, on the first template and on a later one, and keeps it on Save
        [Theory]
        [InlineData("ov2500", "Serial Number", "T1000001", "Value Mapping")]
        [InlineData("ovcirrus10", "SerialNumber", "C1000001", "valueMapping")]
        public void Edit_rule_shows_and_keeps_its_value_mapping_on_any_template(string flavour, string column, string serial, string valueMapping) => App.Run(async app =>
        {
            // Makes three edits on one rule. The first shows and keeps its seeded access-1
            // mapping, the second moves the rule to Distribution with distribution-2, and the
            // third checks that the later template still shows distribution-2.
            await app.Ready(flavour);
            // Answers the dialog: the value mapping shown, then Save
            void ShowsAndSaves(string shown) => app.OnDialog("device", async form =>
            {
                ComboBox mappings = App.Get<ComboBox>(form, "cbValueMapping");
                await app.Until(() => mappings.FindStringExact(shown) >= 0, "the rule's template's value mappings");
                Assert.True(mappings.Enabled);
                Assert.Equal(shown, mappings.Text);
                App.Click(App.Get<Button>(form, "btnSave"));
            });
            // Opens the dialog on the rule, waits for the 200 answer and the reloaded grid, and
            // then checks the mapping the rule now holds.
            async Task Edit(string kept)
            {
                // Drops the previous round's "Result code: 200" so it can't satisfy this round's
                // wait.
                app.Messages.Clear();
                app.SelectRow("DGVProvisioning", column, serial);
                DataGridView rules = app.Get<DataGridView>("DGVProvisioning");
                // Captured before the click so that the reload after Save can be told apart from
                // the grid as it was.
                object before = rules.DataSource;
                app.Click("btnEditDevice");
                await app.Message("Response: Result code: 200");
                await app.Until(() => rules.DataSource != before, "the rules");
                DataGridViewRow rule = rules.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[column].Value == serial);
                Assert.Equal(kept, rule.Cells[valueMapping].Value);
                // The next round's click would not reach the main window while a message box is
                // still open.
                await app.Idle();
            }
            ShowsAndSaves("access-1");
            await Edit("access-1");
            // SaveRule finds the serial box read-only here, so it only checks the serial and then
            // picks the new template and mapping.
            SaveRule(app, serial, "Distribution", "distribution-2");
            await Edit("distribution-2");
            ShowsAndSaves("distribution-2");
            await Edit("distribution-2");
        });

        [Fact]
        public void Rule_dialog_with_the_server_gone_shows_the_error_and_stays_open() => App.Run(async app =>
        {
            await app.Ready("ov2500");
            Form dialog = null;
            app.OnDialog("device", async form =>
            {
                dialog = form;
                // Waiting for the mapping box makes sure the dialog has loaded the rule before the
                // server goes away.
                await app.Until(() => App.Get<ComboBox>(form, "cbValueMapping").Enabled, "the rule's value mappings");
                // With the server disposed, the request behind Save fails.
                app.Stub.Dispose();
                App.Click(App.Get<Button>(form, "btnSave"));
            });
            app.SelectRow("DGVProvisioning", "Serial Number", "T1000001");
            app.Click("btnEditDevice");
            // Message matches by substring, so this accepts any box captioned "Error" whose text
            // starts with "System.".
            await app.Message("Error: System.");
            // The dialog is expected to stay open after the failed save.
            Assert.True(dialog.Visible);
            app.Messages.Clear();
            // Choosing another template makes the dialog ask the server again, and that request
            // fails the same way.
            App.Choose(App.Get<ComboBox>(dialog, "cbSwitchTemplate"), "Core");
            await app.Message("Error: System.");
            dialog.Close();
        });

        [Fact]
        public void Delete_rule_needs_a_chosen_rule_and_asks_first() => App.Run(async app =>
        {
            await app.Ready("ov2500");
            app.Select("TPProvisioning");
            // With no row selected, the delete must stop at the first warning.
            app.Get<DataGridView>("DGVProvisioning").ClearSelection();
            app.Click("btnDeleteDeviceRule");
            await app.Message("Delete Provisioning Rule: No Provisioning Rule is selected.");
            app.SelectRow("DGVProvisioning", "Serial Number", "T1000001");
            // The watcher now clicks No on the confirmation box, so the rule must remain; Rules
            // reloads the grid to prove it.
            app.AnswerNo = true;
            app.Click("btnDeleteDeviceRule");
            await app.Message("Delete Provisioning Rule: Are you sure");
            Assert.Single((await Rules(app)).Rows);
            app.AnswerNo = false;
            // Rules replaced the data source, so the row is selected again before the real delete.
            app.SelectRow("DGVProvisioning", "Serial Number", "T1000001");
            app.Click("btnDeleteDeviceRule");
            await app.Message("Rule deleted: Result code: OK");
            // Waits for the grid to be reloaded and to become empty after the deletion.
            await app.Until(() => app.Get<DataGridView>("DGVProvisioning").Rows.Count == 0, "the rule to go");
        });

        /// <summary>
        /// Each CSV has one row that is expected to succeed. In ov2500 the other two rows use
        /// template Nope or user nobody; in ovcirrus10 the second row repeats dev2 with template
        /// Nope. All of these are expected to fail.
        /// </summary>
        [Theory]
        [InlineData("ov2500", "serial,template,valuemapping,mgmtuser\nT2000002,Access,access-1,admins\nT3000003,Nope,,admins\nT4000004,Access,access-1,nobody\n", "Success: 1 | Failure: 2")]
        [InlineData("ovcirrus10", "ID,name,SerialNumber,Status,Template,valueMapping,mgmtUserTemplate,siteid,physicalLocation,managementMode\ndev2,edge-1,C2000002,,Access,access-1,admins,site1,,CLOUD\ndev2,edge-1,C2000002,,Nope,,admins,site1,,CLOUD\n", "Success: 1 | Failure: 1")]
        public void Imports_rules_from_a_csv_file(string flavour, string csv, string counts) => App.Run(async app =>
        {
            await app.Ready(flavour);
            // One file is written for each flavour, in the temp folder.
            string file = Path.Combine(Path.GetTempPath(), "rules-" + flavour + ".csv");
            File.WriteAllText(file, csv);
            app.OpenFile(file);
            app.Click("btnImportRules");
            await app.Message("Import: Import finished");
            // The program writes the import's counts to this file in its log folder, and the test
            // reads it after the finish message.
            string result = File.ReadAllText(app.Main.LogFolder + "\\ProvisioningRules_last_import_result.txt");
            Assert.Contains(counts, result);
            await app.Until(() => app.Status == "Provisioning rules loaded", "the rules");
            // The one seeded rule plus the one imported row gives two rows.
            Assert.Equal(2, app.Get<DataGridView>("DGVProvisioning").Rows.Count);
        });

        [Fact]
        public void Import_rules_counts_a_refused_answer_as_a_failure() => App.Run(async app =>
        {
            await app.Ready("ov2500");
            // The typed token is expected to be refused, so the single row counts as a failure.
            app.Type("txtAccessToken", "expired");
            string file = Path.Combine(Path.GetTempPath(), "rules-refused.csv");
            File.WriteAllText(file, "serial,template,valuemapping,mgmtuser\nT2000002,Access,access-1,admins\n");
            app.OpenFile(file);
            app.Click("btnImportRules");
            await app.Message("Import: Import finished");
            Assert.Contains("Success: 0 | Failure: 1", File.ReadAllText(app.Main.LogFolder + "\\ProvisioningRules_last_import_result.txt"));
        });

        [Fact]
        public void Refresh_reloads_devices_templates_users_and_rules() => App.Run(async app =>
        {
            await app.Ready("ov2500");
            string[] grids = { "DGVDevices", "DGVSwitchTemplates", "DGVManagementUser", "DGVProvisioning" };
            object[] before = grids.Select(g => app.Get<DataGridView>(g).DataSource).ToArray();
            app.Click("btnRefresh");
            // Status already reads "Ready" after Ready, so waiting first for it to change stops
            // the next wait from passing at once.
            await app.Until(() => app.Status != "Ready", "the refresh to start");
            await app.Until(() => app.Status == "Ready", "the refresh");
            for (int i = 0; i < grids.Length; i++)
            {
                Assert.NotNull(app.Get<DataGridView>(grids[i]).DataSource);
                // Each of the four grids must get a new data source object, not just a non-null
                // one.
                Assert.NotSame(before[i], app.Get<DataGridView>(grids[i]).DataSource);
            }
        });
    }
}
