/*
 * Reads and writes a connected recorder's settings through SystemLibrary.DllFunction and shows
 * them in the designer-built controls. Every device action first calls Zfy_Connect to fill the
 * shared Connect buffer, then passes Connect.ToString() as the last argument to each later call; a
 * false return or an empty buffer stops the action with a warning. Get loads identity fields,
 * passwords, free space and an eleven-digit settings string that GetReso spreads over the eleven
 * combo boxes, then starts a one-second timer that polls the recorder clock. Set validates the
 * form and writes values back, packing the combos with SetReso.
 * SystemLibrary.PublicParameter.SysPower decides which controls are editable on load and which
 * writes Set sends.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace RallaNia
{
    public partial class frmSetSOLBETOR_Eng : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Connection string shared by every action: each click refills it through Zfy_Connect, and
        /// timer1_Tick reuses whatever the latest click left in it.
        /// </summary>
        private StringBuilder Connect = new StringBuilder(100);
        /// <summary>
        /// Output buffers for the matching Get_* calls; each is read with ToString straight after
        /// its call and refilled on the next Get click.
        /// </summary>
        private StringBuilder EquipmentNo = new StringBuilder(16);
        private StringBuilder PoliceNumber = new StringBuilder(17);
        private StringBuilder SysPwd = new StringBuilder(7);
        private StringBuilder UserPwd = new StringBuilder(17);
        private StringBuilder Version = new StringBuilder(12);
        /// <summary>
        /// Refilled on every timer tick; ConvertDatetime needs at least 14 characters in it.
        /// </summary>
        private StringBuilder MacTime = new StringBuilder(15);
        private StringBuilder Reso = new StringBuilder(9);
        private StringBuilder SDremain = new StringBuilder(15);
        private StringBuilder Serial = new StringBuilder(10);

        public frmSetSOLBETOR_Eng()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 设置
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {           
            // Fields are checked in on-screen order after trimming, so whitespace-only input
            // counts as empty; the first failure shows a warning, focuses that control and returns
            // before any device call.
            if (txtConnectNo.Text.Trim() == "")
            {
                MessageBox.Show("SN can not be empty, enter the SN.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtConnectNo.Focus();
                return;
            }
            if (txtMachineNo.Text.Trim() == "")
            {
                MessageBox.Show("Coding equipment can not be empty, please enter device codes.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtMachineNo.Focus();
                return;
            }
            if (txtPoliceNumber.Text.Trim() == "")
            {
                MessageBox.Show("User no can not be empty, enter the user no.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtPoliceNumber.Focus();
                return;
            }
            if (txtSysPwd.Text.Trim() == "")
            {
                MessageBox.Show("Administrative password can not be blank, enter the admin password.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSysPwd.Focus();
                return;
            }
            if (txtAppPwd.Text.Trim() == "")
            {
                MessageBox.Show("User password can not be empty, please enter your user password.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtAppPwd.Focus();
                return;
            }
            // Both passwords are compared after trimming, so "123456" and " 123456" count as
            // equal; only the user password box is cleared for re-entry.
            if (txtSysPwd.Text.Trim() == txtAppPwd.Text.Trim())
            {
                MessageBox.Show("Administrative password can not be the same as the user's password, please re-enter the user's password.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtAppPwd.Text = "";
                txtAppPwd.Focus();
                return;
            }
            // SelectedIndex -1 means no item is chosen; with DropDownList style no typed text can
            // stand in for a selection.
            if (cob_P1.SelectedIndex == -1)
            {
                MessageBox.Show("[Video Resolution] can not be empty, select [Video Resolution].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P1.Focus();
                return;
            }
            if (cob_P2.SelectedIndex == -1)
            {
                MessageBox.Show("[Camera resolution] can not be empty, select [camera resolution].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P2.Focus();
                return;
            }
            if (cob_P3.SelectedIndex == -1)
            {
                MessageBox.Show("[Segmented video] can not be empty, select [segmented video].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P3.Focus();
                return;
            }
            if (cob_P4.SelectedIndex == -1)
            {
                MessageBox.Show("[Alert] can not be empty, select [Alert].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P4.Focus();
                return;
            }
            // cob_P5 is hidden and disabled, but Load sets it to index 0, so this check passes;
            // its selection is not sent, because SetReso writes a fixed "0" in its position.
            if (cob_P5.SelectedIndex == -1)
            {
                MessageBox.Show("[Information superimposed] can not be empty, select [Information superimposed].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P5.Focus();
                return;
            }
            if (cob_P6.SelectedIndex == -1)
            {
                MessageBox.Show("[Cycle Recording] can not be empty, please select the record [Cycle Recording].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P6.Focus();
                return;
            }
            if (cob_P7.SelectedIndex == -1)
            {
                MessageBox.Show("[Infrared Setting] can not be empty, select [Infrared Setting].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P7.Focus();
                return;
            }
            if (cob_P8.SelectedIndex == -1)
            {
                MessageBox.Show("[Off Screen] can not be empty, select [Off Screen].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P8.Focus();
                return;
            }
            if (cob_P9.SelectedIndex == -1)
            {
                MessageBox.Show("[Power Off] can not be empty, select [Power Off].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P9.Focus();
                return;
            }
            if (cob_P10.SelectedIndex == -1)
            {
                MessageBox.Show("[Pre-recorded] can not be empty, please select the [pre-recorded].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P10.Focus();
                return;
            }
            if (cob_P11.SelectedIndex == -1)
            {
                MessageBox.Show("[Motion Detect] can not be empty, select [Motion Detect].", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cob_P11.Focus();
                return;
            }
            // Locks the toolbar and the three panels while device calls run; every exit path below
            // calls SetEnabled(true) again.
            SetEnabled(false);
            // A true return with an empty Connect buffer is still treated as a failed read.
            if (SystemLibrary.DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetEnabled(true);
                    return;
                }
                // Only the exact, case-sensitive value "SystemPower" sends equipment number, user
                // number, admin password, the packed settings and the serial; for any other role
                // only the user password and the time sync are sent.
                if (SystemLibrary.PublicParameter.SysPower == "SystemPower")
                {
                    // Writes run one at a time and the sequence stops at the first false return;
                    // calls already made are not undone here, and the message does not say which
                    // step failed.
                    if (!SystemLibrary.DllFunction.Set_Machine(txtMachineNo.Text.Trim(),Connect.ToString()))
                    {
                        MessageBox.Show("Set failure.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                    if (!SystemLibrary.DllFunction.Set_PoliceNumber(txtPoliceNumber.Text.Trim(),Connect.ToString()))
                    {
                        MessageBox.Show("Set failure.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                    if (!SystemLibrary.DllFunction.Set_Psw(txtSysPwd.Text.Trim(),Connect.ToString()))
                    {
                        MessageBox.Show("Set failure.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                }
                if (!SystemLibrary.DllFunction.Set_Psw_App(txtAppPwd.Text.Trim(),Connect.ToString()))
                {
                    MessageBox.Show("Set failure.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetEnabled(true);
                    return;
                }
                // Only the connection string is passed, so nothing from the form's date fields
                // feeds this call.
                if (!SystemLibrary.DllFunction.Time_sync(Connect.ToString()))
                {
                    MessageBox.Show("Set failure.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SetEnabled(true);
                    return;
                }
                if (SystemLibrary.PublicParameter.SysPower == "SystemPower")
                {
                    // For example, combos at indexes 0,2,1,0,(P5),0,1,0,1,0,0 pack to
                    // "02100010100".
                    string settings = SetReso();
                    if (!SystemLibrary.DllFunction.Set_Reso(settings, Connect.ToString()))
                    {
                        MessageBox.Show("Set failure.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                    // The serial is taken from txtConnectNo, the box labelled SN, and is the last
                    // value written.
                    if (!SystemLibrary.DllFunction.Set_Serial(txtConnectNo.Text.Trim(), Connect.ToString()))
                    {
                        MessageBox.Show("Set failure.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        SetEnabled(true);
                        return;
                    }
                }
                SetEnabled(true);
                MessageBox.Show("Set successfully.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetEnabled(true);
                return;
            }
        }
        /// <summary>
        /// 转换时间格式
        /// </summary>
        /// <param name="Datetime"></param>
        /// <returns></returns>
        private string ConvertDatetime(string Datetime)
        {
            // Expects at least 14 digits laid out as year(4) month day hour minute second;
            // "12345678901234" becomes "1234-56-78 90:12:34". Extra characters are ignored, and a
            // shorter string makes Substring throw ArgumentOutOfRangeException, which is not
            // caught here.
            return Datetime.Substring(0, 4) + "-" + Datetime.Substring(4, 2) + "-" + Datetime.Substring(6, 2) + " " + Datetime.Substring(8, 2) + ":" + Datetime.Substring(10, 2) + ":" + Datetime.Substring(12, 2);
        }
        /// <summary>
        ///  分解分辨率
        /// </summary>
        /// <param name="reso"></param>
        private void GetReso(string reso)
        {
            // Character i of the string selects the index of the i-th combo, so "02100010100"
            // picks "1920x1080  P30", "12 M", "10 Min", ON, (P5 0), ON, Automatic, OFF, "1 Min",
            // OFF, OFF. A non-digit throws FormatException, a string shorter than 11 characters
            // throws from Substring, and a digit past a combo's item count throws from
            // SelectedIndex; all land in the one catch, and combos set before the fault keep their
            // new values.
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
            catch { MessageBox.Show("Data anomalies, please try to restart the recorder.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        /// <summary>
        /// 组合分辨率
        /// </summary>
        /// <returns></returns>
        private string SetReso()
        {
            // Inverse of GetReso, except that position 5 is always "0" instead of cob_P5's index.
            // No combo holds more than six items, so each index is one digit and, once Set's
            // validation has passed, the result is exactly 11 characters.
            return cob_P1.SelectedIndex.ToString() +
                    cob_P2.SelectedIndex.ToString() +
                    cob_P3.SelectedIndex.ToString() +
                    cob_P4.SelectedIndex.ToString() +
                    "0" +
                    cob_P6.SelectedIndex.ToString() +
                    cob_P7.SelectedIndex.ToString() +
                    cob_P8.SelectedIndex.ToString() +
                    cob_P9.SelectedIndex.ToString() +
                    cob_P10.SelectedIndex.ToString() +
                    cob_P11.SelectedIndex.ToString();
        }
        /// <summary>
        /// 设置控件可用性
        /// </summary>
        /// <param name="enabled"></param>
        private void SetEnabled(bool enabled)
        {
            // Disabling a panel greys its children without changing their own Enabled flags, so
            // the per-control disables made in Load come back unchanged when this is called with
            // true; the toolbar, including Exit, is locked as well.
            stmain.Enabled = enabled;
            groupPanel3.Enabled = enabled;
            groupPanel4.Enabled = enabled;
            groupPanel5.Enabled = enabled;
        }
        private void btnGet_Click(object sender, EventArgs e)
        {
            // Reads everything from the device into the form; Reset also calls this directly with
            // null arguments.
            SetEnabled(false);
            if (SystemLibrary.DllFunction.Zfy_Connect(Connect) == true)
            {
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetEnabled(true);
                    return;
                }
                // Return values of the Get_* calls are not checked; each box shows whatever its
                // buffer holds afterwards, which may be the value from an earlier Get.
                SystemLibrary.DllFunction.Get_Serial(Serial, Connect.ToString());
                txtConnectNo.Text = Serial.ToString();
                SystemLibrary.DllFunction.Get_Machine(EquipmentNo, Connect.ToString());
                string machineNo = EquipmentNo.ToString();
                // A 15-character equipment number loses its first character, leaving 14 to match
                // the box's MaxLength; "X12345678901234" becomes "12345678901234". Any other
                // length is shown unchanged, because assigning Text is not limited by MaxLength.
                if (machineNo.Length == 15)
                {
                    machineNo = machineNo.Substring(1, 14);
                }
                txtMachineNo.Text = machineNo;
                SystemLibrary.DllFunction.Get_PoliceNumber(PoliceNumber, Connect.ToString());
                txtPoliceNumber.Text = PoliceNumber.ToString();
                SystemLibrary.DllFunction.Get_Psw(SysPwd, Connect.ToString());
                txtSysPwd.Text = SysPwd.ToString();
                SystemLibrary.DllFunction.Get_Psw_App(UserPwd, Connect.ToString());
                txtAppPwd.Text = UserPwd.ToString();
                SystemLibrary.DllFunction.Get_Version(Version, Connect.ToString());
                txtVer.Text = Version.ToString();
                // Starts the clock polling; the first tick comes after the 1000 ms interval, and a
                // later Get only sets Enabled to true again.
                timer1.Enabled = true;
                // GetReso shows its own error box if the string cannot be parsed, and the method
                // then continues with free space.
                SystemLibrary.DllFunction.Get_Reso(Reso, Connect.ToString());
                GetReso(Reso.ToString());
                SystemLibrary.DllFunction.Get_SDremain(SDremain, Connect.ToString());
                txtSpace.Text = SDremain.ToString();
                SetEnabled(true);
            }
            else
            {
                MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetEnabled(true);
                return;
            }
        }
        
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Uses the Connect string from the most recent Zfy_Connect and ignores the return
            // value; the PC time is formatted with the current culture's default DateTime format.
            SystemLibrary.DllFunction.Get_MacTime(MacTime, Connect.ToString());
            txtDatetime.Text = ConvertDatetime(MacTime.ToString());
            txtSysDatetime.Text = DateTime.Now.ToString();
        }

        private void btnReSet_Click(object sender, EventArgs e)
        {
            // Answering No cancels before anything is locked or sent.
            if (MessageBox.Show("You sure you want to restore the factory settings?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            SetEnabled(false);
            if (SystemLibrary.DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetEnabled(true);
                    return;
                }
                // Reset_Param's result is not checked; btnGet_Click then runs its own Zfy_Connect
                // and re-enables the form itself, and its outcome does not change the success
                // message shown next.
                SystemLibrary.DllFunction.Reset_Param(Connect.ToString());
                this.btnGet_Click(null, null);
                SetEnabled(true);
                MessageBox.Show("Information successfully restore the factory settings.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetEnabled(true);
                return;
            }
        }

        /// <summary>
        /// This item sits in a drop-down that the designer makes invisible, and Load also hides it
        /// for "UserPower"; Msdc's return value is not checked.
        /// </summary>
        private void btnRw_Click(object sender, EventArgs e)
        {
            SetEnabled(true);
            if (SystemLibrary.DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    SetEnabled(true);
                    return;
                }
                SystemLibrary.DllFunction.Msdc(Connect.ToString());
                SetEnabled(true);
                MessageBox.Show("Set Removable Disk successful.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                SetEnabled(true);
                return;
            }
        }

        /// <summary>
        /// Same connect-then-call pattern as btnRw_Click, calling Msdc_ROnly; its return value is
        /// not checked either.
        /// </summary>
        private void btnOnlyR_Click(object sender, EventArgs e)
        {
            SetEnabled(true);
            if (SystemLibrary.DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    SetEnabled(true);
                    return;
                }
                SystemLibrary.DllFunction.Msdc_ROnly(Connect.ToString());
                SetEnabled(true);
                MessageBox.Show("Set the read-only removable disk success.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                SetEnabled(true);
                return;
            }
        }

        private void btnFormat_Click(object sender, EventArgs e)
        {
            // Answering No cancels before anything is locked or sent.
            if (MessageBox.Show("Are you sure to format?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            SetEnabled(false);
            if (SystemLibrary.DllFunction.Zfy_Connect(Connect))
            {
                if (Connect.ToString() == "")
                {
                    SetEnabled(true);
                    MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The format call's return value is not checked; the success message follows
                // whenever the connection step succeeded.
                SystemLibrary.DllFunction.format(Connect.ToString());
                SetEnabled(true);
                MessageBox.Show("Formatting success.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                SetEnabled(true);
                MessageBox.Show("It is failed to read the information from law enforcement, please check whether the connecting is ok?", "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void frmSetSOLBETOR229_Load(object sender, EventArgs e)
        {
            // For "UserPower", reset and disk items are hidden and identity fields, admin password
            // and every combo are disabled, leaving only the user password editable. Set still
            // validates the disabled fields, so a Get must fill them first; then, since the role
            // is not "SystemPower", only the user password and time sync are written.
            if (SystemLibrary.PublicParameter.SysPower == "UserPower")
            {
                //用户权限
                btnReSet.Visible= false;
                btnRw.Visible = false;
                btnFormat.Visible = false;
                toolStripSeparator2.Visible = false;
                toolStripSeparator1.Visible = false;

                txtConnectNo.Enabled = false;
                txtMachineNo.Enabled = false;
                txtPoliceNumber.Enabled = false;
                txtSysPwd.Enabled = false;
                //分辨率   
                cob_P1.Enabled = false;
                cob_P2.Enabled = false;
                //分段   
                cob_P3.Enabled = false;
                cob_P4.Enabled = false;
                cob_P5.Enabled = false;
                //循环
                cob_P6.Enabled = false;
                //红外
                cob_P7.Enabled = false;
                //熄屏
                cob_P8.Enabled = false;
                //自动关机   
                cob_P9.Enabled = false;
                //预录 
                cob_P10.Enabled = false;
                //移动侦测   
                cob_P11.Enabled = false;
            }
            // Runs for every role so the hidden cob_P5 always passes Set's selection check, even
            // before any Get.
            cob_P5.SelectedIndex = 0;
        }

        private void txtMachineNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only letters, digits, backspace (char code 8) and '-' reach the box; Handled = true
            // drops any other key. char.IsLetterOrDigit accepts any Unicode letter or digit, not
            // only ASCII.
            if (!char.IsLetterOrDigit(e.KeyChar) && (e.KeyChar != 8) && (e.KeyChar != '-'))
            {
                e.Handled = true;
            }
        }

        private void txtPoliceNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same key rule as txtMachineNo_KeyPress.
            if (!char.IsLetterOrDigit(e.KeyChar) && (e.KeyChar != 8) && (e.KeyChar != '-'))
            {
                e.Handled = true;
            }
        }

        private void txtConnectNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same key rule as txtMachineNo_KeyPress.
            if (!char.IsLetterOrDigit(e.KeyChar) && (e.KeyChar != 8) && (e.KeyChar != '-'))
            {
                e.Handled = true;
            }
        }
    }
}
