/*
 * Drives the Settings tab through the App harness. The tests choose a flavour, log in with good,
 * wrong, expired or escaped credentials, give two-factor tokens for ovcirrus10 MSP users, load the
 * inventory and log out. Other tests close and restart the main window to check what it saves to
 * and reads from the application settings and from developer.json in the test folder. Settings and
 * SettingsObject reach the program's Properties.Settings.Default by reflection, so a test can
 * check the stored value rather than the controls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace HTTPWebCallApplication.Tests
{
    // The Settings tab's jobs: flavour, login, inventory, logout, settings, developer mode, About
    public class LoginTests
    {
        [Fact]
        public void Starts_and_logs_in_to_ov2500() => App.Run(async app =>
        {
            // Before any login the status bar reads "Not Connected".
            Assert.Equal("Not Connected", app.Status);
            await app.Login("ov2500", "admin", "switch");
            // A successful login enables Get Inventory; the failing-login tests check that it
            // stays disabled.
            Assert.True(app.Get<Button>("btnGetInventory").Enabled);
        });

        [Fact]
        public void Choosing_the_flavour_sets_it_and_shows_its_controls() => App.Run(async app =>
        {
            // Visible is false for any control on a tab that isn't shown. So the Devices tab is
            // selected before the button's Visible is read, and the Settings tab before the
            // organisations box.
            app.Select("TPDevices");
            app.Get<RadioButton>("RBovcirrus10").Checked = true;
            // Checking the radio button stores the flavour in the settings at once.
            Assert.Equal("ovcirrus10", Settings("omnivista"));
            // Create Rule is hidden for ovcirrus10 and shown again for ovcirrus4.
            Assert.False(app.Get<Button>("btnDeviceCreateProvRule").Visible);
            app.Get<RadioButton>("RBovcirrus4").Checked = true;
            Assert.Equal("ovcirrus4", Settings("omnivista"));
            Assert.True(app.Get<Button>("btnDeviceCreateProvRule").Visible);
            app.Select("TPSettings");
            Assert.False(app.Get<ComboBox>("CBorganizations").Visible);
            app.Get<RadioButton>("RBovcirrus10").Checked = true;
            Assert.True(app.Get<ComboBox>("CBorganizations").Visible);
            await Task.CompletedTask;
        });

        [Theory]
        [InlineData("ov2500")]
        [InlineData("ovcirrus4")]
        public void OV_login_reads_the_inactivity_timeout(string flavour) => App.Run(async app =>
        {
            await app.Login(flavour, "admin", "switch");
            // The timeout box is filled after the status reports the login, so the test polls for
            // it.
            await app.Until(() => app.Get<TextBox>("txtDebugSessionInactivityTimeout").Text == "30", "the inactivity timeout");
            Assert.NotEqual("", app.Get<TextBox>("txtAccessToken").Text);
        });

        [Fact]
        public void OV2500_login_with_an_expired_password_keeps_the_inventory_closed() => App.Run(async app =>
        {
            // The seed is expected to mark olduser's password as expired.
            await app.Login("ov2500", "olduser", "switch");
            await app.Message("Password Expired: Your password is expired");
            Assert.False(app.Get<Button>("btnGetInventory").Enabled);
        });

        [Theory]
        [InlineData("ov2500", "Login Error: Unauthorized")]
        [InlineData("ovcirrus4", "Login Error: Unauthorized")]
        [InlineData("ovcirrus10", "Login Error: Unauthorized")]
        public void A_wrong_password_is_a_login_error(string flavour, string message) => App.Run(async app =>
        {
            // Repeats the steps of Login, which can't be used here because it waits for "Logged in
            // as", a status a failed login never reaches.
            app.Get<RadioButton>("RB" + flavour).Checked = true;
            app.Type("txtUrl", app.Url);
            app.Type("txtUsername", flavour == "ovcirrus10" ? "org@example.com" : "admin");
            app.Type("txtPassword", "wrong");
            app.Click("btnLogin");
            await app.Message(message);
            Assert.Equal("Error logging in", app.Status);
            Assert.False(app.Get<Button>("btnGetInventory").Enabled);
        });

        /// <summary>
        /// The C# literals hold a double quote and a backslash, so sw\"itch\\1 is the password
        /// sw"itch\1, and the login must send these characters unchanged.
        /// </summary>
        [Theory]
        [InlineData("ov2500", "lab", "sw\"itch\\1")]
        [InlineData("ovcirrus4", "lab", "sw\"itch\\1")]
        [InlineData("ovcirrus10", "lab@example.com", "ci\"rrus\\1")]
        public void Logs_in_with_a_password_that_holds_quotes_and_backslashes(string flavour, string user, string password) => App.Run(async app =>
        {
            await app.Login(flavour, user, password);
            Assert.True(app.Get<Button>("btnGetInventory").Enabled);
        });

        [Fact]
        public void A_url_without_its_final_slash_is_invalid() => App.Run(async app =>
        {
            app.Type("txtUrl", app.Url.TrimEnd('/'));
            app.Click("btnLogin");
            await app.Message("Invalid URL: The URL is invalid");
            Assert.Equal("Invalid URL. Not logged in.", app.Status);
        });

        [Fact]
        public void Cirrus10_organization_admin_gets_the_organization() => App.Run(async app =>
        {
            await app.Login("ovcirrus10", "org@example.com", "cirrus");
            ComboBox organizations = app.Get<ComboBox>("CBorganizations");
            // An organisation admin's list holds only org1, which also fills the MSP ID box.
            Assert.Equal("org1", organizations.SelectedValue);
            Assert.Equal(1, organizations.Items.Count);
            Assert.Equal("org1", app.Get<TextBox>("txtMSPID").Text);
        });

        [Fact]
        public void Cirrus10_MSP_admin_gives_the_two_factor_token_and_gets_the_MSP_organizations() => App.Run(async app =>
        {
            // The token dialog opens during the login, so its answer is queued first; Login then
            // waits until the status names the user.
            app.OnDialog("mfatoken", form =>
            {
                App.Get<TextBox>(form, "txtToken").Text = "123456";
                App.Click(App.Get<Button>(form, "btnOK"));
            });
            await app.Login("ovcirrus10", "msp@example.com", "cirrus");
            // An MSP admin is expected to see two organisations, with the MSP's own ID, msp1, in
            // the box.
            Assert.Equal(2, app.Get<ComboBox>("CBorganizations").Items.Count);
            Assert.Equal("msp1", app.Get<TextBox>("txtMSPID").Text);
        });

        [Fact]
        public void Cirrus10_wrong_two_factor_token_is_refused() => App.Run(async app =>
        {
            app.OnDialog("mfatoken", form =>
            {
                // The token 000000 is expected to be refused.
                App.Get<TextBox>(form, "txtToken").Text = "000000";
                App.Click(App.Get<Button>(form, "btnOK"));
            });
            app.Get<RadioButton>("RBovcirrus10").Checked = true;
            app.Type("txtUrl", app.Url);
            app.Type("txtUsername", "msp@example.com");
            app.Type("txtPassword", "cirrus");
            app.Click("btnLogin");
            await app.Message("Invalid Token: You entered an invalid token");
            Assert.False(app.Get<Button>("btnGetInventory").Enabled);
        });

        [Theory]
        [InlineData("ov2500", "admin", "switch")]
        [InlineData("ovcirrus10", "org@example.com", "cirrus")]
        public void Inventory_opens_the_tabs_and_logout_closes_them(string flavour, string user, string password) => App.Run(async app =>
        {
            await app.Login(flavour, user, password);
            // Logging in alone leaves the tabs closed; only the inventory enables them.
            Assert.False(app.Get<Button>("btnGetDevices").Enabled);
            await app.Inventory();
            Assert.True(app.Get<Button>("btnGetDevices").Enabled);
            Assert.True(app.Get<Button>("btnValueMappingsRefresh").Enabled);
            // For these flavours the seed gives two devices and one rule.
            Assert.Equal(2, app.Get<DataGridView>("DGVDevices").Rows.Count);
            Assert.Equal(1, app.Get<DataGridView>("DGVProvisioning").Rows.Count);

            app.Click("btnLogout");
            // Logout clears the grids' data sources and the token, and disables the buttons again.
            await app.Until(() => app.Status == "Logged out", "the logout");
            Assert.False(app.Get<Button>("btnGetDevices").Enabled);
            Assert.False(app.Get<Button>("btnGetInventory").Enabled);
            Assert.Null(app.Get<DataGridView>("DGVDevices").DataSource);
            Assert.Equal("", app.Get<TextBox>("txtAccessToken").Text);
        });

        [Fact]
        public void Closing_saves_the_url_and_user_for_the_next_start() => App.Run(async app =>
        {
            app.Get<RadioButton>("RBovcirrus4").Checked = true;
            app.Type("txtUrl", "http://127.0.0.1:9/");
            app.Type("txtUsername", "saved-user");
            // Closing the window writes the settings. Reload then drops the in-memory values and
            // reads the stored ones, so the restarted window shows what was saved rather than what
            // is still in memory.
            app.Main.Close();
            SettingsObject().GetType().GetMethod("Reload").Invoke(SettingsObject(), null);
            app.Restart();
            Assert.Equal("http://127.0.0.1:9/", app.Get<TextBox>("txtUrl").Text);
            Assert.Equal("saved-user", app.Get<TextBox>("txtUsername").Text);
            Assert.True(app.Get<RadioButton>("RBovcirrus4").Checked);
            await Task.CompletedTask;
        });

        [Fact]
        public void Developer_mode_fills_the_login_and_lists_the_accounts() => App.Run(async app =>
        {
            // The program's own phrase, read from its field, encrypts the passwords so that the
            // program can decrypt them on start.
            string phrase = App.Get<string>(app.Main, "encryptionphrase");
            // Written next to the test assembly, in the folder that App.Run makes the current
            // directory.
            string file = Path.Combine(App.Folder, "developer.json");
            File.WriteAllText(file, "{\"username\": \"admin\", \"password\": \"" + passwords.EncryptPassword("switch", phrase) + "\", \"url\": \"" + app.Url + "\", \"type\": \"ov2500\", \"data\": [" +
                "{\"displayName\": \"Lab 2500\", \"url\": \"" + app.Url + "\", \"username\": \"admin\", \"password\": \"" + passwords.EncryptPassword("switch", phrase) + "\", \"type\": \"ov2500\"}," +
                "{\"displayName\": \"Lab Cirrus\", \"url\": \"http://127.0.0.1:9/\", \"username\": \"org@example.com\", \"password\": \"" + passwords.EncryptPassword("cirrus", phrase) + "\", \"type\": \"ovcirrus10\"}]}");
            try
            {
                // The new main window reads the file when it is created.
                app.Restart();
                await app.Message("Developer Mode: Developer file is found");
                Assert.Equal("switch", app.Get<TextBox>("txtPassword").Text);
                ComboBox accounts = app.Get<ComboBox>("CBdeveloperAccounts");
                Assert.Equal(2, accounts.Items.Count);
                // Choosing the second account copies its URL, user, decrypted password and flavour
                // into the login controls.
                accounts.SelectedIndex = 1;
                Assert.Equal("http://127.0.0.1:9/", app.Get<TextBox>("txtUrl").Text);
                Assert.Equal("org@example.com", app.Get<TextBox>("txtUsername").Text);
                Assert.Equal("cirrus", app.Get<TextBox>("txtPassword").Text);
                Assert.True(app.Get<RadioButton>("RBovcirrus10").Checked);

                app.Type("txtDBGPlainTextPassword", "secret");
                app.Click("btnDBGHashPassword");
                await app.Until(() => app.Get<TextBox>("txtDBGHashPassword").Text != "", "the encrypted password");
                // Decrypting with the same phrase proves that the program encrypted the text.
                Assert.Equal("secret", passwords.DecryptPassword(app.Get<TextBox>("txtDBGHashPassword").Text, phrase));
                // Emptying the box shows that the plain text comes back from the decode and is not
                // left over from before.
                app.Type("txtDBGPlainTextPassword", "");
                app.Click("btnDBGDecodePassword");
                await app.Until(() => app.Get<TextBox>("txtDBGPlainTextPassword").Text == "secret", "the decrypted password");
            }
            finally
            {
                // Deleted even when the test fails, so later tests don't start in developer mode.
                File.Delete(file);
            }
        });

        [Fact]
        public void About_shows_the_name_and_version() => App.Run(async app =>
        {
            string product = null, version = null;
            // "AboutBox1" is the dialog's type name, which the watcher matches.
            app.OnDialog("AboutBox1", form =>
            {
                product = App.Get<Label>(form, "labelProductName").Text;
                version = App.Get<Label>(form, "labelVersion").Text;
                App.Click(App.Get<Button>(form, "okButton"));
            });
            app.Click("btnAbout");
            // The handler sets version only once the box has opened.
            await app.Until(() => version != null, "the About box");
            Assert.Equal("Switch Provisioning Tool", product);
            Assert.Equal("Version 1.0.0.0", version);
            // Waits for the OK click to close the box.
            await app.Until(() => !Application.OpenForms.OfType<Form>().Any(f => f.Name == "AboutBox1"), "the About box to close");
        });

        private static object SettingsObject()
        {
            // Reaches the program's Settings.Default through reflection on Form1's assembly.
            return typeof(Form1).Assembly.GetType("HTTPWebCallApplication.Properties.Settings").GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Reads one named setting as a string; for example, "omnivista" gives the chosen flavour.
        /// </summary>
        private static string Settings(string name) => (string)SettingsObject().GetType().GetProperty(name).GetValue(SettingsObject());
    }
}
