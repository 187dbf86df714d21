// Stand-in for Windows UI Automation, which Mono lacks: the members ProdUI calls, answered by AutomationServer.
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace System.Windows.Automation
{
    public class AutomationElement
    {
        public static readonly AutomationProperty NameProperty = new AutomationProperty("Name");
        public static readonly AutomationProperty AutomationIdProperty = new AutomationProperty("AutomationId");
        public static readonly AutomationProperty NativeWindowHandleProperty = new AutomationProperty("NativeWindowHandle", value => int.Parse(value));
        public static readonly AutomationProperty IsEnabledProperty = new AutomationProperty("IsEnabled", value => bool.Parse(value));
        public static readonly AutomationElement RootElement = new AutomationElement("0");
        private readonly string _id;

        private AutomationElement(string id)
        {
            _id = id;
        }

        public static AutomationElement FromHandle(IntPtr handle)
        {
            return new AutomationElement(handle.ToString());
        }

        public AutomationElement FindFirst(TreeScope scope, Condition condition)
        {
            return FindAll(scope, condition).Cast<AutomationElement>().FirstOrDefault();
        }

        public AutomationElementCollection FindAll(TreeScope scope, Condition condition)
        {
            return new AutomationElementCollection(Send(scope.ToString(), condition.Property, condition.Value)
                .Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(id => new AutomationElement(id)).ToList());
        }

        public object GetCurrentPropertyValue(AutomationProperty property)
        {
            return property.Parse(Send(property.Name));
        }

        public object GetCurrentPattern(AutomationPattern pattern)
        {
            // Creates any pattern for any element, so an unsupported one fails only when its
            // request reaches the program, as an InvalidOperationException from Send. UI
            // Automation's GetCurrentPattern throws that itself.
            BasePattern found = (BasePattern)Activator.CreateInstance(pattern.Type);
            found.Element = this;
            return found;
        }

        internal string Send(params string[] request)
        {
            using (TcpClient client = new TcpClient())
            {
                try
                {
                    client.Connect(IPAddress.Loopback, AutomationServer.Port);
                }
                catch (SocketException)
                {
                    return "";
                }
                StreamWriter writer = new StreamWriter(client.GetStream());
                writer.WriteLine(_id + "\t" + string.Join("\t", request));
                writer.Flush();
                string answer = new StreamReader(client.GetStream()).ReadToEnd();
                if (answer.StartsWith("!"))
                {
                    throw new InvalidOperationException(answer.Substring(1));
                }
                return answer;
            }
        }
    }
}
