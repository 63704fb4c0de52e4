/*
 * Drives the running program through two of its tabs and checks the grids and message lines it
 * shows. Each test starts the App harness for one server flavour with Ready, clicks controls by
 * name, and waits with Message or Until rather than fixed delays. Any dialog is answered by an
 * OnDialog handler that is registered before the click that opens it. Reload and ValueMappings
 * read rows only after fresh data has been bound. The failure tests dispose app.Stub partway
 * through and then expect each later request to report an error.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace HTTPWebCallApplication.Tests
{
    // The Management Users and Value Mappings tabs' jobs
    public class MappingTests
    {
        /// <summary>
        /// Waiting for idle first keeps a refresh still running from Ready or an earlier step from
        /// ending the wait. The grid counts as reloaded only once DataSource refers to a different
        /// object than it did before the click, so changed rows alone do not end the wait.
        /// </summary>
        private static async Task<DataGridView> Reload(App app, string grid, string button)
        {
            await app.Idle();
            DataGridView view = app.Get<DataGridView>(grid);
            object before = view.DataSource;
            app.Click(button);
            await app.Until(() => view.DataSource != before, grid);
            return view;
        }

        /// <summary>
        /// Compares each row's cell as text through Convert.ToString. It returns null when no row
        /// matches, which the Until lambdas test for, and SingleOrDefault throws if two rows share
        /// the value.
        /// </summary>
        private static DataGridViewRow Row(DataGridView grid, string column, string value) =>
            grid.Rows.Cast<DataGridViewRow>().SingleOrDefault(r => Convert.ToString(r.Cells[column].Value) == value);

        [Theory]
        [InlineData("ov2500", "snmpadmin")]
        [InlineData("ovcirrus4", "snmpadmin")]
        [InlineData("ovcirrus10", "admin")]
        public void Lists_the_management_user_templates(string flavour, string user) => App.Run(async app =>
        {
            await app.Ready(flavour);
            // Row returns null if no admins row is listed, so a missing template fails here with a
            // null reference rather than with the assertion.
            DataGridViewRow admins = Row(await Reload(app, "DGVManagementUser", "btnManagementUserRefresh"), "Name", "admins");
            // Column 1 is read by index, not by header, so this checks whatever column the grid
            // puts second.
            Assert.Equal(user, admins.Cells[1].Value);
        });

        [Theory]
        [InlineData("ov2500", "managementuser")]
        [InlineData("ovcirrus10", "managementuserovng")]
        public void New_management_user_template_is_created(string flavour, string dialog) => App.Run(async app =>
        {
            await app.Ready(flavour);
            // The empty txtName shows that the dialog opened blank, as it should for a new
            // template rather than for the selected row.
            app.OnDialog(dialog, form =>
            {
                Assert.Equal("", App.Get<TextBox>(form, "txtName").Text);
                App.Get<TextBox>(form, "txtName").Text = "operators";
                App.Get<TextBox>(form, "txtFTPCLIUsername").Text = "operator";
                App.Click(App.Get<Button>(form, "btnSave"));
            });
            app.Click("btnManagementUserNew");
            // 201 is the HTTP Created code. The grid is waited on separately because the refresh
            // after saving can finish after the message.
            await app.Message("Response: Result code: 201");
            DataGridView users = app.Get<DataGridView>("DGVManagementUser");
            await app.Until(() => Row(users, "Name", "operators") != null, "the new template");
            // The cell is found by the header text "FTP/CLI Username", which must match the grid's
            // column name exactly.
            Assert.Equal("operator", Row(users, "Name", "operators").Cells["FTP/CLI Username"].Value);
        });

        [Theory]
        [InlineData("ov2500", "managementuser")]
        [InlineData("ovcirrus10", "managementuserovng")]
        public void Edit_management_user_template_updates_it(string flavour, string dialog) => App.Run(async app =>
        {
            await app.Ready(flavour);
            // The dialog must open prefilled from the admins row, so the SelectRow call below
            // decides what these asserts see.
            app.OnDialog(dialog, form =>
            {
                Assert.Equal("admins", App.Get<TextBox>(form, "txtName").Text);
                Assert.Equal("admin", App.Get<TextBox>(form, "txtFTPCLIUsername").Text);
                App.Get<TextBox>(form, "txtFTPCLIUsername").Text = "root";
                App.Click(App.Get<Button>(form, "btnSave"));
            });
            app.SelectRow("DGVManagementUser", "Name", "admins");
            app.Click("btnManagementUserEdit");
            await app.Message("Response: Result code: 200");
            DataGridView users = app.Get<DataGridView>("DGVManagementUser");
            // The ?. keeps the wait polling, instead of throwing, while the admins row is absent
            // during a rebind.
            await app.Until(() => (string)Row(users, "Name", "admins")?.Cells["FTP/CLI Username"].Value == "root", "the edited template");
        });

        [Theory]
        [InlineData("ov2500", "Template deleted: Result code: OK")]
        [InlineData("ovcirrus4", "Template deleted: Result code: OK")]
        [InlineData("ovcirrus10", "Response: Result code: 200")]
        public void Deletes_the_chosen_management_user_template(string flavour, string message) => App.Run(async app =>
        {
            await app.Ready(flavour);
            app.SelectRow("DGVManagementUser", "Name", "admins");
            app.Click("btnDeleteManagementUser");
            // Two messages arrive in order: first the confirmation naming the chosen template,
            // then the flavour's result text.
            await app.Message("Delete Management User Template: Are you sure to delete the template admins");
            await app.Message(message);
            // A row count of 0 holds only if admins was the only template listed.
            await app.Until(() => app.Get<DataGridView>("DGVManagementUser").Rows.Count == 0, "the template to go");
        });

        // Edit and Delete ask for a chosen template, and show a request that the gone server failed
        [Theory]
        [InlineData("ov2500", "Template not deleted: Something went wrong.")]
        [InlineData("ovcirrus10", "Exception: System.")]
        public void Management_user_edit_and_delete_ask_for_a_template_and_show_a_gone_server(string flavour, string deleteError) => App.Run(async app =>
        {
            await app.Ready(flavour);
            app.Select("TPManagementUser");
            // With no row chosen, both buttons must answer with a message before any request is
            // made.
            app.Get<DataGridView>("DGVManagementUser").ClearSelection();
            app.Click("btnManagementUserEdit");
            await app.Message("Template Information: No Management User Template is selected.");
            app.Click("btnDeleteManagementUser");
            await app.Message("Delete Management User Template: No Management User Template is selected.");
            // From here requests have nowhere to go. Edit shows an exception text, while the
            // delete error differs by flavour.
            app.Stub.Dispose();
            app.SelectRow("DGVManagementUser", "Name", "admins");
            app.Click("btnManagementUserEdit");
            await app.Message("Exception: System.");
            // Idle then Clear drop the edit's messages, so the next Message wait can only match
            // text that the delete produces.
            await app.Idle();
            app.Messages.Clear();
            app.Click("btnDeleteManagementUser");
            await app.Message(deleteError);
        });

        /// <summary>
        /// The template is chosen before the refresh because the refresh lists the mappings of
        /// whichever template the combo box holds. Returns the reloaded grid.
        /// </summary>
        private static async Task<DataGridView> ValueMappings(App app, string template)
        {
            app.Select("TPValueMappings");
            App.Choose(app.Get<ComboBox>("CBvaluemappingswitchtemplate"), template);
            return await Reload(app, "DGVValueMapping", "btnValueMappingsRefresh");
        }

        [Theory]
        [InlineData("ov2500", "10.0.0.11")]
        [InlineData("ovcirrus4", "10.0.0.11")]
        [InlineData("ovcirrus10", "10.0.0.1")]
        public void Lists_the_value_mappings_of_the_chosen_template(string flavour, string ip) => App.Run(async app =>
        {
            await app.Ready(flavour);
            DataGridView grid = await ValueMappings(app, "Access");
            // The grid must come back sorted by the name column. The ?. turns an unsorted grid
            // into a failed compare with null instead of a throw.
            Assert.Equal("name", grid.SortedColumn?.Name);
            // Single requires Access to hold exactly one mapping.
            DataGridViewRow mapping = grid.Rows.Cast<DataGridViewRow>().Single();
            Assert.Equal("access-1", mapping.Cells["name"].Value);
            Assert.Equal(ip, mapping.Cells["ip"].Value);
        });

        [Theory]
        [InlineData("ov2500")]
        [InlineData("ovcirrus10")]
        public void A_template_without_value_mappings_says_so(string flavour) => App.Run(async app =>
        {
            await app.Ready(flavour);
            app.Select("TPValueMappings");
            // Plain has no value mapping attributes, so Refresh shows a message instead of binding
            // rows, and no DataSource wait is used.
            App.Choose(app.Get<ComboBox>("CBvaluemappingswitchtemplate"), "Plain");
            app.Click("btnValueMappingsRefresh");
            await app.Message("Attributes: No Value Mapping Attributes defined in the Switch Template.");
        });

        [Theory]
        [InlineData("ov2500")]
        [InlineData("ovcirrus10")]
        public void Saves_the_grids_edits(string flavour) => App.Run(async app =>
        {
            await app.Ready(flavour);
            DataGridView grid = await ValueMappings(app, "Access");
            grid.Rows[0].Cells["ip"].Value = "10.0.0.99";
            // The hostname holds quotes and a backslash, so the check after reloading proves they
            // survive the round trip to the server unchanged.
            grid.Rows[0].Cells["hostname"].Value = "lab \"A\" \\ 1";
            app.Click("btnValueMappingSave");
            // The \n is part of the message text and must match exactly. Success 1 counts the one
            // saved row.
            await app.Message("Save: Save completed. \nSuccess: 1 | Failure: 0");
            // Reloading binds a fresh DataSource, so the asserts read data back from the server
            // rather than the cells edited above.
            grid = await ValueMappings(app, "Access");
            Assert.Equal("10.0.0.99", grid.Rows[0].Cells["ip"].Value);
            Assert.Equal("lab \"A\" \\ 1", grid.Rows[0].Cells["hostname"].Value);
        });

        // The new value mapping dialog, the list, Delete and Import with the server gone: each says what went wrong
        [Theory]
        [InlineData("ov2500", "name,templateName,hostname,ip\naccess-2,Access,access-2,10.0.0.12\n")]
        [InlineData("ovcirrus10", "name,provisioningTemplateName,hostname,ip\naccess-2,Access,access-2,10.0.0.12\n")]
        public void Value_mapping_jobs_with_the_server_gone_show_the_error(string flavour, string csv) => App.Run(async app =>
        {
            await app.Ready(flavour);
            DataGridView grid = await ValueMappings(app, "Access");
            Form dialog = null;
            // The handler waits until the txt_ip box exists before handing the form out, so the
            // test's wait on dialog ends only once the variable boxes are built.
            app.OnDialog("valuemapping", async form =>
            {
                await app.Until(() => App.Controls(form).Any(c => c.Name == "txt_ip"), "the variables' boxes");
                dialog = form;
            });
            app.Click("btnValueMappingNew");
            await app.Until(() => dialog != null, "the new value mapping dialog");
            // The server goes away only after the dialog is fully built, so the steps that follow
            // fail inside an open dialog.
            app.Stub.Dispose();
            // Switching to Distribution makes the dialog fetch that template's variables, which
            // now fails. Matching ": System." accepts the error whatever title it carries.
            App.Choose(App.Get<ComboBox>(dialog, "CBValueMappingTemplateName"), "Distribution");
            await app.Message(": System.");
            app.Messages.Clear();
            App.Get<TextBox>(dialog, "txtValueMappingName").Text = "access-3";
            App.Click(App.Get<Button>(dialog, "btnSave"));
            await app.Message(": System.");
            // A failed save leaves the dialog open. Closing it by hand leads to a list refresh,
            // whose failure shows up as Exception.
            Assert.True(dialog.Visible);
            dialog.Close();
            await app.Message("Exception: System.");
            await app.Idle();
            // Setting CurrentCell picks the row that Delete acts on.
            grid.CurrentCell = grid.Rows[0].Cells["name"];
            app.Messages.Clear();
            app.Click("btnValueMappingDelete");
            await app.Message("Exception: System.");
            await app.Idle();
            // The flavour is part of the file name, so the two cases never share a temp file.
            string file = Path.Combine(Path.GetTempPath(), "valuemappings-gone-" + flavour + ".csv");
            File.WriteAllText(file, csv);
            app.OpenFile(file);
            app.Click("btnValueMappingImport");
            await app.Message("Import: Import finished");
            // Import reports its totals in the log folder file rather than in the message. Failure
            // 1 is the single row that could not be sent.
            Assert.Contains("Success: 0 | Failure: 1", File.ReadAllText(app.Main.LogFolder + "\\ValueMapping_last_import_result.txt"));
        });

        [Theory]
        [InlineData("ov2500", "Value Mapping deleted: Result code: OK")]
        [InlineData("ovcirrus4", "Value Mapping deleted: Result code: OK")]
        [InlineData("ovcirrus10", "Response: Result code: 200")]
        public void Deletes_the_chosen_value_mapping(string flavour, string message) => App.Run(async app =>
        {
            await app.Ready(flavour);
            DataGridView grid = await ValueMappings(app, "Access");
            // The first row is access-1, the only mapping that Access holds.
            grid.CurrentCell = grid.Rows[0].Cells["name"];
            app.Click("btnValueMappingDelete");
            await app.Message("Delete Value Mapping: Are you sure to delete the value mapping access-1");
            await app.Message(message);
            // After its only mapping is deleted, Access has nothing left to list, so the refresh
            // shows the no-attributes message.
            await app.Message("Attributes: No Value Mapping Attributes defined in the Switch Template.");
        });

        /// <summary>
        /// The CSV's template column is templateName for ov2500 and provisioningTemplateName for
        /// ovcirrus10. The row naming template Nope is the one expected to fail.
        /// </summary>
        [Theory]
        [InlineData("ov2500", "name,templateName,hostname,ip\naccess-2,Access,access-2,10.0.0.12\nother,Nope,x,y\n")]
        [InlineData("ovcirrus10", "name,provisioningTemplateName,hostname,ip\naccess-2,Access,access-2,10.0.0.12\nother,Nope,x,y\n")]
        public void Imports_value_mappings_from_a_csv_file(string flavour, string csv) => App.Run(async app =>
        {
            await app.Ready(flavour);
            app.Select("TPValueMappings");
            App.Choose(app.Get<ComboBox>("CBvaluemappingswitchtemplate"), "Access");
            string file = Path.Combine(Path.GetTempPath(), "valuemappings-" + flavour + ".csv");
            File.WriteAllText(file, csv);
            app.OpenFile(file);
            app.Click("btnValueMappingImport");
            await app.Message("Import: Import finished");
            // One success for access-2 and one failure for the Nope row, both read from the log
            // file.
            Assert.Contains("Success: 1 | Failure: 1", File.ReadAllText(app.Main.LogFolder + "\\ValueMapping_last_import_result.txt"));
            DataGridView grid = app.Get<DataGridView>("DGVValueMapping");
            await app.Until(() => Row(grid, "name", "access-2") != null, "the imported value mapping");
            Assert.Equal("10.0.0.12", Row(grid, "name", "access-2").Cells["ip"].Value);
        });

        [Theory]
        [InlineData("ov2500")]
        [InlineData("ovcirrus10")]
        public void New_value_mapping_asks_for_each_variable_of_the_first_template(string flavour) => App.Run(async app =>
        {
            await app.Ready(flavour);
            app.Select("TPValueMappings");
            App.Choose(app.Get<ComboBox>("CBvaluemappingswitchtemplate"), "Access");
            app.OnDialog("valuemapping", async form =>
            {
                App.Get<TextBox>(form, "txtValueMappingName").Text = "access-3";
                // The dialog starts on the template chosen in the main tab's combo box.
                Assert.Equal("Access", App.Get<ComboBox>(form, "CBValueMappingTemplateName").Text);
                // The variable boxes appear after the dialog shows and are named txt_ plus the
                // variable, so they are looked up by name through App.Controls once present.
                await app.Until(() => App.Controls(form).Any(c => c.Name == "txt_ip"), "the variables' boxes");
                App.Controls(form).Single(c => c.Name == "txt_hostname").Text = "access-3";
                App.Controls(form).Single(c => c.Name == "txt_ip").Text = "10.0.0.13";
                App.Click(App.Get<Button>(form, "btnSave"));
            });
            app.Click("btnValueMappingNew");
            await app.Message("Response: Result code: 201");
            DataGridView grid = app.Get<DataGridView>("DGVValueMapping");
            await app.Until(() => Row(grid, "name", "access-3") != null, "the new value mapping");
            Assert.Equal("10.0.0.13", Row(grid, "name", "access-3").Cells["ip"].Value);
        });
    }
}
