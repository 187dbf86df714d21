// Stand-in for UI Automation, its half in the automated program: one short request a connection.
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace System.Windows.Automation
{
    public static class AutomationServer
    {
        internal const int Port = 47901;

        // Call once before Application.Run(main)
        public static void Serve(Form main)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        StreamWriter writer = new StreamWriter(client.GetStream());
                        writer.Write(Answer(main, new StreamReader(client.GetStream()).ReadLine().Split('\t')));
                        writer.Flush();
                    }
                }
            }) { IsBackground = true }.Start();
        }

        private static string Answer(Form main, string[] request)
        {
            try
            {
                return main.IsHandleCreated ? (string)main.Invoke(new Func<string>(() => Answer(request))) : "";
            }
            catch (Exception e)
            {
                return "!" + (e.InnerException ?? e).Message;
            }
        }

        // An element's id is its control's handle, 0 for the root, "handle.index" for a list's item
        private static string Answer(string[] request)
        {
            string[] id = request[0].Split('.');
            Control control = Control.FromHandle(new IntPtr(long.Parse(id[0])));
            int item = id.Length > 1 ? int.Parse(id[1]) : -1;
            ListControl list = control as ListControl;
            IList items = control is ListBox ? (IList)((ListBox)control).Items : control is ComboBox ? ((ComboBox)control).Items : null;
            string found = "";
            switch (request[1])
            {
                case "Name":
                case "Value":
                    return item < 0 ? control.Text : list.GetItemText(items[item]);
                case "AutomationId":
                    return item < 0 ? control.Name : "";
                case "NativeWindowHandle":
                    return control.Handle.ToString();
                case "IsEnabled":
                    return control.Enabled.ToString();
                case "ToggleState":
                    return ((int)((CheckBox)control).CheckState).ToString();
                case "IsSelected":
                    return (item < 0 ? ((RadioButton)control).Checked : list.SelectedIndex == item).ToString();
                case "Invoke":
                    // returns at once, also when the button opens a modal dialog
                    control.BeginInvoke(new MethodInvoker(((Button)control).PerformClick));
                    break;
                case "SetValue":
                    ((TextBox)control).Text = request[2];
                    break;
                case "Toggle":
                    ((CheckBox)control).Checked ^= true;
                    break;
                case "Select":
                    if (item < 0)
                    {
                        ((RadioButton)control).Checked = true;
                    }
                    else
                    {
                        list.SelectedIndex = item;
                    }
                    break;
                case "Close":
                    ((Form)control).Close();
                    break;
                default:
                    int index = 0;
                    // The root's children here are only this program's open forms, while UI
                    // Automation's root lists the top-level windows of every program.
                    foreach (object child in items ?? (control == null ? (IEnumerable)Application.OpenForms : control.Controls))
                    {
                        string childId = items != null ? request[0] + "." + index++ : ((Control)child).Handle.ToString();
                        found += request[2] == "" || Answer(new[] { childId, request[2] }) == request[3] ? childId + "\n" : "";
                        // A Descendants search does not go into list or combo box items, which UI
                        // Automation's descendants include.
                        found += request[1] == "Descendants" && items == null ? Answer(new[] { childId, request[1], request[2], request[3] }) : "";
                    }
                    break;
            }
            return found;
        }
    }
}
