/*
 * Keeps named network profiles and applies them to Windows adapters. On load it checks for
 * administrator rights, then reads saved profiles from ipConfigs.json into configs and fills the
 * adapter list. Add and Delete change configs and the profile ListBox together and rewrite the
 * file after each change, so both hold the same IpConfig objects in the same order. Apply passes
 * the selected profile to IpConfig.SetConfig, and a timer refreshes the labels showing the
 * selected adapter's current IPv4 settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace ipConfig
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Stays null until LoadConfigs runs in Form1_Load; the add, delete and save paths all
        /// dereference it.
        /// </summary>
        private static List<IpConfig> configs = null;
        
        /*
         * Задание параметров выбранной конфигурации
         */
        private void SetConfig_Click(object sender, EventArgs e)
        {
            if (Configs_list.SelectedItem != null)
            {
                // The list holds IpConfig objects, so the cast yields the profile itself. A result
                // of -1 comes from SetConfig's own input check; any other nonzero value is the
                // netsh exit code, and only 1 gets the extra hint.
                int res = ((IpConfig)Configs_list.SelectedItem).SetConfig();
                if (res != 0)
                    MessageBox.Show($"Во время выставления параметров возникла ошибка. Код возврата: {res}{(res == 1 ? ". Возможно, вы пытаетесь применить конфигурацию, активную на данный момент, либо в ней есть ошибка" : string.Empty)}", "Не успешный код возврата", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /*
         * Проверка, запущено ли приложение с правами администратора
         */
        public static bool IsAdmin()
        {
            var id = System.Security.Principal.WindowsIdentity.GetCurrent();
            var principal = new System.Security.Principal.WindowsPrincipal(id);

            // Under UAC an administrator running without elevation holds a filtered token, so this
            // returns false until the process is elevated.
            return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
        }

        /*
         * Проверка запуска с правами администратора. Если запущено без прав администратора, то
         * вызов функции запуска с правами администратора
         */
        private void Form1_Load(object sender, EventArgs e)
        {
            if (IsAdmin()) { }
            else
            {
                // Either answer closes this window; on Yes an elevated copy is launched first.
                DialogResult dr = MessageBox.Show("Приложение запущено с правами обычного пользователя, запустить с правами администратора?", "Права пользователя", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    RunAsAdmin();
                    this.Close();
                }
                else
                    this.Close();
            }

            tip.SetToolTip(ip, @"IP-адрес");
            tip.SetToolTip(netmask, @"Маска сети");
            tip.SetToolTip(gateway, @"Шлюз");

            LoadConfigs();
            LoadInterfaceNames();
        }

        /*
         * Запуск с правами администратора
         */
        public static void RunAsAdmin()
        {
            var proc = new System.Diagnostics.ProcessStartInfo();
            // The runas verb works only through the shell, so UseShellExecute must be true; it
            // asks Windows for elevation and starts this same executable again.
            proc.UseShellExecute = true;
            proc.Verb = "runas";
            proc.FileName = Application.ExecutablePath;

            // Declining or cancelling the elevation prompt makes the start throw; the window then
            // closes as it does for No.
            try { System.Diagnostics.Process.Start(proc); } catch (System.ComponentModel.Win32Exception) { }
        }

        /*
         * Добавление конфигурации в отображаемый список и в переданный список
         */
        private void AddConfigToLists(string configname, string interfacename, bool usedhcp, string ip, string netmask, string gateway)
        {
            // Appends to configs and then shows that same instance, so index i in the ListBox
            // matches index i in configs. Names are not checked, so duplicates are kept.
            configs.Add(new IpConfig(configname, interfacename, usedhcp, ip, netmask, gateway));
            Configs_list.Items.Add(configs[configs.Count - 1]);
        }

        /*
         * Добавление конфигурации в список конфигураций
         */
        private void AddConfig_Click(object sender, EventArgs e)
        {
            string ipRegex = "^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
            if (Regex.IsMatch(netmask.Text, ipRegex) && Interfaces.SelectedItem != null && !UseDhcp.Checked)
            {
                if (Regex.IsMatch(gateway.Text, ipRegex))
                {
                    if (Regex.IsMatch(ip.Text, ipRegex))
                    {
                        AddConfigToLists(Configname.Text, Convert.ToString(Interfaces.SelectedItem), UseDhcp.Checked, ip.Text, netmask.Text, gateway.Text);
                        SaveConfigs();
                    }
                    else
                        MessageBox.Show("IP-адрес введен неверно", "Ошибка при парсинге IP-адреса", MessageBoxButtons.OK, MessageBoxIcon.Error);
                } 
                else
                    MessageBox.Show("IP-адрес шлюза введен неверно", "Ошибка при парсинге IP-адреса шлюза", MessageBoxButtons.OK, MessageBoxIcon.Error);
            } else if (UseDhcp.Checked && Interfaces.SelectedItem != null)
            {
                // With DHCP the three boxes are stored unchecked, whatever they contain; SetConfig
                // ignores them in that case.
                AddConfigToLists(Configname.Text, Convert.ToString(Interfaces.SelectedItem), UseDhcp.Checked, ip.Text, netmask.Text, gateway.Text);
                SaveConfigs();
            }
            else if (Interfaces.SelectedItem == null)
                MessageBox.Show("Не выбран сетевой интерфейс", "Ошибка при выборе интерфейса", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else 
                MessageBox.Show("Маска сети введена неверно", "Ошибка при парсинге маски сети", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /*
         * Сохранить конфигурации в файл в формате json
         */
        private void SaveConfigs()
        {
            // Rewrites the whole list each time, so a deletion is saved by leaving the entry out.
            // The relative path resolves against the current working directory. A failed write
            // leaves the in-memory list changed but the file stale.
            try { string json = JsonConvert.SerializeObject(configs, Formatting.Indented); File.WriteAllText("ipConfigs.json", json); } catch (Exception e) { MessageBox.Show($"Файл конфигурации не может быть записан. {e.Message}", "Ошибка при сохранении файла конфигураций", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /*
         * Загрузить конфигурации из файла
         */
        private void LoadConfigs()
        {
            if (File.Exists("ipConfigs.json"))
            {
                try
                {
                    var json = File.ReadAllText("ipConfigs.json");
                    // A file whose content is just null deserializes to null, replaced here by an
                    // empty list.
                    configs = JsonConvert.DeserializeObject<List<IpConfig>>(json) ?? new List<IpConfig>();
                }
                catch(Exception)
                {
                    MessageBox.Show("Файл конфигурации не может быть считан. Он будет заменен файлом с новыми конфигурациями", "Ошибка при парсинге файла конфигураций", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The unreadable file stays on disk until the next SaveConfigs overwrites it
                    // with only the profiles added afterwards.
                    configs = new List<IpConfig>();
                    return;
                }
                foreach (var config in configs)
                    Configs_list.Items.Add(config);
            }
            else
                configs = new List<IpConfig>();
        }
        
        /*
         * Получить список всех обнаруженных интерфейсов
         */
        private void LoadInterfaceNames()
        {
            NetworkInterface[] interf = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface networkInterface in interf)
            {
                // The adapter's Name is what GetInterfaceInfo compares and what SetConfig passes
                // to netsh, so the list stores names rather than adapter objects.
                Interfaces.Items.Add(networkInterface.Name);
            }
        }

        /*
         * Получить информацию о выбранном в формы интерфейсе (IP-адрес, маска сети, шлюз)
         */
        private void GetInterfaceInfo ()
        {
            if (Interfaces.SelectedItem != null)
            {
                // Reset on each call so values from a previously selected adapter do not linger
                // when the new one lacks an IPv4 address or gateway.
                ip_cur.Text = "IP: ";
                mask_cur.Text = "Маска: ";
                gateway_cur.Text = "Шлюз: ";

                string selitem = Convert.ToString(Interfaces.SelectedItem);
                NetworkInterface[] interf = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface networkInterface in interf)
                {
                    if (networkInterface.Name == selitem && networkInterface.Supports(NetworkInterfaceComponent.IPv4))
                    {
                        IPInterfaceProperties ipProps = networkInterface.GetIPProperties();

                        UnicastIPAddressInformationCollection uniIpInfo = ipProps.UnicastAddresses;
                        GatewayIPAddressInformationCollection gatewayAddresses = ipProps.GatewayAddresses;

                        // With several IPv4 addresses each one overwrites the labels, so the last
                        // in the collection is shown; IPv6 entries are skipped.
                        foreach (UnicastIPAddressInformation ipInfo in uniIpInfo)
                        {
                            if (ipInfo.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                try { ip_cur.Text = "IP: " + ipInfo.Address?.ToString(); } catch (Exception) { }
                                try { mask_cur.Text = "Маска: " + ipInfo.IPv4Mask?.ToString(); } catch (Exception) { }
                            }
                        }

                        foreach (GatewayIPAddressInformation address in gatewayAddresses)
                        {
                            if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                try { gateway_cur.Text = "Шлюз: " + address.Address?.ToString(); } catch (Exception) { }
                            }
                        }

                    }
                }
            }
        }

        /*
         * Удалить конфигурацию из списка конфигураций
         */
        private void DeleteConfig_Click(object sender, EventArgs e)
        {
            if (Configs_list.SelectedItem != null)
            {
                // IpConfig does not override Equals, so Remove finds the exact instance by
                // reference; this works because the ListBox and configs share the same objects.
                configs.Remove((IpConfig)Configs_list.SelectedItem);
                Configs_list.Items.Remove(Configs_list.SelectedItem);
                SaveConfigs();
            }
        }

        /*
         * Вызов получения информации о выбранном интерфейсе
         */
        private void Getifaceinfo_Tick(object sender, EventArgs e)
        {
            // A Forms timer ticks on the UI thread every 2000 ms, so GetInterfaceInfo may update
            // labels directly and picks up changes made by SetConfig.
            GetInterfaceInfo();
        }

        /*
         * Если выбрано использование DHCP, то заблокировать ввод адреса сети, шлюза и маски сети для текущей конфигурации
         */
        private void UseDhcp_CheckedChanged(object sender, EventArgs e)
        {
            // Only enables or disables the boxes; AddConfig_Click reads UseDhcp.Checked itself to
            // choose which checks apply.
            if (UseDhcp.Checked)
            {
                netmask.Enabled = false;
                gateway.Enabled = false;
                ip.Enabled = false;
            }
            else
            {
                netmask.Enabled = true;
                gateway.Enabled = true;
                ip.Enabled = true;
            }
        }
    }
}
