/*
 * Three button click handlers, each ignoring its sender and event arguments and calling one method
 * of this form with no arguments.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Security.Policy;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        private void btnGetDevices_Click(object sender, EventArgs e)
        {
            // Click events run on the UI thread, so the form stays unresponsive until this call
            // returns.
            GetDevicesInventory();
        }
        
        private void btnGetProvisioningRules_Click(object sender, EventArgs e)
        {
            ProvisioningRules();
        }
        
        private void btnSwitchTemplates_Click(object sender, EventArgs e)
        {
            GetSwitchTemplates();
        }
    }
}
