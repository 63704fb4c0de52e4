/*
 * Event handlers for the device grid: opening the device dialog for the selected row and reloading
 * the inventory afterwards, live text filtering of the devices table, and a management-user
 * refresh. The filter escapes the typed text before it goes into a DataView row-filter expression.
 */
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;

namespace HTTPWebCallApplication
{
    public partial class Form1 : Form
    {
        private void btnDeviceCreateProvRule_Click(object sender, System.EventArgs e)
        {
            if (DGVDevices.SelectedCells.Count > 0)
            {
                // With several cells selected, only the first selected cell's row is used.
                int selectedrowindex = DGVDevices.SelectedCells[0].RowIndex;

                DataGridViewRow selectedRow = DGVDevices.Rows[selectedrowindex];

                string SerialNr = Convert.ToString(selectedRow.Cells["serialNumber"].Value);

                device dev = new device();
                dev.url = txtUrl.Text;
                dev.token = txtAccessToken.Text;
                dev.serialnr_data = SerialNr;
                dev.mgtusertemplate_datatable = dt_managementuser;
                dev.switchtemplates_data = dt_switchtemplates;
                // ShowDialog blocks until the dialog closes, so the inventory reload below runs
                // only afterwards.
                dev.ShowDialog();
                GetDevicesInventory();
            }
            else
            {
                // Reached whenever no grid cell is selected.
                MessageBox.Show("No switchtemplate is configured for this device. Please check the configuration.", "Template Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void txtFilterDevices_TextChanged(object sender, System.EventArgs e)
        {
            // Empty input gives LIKE '%%', which matches every row.
            dt_devices.DefaultView.RowFilter = string.Format("[_RowString] LIKE '%{0}%'", EscapeLikeValue(txtFilterDevices.Text));
        }

        private static string EscapeLikeValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
                        // Wrapping in brackets makes these characters literal in the LIKE pattern;
                        // for example "50%" becomes "50[%]".
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        // Doubling the quote keeps it inside the quoted filter literal, so
                        // "O'Neil" becomes "O''Neil".
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        private void btnManagementUserRefresh_Click(object sender, System.EventArgs e)
        {
            GetManagementUsers();
        }
    }
}
