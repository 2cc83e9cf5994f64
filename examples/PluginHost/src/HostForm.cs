// 插件宿主示例：代替加载这些插件的宿主程序（stand-in for the plugin host program），只做宿主对插件的那部分。
using System;
using System.Windows.Forms;
using PluginInterface;

namespace PluginHost
{
    /// <summary>
    /// 插件窗口：登录前显示插件的登录前窗体，登录后显示登录后窗体，可修改密码，关闭时释放插件
    /// </summary>
    public class HostForm : Form
    {
        private Host host;
        private IPlugin plugin;
        /// <summary>
        /// Holds whichever plugin form is current. ShowPluginForm clears it before adding the next
        /// one.
        /// </summary>
        private Panel panel = new Panel();
        private ToolStripStatusLabel status = new ToolStripStatusLabel();

        public HostForm(Host host, IPlugin plugin)
        {
            this.host = host;
            this.plugin = plugin;
            this.Text = plugin.Text;
            this.Width = 800;
            this.Height = 600;
            MenuStrip menu = new MenuStrip();
            menu.Items.Add("登录(&L)", null, delegate { Logon(); });
            menu.Items.Add("修改密码(&P)", null, delegate { ChangePassword(); });
            menu.Items.Add("行情选择藏品(&S)", null, delegate { SelectCommodity(); });
            StatusStrip statusStrip = new StatusStrip();
            statusStrip.Items.Add(status);
            panel.Dock = DockStyle.Fill;
            // The Fill panel is added before the menu and status strip. WinForms docks later-added
            // controls first, so the strips claim their edges and the panel gets only the space
            // left.
            this.Controls.Add(panel);
            this.Controls.Add(menu);
            this.Controls.Add(statusStrip);
            this.MainMenuStrip = menu;
            // Ties the plugin's lifetime to this window: once Application.Run shows it, closing
            // the window is what disposes the plugin.
            this.FormClosed += delegate { plugin.Dispose(); };

            string info = string.Empty;
            // info is passed by ref so the plugin can supply a message. ShowPluginForm then
            // appends the form's title and shows the result.
            ShowPluginForm(plugin.GetForm(false, ref info), info);
        }

        private void Logon()
        {
            string info = string.Empty;
            // The logon message is shown whether or not logon succeeds. Only on success is the
            // post-logon form (GetForm(true)) swapped in, with info reset first so the logon
            // message isn't repeated with it.
            bool res = plugin.Logon(ref info);
            ShowInfo(info);
            if (res)
            {
                info = string.Empty;
                ShowPluginForm(plugin.GetForm(true, ref info), info);
            }
        }

        private void ChangePassword()
        {
            Form f = new Form();
            f.Text = "修改密码";
            f.Width = 260;
            f.Height = 150;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            TextBox oldPwd = new TextBox { Left = 80, Top = 10, PasswordChar = '*' };
            TextBox newPwd = new TextBox { Left = 80, Top = 40, PasswordChar = '*' };
            Button ok = new Button { Text = "确定", Left = 80, Top = 70, DialogResult = DialogResult.OK };
            f.Controls.AddRange(new Control[] {
                new Label { Text = "旧密码", Left = 10, Top = 13, Width = 65 }, oldPwd,
                new Label { Text = "新密码", Left = 10, Top = 43, Width = 65 }, newPwd, ok });
            f.AcceptButton = ok;
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                string info = string.Empty;
                // Both fields go to chgPWD as typed, with the new password first and the old
                // second.
                if (plugin.chgPWD(newPwd.Text, oldPwd.Text, ref info))
                {
                    // Keeps the host's logon info matching the accepted password. This is skipped
                    // when chgPWD returns false.
                    host.SysLogonInfo.Password = newPwd.Text;
                }
                ShowInfo(info);
            }
        }

        /// <summary>
        /// 代行情发出选中藏品的消息：藏品代码、买价、卖价
        /// </summary>
        private void SelectCommodity()
        {
            Form f = new Form { Text = "行情选择藏品", Width = 260, Height = 180, FormBorderStyle = FormBorderStyle.FixedDialog };
            TextBox code = new TextBox { Left = 80, Top = 10 }, buy = new TextBox { Left = 80, Top = 40 }, sell = new TextBox { Left = 80, Top = 70 };
            Button ok = new Button { Text = "确定", Left = 80, Top = 100, DialogResult = DialogResult.OK };
            f.Controls.AddRange(new Control[] { new Label { Text = "藏品代码", Left = 10, Top = 13, Width = 65 }, code,
                new Label { Text = "买价", Left = 10, Top = 43, Width = 65 }, buy, new Label { Text = "卖价", Left = 10, Top = 73, Width = 65 }, sell, ok });
            f.AcceptButton = ok;
            if (f.ShowDialog(this) == DialogResult.OK)
            {
                PluginCommunicateInfo pci = new PluginCommunicateInfo();
                pci.InfoName = "HQSelCommodity";
                pci.InfoType = PluginInfoType.SERVER_SENDCLIENT;
                // For example, code 99001, buy 10.5 and sell 10.6 give
                // <ZENVOVEL><COMMODITYID>99001</COMMODITYID><BUYPRICE>10.5</BUYPRICE><SELLPRICE>10.6</SELLPRICE></ZENVOVEL>.
                pci.InfoContent = "<ZENVOVEL><COMMODITYID>" + code.Text + "</COMMODITYID><BUYPRICE>" + buy.Text + "</BUYPRICE><SELLPRICE>" + sell.Text + "</SELLPRICE></ZENVOVEL>";
                // The message is typed SERVER_SENDCLIENT and handed to the plugin with null as the
                // second argument.
                plugin.AcceptInfo(pci, null);
            }
        }

        private void ShowPluginForm(Form form, string info)
        {
            // A null form leaves the panel unchanged, and only info is shown.
            if (form != null)
            {
                // A Form must stop being top-level before it can be added as a child control. The
                // borderless, Fill style makes it look like part of the panel.
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Dock = DockStyle.Fill;
                // Clearing removes the previous plugin form from the panel without disposing it.
                panel.Controls.Clear();
                panel.Controls.Add(form);
                form.Show();
                info += "  " + form.Text;
            }
            ShowInfo(info);
        }

        private void ShowInfo(string info)
        {
            Console.WriteLine(info);
            status.Text = info;
        }
    }
}
