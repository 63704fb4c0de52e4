/*
 * Handles the value-mappings refresh click by calling GetValueMappings directly, ignoring the
 * sender and event arguments.
 */
using Newtonsoft.Json;
using System;
using System.Resources;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        private void btnValueMappingsRefresh_Click(object sender, EventArgs e)
        {
            GetValueMappings();
        }
    }
}
