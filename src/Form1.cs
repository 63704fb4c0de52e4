/*
 * Declares the main window's controls and shared data, sets up the starting screen, saves the
 * login fields and paints the tab headers. The constructor disables most tabs, removes the debug
 * tab and hides the session and password helper controls. It then restores the saved username, URL
 * and backend choice, collapses two detail panels and finally calls DeveloperMode. Tab headers are
 * owner-drawn by tabControl1_DrawItem in the same dark colour the constructor gives each page. On
 * closing, the username and URL are written back to the application settings so the next start can
 * restore them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Linq;
using System.Net.Http.Headers;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Control references shared by all parts of this partial class; the constructor reads and
        /// changes them only after its InitializeComponent call.
        /// </summary>
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Button btnGetDevices;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtUsername;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnGetProvisioningRules;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtResultCode;
        private System.Windows.Forms.Button btnSwitchTemplates;
        private System.Windows.Forms.Button btnOpenTemplate;
        private System.Windows.Forms.Button btnDeleteTemplate;
        private System.Windows.Forms.Button btnEditDevice;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnOpenOmniVistaMain;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage TPSettings;
        private System.Windows.Forms.TabPage TPDevices;
        private System.Windows.Forms.SplitContainer splitContainerDevices;
        private System.Windows.Forms.DataGridView DGVDevices;
        private System.Windows.Forms.TabPage TPProvisioning;
        private System.Windows.Forms.TabPage TPSwitchTemplates;
        private System.Windows.Forms.TabPage TPDebug;
        private System.Windows.Forms.SplitContainer splitContainerProvisioning;
        private System.Windows.Forms.DataGridView DGVProvisioning;
        private System.Windows.Forms.SplitContainer splitContainerTemplates;
        private System.Windows.Forms.DataGridView DGVSwitchTemplates;
        private System.Windows.Forms.Button btnSTOpenTemplate;
        private System.Windows.Forms.CheckBox chbDebug;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.SplitContainer splitContainerSwitchTemplates2;
        private System.Windows.Forms.Button btnProvisioningExport;
        private System.Windows.Forms.Button btnImportRules;
        private System.Windows.Forms.ProgressBar progressBar_Import;
        private System.Windows.Forms.Button btnDeviceCreateProvRule;
        private System.Windows.Forms.TextBox txtFilterDevices;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TabPage TPManagementUser;
        private System.Windows.Forms.SplitContainer splitContainerManagementUser;
        private System.Windows.Forms.Button btnManagementUserRefresh;
        private System.Windows.Forms.DataGridView DGVManagementUser;
        private System.Windows.Forms.Button btnOpenImportLog;
        private System.Windows.Forms.Button btnOpenWebProvisioning;
        private System.Windows.Forms.Button btnOpenOmniVistaDevices;
        private System.Windows.Forms.Button btnManagementUserEdit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Status text at the bottom of the window. The constructor sets it to Not Connected, and
        /// the management user loader overwrites it with progress and error messages.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        private System.Windows.Forms.Button btnAbout;
        private System.Windows.Forms.Button btnLogout;
        private System.Windows.Forms.RadioButton RBov2500;
        private System.Windows.Forms.RadioButton RBovcirrus4;
        private System.Windows.Forms.Button btnNewDeviceRule;
        private System.Windows.Forms.Button btnManagementUserNew;
        private System.Windows.Forms.Button btnDeleteManagementUser;
        private System.Windows.Forms.TabPage TPValueMappings;
        private System.Windows.Forms.Button btnValueMappingsRefresh;
        private System.Windows.Forms.DataGridView DGVValueMapping;
        private System.Windows.Forms.ComboBox CBvaluemappingswitchtemplate;
        private System.Windows.Forms.Button btnValueMappingSave;
        private System.Windows.Forms.Button btnValueMappingExport;
        private System.Windows.Forms.Button btnValueMappingImport;
        private System.Windows.Forms.ProgressBar VMprogressBar_Import;
        private System.Windows.Forms.Button btnValueMappingDelete;
        private System.Windows.Forms.SplitContainer splitContainerValueMapping;
        private System.Windows.Forms.SplitContainer splitContainerValueMappingData;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnValueMappingNew;
        private System.Windows.Forms.Button btnValueMappingOpenLastLog;
        private System.Windows.Forms.SplitContainer splitContainerProvisioningData;
        private System.Windows.Forms.SplitContainer splitContainerDebug;
        private System.Windows.Forms.Label lblDebugLog;
        private System.Windows.Forms.Button btnDebugOpenLogFolder;
        private System.Windows.Forms.Button btnDebugOpenLogSPT;
        private System.Windows.Forms.Button btnCreateSwitchTemplate;
        private System.Windows.Forms.Button btnDeleteDeviceRule;
        private System.Windows.Forms.Button btnDebugInactivityTimeout;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtDebugSessionInactivityTimeout;
        private System.Windows.Forms.TextBox txtDebugSessionStart;
        private System.Windows.Forms.TextBox txtDebugSessionEnd;
        private System.Windows.Forms.TextBox txtDebugSessionLastActivity;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.RadioButton RBovcirrus10;
        /// <summary>
        /// Supplies the organization id for the organization-scoped request in the management user
        /// loader; it starts disabled.
        /// </summary>
        private System.Windows.Forms.ComboBox CBorganizations;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btnGetInventory;
        private System.Windows.Forms.RichTextBox rtxtSwitchTemplates;
        private System.Windows.Forms.Button btnDebugJsonFormat;
        private System.Windows.Forms.RichTextBox rtxtResults;
        private System.Windows.Forms.RichTextBox rtxtHome;
        private System.Windows.Forms.SplitContainer SPHome;
        private System.Windows.Forms.Timer waittimer;
        private System.Windows.Forms.TextBox txtResultURL;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtUserProfileId;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// Holds the access token that the management user loader passes to HTTPGETAsync; the
        /// constructor hides it together with the MSP and user profile fields.
        /// </summary>
        private System.Windows.Forms.TextBox txtAccessToken;
        private System.Windows.Forms.TextBox txtMSPID;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnSwitchTemplateExport;
        private System.Windows.Forms.Button btnSwitchTemplateImport;
        private System.Windows.Forms.ProgressBar STprogressBar_Import;
        private System.Windows.Forms.RichTextBox rtxtProvisioningRulesDebug;
        private System.Windows.Forms.RichTextBox rtxtValueMappingsDebug;
        private System.Windows.Forms.Button btnTest;
        private System.Windows.Forms.ComboBox CBdeveloperAccounts;
        private System.Windows.Forms.Button btnDBGHashPassword;
        private System.Windows.Forms.TextBox txtDBGHashPassword;
        private System.Windows.Forms.TextBox txtDBGPlainTextPassword;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnDBGDecodePassword;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Tables that back the grids and lists. Each starts empty, and GetManagementUsers replaces
        /// its whole table object instead of clearing it, so any code still holding the old
        /// reference keeps the old rows.
        /// </summary>
        public DataTable dt_devices = new DataTable();
        public DataTable dt_switchtemplates { get; set; } = new DataTable();
        public DataTable dt_managementuser { get; set; } = new DataTable();
        public DataTable dt_provisioningrules { get; set; } = new DataTable();
        public DataTable dt_valuemapping { get; set; } = new DataTable();
        public DataTable dt_msporganizations { get; set; } = new DataTable();
        public DataTable dt_developer { get; set; } = new DataTable();
        /// <summary>
        /// Static, so a single copy is shared by every Form1 instance instead of one per window.
        /// </summary>
        public static string template_data { get; set; }
        public static string template_name { get; set; }
        public static DateTime sessionstart { get; set; }
        public static Int32 inactivitytimeout { get; set; }
        public static string mfa_token { get; set; }
        string encryptionphrase = "<ENCRYPTION-PHRASE>";
        /// <summary>
        /// Parent of the per-user application data folder, whose last segment is the product
        /// version, so the log folder stays the same across versions. Reading UserAppDataPath also
        /// creates that folder if it is missing.
        /// </summary>
        public string LogFolder = Directory.GetParent(Application.UserAppDataPath).ToString();



        public Form1()
        {
            // Runs first because every statement below touches controls and expects them to exist.
            InitializeComponent();
            log.Info("Application started");
            // This call runs while the debug tab is still in the collection. After the removal
            // that follows, the indexes shift, so the later index 5 can point to a different page,
            // and six pages must remain for that index to be valid.
            EnableTab(tabControl1.TabPages[5], false);
            tabControl1.TabPages.Remove(TPDebug);
            // Session fields, the token and profile boxes and the password helper controls start
            // hidden, and the organization list starts disabled.
            label4.Visible = false;
            label7.Visible = false;
            label16.Visible = false;
            txtAccessToken.Visible = false;
            txtMSPID.Visible = false;
            txtUserProfileId.Visible = false;
            CBorganizations.Enabled = false;
            CBdeveloperAccounts.Visible = false;
            label11.Visible = false;
            label19.Visible = false;
            label20.Visible = false;
            txtDBGPlainTextPassword.Visible = false;
            txtDBGHashPassword.Visible = false;
            btnDBGDecodePassword.Visible = false;
            btnDBGHashPassword.Visible = false;
            EnableTab(tabControl1.TabPages[1], false);
            EnableTab(tabControl1.TabPages[2], false);
            EnableTab(tabControl1.TabPages[3], false);
            EnableTab(tabControl1.TabPages[4], false);
            EnableTab(tabControl1.TabPages[5], false);
            // The inventory button starts disabled like tabs 1 to 5, which leaves only the first
            // tab usable at start.
            btnGetInventory.Enabled = false;
            // Owner drawing must be switched on for the DrawItem handler to be called at all;
            // without it the tabs keep the default look.
            tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabControl1.DrawItem += new DrawItemEventHandler(tabControl1_DrawItem);
            //https://stackoverflow.com/questions/14103277/tabcontrol-appearance-color
            tabControl1.TabPages[0].BackColor = Color.FromArgb(46, 51, 73);
            // Every page gets the same dark colour that tabControl1_DrawItem uses for unselected
            // headers, so headers and pages match.
            tabControl1.TabPages[1].BackColor = Color.FromArgb(46, 51, 73);
            tabControl1.TabPages[2].BackColor = Color.FromArgb(46, 51, 73);
            tabControl1.TabPages[3].BackColor = Color.FromArgb(46, 51, 73);
            tabControl1.TabPages[4].BackColor = Color.FromArgb(46, 51, 73);
            tabControl1.TabPages[5].BackColor = Color.FromArgb(46, 51, 73);
            toolStripStatusLabel.Text = "Not Connected";
            // The relative path resolves against the process's current directory. A missing file
            // makes ReadAllText throw out of the constructor, and the window is not created.
            rtxtHome.Text = System.IO.File.ReadAllText(@"SPTinfo.txt");
            // Restores the values that Form1_FormClosing saved on the last exit.
            txtUsername.Text = HTTPWebCallApplication.Properties.Settings.Default.username;
            txtUrl.Text = HTTPWebCallApplication.Properties.Settings.Default.url;
            // Only an exact match checks a radio button; any other saved value leaves all three
            // unchecked.
            if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus4")
            {
                RBovcirrus4.Checked = true;
            }
            if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ov2500")
            {
                RBov2500.Checked = true;
            }
            if (HTTPWebCallApplication.Properties.Settings.Default.omnivista == "ovcirrus10")
            {
                RBovcirrus10.Checked = true;
            }
            // Both detail panels start collapsed and hidden, so the data grids take the whole
            // container until a panel is shown again.
            splitContainerValueMappingData.Panel2Collapsed = true;
            splitContainerValueMappingData.Panel2.Hide();
            splitContainerProvisioningData.Panel2Collapsed = true;
            splitContainerProvisioningData.Panel2.Hide();

            // Called last so that whatever it changes is not overwritten by the defaults set
            // above.
            DeveloperMode();
        }

        /// <summary>
        /// Writes the username and URL to the user settings on close. The password and the backend
        /// choice are not written here, and without the Save call the assignments would be lost
        /// when the process ends.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            HTTPWebCallApplication.Properties.Settings.Default.username = txtUsername.Text;
            HTTPWebCallApplication.Properties.Settings.Default.url = txtUrl.Text;
            HTTPWebCallApplication.Properties.Settings.Default.Save();
        }
        /// <summary>
        /// Paints one tab header per call, with e.Index picking the page. It replaces the default
        /// drawing because the constructor set OwnerDrawFixed.
        /// </summary>
        private void tabControl1_DrawItem(Object sender, DrawItemEventArgs e)
        {
            SolidBrush _textBrush;

            // Get the item from the collection.
            TabPage _tabPage = tabControl1.TabPages[e.Index];

            // Get the real bounds for the tab rectangle.
            Rectangle _tabBounds = tabControl1.GetTabRect(e.Index);

            // Define some default values
            SolidBrush _backgroundBrush = new SolidBrush(Color.FromArgb(46, 51, 73));

            // Unselected tabs get white text on the same dark background as the pages. The
            // StringFormat centres the text both horizontally and vertically within the bounds.
            _textBrush = new SolidBrush(Color.White);
            StringFormat _sf = new StringFormat();
            _sf.Alignment = StringAlignment.Center;
            _sf.LineAlignment = StringAlignment.Center;

            // The bitwise AND is non-zero only for the selected tab. That tab gets a white
            // background, the accent text colour and bounds grown by 2 pixels on every side. For
            // example, bounds at 10,5 of size 100 by 20 become 8,3 of size 104 by 24.
            if (Convert.ToBoolean(e.State & DrawItemState.Selected))
            {
                _backgroundBrush.Color = Color.White;
                _textBrush.Color = Color.FromArgb(107, 72, 157);
                _tabBounds.Inflate(2, 2);
            }

            // Rotate the text for tabs placed on the left or right side.
            if (tabControl1.Alignment == TabAlignment.Left || tabControl1.Alignment == TabAlignment.Right)
            {
                // For side tabs, the origin moves to the tab's centre and is rotated, then the
                // rectangle is rebuilt around the origin with width and height swapped. For a 24
                // by 104 tab this gives -52,-12 with size 104 by 24, so the text runs along the
                // tab.
                float _rotateAngle = 90f;
                if (tabControl1.Alignment == TabAlignment.Left)
                    _rotateAngle = 270f;
                PointF _cp = new PointF(_tabBounds.Left + (_tabBounds.Width / 2), _tabBounds.Top + (_tabBounds.Height / 2));
                e.Graphics.TranslateTransform(_cp.X, _cp.Y);
                e.Graphics.RotateTransform(_rotateAngle);
                _tabBounds = new Rectangle(-(_tabBounds.Height / 2), -(_tabBounds.Width / 2), _tabBounds.Height, _tabBounds.Width);
            }

            e.Graphics.FillRectangle(_backgroundBrush, _tabBounds);
            e.Graphics.DrawString(_tabPage.Text, e.Font, _textBrush, _tabBounds, _sf);
            // ResetTransform undoes the rotation so later drawing on the same Graphics is not
            // rotated. The brushes and StringFormat are disposed because each call creates new
            // GDI+ objects.
            e.Graphics.ResetTransform();
            _backgroundBrush.Dispose();
            _textBrush.Dispose();
            _sf.Dispose();
        }
    }
}
