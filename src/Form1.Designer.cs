namespace HTTPWebCallApplication
{
    partial class Form1
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TPSettings = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.RBov2500 = new System.Windows.Forms.RadioButton();
            this.RBovcirrus4 = new System.Windows.Forms.RadioButton();
            this.RBovcirrus10 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtUsername = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.CBorganizations = new System.Windows.Forms.ComboBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.btnGetInventory = new System.Windows.Forms.Button();
            this.btnLogout = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.btnOpenOmniVistaMain = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAccessToken = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtMSPID = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtUserProfileId = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.CBdeveloperAccounts = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtDBGPlainTextPassword = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtDBGHashPassword = new System.Windows.Forms.TextBox();
            this.btnDBGHashPassword = new System.Windows.Forms.Button();
            this.btnDBGDecodePassword = new System.Windows.Forms.Button();
            this.rtxtHome = new System.Windows.Forms.RichTextBox();
            this.TPDevices = new System.Windows.Forms.TabPage();
            this.btnGetDevices = new System.Windows.Forms.Button();
            this.btnDeviceCreateProvRule = new System.Windows.Forms.Button();
            this.btnOpenOmniVistaDevices = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.txtFilterDevices = new System.Windows.Forms.TextBox();
            this.DGVDevices = new System.Windows.Forms.DataGridView();
            this.TPProvisioning = new System.Windows.Forms.TabPage();
            this.btnGetProvisioningRules = new System.Windows.Forms.Button();
            this.btnNewDeviceRule = new System.Windows.Forms.Button();
            this.btnEditDevice = new System.Windows.Forms.Button();
            this.btnDeleteDeviceRule = new System.Windows.Forms.Button();
            this.btnOpenTemplate = new System.Windows.Forms.Button();
            this.btnImportRules = new System.Windows.Forms.Button();
            this.btnOpenImportLog = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnOpenWebProvisioning = new System.Windows.Forms.Button();
            this.progressBar_Import = new System.Windows.Forms.ProgressBar();
            this.splitContainerProvisioningData = new System.Windows.Forms.SplitContainer();
            this.DGVProvisioning = new System.Windows.Forms.DataGridView();
            this.rtxtProvisioningRulesDebug = new System.Windows.Forms.RichTextBox();
            this.TPSwitchTemplates = new System.Windows.Forms.TabPage();
            this.btnSwitchTemplates = new System.Windows.Forms.Button();
            this.btnCreateSwitchTemplate = new System.Windows.Forms.Button();
            this.btnDeleteTemplate = new System.Windows.Forms.Button();
            this.btnSwitchTemplateImport = new System.Windows.Forms.Button();
            this.STprogressBar_Import = new System.Windows.Forms.ProgressBar();
            this.DGVSwitchTemplates = new System.Windows.Forms.DataGridView();
            this.rtxtSwitchTemplates = new System.Windows.Forms.RichTextBox();
            this.TPManagementUser = new System.Windows.Forms.TabPage();
            this.btnManagementUserRefresh = new System.Windows.Forms.Button();
            this.btnManagementUserNew = new System.Windows.Forms.Button();
            this.btnManagementUserEdit = new System.Windows.Forms.Button();
            this.btnDeleteManagementUser = new System.Windows.Forms.Button();
            this.DGVManagementUser = new System.Windows.Forms.DataGridView();
            this.TPValueMappings = new System.Windows.Forms.TabPage();
            this.label9 = new System.Windows.Forms.Label();
            this.CBvaluemappingswitchtemplate = new System.Windows.Forms.ComboBox();
            this.btnValueMappingsRefresh = new System.Windows.Forms.Button();
            this.btnValueMappingNew = new System.Windows.Forms.Button();
            this.btnValueMappingSave = new System.Windows.Forms.Button();
            this.btnValueMappingDelete = new System.Windows.Forms.Button();
            this.btnValueMappingImport = new System.Windows.Forms.Button();
            this.VMprogressBar_Import = new System.Windows.Forms.ProgressBar();
            this.splitContainerValueMappingData = new System.Windows.Forms.SplitContainer();
            this.DGVValueMapping = new System.Windows.Forms.DataGridView();
            this.rtxtValueMappingsDebug = new System.Windows.Forms.RichTextBox();
            this.TPDebug = new System.Windows.Forms.TabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.txtResultCode = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.txtResultURL = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtDebugSessionStart = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtDebugSessionEnd = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtDebugSessionLastActivity = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtDebugSessionInactivityTimeout = new System.Windows.Forms.TextBox();
            this.rtxtResults = new System.Windows.Forms.RichTextBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl1.SuspendLayout();
            this.TPSettings.SuspendLayout();
            this.TPDevices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVDevices)).BeginInit();
            this.TPProvisioning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerProvisioningData)).BeginInit();
            this.splitContainerProvisioningData.Panel1.SuspendLayout();
            this.splitContainerProvisioningData.Panel2.SuspendLayout();
            this.splitContainerProvisioningData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVProvisioning)).BeginInit();
            this.TPSwitchTemplates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVSwitchTemplates)).BeginInit();
            this.TPManagementUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVManagementUser)).BeginInit();
            this.TPValueMappings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerValueMappingData)).BeginInit();
            this.splitContainerValueMappingData.Panel1.SuspendLayout();
            this.splitContainerValueMappingData.Panel2.SuspendLayout();
            this.splitContainerValueMappingData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVValueMapping)).BeginInit();
            this.TPDebug.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.TPSettings);
            this.tabControl1.Controls.Add(this.TPDevices);
            this.tabControl1.Controls.Add(this.TPProvisioning);
            this.tabControl1.Controls.Add(this.TPSwitchTemplates);
            this.tabControl1.Controls.Add(this.TPManagementUser);
            this.tabControl1.Controls.Add(this.TPValueMappings);
            this.tabControl1.Controls.Add(this.TPDebug);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1000, 610);
            this.tabControl1.TabIndex = 0;
            // 
            // TPSettings
            // 
            this.TPSettings.Controls.Add(this.label5);
            this.TPSettings.Controls.Add(this.RBov2500);
            this.TPSettings.Controls.Add(this.RBovcirrus4);
            this.TPSettings.Controls.Add(this.RBovcirrus10);
            this.TPSettings.Controls.Add(this.label1);
            this.TPSettings.Controls.Add(this.txtUrl);
            this.TPSettings.Controls.Add(this.label2);
            this.TPSettings.Controls.Add(this.txtUsername);
            this.TPSettings.Controls.Add(this.label3);
            this.TPSettings.Controls.Add(this.txtPassword);
            this.TPSettings.Controls.Add(this.label17);
            this.TPSettings.Controls.Add(this.CBorganizations);
            this.TPSettings.Controls.Add(this.btnLogin);
            this.TPSettings.Controls.Add(this.btnGetInventory);
            this.TPSettings.Controls.Add(this.btnLogout);
            this.TPSettings.Controls.Add(this.btnAbout);
            this.TPSettings.Controls.Add(this.btnOpenOmniVistaMain);
            this.TPSettings.Controls.Add(this.label4);
            this.TPSettings.Controls.Add(this.txtAccessToken);
            this.TPSettings.Controls.Add(this.label7);
            this.TPSettings.Controls.Add(this.txtMSPID);
            this.TPSettings.Controls.Add(this.label16);
            this.TPSettings.Controls.Add(this.txtUserProfileId);
            this.TPSettings.Controls.Add(this.label11);
            this.TPSettings.Controls.Add(this.CBdeveloperAccounts);
            this.TPSettings.Controls.Add(this.label19);
            this.TPSettings.Controls.Add(this.txtDBGPlainTextPassword);
            this.TPSettings.Controls.Add(this.label20);
            this.TPSettings.Controls.Add(this.txtDBGHashPassword);
            this.TPSettings.Controls.Add(this.btnDBGHashPassword);
            this.TPSettings.Controls.Add(this.btnDBGDecodePassword);
            this.TPSettings.Controls.Add(this.rtxtHome);
            this.TPSettings.Location = new System.Drawing.Point(4, 22);
            this.TPSettings.Name = "TPSettings";
            this.TPSettings.Padding = new System.Windows.Forms.Padding(3);
            this.TPSettings.Size = new System.Drawing.Size(992, 584);
            this.TPSettings.TabIndex = 0;
            this.TPSettings.Text = "Settings";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(10, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "OmniVista type";
            // 
            // RBov2500
            // 
            this.RBov2500.AutoSize = true;
            this.RBov2500.ForeColor = System.Drawing.Color.White;
            this.RBov2500.Location = new System.Drawing.Point(120, 13);
            this.RBov2500.Name = "RBov2500";
            this.RBov2500.Size = new System.Drawing.Size(104, 17);
            this.RBov2500.TabIndex = 1;
            this.RBov2500.Text = "OmniVista 2500";
            this.RBov2500.UseVisualStyleBackColor = true;
            this.RBov2500.CheckedChanged += new System.EventHandler(this.RBov2500_CheckedChanged);
            // 
            // RBovcirrus4
            // 
            this.RBovcirrus4.AutoSize = true;
            this.RBovcirrus4.ForeColor = System.Drawing.Color.White;
            this.RBovcirrus4.Location = new System.Drawing.Point(120, 36);
            this.RBovcirrus4.Name = "RBovcirrus4";
            this.RBovcirrus4.Size = new System.Drawing.Size(128, 17);
            this.RBovcirrus4.TabIndex = 2;
            this.RBovcirrus4.Text = "OmniVista Cirrus 4";
            this.RBovcirrus4.UseVisualStyleBackColor = true;
            this.RBovcirrus4.CheckedChanged += new System.EventHandler(this.RBovcirrus4_CheckedChanged);
            // 
            // RBovcirrus10
            // 
            this.RBovcirrus10.AutoSize = true;
            this.RBovcirrus10.ForeColor = System.Drawing.Color.White;
            this.RBovcirrus10.Location = new System.Drawing.Point(120, 59);
            this.RBovcirrus10.Name = "RBovcirrus10";
            this.RBovcirrus10.Size = new System.Drawing.Size(134, 17);
            this.RBovcirrus10.TabIndex = 3;
            this.RBovcirrus10.Text = "OmniVista Cirrus 10";
            this.RBovcirrus10.UseVisualStyleBackColor = true;
            this.RBovcirrus10.CheckedChanged += new System.EventHandler(this.RBovcirrus10_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(10, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "URL";
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(120, 92);
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(380, 20);
            this.txtUrl.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(10, 121);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Username";
            // 
            // txtUsername
            // 
            this.txtUsername.Location = new System.Drawing.Point(120, 118);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(380, 20);
            this.txtUsername.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(10, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.Location = new System.Drawing.Point(120, 144);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(380, 20);
            this.txtPassword.TabIndex = 9;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(10, 173);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(77, 13);
            this.label17.TabIndex = 10;
            this.label17.Text = "Organization";
            // 
            // CBorganizations
            // 
            this.CBorganizations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBorganizations.FormattingEnabled = true;
            this.CBorganizations.Location = new System.Drawing.Point(120, 170);
            this.CBorganizations.Name = "CBorganizations";
            this.CBorganizations.Size = new System.Drawing.Size(380, 21);
            this.CBorganizations.TabIndex = 11;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(120, 205);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(80, 23);
            this.btnLogin.TabIndex = 12;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnGetInventory
            // 
            this.btnGetInventory.Location = new System.Drawing.Point(205, 205);
            this.btnGetInventory.Name = "btnGetInventory";
            this.btnGetInventory.Size = new System.Drawing.Size(100, 23);
            this.btnGetInventory.TabIndex = 13;
            this.btnGetInventory.Text = "Load Inventory";
            this.btnGetInventory.UseVisualStyleBackColor = true;
            this.btnGetInventory.Click += new System.EventHandler(this.btnGetInventory_Click);
            // 
            // btnLogout
            // 
            this.btnLogout.Location = new System.Drawing.Point(310, 205);
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Size = new System.Drawing.Size(80, 23);
            this.btnLogout.TabIndex = 14;
            this.btnLogout.Text = "Logout";
            this.btnLogout.UseVisualStyleBackColor = true;
            this.btnLogout.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // btnAbout
            // 
            this.btnAbout.Location = new System.Drawing.Point(395, 205);
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Size = new System.Drawing.Size(80, 23);
            this.btnAbout.TabIndex = 15;
            this.btnAbout.Text = "About";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // btnOpenOmniVistaMain
            // 
            this.btnOpenOmniVistaMain.Location = new System.Drawing.Point(120, 234);
            this.btnOpenOmniVistaMain.Name = "btnOpenOmniVistaMain";
            this.btnOpenOmniVistaMain.Size = new System.Drawing.Size(185, 23);
            this.btnOpenOmniVistaMain.TabIndex = 16;
            this.btnOpenOmniVistaMain.Text = "Open OmniVista";
            this.btnOpenOmniVistaMain.UseVisualStyleBackColor = true;
            this.btnOpenOmniVistaMain.Click += new System.EventHandler(this.btnOpenOmniVistaMain_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(10, 275);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 13);
            this.label4.TabIndex = 17;
            this.label4.Text = "Access Token";
            // 
            // txtAccessToken
            // 
            this.txtAccessToken.ReadOnly = true;
            this.txtAccessToken.Location = new System.Drawing.Point(120, 272);
            this.txtAccessToken.Name = "txtAccessToken";
            this.txtAccessToken.Size = new System.Drawing.Size(380, 20);
            this.txtAccessToken.TabIndex = 18;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(10, 301);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "MSP ID";
            // 
            // txtMSPID
            // 
            this.txtMSPID.ReadOnly = true;
            this.txtMSPID.Location = new System.Drawing.Point(120, 298);
            this.txtMSPID.Name = "txtMSPID";
            this.txtMSPID.Size = new System.Drawing.Size(380, 20);
            this.txtMSPID.TabIndex = 20;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(10, 327);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(95, 13);
            this.label16.TabIndex = 21;
            this.label16.Text = "User Profile ID";
            // 
            // txtUserProfileId
            // 
            this.txtUserProfileId.ReadOnly = true;
            this.txtUserProfileId.Location = new System.Drawing.Point(120, 324);
            this.txtUserProfileId.Name = "txtUserProfileId";
            this.txtUserProfileId.Size = new System.Drawing.Size(380, 20);
            this.txtUserProfileId.TabIndex = 22;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(10, 365);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(107, 13);
            this.label11.TabIndex = 23;
            this.label11.Text = "Developer account";
            // 
            // CBdeveloperAccounts
            // 
            this.CBdeveloperAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBdeveloperAccounts.FormattingEnabled = true;
            this.CBdeveloperAccounts.Location = new System.Drawing.Point(120, 362);
            this.CBdeveloperAccounts.Name = "CBdeveloperAccounts";
            this.CBdeveloperAccounts.Size = new System.Drawing.Size(380, 21);
            this.CBdeveloperAccounts.TabIndex = 24;
            this.CBdeveloperAccounts.SelectedIndexChanged += new System.EventHandler(this.CBdeveloperAccounts_SelectedIndexChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.ForeColor = System.Drawing.Color.White;
            this.label19.Location = new System.Drawing.Point(10, 391);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(89, 13);
            this.label19.TabIndex = 25;
            this.label19.Text = "Plain password";
            // 
            // txtDBGPlainTextPassword
            // 
            this.txtDBGPlainTextPassword.Location = new System.Drawing.Point(120, 388);
            this.txtDBGPlainTextPassword.Name = "txtDBGPlainTextPassword";
            this.txtDBGPlainTextPassword.Size = new System.Drawing.Size(380, 20);
            this.txtDBGPlainTextPassword.TabIndex = 26;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(10, 417);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(59, 13);
            this.label20.TabIndex = 27;
            this.label20.Text = "Encrypted";
            // 
            // txtDBGHashPassword
            // 
            this.txtDBGHashPassword.Location = new System.Drawing.Point(120, 414);
            this.txtDBGHashPassword.Name = "txtDBGHashPassword";
            this.txtDBGHashPassword.Size = new System.Drawing.Size(380, 20);
            this.txtDBGHashPassword.TabIndex = 28;
            // 
            // btnDBGHashPassword
            // 
            this.btnDBGHashPassword.Location = new System.Drawing.Point(120, 440);
            this.btnDBGHashPassword.Name = "btnDBGHashPassword";
            this.btnDBGHashPassword.Size = new System.Drawing.Size(80, 23);
            this.btnDBGHashPassword.TabIndex = 29;
            this.btnDBGHashPassword.Text = "Encrypt";
            this.btnDBGHashPassword.UseVisualStyleBackColor = true;
            this.btnDBGHashPassword.Click += new System.EventHandler(this.btnDBGHashPassword_Click);
            // 
            // btnDBGDecodePassword
            // 
            this.btnDBGDecodePassword.Location = new System.Drawing.Point(205, 440);
            this.btnDBGDecodePassword.Name = "btnDBGDecodePassword";
            this.btnDBGDecodePassword.Size = new System.Drawing.Size(80, 23);
            this.btnDBGDecodePassword.TabIndex = 30;
            this.btnDBGDecodePassword.Text = "Decrypt";
            this.btnDBGDecodePassword.UseVisualStyleBackColor = true;
            this.btnDBGDecodePassword.Click += new System.EventHandler(this.btnDBGDecodePassword_Click);
            // 
            // rtxtHome
            // 
            this.rtxtHome.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtxtHome.Location = new System.Drawing.Point(520, 10);
            this.rtxtHome.Name = "rtxtHome";
            this.rtxtHome.ReadOnly = true;
            this.rtxtHome.Size = new System.Drawing.Size(460, 565);
            this.rtxtHome.TabIndex = 31;
            this.rtxtHome.Text = "";
            // 
            // TPDevices
            // 
            this.TPDevices.Controls.Add(this.btnGetDevices);
            this.TPDevices.Controls.Add(this.btnDeviceCreateProvRule);
            this.TPDevices.Controls.Add(this.btnOpenOmniVistaDevices);
            this.TPDevices.Controls.Add(this.label8);
            this.TPDevices.Controls.Add(this.txtFilterDevices);
            this.TPDevices.Controls.Add(this.DGVDevices);
            this.TPDevices.Location = new System.Drawing.Point(4, 22);
            this.TPDevices.Name = "TPDevices";
            this.TPDevices.Padding = new System.Windows.Forms.Padding(3);
            this.TPDevices.Size = new System.Drawing.Size(992, 584);
            this.TPDevices.TabIndex = 1;
            this.TPDevices.Text = "Devices";
            // 
            // btnGetDevices
            // 
            this.btnGetDevices.Location = new System.Drawing.Point(10, 10);
            this.btnGetDevices.Name = "btnGetDevices";
            this.btnGetDevices.Size = new System.Drawing.Size(110, 23);
            this.btnGetDevices.TabIndex = 0;
            this.btnGetDevices.Text = "Get Devices";
            this.btnGetDevices.UseVisualStyleBackColor = true;
            this.btnGetDevices.Click += new System.EventHandler(this.btnGetDevices_Click);
            // 
            // btnDeviceCreateProvRule
            // 
            this.btnDeviceCreateProvRule.Location = new System.Drawing.Point(125, 10);
            this.btnDeviceCreateProvRule.Name = "btnDeviceCreateProvRule";
            this.btnDeviceCreateProvRule.Size = new System.Drawing.Size(160, 23);
            this.btnDeviceCreateProvRule.TabIndex = 1;
            this.btnDeviceCreateProvRule.Text = "Create Provisioning Rule";
            this.btnDeviceCreateProvRule.UseVisualStyleBackColor = true;
            this.btnDeviceCreateProvRule.Click += new System.EventHandler(this.btnDeviceCreateProvRule_Click);
            // 
            // btnOpenOmniVistaDevices
            // 
            this.btnOpenOmniVistaDevices.Location = new System.Drawing.Point(290, 10);
            this.btnOpenOmniVistaDevices.Name = "btnOpenOmniVistaDevices";
            this.btnOpenOmniVistaDevices.Size = new System.Drawing.Size(130, 23);
            this.btnOpenOmniVistaDevices.TabIndex = 2;
            this.btnOpenOmniVistaDevices.Text = "Open in OmniVista";
            this.btnOpenOmniVistaDevices.UseVisualStyleBackColor = true;
            this.btnOpenOmniVistaDevices.Click += new System.EventHandler(this.btnOpenOmniVistaDevices_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(440, 15);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "Filter";
            // 
            // txtFilterDevices
            // 
            this.txtFilterDevices.Location = new System.Drawing.Point(480, 12);
            this.txtFilterDevices.Name = "txtFilterDevices";
            this.txtFilterDevices.Size = new System.Drawing.Size(200, 20);
            this.txtFilterDevices.TabIndex = 4;
            this.txtFilterDevices.TextChanged += new System.EventHandler(this.txtFilterDevices_TextChanged);
            // 
            // DGVDevices
            // 
            this.DGVDevices.AllowUserToAddRows = false;
            this.DGVDevices.AllowUserToDeleteRows = false;
            this.DGVDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGVDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DGVDevices.Location = new System.Drawing.Point(10, 45);
            this.DGVDevices.MultiSelect = false;
            this.DGVDevices.Name = "DGVDevices";
            this.DGVDevices.ReadOnly = true;
            this.DGVDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGVDevices.Size = new System.Drawing.Size(970, 530);
            this.DGVDevices.TabIndex = 5;
            // 
            // TPProvisioning
            // 
            this.TPProvisioning.Controls.Add(this.btnGetProvisioningRules);
            this.TPProvisioning.Controls.Add(this.btnNewDeviceRule);
            this.TPProvisioning.Controls.Add(this.btnEditDevice);
            this.TPProvisioning.Controls.Add(this.btnDeleteDeviceRule);
            this.TPProvisioning.Controls.Add(this.btnOpenTemplate);
            this.TPProvisioning.Controls.Add(this.btnImportRules);
            this.TPProvisioning.Controls.Add(this.btnOpenImportLog);
            this.TPProvisioning.Controls.Add(this.btnRefresh);
            this.TPProvisioning.Controls.Add(this.btnOpenWebProvisioning);
            this.TPProvisioning.Controls.Add(this.progressBar_Import);
            this.TPProvisioning.Controls.Add(this.splitContainerProvisioningData);
            this.TPProvisioning.Location = new System.Drawing.Point(4, 22);
            this.TPProvisioning.Name = "TPProvisioning";
            this.TPProvisioning.Padding = new System.Windows.Forms.Padding(3);
            this.TPProvisioning.Size = new System.Drawing.Size(992, 584);
            this.TPProvisioning.TabIndex = 2;
            this.TPProvisioning.Text = "Provisioning Rules";
            // 
            // btnGetProvisioningRules
            // 
            this.btnGetProvisioningRules.Location = new System.Drawing.Point(10, 10);
            this.btnGetProvisioningRules.Name = "btnGetProvisioningRules";
            this.btnGetProvisioningRules.Size = new System.Drawing.Size(102, 23);
            this.btnGetProvisioningRules.TabIndex = 0;
            this.btnGetProvisioningRules.Text = "Get Rules";
            this.btnGetProvisioningRules.UseVisualStyleBackColor = true;
            this.btnGetProvisioningRules.Click += new System.EventHandler(this.btnGetProvisioningRules_Click);
            // 
            // btnNewDeviceRule
            // 
            this.btnNewDeviceRule.Location = new System.Drawing.Point(117, 10);
            this.btnNewDeviceRule.Name = "btnNewDeviceRule";
            this.btnNewDeviceRule.Size = new System.Drawing.Size(102, 23);
            this.btnNewDeviceRule.TabIndex = 1;
            this.btnNewDeviceRule.Text = "New Rule";
            this.btnNewDeviceRule.UseVisualStyleBackColor = true;
            this.btnNewDeviceRule.Click += new System.EventHandler(this.btnNewDeviceRule_Click);
            // 
            // btnEditDevice
            // 
            this.btnEditDevice.Location = new System.Drawing.Point(224, 10);
            this.btnEditDevice.Name = "btnEditDevice";
            this.btnEditDevice.Size = new System.Drawing.Size(102, 23);
            this.btnEditDevice.TabIndex = 2;
            this.btnEditDevice.Text = "Edit Rule";
            this.btnEditDevice.UseVisualStyleBackColor = true;
            this.btnEditDevice.Click += new System.EventHandler(this.btnEditDevice_Click);
            // 
            // btnDeleteDeviceRule
            // 
            this.btnDeleteDeviceRule.Location = new System.Drawing.Point(331, 10);
            this.btnDeleteDeviceRule.Name = "btnDeleteDeviceRule";
            this.btnDeleteDeviceRule.Size = new System.Drawing.Size(102, 23);
            this.btnDeleteDeviceRule.TabIndex = 3;
            this.btnDeleteDeviceRule.Text = "Delete Rule";
            this.btnDeleteDeviceRule.UseVisualStyleBackColor = true;
            this.btnDeleteDeviceRule.Click += new System.EventHandler(this.btnDeleteDeviceRule_Click);
            // 
            // btnOpenTemplate
            // 
            this.btnOpenTemplate.Location = new System.Drawing.Point(438, 10);
            this.btnOpenTemplate.Name = "btnOpenTemplate";
            this.btnOpenTemplate.Size = new System.Drawing.Size(102, 23);
            this.btnOpenTemplate.TabIndex = 4;
            this.btnOpenTemplate.Text = "Open Template";
            this.btnOpenTemplate.UseVisualStyleBackColor = true;
            this.btnOpenTemplate.Click += new System.EventHandler(this.btnOpenTemplate_Click);
            // 
            // btnImportRules
            // 
            this.btnImportRules.Location = new System.Drawing.Point(545, 10);
            this.btnImportRules.Name = "btnImportRules";
            this.btnImportRules.Size = new System.Drawing.Size(102, 23);
            this.btnImportRules.TabIndex = 5;
            this.btnImportRules.Text = "Import Rules";
            this.btnImportRules.UseVisualStyleBackColor = true;
            this.btnImportRules.Click += new System.EventHandler(this.btnImportRules_Click);
            // 
            // btnOpenImportLog
            // 
            this.btnOpenImportLog.Location = new System.Drawing.Point(652, 10);
            this.btnOpenImportLog.Name = "btnOpenImportLog";
            this.btnOpenImportLog.Size = new System.Drawing.Size(102, 23);
            this.btnOpenImportLog.TabIndex = 6;
            this.btnOpenImportLog.Text = "Open Import Log";
            this.btnOpenImportLog.UseVisualStyleBackColor = true;
            this.btnOpenImportLog.Click += new System.EventHandler(this.btnOpenImportLog_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(759, 10);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(102, 23);
            this.btnRefresh.TabIndex = 7;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnOpenWebProvisioning
            // 
            this.btnOpenWebProvisioning.Location = new System.Drawing.Point(866, 10);
            this.btnOpenWebProvisioning.Name = "btnOpenWebProvisioning";
            this.btnOpenWebProvisioning.Size = new System.Drawing.Size(102, 23);
            this.btnOpenWebProvisioning.TabIndex = 8;
            this.btnOpenWebProvisioning.Text = "Open in OmniVista";
            this.btnOpenWebProvisioning.UseVisualStyleBackColor = true;
            this.btnOpenWebProvisioning.Click += new System.EventHandler(this.btnOpenWebProvisioning_Click);
            // 
            // progressBar_Import
            // 
            this.progressBar_Import.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar_Import.Location = new System.Drawing.Point(10, 40);
            this.progressBar_Import.Name = "progressBar_Import";
            this.progressBar_Import.Size = new System.Drawing.Size(970, 10);
            this.progressBar_Import.TabIndex = 9;
            // 
            // splitContainerProvisioningData
            // 
            this.splitContainerProvisioningData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerProvisioningData.Location = new System.Drawing.Point(10, 55);
            this.splitContainerProvisioningData.Name = "splitContainerProvisioningData";
            this.splitContainerProvisioningData.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerProvisioningData.Size = new System.Drawing.Size(970, 520);
            this.splitContainerProvisioningData.TabIndex = 10;
            this.splitContainerProvisioningData.SplitterDistance = 380;
            // 
            // splitContainerProvisioningData.Panel1
            // 
            this.splitContainerProvisioningData.Panel1.Controls.Add(this.DGVProvisioning);
            // 
            // splitContainerProvisioningData.Panel2
            // 
            this.splitContainerProvisioningData.Panel2.Controls.Add(this.rtxtProvisioningRulesDebug);
            // 
            // DGVProvisioning
            // 
            this.DGVProvisioning.AllowUserToAddRows = false;
            this.DGVProvisioning.AllowUserToDeleteRows = false;
            this.DGVProvisioning.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGVProvisioning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVProvisioning.Location = new System.Drawing.Point(0, 0);
            this.DGVProvisioning.MultiSelect = false;
            this.DGVProvisioning.Name = "DGVProvisioning";
            this.DGVProvisioning.ReadOnly = true;
            this.DGVProvisioning.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGVProvisioning.Size = new System.Drawing.Size(970, 520);
            this.DGVProvisioning.TabIndex = 0;
            // 
            // rtxtProvisioningRulesDebug
            // 
            this.rtxtProvisioningRulesDebug.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtxtProvisioningRulesDebug.Location = new System.Drawing.Point(0, 0);
            this.rtxtProvisioningRulesDebug.Name = "rtxtProvisioningRulesDebug";
            this.rtxtProvisioningRulesDebug.ReadOnly = true;
            this.rtxtProvisioningRulesDebug.Size = new System.Drawing.Size(200, 100);
            this.rtxtProvisioningRulesDebug.TabIndex = 0;
            this.rtxtProvisioningRulesDebug.Text = "";
            // 
            // TPSwitchTemplates
            // 
            this.TPSwitchTemplates.Controls.Add(this.btnSwitchTemplates);
            this.TPSwitchTemplates.Controls.Add(this.btnCreateSwitchTemplate);
            this.TPSwitchTemplates.Controls.Add(this.btnDeleteTemplate);
            this.TPSwitchTemplates.Controls.Add(this.btnSwitchTemplateImport);
            this.TPSwitchTemplates.Controls.Add(this.STprogressBar_Import);
            this.TPSwitchTemplates.Controls.Add(this.DGVSwitchTemplates);
            this.TPSwitchTemplates.Controls.Add(this.rtxtSwitchTemplates);
            this.TPSwitchTemplates.Location = new System.Drawing.Point(4, 22);
            this.TPSwitchTemplates.Name = "TPSwitchTemplates";
            this.TPSwitchTemplates.Padding = new System.Windows.Forms.Padding(3);
            this.TPSwitchTemplates.Size = new System.Drawing.Size(992, 584);
            this.TPSwitchTemplates.TabIndex = 3;
            this.TPSwitchTemplates.Text = "Switch Templates";
            // 
            // btnSwitchTemplates
            // 
            this.btnSwitchTemplates.Location = new System.Drawing.Point(10, 10);
            this.btnSwitchTemplates.Name = "btnSwitchTemplates";
            this.btnSwitchTemplates.Size = new System.Drawing.Size(112, 23);
            this.btnSwitchTemplates.TabIndex = 0;
            this.btnSwitchTemplates.Text = "Get Templates";
            this.btnSwitchTemplates.UseVisualStyleBackColor = true;
            this.btnSwitchTemplates.Click += new System.EventHandler(this.btnSwitchTemplates_Click);
            // 
            // btnCreateSwitchTemplate
            // 
            this.btnCreateSwitchTemplate.Location = new System.Drawing.Point(127, 10);
            this.btnCreateSwitchTemplate.Name = "btnCreateSwitchTemplate";
            this.btnCreateSwitchTemplate.Size = new System.Drawing.Size(112, 23);
            this.btnCreateSwitchTemplate.TabIndex = 1;
            this.btnCreateSwitchTemplate.Text = "New Template";
            this.btnCreateSwitchTemplate.UseVisualStyleBackColor = true;
            this.btnCreateSwitchTemplate.Click += new System.EventHandler(this.btnCreateSwitchTemplate_Click);
            // 
            // btnDeleteTemplate
            // 
            this.btnDeleteTemplate.Location = new System.Drawing.Point(244, 10);
            this.btnDeleteTemplate.Name = "btnDeleteTemplate";
            this.btnDeleteTemplate.Size = new System.Drawing.Size(112, 23);
            this.btnDeleteTemplate.TabIndex = 2;
            this.btnDeleteTemplate.Text = "Delete Template";
            this.btnDeleteTemplate.UseVisualStyleBackColor = true;
            this.btnDeleteTemplate.Click += new System.EventHandler(this.btnDeleteTemplate_Click);
            // 
            // btnSwitchTemplateImport
            // 
            this.btnSwitchTemplateImport.Location = new System.Drawing.Point(361, 10);
            this.btnSwitchTemplateImport.Name = "btnSwitchTemplateImport";
            this.btnSwitchTemplateImport.Size = new System.Drawing.Size(112, 23);
            this.btnSwitchTemplateImport.TabIndex = 3;
            this.btnSwitchTemplateImport.Text = "Import Templates";
            this.btnSwitchTemplateImport.UseVisualStyleBackColor = true;
            this.btnSwitchTemplateImport.Click += new System.EventHandler(this.btnSwitchTemplateImport_Click);
            // 
            // STprogressBar_Import
            // 
            this.STprogressBar_Import.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.STprogressBar_Import.Location = new System.Drawing.Point(10, 40);
            this.STprogressBar_Import.Name = "STprogressBar_Import";
            this.STprogressBar_Import.Size = new System.Drawing.Size(970, 10);
            this.STprogressBar_Import.TabIndex = 4;
            // 
            // DGVSwitchTemplates
            // 
            this.DGVSwitchTemplates.AllowUserToAddRows = false;
            this.DGVSwitchTemplates.AllowUserToDeleteRows = false;
            this.DGVSwitchTemplates.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGVSwitchTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DGVSwitchTemplates.Location = new System.Drawing.Point(10, 55);
            this.DGVSwitchTemplates.MultiSelect = false;
            this.DGVSwitchTemplates.Name = "DGVSwitchTemplates";
            this.DGVSwitchTemplates.ReadOnly = true;
            this.DGVSwitchTemplates.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGVSwitchTemplates.Size = new System.Drawing.Size(970, 400);
            this.DGVSwitchTemplates.TabIndex = 5;
            // 
            // rtxtSwitchTemplates
            // 
            this.rtxtSwitchTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtxtSwitchTemplates.Location = new System.Drawing.Point(10, 460);
            this.rtxtSwitchTemplates.Name = "rtxtSwitchTemplates";
            this.rtxtSwitchTemplates.ReadOnly = true;
            this.rtxtSwitchTemplates.Size = new System.Drawing.Size(970, 115);
            this.rtxtSwitchTemplates.TabIndex = 6;
            this.rtxtSwitchTemplates.Text = "";
            // 
            // TPManagementUser
            // 
            this.TPManagementUser.Controls.Add(this.btnManagementUserRefresh);
            this.TPManagementUser.Controls.Add(this.btnManagementUserNew);
            this.TPManagementUser.Controls.Add(this.btnManagementUserEdit);
            this.TPManagementUser.Controls.Add(this.btnDeleteManagementUser);
            this.TPManagementUser.Controls.Add(this.DGVManagementUser);
            this.TPManagementUser.Location = new System.Drawing.Point(4, 22);
            this.TPManagementUser.Name = "TPManagementUser";
            this.TPManagementUser.Padding = new System.Windows.Forms.Padding(3);
            this.TPManagementUser.Size = new System.Drawing.Size(992, 584);
            this.TPManagementUser.TabIndex = 4;
            this.TPManagementUser.Text = "Management Users";
            // 
            // btnManagementUserRefresh
            // 
            this.btnManagementUserRefresh.Location = new System.Drawing.Point(10, 10);
            this.btnManagementUserRefresh.Name = "btnManagementUserRefresh";
            this.btnManagementUserRefresh.Size = new System.Drawing.Size(112, 23);
            this.btnManagementUserRefresh.TabIndex = 0;
            this.btnManagementUserRefresh.Text = "Get Templates";
            this.btnManagementUserRefresh.UseVisualStyleBackColor = true;
            this.btnManagementUserRefresh.Click += new System.EventHandler(this.btnManagementUserRefresh_Click);
            // 
            // btnManagementUserNew
            // 
            this.btnManagementUserNew.Location = new System.Drawing.Point(127, 10);
            this.btnManagementUserNew.Name = "btnManagementUserNew";
            this.btnManagementUserNew.Size = new System.Drawing.Size(112, 23);
            this.btnManagementUserNew.TabIndex = 1;
            this.btnManagementUserNew.Text = "New Template";
            this.btnManagementUserNew.UseVisualStyleBackColor = true;
            this.btnManagementUserNew.Click += new System.EventHandler(this.btnManagementUserNew_Click);
            // 
            // btnManagementUserEdit
            // 
            this.btnManagementUserEdit.Location = new System.Drawing.Point(244, 10);
            this.btnManagementUserEdit.Name = "btnManagementUserEdit";
            this.btnManagementUserEdit.Size = new System.Drawing.Size(112, 23);
            this.btnManagementUserEdit.TabIndex = 2;
            this.btnManagementUserEdit.Text = "Edit Template";
            this.btnManagementUserEdit.UseVisualStyleBackColor = true;
            this.btnManagementUserEdit.Click += new System.EventHandler(this.btnManagementUserEdit_Click);
            // 
            // btnDeleteManagementUser
            // 
            this.btnDeleteManagementUser.Location = new System.Drawing.Point(361, 10);
            this.btnDeleteManagementUser.Name = "btnDeleteManagementUser";
            this.btnDeleteManagementUser.Size = new System.Drawing.Size(112, 23);
            this.btnDeleteManagementUser.TabIndex = 3;
            this.btnDeleteManagementUser.Text = "Delete Template";
            this.btnDeleteManagementUser.UseVisualStyleBackColor = true;
            this.btnDeleteManagementUser.Click += new System.EventHandler(this.btnDeleteManagementUser_Click);
            // 
            // DGVManagementUser
            // 
            this.DGVManagementUser.AllowUserToAddRows = false;
            this.DGVManagementUser.AllowUserToDeleteRows = false;
            this.DGVManagementUser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGVManagementUser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DGVManagementUser.Location = new System.Drawing.Point(10, 45);
            this.DGVManagementUser.MultiSelect = false;
            this.DGVManagementUser.Name = "DGVManagementUser";
            this.DGVManagementUser.ReadOnly = true;
            this.DGVManagementUser.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGVManagementUser.Size = new System.Drawing.Size(970, 530);
            this.DGVManagementUser.TabIndex = 4;
            // 
            // TPValueMappings
            // 
            this.TPValueMappings.Controls.Add(this.label9);
            this.TPValueMappings.Controls.Add(this.CBvaluemappingswitchtemplate);
            this.TPValueMappings.Controls.Add(this.btnValueMappingsRefresh);
            this.TPValueMappings.Controls.Add(this.btnValueMappingNew);
            this.TPValueMappings.Controls.Add(this.btnValueMappingSave);
            this.TPValueMappings.Controls.Add(this.btnValueMappingDelete);
            this.TPValueMappings.Controls.Add(this.btnValueMappingImport);
            this.TPValueMappings.Controls.Add(this.VMprogressBar_Import);
            this.TPValueMappings.Controls.Add(this.splitContainerValueMappingData);
            this.TPValueMappings.Location = new System.Drawing.Point(4, 22);
            this.TPValueMappings.Name = "TPValueMappings";
            this.TPValueMappings.Padding = new System.Windows.Forms.Padding(3);
            this.TPValueMappings.Size = new System.Drawing.Size(992, 584);
            this.TPValueMappings.TabIndex = 5;
            this.TPValueMappings.Text = "Value Mappings";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(10, 15);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(95, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Switch Template";
            // 
            // CBvaluemappingswitchtemplate
            // 
            this.CBvaluemappingswitchtemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBvaluemappingswitchtemplate.FormattingEnabled = true;
            this.CBvaluemappingswitchtemplate.Location = new System.Drawing.Point(110, 12);
            this.CBvaluemappingswitchtemplate.Name = "CBvaluemappingswitchtemplate";
            this.CBvaluemappingswitchtemplate.Size = new System.Drawing.Size(200, 21);
            this.CBvaluemappingswitchtemplate.TabIndex = 1;
            // 
            // btnValueMappingsRefresh
            // 
            this.btnValueMappingsRefresh.Location = new System.Drawing.Point(320, 10);
            this.btnValueMappingsRefresh.Name = "btnValueMappingsRefresh";
            this.btnValueMappingsRefresh.Size = new System.Drawing.Size(117, 23);
            this.btnValueMappingsRefresh.TabIndex = 2;
            this.btnValueMappingsRefresh.Text = "Get Value Mappings";
            this.btnValueMappingsRefresh.UseVisualStyleBackColor = true;
            this.btnValueMappingsRefresh.Click += new System.EventHandler(this.btnValueMappingsRefresh_Click);
            // 
            // btnValueMappingNew
            // 
            this.btnValueMappingNew.Location = new System.Drawing.Point(442, 10);
            this.btnValueMappingNew.Name = "btnValueMappingNew";
            this.btnValueMappingNew.Size = new System.Drawing.Size(117, 23);
            this.btnValueMappingNew.TabIndex = 3;
            this.btnValueMappingNew.Text = "New Value Mapping";
            this.btnValueMappingNew.UseVisualStyleBackColor = true;
            this.btnValueMappingNew.Click += new System.EventHandler(this.btnValueMappingNew_Click);
            // 
            // btnValueMappingSave
            // 
            this.btnValueMappingSave.Location = new System.Drawing.Point(564, 10);
            this.btnValueMappingSave.Name = "btnValueMappingSave";
            this.btnValueMappingSave.Size = new System.Drawing.Size(117, 23);
            this.btnValueMappingSave.TabIndex = 4;
            this.btnValueMappingSave.Text = "Save Changes";
            this.btnValueMappingSave.UseVisualStyleBackColor = true;
            this.btnValueMappingSave.Click += new System.EventHandler(this.btnValueMappingSave_Click);
            // 
            // btnValueMappingDelete
            // 
            this.btnValueMappingDelete.Location = new System.Drawing.Point(686, 10);
            this.btnValueMappingDelete.Name = "btnValueMappingDelete";
            this.btnValueMappingDelete.Size = new System.Drawing.Size(117, 23);
            this.btnValueMappingDelete.TabIndex = 5;
            this.btnValueMappingDelete.Text = "Delete";
            this.btnValueMappingDelete.UseVisualStyleBackColor = true;
            this.btnValueMappingDelete.Click += new System.EventHandler(this.btnValueMappingDelete_Click);
            // 
            // btnValueMappingImport
            // 
            this.btnValueMappingImport.Location = new System.Drawing.Point(808, 10);
            this.btnValueMappingImport.Name = "btnValueMappingImport";
            this.btnValueMappingImport.Size = new System.Drawing.Size(117, 23);
            this.btnValueMappingImport.TabIndex = 6;
            this.btnValueMappingImport.Text = "Import";
            this.btnValueMappingImport.UseVisualStyleBackColor = true;
            this.btnValueMappingImport.Click += new System.EventHandler(this.btnValueMappingImport_Click);
            // 
            // VMprogressBar_Import
            // 
            this.VMprogressBar_Import.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VMprogressBar_Import.Location = new System.Drawing.Point(10, 40);
            this.VMprogressBar_Import.Name = "VMprogressBar_Import";
            this.VMprogressBar_Import.Size = new System.Drawing.Size(970, 10);
            this.VMprogressBar_Import.TabIndex = 7;
            // 
            // splitContainerValueMappingData
            // 
            this.splitContainerValueMappingData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainerValueMappingData.Location = new System.Drawing.Point(10, 55);
            this.splitContainerValueMappingData.Name = "splitContainerValueMappingData";
            this.splitContainerValueMappingData.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerValueMappingData.Size = new System.Drawing.Size(970, 520);
            this.splitContainerValueMappingData.TabIndex = 8;
            this.splitContainerValueMappingData.SplitterDistance = 380;
            // 
            // splitContainerValueMappingData.Panel1
            // 
            this.splitContainerValueMappingData.Panel1.Controls.Add(this.DGVValueMapping);
            // 
            // splitContainerValueMappingData.Panel2
            // 
            this.splitContainerValueMappingData.Panel2.Controls.Add(this.rtxtValueMappingsDebug);
            // 
            // DGVValueMapping
            // 
            this.DGVValueMapping.AllowUserToAddRows = false;
            this.DGVValueMapping.AllowUserToDeleteRows = false;
            this.DGVValueMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGVValueMapping.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGVValueMapping.Location = new System.Drawing.Point(0, 0);
            this.DGVValueMapping.MultiSelect = false;
            this.DGVValueMapping.Name = "DGVValueMapping";
            this.DGVValueMapping.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DGVValueMapping.Size = new System.Drawing.Size(970, 520);
            this.DGVValueMapping.TabIndex = 0;
            // 
            // rtxtValueMappingsDebug
            // 
            this.rtxtValueMappingsDebug.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtxtValueMappingsDebug.Location = new System.Drawing.Point(0, 0);
            this.rtxtValueMappingsDebug.Name = "rtxtValueMappingsDebug";
            this.rtxtValueMappingsDebug.ReadOnly = true;
            this.rtxtValueMappingsDebug.Size = new System.Drawing.Size(200, 100);
            this.rtxtValueMappingsDebug.TabIndex = 0;
            this.rtxtValueMappingsDebug.Text = "";
            // 
            // TPDebug
            // 
            this.TPDebug.Controls.Add(this.label6);
            this.TPDebug.Controls.Add(this.txtResultCode);
            this.TPDebug.Controls.Add(this.label18);
            this.TPDebug.Controls.Add(this.txtResultURL);
            this.TPDebug.Controls.Add(this.label10);
            this.TPDebug.Controls.Add(this.txtDebugSessionStart);
            this.TPDebug.Controls.Add(this.label12);
            this.TPDebug.Controls.Add(this.txtDebugSessionEnd);
            this.TPDebug.Controls.Add(this.label13);
            this.TPDebug.Controls.Add(this.txtDebugSessionLastActivity);
            this.TPDebug.Controls.Add(this.label14);
            this.TPDebug.Controls.Add(this.txtDebugSessionInactivityTimeout);
            this.TPDebug.Controls.Add(this.rtxtResults);
            this.TPDebug.Location = new System.Drawing.Point(4, 22);
            this.TPDebug.Name = "TPDebug";
            this.TPDebug.Padding = new System.Windows.Forms.Padding(3);
            this.TPDebug.Size = new System.Drawing.Size(992, 584);
            this.TPDebug.TabIndex = 6;
            this.TPDebug.Text = "Debug";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(10, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Result code";
            // 
            // txtResultCode
            // 
            this.txtResultCode.ReadOnly = true;
            this.txtResultCode.Location = new System.Drawing.Point(120, 12);
            this.txtResultCode.Name = "txtResultCode";
            this.txtResultCode.Size = new System.Drawing.Size(200, 20);
            this.txtResultCode.TabIndex = 1;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.White;
            this.label18.Location = new System.Drawing.Point(10, 41);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(65, 13);
            this.label18.TabIndex = 2;
            this.label18.Text = "Result URL";
            // 
            // txtResultURL
            // 
            this.txtResultURL.ReadOnly = true;
            this.txtResultURL.Location = new System.Drawing.Point(120, 38);
            this.txtResultURL.Name = "txtResultURL";
            this.txtResultURL.Size = new System.Drawing.Size(600, 20);
            this.txtResultURL.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(10, 67);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(83, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "Session start";
            // 
            // txtDebugSessionStart
            // 
            this.txtDebugSessionStart.ReadOnly = true;
            this.txtDebugSessionStart.Location = new System.Drawing.Point(120, 64);
            this.txtDebugSessionStart.Name = "txtDebugSessionStart";
            this.txtDebugSessionStart.Size = new System.Drawing.Size(200, 20);
            this.txtDebugSessionStart.TabIndex = 5;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(10, 93);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(71, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Session end";
            // 
            // txtDebugSessionEnd
            // 
            this.txtDebugSessionEnd.ReadOnly = true;
            this.txtDebugSessionEnd.Location = new System.Drawing.Point(120, 90);
            this.txtDebugSessionEnd.Name = "txtDebugSessionEnd";
            this.txtDebugSessionEnd.Size = new System.Drawing.Size(200, 20);
            this.txtDebugSessionEnd.TabIndex = 7;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(10, 119);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(83, 13);
            this.label13.TabIndex = 8;
            this.label13.Text = "Last activity";
            // 
            // txtDebugSessionLastActivity
            // 
            this.txtDebugSessionLastActivity.ReadOnly = true;
            this.txtDebugSessionLastActivity.Location = new System.Drawing.Point(120, 116);
            this.txtDebugSessionLastActivity.Name = "txtDebugSessionLastActivity";
            this.txtDebugSessionLastActivity.Size = new System.Drawing.Size(200, 20);
            this.txtDebugSessionLastActivity.TabIndex = 9;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(10, 145);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(113, 13);
            this.label14.TabIndex = 10;
            this.label14.Text = "Inactivity timeout";
            // 
            // txtDebugSessionInactivityTimeout
            // 
            this.txtDebugSessionInactivityTimeout.ReadOnly = true;
            this.txtDebugSessionInactivityTimeout.Location = new System.Drawing.Point(120, 142);
            this.txtDebugSessionInactivityTimeout.Name = "txtDebugSessionInactivityTimeout";
            this.txtDebugSessionInactivityTimeout.Size = new System.Drawing.Size(200, 20);
            this.txtDebugSessionInactivityTimeout.TabIndex = 11;
            // 
            // rtxtResults
            // 
            this.rtxtResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtxtResults.Location = new System.Drawing.Point(10, 175);
            this.rtxtResults.Name = "rtxtResults";
            this.rtxtResults.ReadOnly = true;
            this.rtxtResults.Size = new System.Drawing.Size(970, 400);
            this.rtxtResults.TabIndex = 12;
            this.rtxtResults.Text = "";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 610);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 1;
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(88, 17);
            this.toolStripStatusLabel.Text = "Not Connected";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 632);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Switch Provisioning Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.TPDebug.ResumeLayout(false);
            this.TPDebug.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVValueMapping)).EndInit();
            this.splitContainerValueMappingData.Panel1.ResumeLayout(false);
            this.splitContainerValueMappingData.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerValueMappingData)).EndInit();
            this.splitContainerValueMappingData.ResumeLayout(false);
            this.TPValueMappings.ResumeLayout(false);
            this.TPValueMappings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVManagementUser)).EndInit();
            this.TPManagementUser.ResumeLayout(false);
            this.TPManagementUser.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVSwitchTemplates)).EndInit();
            this.TPSwitchTemplates.ResumeLayout(false);
            this.TPSwitchTemplates.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVProvisioning)).EndInit();
            this.splitContainerProvisioningData.Panel1.ResumeLayout(false);
            this.splitContainerProvisioningData.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerProvisioningData)).EndInit();
            this.splitContainerProvisioningData.ResumeLayout(false);
            this.TPProvisioning.ResumeLayout(false);
            this.TPProvisioning.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVDevices)).EndInit();
            this.TPDevices.ResumeLayout(false);
            this.TPDevices.PerformLayout();
            this.TPSettings.ResumeLayout(false);
            this.TPSettings.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
