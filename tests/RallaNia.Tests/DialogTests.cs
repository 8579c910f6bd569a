/*
 * Runs every handler test once for each dialog type: the Chinese-text dialog, which Zh detects,
 * and its English twin. Open sets the role in PublicParameter.SysPower, builds and shows a fresh
 * form, and reaches its private controls and handlers by reflection. Click invokes a handler as
 * its button would, while a timer reads and answers each message box the handler raises. The
 * camera is the static DllFunction, read through Camera with the fixed Handle. Because that camera
 * and PublicParameter are static and shared, the assembly attribute below runs the tests one at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using RallaNia;
using SystemLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RallaNia.Tests
{
    /// <summary>
    /// Drives both camera dialogs through their own handlers and controls, against the in-memory
    /// camera of stubs/BodyCamera. Message boxes are answered by a timer that records their text.
    /// </summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// Controls and handlers on the dialogs are non-public instance members, so every
        /// reflective lookup here uses these flags.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Handle given to every direct DllFunction get and set; the connection test empties
        /// DllFunction.Handle and later restores it to this value.
        /// </summary>
        private const string Handle = "ZFY1";

        /// <summary>
        /// Each theory takes one dialog type from this list, so every test runs twice.
        /// </summary>
        public static TheoryData<Type> Dialogs = new TheoryData<Type> { typeof(frmSetSOLBETOR), typeof(frmSetSOLBETOR_Eng) };

        /// <summary>
        /// Texts of the message boxes seen during the latest Click, in the order they were
        /// answered.
        /// </summary>
        private readonly List<string> shown = new List<string>();
        /// <summary>
        /// Each message box is answered with this result; tests switch it to No to decline a
        /// confirmation.
        /// </summary>
        private DialogResult reply = DialogResult.Yes;
        /// <summary>
        /// Only one dialog is live at a time: Open disposes the previous one, and Dispose closes
        /// the last.
        /// </summary>
        private Form dialog;

        public DialogTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test; the tests
            // then read the camera as holding its starting values, such as serial A00000001.
            DllFunction.Plug();
        }

        public void Dispose()
        {
            dialog?.Dispose();
        }

        /// <summary>
        /// True for frmSetSOLBETOR, which selects the Chinese expected texts and the Log.txt
        /// checks; the _Eng dialog expects English.
        /// </summary>
        private bool Zh => dialog is frmSetSOLBETOR;

        private void Open(Type type, string role)
        {
            dialog?.Dispose();
            // The role is set before the form is created and shown, so whatever the form reads
            // while it is built or loaded sees the new role.
            PublicParameter.SysPower = role;
            dialog = (Form)Activator.CreateInstance(type);
            dialog.Show();
            // Pumps pending messages so Load and any queued work finish before the test asserts on
            // controls.
            Application.DoEvents();
        }

        /// <summary>
        /// Reads a private field by name; a misspelt name gives a null FieldInfo, and the call then
        /// throws NullReferenceException.
        /// </summary>
        private T Field<T>(string name) => (T)dialog.GetType().GetField(name, Private).GetValue(dialog);
        private Control Box(string name) => Field<Control>(name);
        private ComboBox Combo(int number) => Field<ComboBox>("cob_P" + number);
        /// <summary>
        /// Joins the SelectedIndex of cob_P1 to cob_P11 in order, e.g. indices
        /// 2,3,2,1,1,1,1,3,5,1,1 give "23211113511". The length stays 11 only while each index is a
        /// single digit from 0 to 9.
        /// </summary>
        private string Settings() => string.Concat(Enumerable.Range(1, 11).Select(n => Combo(n).SelectedIndex));

        /// <summary>Calls a handler as its button does, answering each message box with reply.</summary>
        private void Click(string handler)
        {
            // Cleared so shown holds only the boxes raised by this call.
            shown.Clear();
            // A WinForms timer ticks on the UI thread, so it keeps firing inside the modal loop of
            // each message box the handler opens.
            using (var answer = new Timer { Interval = 20 })
            {
                answer.Tick += (sender, e) =>
                {
                    // The matching forms are copied with ToList first, because setting
                    // DialogResult closes a modal box and changes Application.OpenForms during the
                    // loop.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown.Add((string)box.GetType().GetField("msgbox_text", Private).GetValue(box));
                        box.DialogResult = reply;
                    }
                };
                answer.Start();
                // The handler runs synchronously with a null sender; an exception inside it
                // reaches the test wrapped in TargetInvocationException, and the timer is disposed
                // once the call returns.
                dialog.GetType().GetMethod(handler, Private).Invoke(dialog, new object[] { null, EventArgs.Empty });
            }
        }

        /// <summary>
        /// Fills a new buffer through the given DllFunction getter with the fixed Handle. The
        /// getter's bool result is ignored, so a failed read returns whatever the buffer holds,
        /// often "".
        /// </summary>
        private static string Camera(Func<StringBuilder, string, bool> get)
        {
            var buffer = new StringBuilder();
            get(buffer, Handle);
            return buffer.ToString();
        }

        /// <summary>
        /// Each value differs from the camera's starting value, so the read-back in the Set tests
        /// shows which fields were written.
        /// </summary>
        private void FillAdminFields()
        {
            Box("txtConnectNo").Text = "B12345678";
            Box("txtMachineNo").Text = "DEV-02";
            Box("txtPoliceNumber").Text = "P-9";
            Box("txtSysPwd").Text = "222222";
            Box("txtAppPwd").Text = "333333";
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void Open_UserRoleHidesResetAndLocksDeviceFields(Type type)
        {
            // A user may change only the application password: reset is hidden, the device fields
            // and all eleven combos are locked, and cob_P5 sits at index 0.
            Open(type, "UserPower");
            Assert.False(Field<ToolStripItem>("btnReSet").Visible);
            Assert.All(new[] { "txtConnectNo", "txtMachineNo", "txtPoliceNumber", "txtSysPwd" }, name => Assert.False(Box(name).Enabled));
            Assert.All(Enumerable.Range(1, 11), n => Assert.False(Combo(n).Enabled));
            Assert.True(Box("txtAppPwd").Enabled);
            Assert.Equal(0, Combo(5).SelectedIndex);

            // As administrator every combo except cob_P5 is enabled, and the
            // toolStripDropDownButton1 menu stays hidden.
            Open(type, "SystemPower");
            Assert.True(Field<ToolStripItem>("btnReSet").Visible);
            Assert.False(Field<ToolStripItem>("toolStripDropDownButton1").Visible);
            Assert.True(Box("txtConnectNo").Enabled);
            Assert.All(Enumerable.Range(1, 11).Where(n => n != 5), n => Assert.True(Combo(n).Enabled));
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void Get_FillsFieldsFromCameraAndStartsClock(Type type)
        {
            // The camera is written before the dialog opens, so only btnGet_Click can bring these
            // values into the form.
            DllFunction.Set_Machine("D1234567890123", Handle);
            DllFunction.Set_PoliceNumber("P001", Handle);
            DllFunction.Set_Reso("23211113511", Handle);
            Open(type, "SystemPower");

            Click("btnGet_Click");

            // A successful read raises no message box.
            Assert.Empty(shown);
            Assert.Equal("A00000001", Box("txtConnectNo").Text);
            Assert.Equal("D1234567890123", Box("txtMachineNo").Text);
            Assert.Equal("P001", Box("txtPoliceNumber").Text);
            Assert.Equal("000000", Box("txtSysPwd").Text);
            Assert.Equal("111111", Box("txtAppPwd").Text);
            Assert.Equal("V1.0.0", Box("txtVer").Text);
            Assert.Equal("12800MB", Box("txtSpace").Text);
            // The reso string written above comes back one digit per combo: its character n
            // becomes the SelectedIndex of cob_Pn.
            Assert.Equal("23211113511", Settings());
            Assert.True(Field<Control>("groupPanel5").Enabled);
            // The clock box is filled later, by a timer rather than by the handler, so the test
            // pumps messages for up to three seconds.
            var until = DateTime.Now.AddSeconds(3);
            while (Box("txtDatetime").Text == "" && DateTime.Now < until)
            {
                Application.DoEvents();
            }
            // The camera clock starts at 2020-01-01 00:00:00; the last seconds digit is left open
            // because the clock ticks while the test waits.
            Assert.StartsWith("2020-01-01 00:00:0", Box("txtDatetime").Text);
            Assert.NotEqual("", Box("txtSysDatetime").Text);
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void Set_WritesEveryFieldAndElevenSettingsThenGetReadsThemBack(Type type)
        {
            // Log.txt beside the executable is deleted so the check below sees only what this save
            // writes.
            string log = Path.Combine(Application.StartupPath, "Log.txt");
            File.Delete(log);
            Open(type, "SystemPower");
            Click("btnGet_Click");
            FillAdminFields();
            // cob_P5 is given index 1 here, yet the camera stores 0 in its place: written
            // "23210113511" against the chosen 2,3,2,1,1,1,1,3,5,1,1.
            int[] last = { 2, 3, 2, 1, 1, 1, 1, 3, 5, 1, 1 };
            for (int n = 1; n <= 11; n++)
            {
                Combo(n).SelectedIndex = last[n - 1];
            }

            Click("btnSave_Click");

            // A full save raises exactly one box, the success message.
            Assert.Equal(new[] { Zh ? "设置执法仪信息成功。" : "Set successfully." }, shown);
            Assert.Equal("23210113511", Camera(DllFunction.Get_Reso));
            // The clock is written from the PC's time, so the camera year matches the current
            // year.
            Assert.Equal(DateTime.Now.Year.ToString(), Camera(DllFunction.Get_MacTime).Substring(0, 4));
            // Only the Chinese dialog leaves a log line ending with a space and the saved
            // settings; the English one leaves no such line.
            Assert.Equal(Zh, File.Exists(log) && File.ReadAllText(log).TrimEnd().EndsWith(" 23210113511"));

            // A new form instance reads the camera again, which shows that the values were stored
            // on the camera and not just kept in the old form.
            Open(type, "SystemPower");
            Click("btnGet_Click");
            Assert.Equal(new[] { "B12345678", "DEV-02", "P-9", "222222", "333333" },
                new[] { "txtConnectNo", "txtMachineNo", "txtPoliceNumber", "txtSysPwd", "txtAppPwd" }.Select(name => Box(name).Text));
            Assert.Equal("23210113511", Settings());
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void Set_UserRoleWritesOnlyUserPasswordAndClock(Type type)
        {
            string log = Path.Combine(Application.StartupPath, "Log.txt");
            File.Delete(log);
            Open(type, "UserPower");
            Click("btnGet_Click");
            FillAdminFields();
            // A user changes cob_P1, but the settings on the camera stay at their starting value,
            // as the assertion below shows.
            Combo(1).SelectedIndex = 2;

            Click("btnSave_Click");

            Assert.Single(shown);
            Assert.Equal("333333", Camera(DllFunction.Get_Psw_App));
            Assert.Equal(DateTime.Now.Year.ToString(), Camera(DllFunction.Get_MacTime).Substring(0, 4));
            // Serial, machine number, system password and settings keep their starting values;
            // only the application password and the clock are written.
            Assert.Equal(new[] { "A00000001", "", "000000", "00100000000" },
                new[] { Camera(DllFunction.Get_Serial), Camera(DllFunction.Get_Machine), Camera(DllFunction.Get_Psw), Camera(DllFunction.Get_Reso) });
            // A user save writes no log.
            Assert.False(File.Exists(log));
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void Set_StopsAtFirstRefusal(Type type)
        {
            Open(type, "SystemPower");
            Click("btnGet_Click");
            FillAdminFields();
            // An application password of only whitespace counts as empty: the save stops at that
            // check, so no machine number reaches the camera.
            Box("txtAppPwd").Text = " ";
            Click("btnSave_Click");
            Assert.Equal(new[] { Zh ? "用户密码不能为空，请输入用户密码。" : "User password can not be empty, please enter your user password." }, shown);
            Assert.Equal("", Camera(DllFunction.Get_Machine));

            // An application password equal to the system password 222222 is refused: the box is
            // emptied and the camera's system password stays 000000.
            Box("txtAppPwd").Text = "222222";
            Click("btnSave_Click");
            Assert.Equal("", Box("txtAppPwd").Text);
            Assert.Equal("000000", Camera(DllFunction.Get_Psw));

            Box("txtAppPwd").Text = "333333";
            // The five-character serial B1234 is refused with the serial failure text; the camera
            // keeps A00000001 while the machine number DEV-02 is on it by now.
            Box("txtConnectNo").Text = "B1234";
            Click("btnSave_Click");
            Assert.Equal(new[] { Zh ? "设置设备串号失败。" : "Set failure." }, shown);
            Assert.Equal("A00000001", Camera(DllFunction.Get_Serial));
            Assert.Equal("DEV-02", Camera(DllFunction.Get_Machine));
            // After the failure groupPanel3 stays enabled.
            Assert.True(Field<Control>("groupPanel3").Enabled);
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void Connection_RefusedOrWithoutHandle_IsReported(Type type)
        {
            Open(type, "SystemPower");
            string refused = Zh ? "读取执法仪信息失败，请确认执法仪是否已经接连成功。"
                : "It is failed to read the information from law enforcement, please check whether the connecting is ok?";
            // A detached camera makes Get report the refusal text, leave the fields empty and
            // leave timer1 stopped.
            DllFunction.Attached = false;
            Click("btnGet_Click");
            Assert.Equal(new[] { refused }, shown);
            Assert.Equal("", Box("txtConnectNo").Text);
            Assert.False(Field<Timer>("timer1").Enabled);
            Assert.True(Field<Control>("groupPanel5").Enabled);

            DllFunction.Attached = true;
            DllFunction.Handle = "";
            FillAdminFields();
            // Get failed, so the combos have no selection yet; each one except the locked cob_P5
            // is given index 0 before saving.
            Combo(1).SelectedIndex = Combo(2).SelectedIndex = Combo(3).SelectedIndex = Combo(4).SelectedIndex = 0;
            for (int n = 6; n <= 11; n++)
            {
                Combo(n).SelectedIndex = 0;
            }
            // With an empty handle, Save reports the same refusal text as a detached camera.
            Click("btnSave_Click");
            Assert.Equal(new[] { refused }, shown);
            // The handle is restored first so the check reads the camera; an empty machine number
            // shows the failed save wrote nothing.
            DllFunction.Handle = Handle;
            Assert.Equal("", Camera(DllFunction.Get_Machine));
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void Reset_AsksThenRestoresFactorySettingsAndReloads(Type type)
        {
            // A password and settings unlike the factory ones make the reset visible.
            DllFunction.Set_Psw("999999", Handle);
            DllFunction.Set_Reso("20100000001", Handle);
            Open(type, "SystemPower");

            // Declining the confirmation shows only that one box and leaves the password
            // unchanged.
            reply = DialogResult.No;
            Click("btnReSet_Click");
            Assert.Single(shown);
            Assert.Equal("999999", Camera(DllFunction.Get_Psw));

            reply = DialogResult.Yes;
            // Accepting raises a second box, restores password 000000 and settings 00100000000 on
            // the camera, and reloads the form, so txtSysPwd shows 000000 too.
            Click("btnReSet_Click");
            Assert.Equal(2, shown.Count);
            Assert.Equal("000000", Camera(DllFunction.Get_Psw));
            Assert.Equal("000000", Box("txtSysPwd").Text);
            Assert.Equal("00100000000", Settings());
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void HiddenMenu_DiskModesAndFormatStillWork(Type type)
        {
            // The administrator's menu holding these handlers is hidden (see the Open test), but
            // the handlers still act on the camera.
            Open(type, "SystemPower");
            reply = DialogResult.No;
            // Declining the format leaves the free space at 12800MB; accepting raises two boxes
            // and changes it to 30436MB.
            Click("btnFormat_Click");
            Assert.Equal("12800MB", Camera(DllFunction.Get_SDremain));
            reply = DialogResult.Yes;
            Click("btnFormat_Click");
            Assert.Equal(2, shown.Count);
            Assert.Equal("30436MB", Camera(DllFunction.Get_SDremain));

            Click("btnRw_Click");
            Assert.Equal("RW", DllFunction.DiskMode);
            Click("btnOnlyR_Click");
            Assert.Equal("RO", DllFunction.DiskMode);
        }

        [Theory, MemberData(nameof(Dialogs))]
        public void InputFilters_AllowLettersDigitsDashBackspace_AndExitCloses(Type type)
        {
            Open(type, "SystemPower");
            foreach (string handler in new[] { "txtConnectNo_KeyPress", "txtMachineNo_KeyPress", "txtPoliceNumber_KeyPress" })
            {
                // Select is lazy, so the handler runs for each key only while Assert.Equal
                // enumerates the results. Letters, digit, dash and backspace pass (Handled false);
                // '*', space and '.' are blocked.
                var handled = "aZ7-\b* .".Select(key =>
                {
                    var press = new KeyPressEventArgs(key);
                    dialog.GetType().GetMethod(handler, Private).Invoke(dialog, new object[] { null, press });
                    return press.Handled;
                });
                Assert.Equal(new[] { false, false, false, false, false, true, true, true }, handled);
            }
            // Exit closes the form and disposes it.
            Click("btnExit_Click");
            Assert.True(dialog.IsDisposed);
        }
    }
}
