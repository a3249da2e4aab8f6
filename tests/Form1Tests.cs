/*
 * Tests the real Form1 end to end, through its named controls, the ipConfigs.json file and a
 * netsh.log file, each test working in its own temporary directory. Start writes an optional
 * profile file, then builds and shows the form. Press clicks buttons by name and Fill sets the
 * address fields, both inside Answering, which records and closes every message box. Tests then
 * check the profile list and the caption and text of each box. Saved and NetshLog read back what
 * reached disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

namespace ipConfig.Tests
{
    /// <summary>
    /// Drives the real Form1 as the program does, each test in a fresh working directory.
    /// Needs a display (Xvfb) and stubs/ on PATH for netsh.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Two profiles on adapter "lo": a static one, "office", with full addresses, and a DHCP
        /// one, "home", whose address fields are empty strings.
        /// </summary>
        private const string Profiles = "[{\"ConfigName\":\"office\",\"InterfaceName\":\"lo\",\"Dhcp\":false,\"Ip\":\"10.0.0.5\",\"Netmask\":\"255.255.255.0\",\"Gateway\":\"10.0.0.1\"}," +
            "{\"ConfigName\":\"home\",\"InterfaceName\":\"lo\",\"Dhcp\":true,\"Ip\":\"\",\"Netmask\":\"\",\"Gateway\":\"\"}]";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own random directory
        /// and never sees another test's files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly List<string> captions = new List<string>();
        private readonly List<string> messages = new List<string>();
        private Form1 form;

        public Form1Tests()
        {
            Directory.CreateDirectory(dir);
            // Making the directory current lets the relative names ipConfigs.json and netsh.log
            // resolve inside it.
            Directory.SetCurrentDirectory(dir);
        }

        public void Dispose()
        {
            form?.Dispose();
            // The process leaves the directory before deleting it, because a directory that is
            // still current may fail to delete.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// With json null no file is written, and the form starts with no stored profiles.
        /// </summary>
        private void Start(string json = null)
        {
            if (json != null)
                File.WriteAllText("ipConfigs.json", json);
            form = new Form1();
            // Show runs inside Answering because loading can raise a message box, as a file that
            // won't parse does.
            Answering(() => form.Show());
        }

        /// <summary>
        /// Looks only at the form's top-level controls. A missing name gives null, and the wrong
        /// type throws InvalidCastException.
        /// </summary>
        private T Get<T>(string name) where T : Control => (T)form.Controls[name];

        private ListBox ConfigsList => Get<ListBox>("Configs_list");

        /// <summary>Runs the action while a timer records and closes each message box it opens.</summary>
        private void Answering(Action action)
        {
            // This Windows Forms timer ticks on the UI thread. A modal message box pumps its own
            // loop, so a tick still fires while the box blocks the action, about every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy first, because closing a box changes Application.OpenForms
                // during the loop.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    captions.Add(box.Text);
                    // Reads the box's text from the private field msgbox_text by reflection. If
                    // the field is missing, the null-conditional stores null.
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            // The timer is disposed in finally, so it stops firing even when the action throws.
            try { action(); }
            finally { timer.Dispose(); }
        }

        private void Press(string button) => Answering(() => Get<Button>(button).PerformClick());

        private void Fill(string ip, string netmask, string gateway, bool dhcp = false)
        {
            // Selects "lo" on every call, which undoes a selection a test cleared earlier.
            Get<ListBox>("Interfaces").SelectedItem = "lo";
            Get<TextBox>("ip").Text = ip;
            Get<TextBox>("netmask").Text = netmask;
            Get<TextBox>("gateway").Text = gateway;
            Get<CheckBox>("UseDhcp").Checked = dhcp;
        }

        private List<IpConfig> Saved() => JsonConvert.DeserializeObject<List<IpConfig>>(File.ReadAllText("ipConfigs.json"));

        private string NetshLog() => File.Exists("netsh.log") ? File.ReadAllText("netsh.log") : null;

        [Fact]
        public void Start_ListsAdaptersAndStoredProfiles()
        {
            Start(Profiles);

            Assert.Equal("ipConfig", form.Text);
            Assert.True(form.Visible);
            Assert.Contains("lo", Get<ListBox>("Interfaces").Items.Cast<string>());
            Assert.Equal(new[] { "office", "home" }, ConfigsList.Items.Cast<IpConfig>().Select(c => c.ToString()));
            var office = (IpConfig)ConfigsList.Items[0];
            Assert.Equal(("lo", false, "10.0.0.5", "255.255.255.0", "10.0.0.1"), (office.InterfaceName, office.Dhcp, office.Ip, office.Netmask, office.Gateway));
            Assert.Empty(captions);
        }

        [Fact]
        public void Start_UnreadableFile_StartsEmptyAndNextSaveReplacesIt()
        {
            // The broken file gives exactly one parse-error caption. The form still opens, with an
            // empty list.
            Start("{ not json");

            Assert.Equal(new[] { "Ошибка при парсинге файла конфигураций" }, captions);
            Assert.Empty(ConfigsList.Items);

            Get<TextBox>("Configname").Text = "auto";
            Fill("", "", "", dhcp: true);
            Press("AddConfig");
            // The first save writes only "auto", so the broken text in the file is gone.
            Assert.Equal(new[] { "auto" }, Saved().Select(c => c.ConfigName));
        }

        [Fact]
        public void AddConfig_StaticAndDhcpProfiles_AreListedAndSaved()
        {
            Start();
            Get<TextBox>("Configname").Text = "static";
            Fill("192.168.1.10", "255.255.255.0", "192.168.1.1");
            Press("AddConfig");
            Get<TextBox>("Configname").Text = "auto";
            Fill("kept text", "", "", dhcp: true);
            Press("AddConfig");

            Assert.Empty(captions);
            Assert.Equal(new[] { "static", "auto" }, ConfigsList.Items.Cast<IpConfig>().Select(c => c.ConfigName));
            var saved = Saved();
            Assert.Equal(("lo", false, "192.168.1.10", "255.255.255.0", "192.168.1.1"), (saved[0].InterfaceName, saved[0].Dhcp, saved[0].Ip, saved[0].Netmask, saved[0].Gateway));
            Assert.Equal(("lo", true, "kept text"), (saved[1].InterfaceName, saved[1].Dhcp, saved[1].Ip));
        }

        [Fact]
        public void AddConfig_FailedChecks_ReportTheFirstBadFieldAndAddNothing()
        {
            Start();
            // The octet 300 is over 255, so the IP check fails.
            Fill("10.0.0.300", "255.255.255.0", "10.0.0.1");
            Press("AddConfig");
            Fill("10.0.0.5", "255.255.255.0", "gateway");
            Press("AddConfig");
            // All three fields are bad here, yet the expected caption is the netmask one, so the
            // mask is checked before the IP and the gateway.
            Fill("bad", "255.255.256.0", "bad");
            Press("AddConfig");
            Fill("10.0.0.5", "255.255.255.0", "10.0.0.1");
            // Every field is valid now, so only the missing interface can fail.
            Get<ListBox>("Interfaces").SelectedItem = null;
            Press("AddConfig");

            Assert.Equal(new[] { "Ошибка при парсинге IP-адреса", "Ошибка при парсинге IP-адреса шлюза", "Ошибка при парсинге маски сети", "Ошибка при выборе интерфейса" }, captions);
            Assert.Empty(ConfigsList.Items);
            // No rejected add creates the file.
            Assert.False(File.Exists("ipConfigs.json"));
        }

        [Fact]
        public void UseDhcp_TogglesTheAddressBoxes()
        {
            Start();
            var boxes = new[] { "ip", "netmask", "gateway" }.Select(Get<TextBox>).ToList();

            // Setting Checked raises CheckedChanged at once, so the boxes can be asserted with no
            // message pumping.
            Get<CheckBox>("UseDhcp").Checked = true;
            Assert.All(boxes, b => Assert.False(b.Enabled));
            Get<CheckBox>("UseDhcp").Checked = false;
            Assert.All(boxes, b => Assert.True(b.Enabled));
        }

        [Fact]
        public void DeleteConfig_RemovesTheSelectedProfileFromListAndFile()
        {
            Start(Profiles);
            ConfigsList.SelectedIndex = 0;
            Press("DeleteConfig");

            Assert.Equal(new[] { "home" }, ConfigsList.Items.Cast<IpConfig>().Select(c => c.ConfigName));
            Assert.Equal(new[] { "home" }, Saved().Select(c => c.ConfigName));
        }

        [Fact]
        public void SetConfig_AppliesStaticAndDhcpProfilesThroughNetsh()
        {
            Start(Profiles);
            ConfigsList.SelectedIndex = 0;
            Press("SetConfig");
            ConfigsList.SelectedIndex = 1;
            Press("SetConfig");

            Assert.Empty(captions);
            // Each call adds one line ending in "\n". A static profile adds the word static, its
            // three addresses and a trailing 1. A DHCP profile adds only dhcp.
            Assert.Equal("interface ip set address lo static 10.0.0.5 255.255.255.0 10.0.0.1 1\ninterface ip set address lo dhcp\n", NetshLog());
        }

        [Fact]
        public void SetConfig_Failures_ShowTheReturnCode()
        {
            // Three failing profiles: an adapter name that doesn't exist, an IPv6 gateway "::1",
            // and an interface name with an embedded quote.
            Start("[{\"ConfigName\":\"gone\",\"InterfaceName\":\"no-such-adapter\",\"Dhcp\":true,\"Ip\":\"\",\"Netmask\":\"\",\"Gateway\":\"\"}," +
                "{\"ConfigName\":\"bad\",\"InterfaceName\":\"lo\",\"Dhcp\":false,\"Ip\":\"10.0.0.5\",\"Netmask\":\"255.255.255.0\",\"Gateway\":\"::1\"}," +
                "{\"ConfigName\":\"quote\",\"InterfaceName\":\"lo\\\" dhcp x\",\"Dhcp\":true,\"Ip\":\"\",\"Netmask\":\"\",\"Gateway\":\"\"}]");
            for (int i = 0; i < 3; i++)
            {
                ConfigsList.SelectedIndex = i;
                Press("SetConfig");
            }

            Assert.Equal(Enumerable.Repeat("Не успешный код возврата", 3), captions);
            // The unknown adapter reports code 1 and a longer message. Both other profiles report
            // code -1.
            Assert.StartsWith("Во время выставления параметров возникла ошибка. Код возврата: 1. Возможно", messages[0]);
            Assert.EndsWith("Код возврата: -1", messages[1]);
            Assert.EndsWith("Код возврата: -1", messages[2]);
            // None of the three attempts leaves a netsh.log.
            Assert.Null(NetshLog());
        }

        [Fact]
        public void Timer_ShowsTheSelectedAdaptersCurrentValues()
        {
            Start();
            Get<ListBox>("Interfaces").SelectedItem = "lo";
            var deadline = DateTime.Now.AddSeconds(5);
            while (Get<Label>("gateway_cur").Text == "Шлюз:" && DateTime.Now < deadline)
                Application.DoEvents();

            Assert.Equal("IP: 127.0.0.1", Get<Label>("ip_cur").Text);
            Assert.Equal("Маска: 255.0.0.0", Get<Label>("mask_cur").Text);
            Assert.Equal("Шлюз: ", Get<Label>("gateway_cur").Text);
        }
    }
}
