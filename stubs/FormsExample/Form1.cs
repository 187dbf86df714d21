// Stand-in for FormsExample.exe, which FormsExampleProd drives: Form1 and its dialog Form2.
using System;
using System.Windows.Automation;
using System.Windows.Forms;

public class Form1 : Form
{
    public Form1()
    {
        TextBox text = new TextBox { Name = "TxtAddItem" };
        Button add = new Button { Name = "CmdAddName", Text = "Add", Enabled = false };
        ListBox names = new ListBox { Name = "LstNames", Items = { "Bob", "Carol", "Dave" } };
        Button button1 = new Button { Name = "button1", Text = "button1" };
        Button close = new Button { Name = "Close", Text = "Close" };
        text.TextChanged += delegate { add.Enabled = text.Text.Length > 0; };
        add.Click += delegate { names.Items.Add(text.Text); };
        button1.Click += delegate { new Form { Text = "Form2", Controls = { close } }.ShowDialog(); };
        close.Click += delegate { close.FindForm().Close(); };
        Text = "Form1";
        Controls.Add(new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            Controls =
            {
                new CheckBox { Name = "ChkOne", Text = "One", Checked = true },
                new RadioButton { Name = "RdoYes", Text = "Yes" },
                new RadioButton { Name = "RdoNo", Text = "No" },
                text, add, names, button1,
                new ComboBox { Name = "CboStates", Items = { "Idaho", "Iowa", "Ohio" } }
            }
        });
    }

    [STAThread]
    static void Main()
    {
        Form1 main = new Form1();
        AutomationServer.Serve(main);
        Application.Run(main);
    }
}
