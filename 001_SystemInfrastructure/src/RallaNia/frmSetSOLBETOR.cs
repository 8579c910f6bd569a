/*
 * A settings form that reads and writes a recorder device's parameters through DllFunction calls.
 * Each action handler first calls Zfy_Connect to fill the shared Connect buffer. An empty result
 * counts as no device; otherwise Connect.ToString() is passed to every later call, including each
 * timer tick. Reading fills the text boxes, decodes a packed digit string into list selections
 * through GetReso, and starts a timer that shows device time beside PC time. Saving validates
 * every field, then writes the values back and packs the list selections with SetReso.
 * PublicParameter.SysPower limits what the user role may see and change, and SetEnabled locks the
 * UI during device calls.
 */
using System;
using System.Windows.Forms;
using System.Text;
using SystemLibrary;
using DevComponents.DotNetBar;
using RallaNia;

namespace RallaNia
{
    public partial class frmSetSOLBETOR : DevComponents.DotNetBar.Office2007Form
    {
        //构造函数
        public frmSetSOLBETOR()
        {
            InitializeComponent();
        }
        
        //全局变量
        StringBuilder Connect = new StringBuilder(100);
        /// <summary>
        /// These buffers are passed to the Get_ calls as output targets and read back with
        /// ToString(). They are fields, so each refresh reuses the same instances.
        /// </summary>
        StringBuilder EquipmentNo = new StringBuilder(16); //设备编码
        StringBuilder PoliceNumber = new StringBuilder(17); //警员编号
        StringBuilder SysPwd = new StringBuilder(7);//设置密码
        StringBuilder UserPwd = new StringBuilder(17);//用户密码
        StringBuilder Version = new StringBuilder(12);//获取版本号
        StringBuilder MacTime = new StringBuilder(15);//日期时间
        StringBuilder Reso = new StringBuilder(9);//分辨率
        StringBuilder SDremain = new StringBuilder(15);//磁盘空间
        StringBuilder Serial = new StringBuilder(10);//SN
        
        #region 按钮事件
        //退出
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        //保存设置
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Checks run in screen order and stop at the first failure, with focus on that
            // control. Text is trimmed, so an entry of only spaces counts as empty.
            if (txtConnectNo.Text.Trim() == "")
            {
                MessageBox.Show("设备串号不能为空，请输入设备串号。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtConnectNo.Focus();
                return;
            }
            if (txtMachineNo.Text.Trim() == "")
            {
                MessageBox.Show("设备编码不能为空，请输入设备编码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMachineNo.Focus();
                return;
            }
            if (txtPoliceNumber.Text.Trim() == "")
            {
                MessageBox.Show("警员编号不能为空，请输入警员编号。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPoliceNumber.Focus();
                return;
            }
            if (txtSysPwd.Text.Trim() == "")
            {
                MessageBox.Show("管理密码不能为空，请输入管理密码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSysPwd.Focus();
                return;
            }
            if (txtAppPwd.Text.Trim() == "")
            {
                MessageBox.Show("用户密码不能为空，请输入用户密码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtAppPwd.Focus();
                return;
            }
            // Trimmed values are compared, so passwords that differ only in surrounding spaces
            // count as equal. Only the user password is cleared for re-entry.
            if (txtSysPwd.Text.Trim() == txtAppPwd.Text.Trim())
            {
                MessageBox.Show("管理密码不能与用户密码相同，请重新输入用户密码。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtAppPwd.Text = "";
                txtAppPwd.Focus();
                return;
            }
            // SelectedIndex -1 means nothing is picked. A successful read fills every list through
            // GetReso, so on a fresh form the user must either read first or pick each list by
            // hand.
            if (cob_P1.SelectedIndex == -1)
            {
                MessageBox.Show("[录像分辨率]不能为空，请选择[录像分辨率]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P1.Focus();
                return;
            }
            if (cob_P2.SelectedIndex == -1)
            {
                MessageBox.Show("[拍照分辨率]不能为空，请选择[拍照分辨率]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P2.Focus();
                return;
            }
            if (cob_P3.SelectedIndex == -1)
            {
                MessageBox.Show("[分段录像]不能为空，请选择[分段录像]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P3.Focus();
                return;
            }
            if (cob_P4.SelectedIndex == -1)
            {
                MessageBox.Show("[按键提示音]不能为空，请选择[按键提示音]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P4.Focus();
                return;
            }
            // cob_P5 is hidden and disabled in the designer, so it cannot be picked here. The Load
            // handler preselects index 0 so this check passes.
            if (cob_P5.SelectedIndex == -1)
            {
                MessageBox.Show("[信息叠加]不能为空，请选择[信息叠加]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P5.Focus();
                return;
            }
            if (cob_P6.SelectedIndex == -1)
            {
                MessageBox.Show("[循环录像]不能为空，请选择录[循环录像]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P6.Focus(); return;
            }
            if (cob_P7.SelectedIndex == -1)
            {
                MessageBox.Show("[红外设置]不能为空，请选择[红外设置]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P7.Focus();
                return;
            }
            if (cob_P8.SelectedIndex == -1)
            {
                MessageBox.Show("[关屏设置]不能为空，请选择[关屏设置]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P8.Focus();
                return;
            }
            if (cob_P9.SelectedIndex == -1)
            {
                MessageBox.Show("[关机设置]不能为空，请选择[关机设置]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P9.Focus();
                return;
            }
            if (cob_P10.SelectedIndex == -1)
            {
                MessageBox.Show("[预录设置]不能为空，请选择[预录设置]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P10.Focus();
                return;
            }
            if (cob_P11.SelectedIndex == -1)
            {
                MessageBox.Show("[移动检测]不能为空，请选择[移动检测]。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P11.Focus();
                return;
            }
            // Controls stay locked from here on, and every return path below calls
            // SetEnabled(true) before leaving.
            SetEnabled(false);
            if (DllFunction.Zfy_Connect(Connect))
            {
                // Zfy_Connect can return true yet leave the buffer empty. That case is handled the
                // same way as a failed connect.
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetEnabled(true);
                    return;
                }
                // Device code, police number and admin password are written only for the admin
                // role. Any failure stops the sequence, so values written before it stay on the
                // device.
                if (PublicParameter.SysPower == "SystemPower")
                {
                    if (DllFunction.Set_Machine(txtMachineNo.Text.Trim(), Connect.ToString()) == false)
                    {
                        MessageBox.Show("设置设备编码失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                    if (DllFunction.Set_PoliceNumber(txtPoliceNumber.Text.Trim(), Connect.ToString()) == false)
                    {
                        MessageBox.Show("设置警员编号失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                    if (DllFunction.Set_Psw(txtSysPwd.Text.Trim(), Connect.ToString()) == false)
                    {
                        MessageBox.Show("设置管理密码失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                }
                // The user password and the time sync run for every role.
                if (DllFunction.Set_Psw_App(txtAppPwd.Text.Trim(), Connect.ToString()) == false)
                {
                    MessageBox.Show("设置用户密码失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetEnabled(true);
                    return;
                }
                // Only the connection value is passed, with no time taken from this form.
                if (DllFunction.Time_sync(Connect.ToString()) == false)
                {
                    MessageBox.Show("时间同步失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetEnabled(true);
                    return;
                }
                if (PublicParameter.SysPower == "SystemPower")
                {
                    // The packed parameter string is appended to Log.txt next to the executable
                    // before it is sent.
                    string str = SetReso();
                    PublicFunction.WriteLog(str, Application.StartupPath + "\\Log.txt");
                    if (DllFunction.Set_Reso(str, Connect.ToString()) == false)
                    {
                        MessageBox.Show("设置分辨率失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                    if (DllFunction.Set_Serial(txtConnectNo.Text.Trim(), Connect.ToString()) == false)
                    {
                        MessageBox.Show("设置设备串号失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                }
                SetEnabled(true);
                // This point is reached only after every write for the current role has succeeded.
                MessageBox.Show("设置执法仪信息成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Zfy_Connect returned false, so nothing was written.
                MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetEnabled(true);
            }
        }
        //转换日期时间数据
        private string ConvertDatetime(string Datetime)
        {
            // Expects at least 14 digits: four for the year, then two each for month, day, hour,
            // minute and second. It inserts '-', ' ' and ':' between them. Characters after the
            // fourteenth are dropped, and a shorter string makes Substring throw
            // ArgumentOutOfRangeException.
            return Datetime.Substring(0, 4) + "-" + Datetime.Substring(4, 2) + "-" + Datetime.Substring(6, 2) + " " + Datetime.Substring(8, 2) + ":" + Datetime.Substring(10, 2) + ":" + Datetime.Substring(12, 2);
        }
        //读取参数信息
        private void GetReso(string reso)
        {
            // Character i of the device string becomes the SelectedIndex of list i+1, so at least
            // 11 digits are needed. A short string, a non-digit, or a digit past a list's item
            // count throws. The catch then shows the restart message, and lists set before the
            // failing position keep their new values.
            try
            {
                cob_P1.SelectedIndex = Convert.ToInt32(reso.Substring(0, 1));
                cob_P2.SelectedIndex = Convert.ToInt32(reso.Substring(1, 1));
                cob_P3.SelectedIndex = Convert.ToInt32(reso.Substring(2, 1));
                cob_P4.SelectedIndex = Convert.ToInt32(reso.Substring(3, 1));
                cob_P5.SelectedIndex = Convert.ToInt32(reso.Substring(4, 1));
                cob_P6.SelectedIndex = Convert.ToInt32(reso.Substring(5, 1));
                cob_P7.SelectedIndex = Convert.ToInt32(reso.Substring(6, 1));
                cob_P8.SelectedIndex = Convert.ToInt32(reso.Substring(7, 1));
                cob_P9.SelectedIndex = Convert.ToInt32(reso.Substring(8, 1));
                cob_P10.SelectedIndex = Convert.ToInt32(reso.Substring(9, 1));
                cob_P11.SelectedIndex = Convert.ToInt32(reso.Substring(10, 1));
            }
            catch
            {
                MessageBox.Show("数据异常，请重启执法仪再试。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
        //设置分辨率
        private string SetReso()
        {
            // The inverse of GetReso: each list's SelectedIndex becomes one character, except
            // position five, which is always '0' instead of cob_P5. Each list has at most six
            // items, so after the save checks every index is one digit and the result has exactly
            // 11 characters. For example, indexes 0,2,1,0 then 1,0,3,5,1,0 for P6 to P11 give
            // "02100103510".
            return cob_P1.SelectedIndex.ToString() +
                cob_P2.SelectedIndex.ToString() +
                cob_P3.SelectedIndex.ToString() +
                cob_P4.SelectedIndex.ToString() +
                "0" +//5
                cob_P6.SelectedIndex.ToString() +
                cob_P7.SelectedIndex.ToString() +
                cob_P8.SelectedIndex.ToString() +
                cob_P9.SelectedIndex.ToString() +
                cob_P10.SelectedIndex.ToString() +
                cob_P11.SelectedIndex.ToString();
        }
        //是否可用控件
        private void SetEnabled(bool enabled)
        {
            // Locks or unlocks the toolbar and the three input panels together, so no other action
            // can start while a device call is running.
            stmain.Enabled = enabled; groupPanel3.Enabled = enabled; groupPanel4.Enabled = enabled; groupPanel5.Enabled = enabled;
        }
        //获取执法仪信息
        private void btnGet_Click(object sender, EventArgs e)
        {
            SetEnabled(false);
            if (DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetEnabled(true);
                    return;
                }
                // Each text box shows whatever its buffer holds after the call.
                DllFunction.Get_Serial(Serial, Connect.ToString());
                txtConnectNo.Text = Serial.ToString();
                //设备编码
                DllFunction.Get_Machine(EquipmentNo, Connect.ToString());
                string newmac = EquipmentNo.ToString();
                // A 15-character device code loses its first character, which leaves 14 and
                // matches txtMachineNo's MaxLength of 14. Codes of any other length are shown
                // unchanged.
                if (newmac.Length == 15)
                {
                    newmac = newmac.Substring(1, 14);
                }
                txtMachineNo.Text = newmac;
                //警员编号
                DllFunction.Get_PoliceNumber(PoliceNumber, Connect.ToString());
                txtPoliceNumber.Text = PoliceNumber.ToString();
                //设置密码
                DllFunction.Get_Psw(SysPwd, Connect.ToString());
                txtSysPwd.Text = SysPwd.ToString();
                //查看密码
                DllFunction.Get_Psw_App(UserPwd, Connect.ToString());
                txtAppPwd.Text = UserPwd.ToString();
                //版本号
                DllFunction.Get_Version(Version, Connect.ToString());
                txtVer.Text = Version.ToString();
                //日期时间同步
                timer1.Enabled = true;
                //分辨率
                DllFunction.Get_Reso(Reso, Connect.ToString());
                // This fills all eleven lists, including the hidden cob_P5, from the packed
                // string. A malformed string shows a message, and the remaining fields are still
                // filled afterwards.
                GetReso(Reso.ToString());
                //磁盘空间
                DllFunction.Get_SDremain(SDremain, Connect.ToString());
                txtSpace.Text = SDremain.ToString();
                SetEnabled(true);
            }
            else
            {
                MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetEnabled(true);
            }
        }
        //实时日期时间
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs every 1000 ms once the first read has enabled it, and nothing in this form
            // stops it. Each tick queries the device with the Connect value from the latest
            // connect, then shows device time next to the PC's local time.
            DllFunction.Get_MacTime(MacTime, Connect.ToString());
            txtDatetime.Text = ConvertDatetime(MacTime.ToString());
            txtSysDatetime.Text = System.DateTime.Now.ToString();
        }
        //恢复设置
        private void btnReSet_Click(object sender, EventArgs e)
        {
            // The dialog offers only Yes and No, and only No cancels.
            if (MessageBox.Show("确定要恢复出厂设置吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            SetEnabled(false);
            if (DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetEnabled(true);
                    return;
                }
                DllFunction.Reset_Param(Connect.ToString());
                // Rereads the device so the form shows the restored values. That handler
                // reconnects and locks and unlocks the controls itself before the next line
                // unlocks them again.
                btnGet_Click(null, null);
                SetEnabled(true);
                MessageBox.Show("恢复出厂设置信息成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetEnabled(true);
            }
        }
        /// <summary>
        /// Puts the device into removable-disk mode through Msdc, using the same
        /// connect-and-empty-check pattern as the other actions. The drop-down holding this item is
        /// hidden in the designer.
        /// </summary>
        private void btnRw_Click(object sender, EventArgs e)
        {
            SetEnabled(true);
            if (DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetEnabled(true);
                    return;
                }
                DllFunction.Msdc(Connect.ToString());
                SetEnabled(true);
                MessageBox.Show("设置移动磁盘成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetEnabled(true);
            }
        }

        /// <summary>
        /// Same flow as btnRw_Click, but it calls Msdc_ROnly, which the menu text labels as
        /// read-only mode.
        /// </summary>
        private void btnOnlyR_Click(object sender, EventArgs e)
        {
            SetEnabled(true);
            if (DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetEnabled(true);
                    return;
                }
                DllFunction.Msdc_ROnly(Connect.ToString());
                SetEnabled(true);
                MessageBox.Show("设置只读移动磁盘成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetEnabled(true);
            }

        }

        /// <summary>
        /// Asks for confirmation, then calls format under the usual connect check. Here
        /// SetEnabled(true) runs before each message box rather than after it.
        /// </summary>
        private void btnFormat_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确定要格式化吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            SetEnabled(false);
            if (DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    SetEnabled(true);
                    MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DllFunction.format(Connect.ToString());
                SetEnabled(true);
                MessageBox.Show("格式化成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                SetEnabled(true);
                MessageBox.Show("读取执法仪信息失败，请确认执法仪是否已经接连成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        #endregion
        #region 窗体事件
        //窗体加载
        private void frmSetSOLBETOR229_Load(object sender, EventArgs e)
        {
            // The role is checked once, at load. The user role loses the factory-reset,
            // read-write-disk and format entries and cannot edit the serial, device code, police
            // number, admin password or any list. The user password and the read-only menu item
            // stay available.
            if (PublicParameter.SysPower == "UserPower")
            {
                btnReSet.Visible = false;
                btnRw.Visible = false;
                btnFormat.Visible = false;
                toolStripSeparator2.Visible = false;
                toolStripSeparator1.Visible = false;
                txtConnectNo.Enabled = false;
                txtMachineNo.Enabled = false;
                txtPoliceNumber.Enabled = false;
                txtSysPwd.Enabled = false;
                cob_P1.Enabled = false;
                cob_P2.Enabled = false;
                cob_P3.Enabled = false;
                cob_P4.Enabled = false;
                cob_P5.Enabled = false;
                cob_P6.Enabled = false;
                cob_P7.Enabled = false;
                cob_P8.Enabled = false;
                cob_P9.Enabled = false;
                cob_P10.Enabled = false;
                cob_P11.Enabled = false;
            }
            // Runs for every role, because the hidden cob_P5 must still pass the save check.
            // GetReso may overwrite it later.
            cob_P5.SelectedIndex = 0;
        }
        #endregion

        /// <summary>
        /// Lets letters, digits, backspace (char 8) and '-' through and swallows every other key.
        /// ShortcutsEnabled is false on these boxes, so pasting by shortcut or context menu is also
        /// off.
        /// </summary>
        private void txtMachineNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((char.IsLetterOrDigit(e.KeyChar) || (e.KeyChar == 8)) || (e.KeyChar == '-'))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter as txtMachineNo_KeyPress. char.IsLetterOrDigit accepts any Unicode letter,
        /// not just ASCII.
        /// </summary>
        private void txtPoliceNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((char.IsLetterOrDigit(e.KeyChar) || (e.KeyChar == 8)) || (e.KeyChar == '-'))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter for the serial box, whose designer limit is 9 characters.
        /// </summary>
        private void txtConnectNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((char.IsLetterOrDigit(e.KeyChar) || (e.KeyChar == 8)) || (e.KeyChar == '-'))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
    }
}
