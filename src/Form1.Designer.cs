using System.Windows.Forms;
namespace ipConfig
{
    partial class Form1
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SetConfig = new System.Windows.Forms.Button();
            this.Configs_list = new System.Windows.Forms.ListBox();
            this.Interfaces = new System.Windows.Forms.ListBox();
            this.netmask = new System.Windows.Forms.TextBox();
            this.gateway = new System.Windows.Forms.TextBox();
            this.ip = new System.Windows.Forms.TextBox();
            this.UseDhcp = new System.Windows.Forms.CheckBox();
            this.AddConfig = new System.Windows.Forms.Button();
            this.DeleteConfig = new System.Windows.Forms.Button();
            this.Configname = new System.Windows.Forms.TextBox();
            this.ip_cur = new System.Windows.Forms.Label();
            this.mask_cur = new System.Windows.Forms.Label();
            this.gateway_cur = new System.Windows.Forms.Label();
            this.Getifaceinfo = new System.Windows.Forms.Timer(this.components);
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // SetConfig
            // 
            this.SetConfig.Location = new System.Drawing.Point(208, 152);
            this.SetConfig.Name = "SetConfig";
            this.SetConfig.Size = new System.Drawing.Size(121, 23);
            this.SetConfig.TabIndex = 8;
            this.SetConfig.Text = "Применить";
            this.SetConfig.UseVisualStyleBackColor = true;
            this.SetConfig.Click += new System.EventHandler(this.SetConfig_Click);
            // 
            // Configs_list
            // 
            this.Configs_list.FormattingEnabled = true;
            this.Configs_list.HorizontalScrollbar = true;
            this.Configs_list.Location = new System.Drawing.Point(208, 12);
            this.Configs_list.Name = "Configs_list";
            this.Configs_list.Size = new System.Drawing.Size(121, 134);
            this.Configs_list.TabIndex = 7;
            // 
            // Interfaces
            // 
            this.Interfaces.FormattingEnabled = true;
            this.Interfaces.HorizontalScrollbar = true;
            this.Interfaces.Location = new System.Drawing.Point(12, 12);
            this.Interfaces.Name = "Interfaces";
            this.Interfaces.Size = new System.Drawing.Size(190, 134);
            this.Interfaces.TabIndex = 0;
            // 
            // netmask
            // 
            this.netmask.Location = new System.Drawing.Point(12, 181);
            this.netmask.Name = "netmask";
            this.netmask.Size = new System.Drawing.Size(190, 20);
            this.netmask.TabIndex = 2;
            this.netmask.Text = "Маска сети";
            // 
            // gateway
            // 
            this.gateway.Location = new System.Drawing.Point(12, 207);
            this.gateway.Name = "gateway";
            this.gateway.Size = new System.Drawing.Size(190, 20);
            this.gateway.TabIndex = 3;
            this.gateway.Text = "Шлюз";
            // 
            // ip
            // 
            this.ip.Location = new System.Drawing.Point(12, 152);
            this.ip.Name = "ip";
            this.ip.Size = new System.Drawing.Size(190, 20);
            this.ip.TabIndex = 1;
            this.ip.Text = "IP-адрес";
            // 
            // UseDhcp
            // 
            this.UseDhcp.AutoSize = true;
            this.UseDhcp.Location = new System.Drawing.Point(12, 233);
            this.UseDhcp.Name = "UseDhcp";
            this.UseDhcp.Size = new System.Drawing.Size(132, 17);
            this.UseDhcp.TabIndex = 4;
            this.UseDhcp.Text = "Использовать DHCP";
            this.UseDhcp.UseVisualStyleBackColor = true;
            this.UseDhcp.CheckedChanged += new System.EventHandler(this.UseDhcp_CheckedChanged);
            // 
            // AddConfig
            // 
            this.AddConfig.Location = new System.Drawing.Point(12, 283);
            this.AddConfig.Name = "AddConfig";
            this.AddConfig.Size = new System.Drawing.Size(190, 23);
            this.AddConfig.TabIndex = 6;
            this.AddConfig.Text = "Добавить конфигурацию";
            this.AddConfig.UseVisualStyleBackColor = true;
            this.AddConfig.Click += new System.EventHandler(this.AddConfig_Click);
            // 
            // DeleteConfig
            // 
            this.DeleteConfig.Location = new System.Drawing.Point(208, 181);
            this.DeleteConfig.Name = "DeleteConfig";
            this.DeleteConfig.Size = new System.Drawing.Size(121, 23);
            this.DeleteConfig.TabIndex = 9;
            this.DeleteConfig.Text = "Удалить";
            this.DeleteConfig.UseVisualStyleBackColor = true;
            this.DeleteConfig.Click += new System.EventHandler(this.DeleteConfig_Click);
            // 
            // Configname
            // 
            this.Configname.Location = new System.Drawing.Point(12, 257);
            this.Configname.Name = "Configname";
            this.Configname.Size = new System.Drawing.Size(190, 20);
            this.Configname.TabIndex = 5;
            this.Configname.Text = "Название конфигурации";
            // 
            // ip_cur
            // 
            this.ip_cur.AutoSize = true;
            this.ip_cur.Location = new System.Drawing.Point(205, 210);
            this.ip_cur.Name = "ip_cur";
            this.ip_cur.Size = new System.Drawing.Size(20, 13);
            this.ip_cur.TabIndex = 10;
            this.ip_cur.Text = "IP:";
            // 
            // mask_cur
            // 
            this.mask_cur.AutoSize = true;
            this.mask_cur.Location = new System.Drawing.Point(205, 223);
            this.mask_cur.Name = "mask_cur";
            this.mask_cur.Size = new System.Drawing.Size(43, 13);
            this.mask_cur.TabIndex = 11;
            this.mask_cur.Text = "Маска:";
            // 
            // gateway_cur
            // 
            this.gateway_cur.AutoSize = true;
            this.gateway_cur.Location = new System.Drawing.Point(205, 237);
            this.gateway_cur.Name = "gateway_cur";
            this.gateway_cur.Size = new System.Drawing.Size(39, 13);
            this.gateway_cur.TabIndex = 12;
            this.gateway_cur.Text = "Шлюз:";
            // 
            // Getifaceinfo
            // 
            this.Getifaceinfo.Enabled = true;
            this.Getifaceinfo.Interval = 2000;
            this.Getifaceinfo.Tick += new System.EventHandler(this.Getifaceinfo_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 313);
            this.Controls.Add(this.gateway_cur);
            this.Controls.Add(this.mask_cur);
            this.Controls.Add(this.ip_cur);
            this.Controls.Add(this.Configname);
            this.Controls.Add(this.DeleteConfig);
            this.Controls.Add(this.AddConfig);
            this.Controls.Add(this.UseDhcp);
            this.Controls.Add(this.ip);
            this.Controls.Add(this.gateway);
            this.Controls.Add(this.netmask);
            this.Controls.Add(this.Interfaces);
            this.Controls.Add(this.Configs_list);
            this.Controls.Add(this.SetConfig);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form1";
            this.Text = "ipConfig";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Button SetConfig;
        private ListBox Configs_list;
        private ListBox Interfaces;
        private TextBox netmask;
        private TextBox gateway;
        private TextBox ip;
        private CheckBox UseDhcp;
        private Button AddConfig;
        private Button DeleteConfig;
        private TextBox Configname;
        private Label ip_cur;
        private Label mask_cur;
        private Label gateway_cur;
        private System.Windows.Forms.Timer Getifaceinfo;
        private ToolTip tip;
    }
}
