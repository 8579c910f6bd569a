namespace RallaNia
{
    partial class frmSetSOLBETOR_Eng
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSetSOLBETOR_Eng));
            this.stmain = new System.Windows.Forms.ToolStrip();
            this.btnGet = new System.Windows.Forms.ToolStripButton();
            this.btnSet = new System.Windows.Forms.ToolStripButton();
            this.btnReSet = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnRw = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOnlyR = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.btnExit = new System.Windows.Forms.ToolStripButton();
            this.groupPanel2 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.groupPanel3 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtAppPwd = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.txtSysPwd = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.txtSpace = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.dut = new DevComponents.DotNetBar.LabelX();
            this.txtPoliceNumber = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.txtMachineNo = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.txtConnectNo = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.groupPanel4 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtSysDatetime = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX16 = new DevComponents.DotNetBar.LabelX();
            this.txtDatetime = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX7 = new DevComponents.DotNetBar.LabelX();
            this.groupPanel5 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.cob_P9 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cob_P9_0 = new DevComponents.Editors.ComboItem();
            this.cob_P9_1 = new DevComponents.Editors.ComboItem();
            this.cob_P9_2 = new DevComponents.Editors.ComboItem();
            this.cob_P9_3 = new DevComponents.Editors.ComboItem();
            this.cob_P9_4 = new DevComponents.Editors.ComboItem();
            this.cob_P9_5 = new DevComponents.Editors.ComboItem();
            this.cob_P11 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.comboItem6 = new DevComponents.Editors.ComboItem();
            this.labelX18 = new DevComponents.DotNetBar.LabelX();
            this.cob_P10 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.txtVer = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.cob_P6 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cbo_P6_0 = new DevComponents.Editors.ComboItem();
            this.cbo_P6_1 = new DevComponents.Editors.ComboItem();
            this.cob_P5 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cbo_P5_0 = new DevComponents.Editors.ComboItem();
            this.cbo_P5_1 = new DevComponents.Editors.ComboItem();
            this.cob_P8 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cbo_P8_0 = new DevComponents.Editors.ComboItem();
            this.cbo_P8_1 = new DevComponents.Editors.ComboItem();
            this.cbo_P8_2 = new DevComponents.Editors.ComboItem();
            this.cbo_P8_3 = new DevComponents.Editors.ComboItem();
            this.cob_P7 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cbo_P7_0 = new DevComponents.Editors.ComboItem();
            this.cbo_P7_1 = new DevComponents.Editors.ComboItem();
            this.labelX13 = new DevComponents.DotNetBar.LabelX();
            this.labelX14 = new DevComponents.DotNetBar.LabelX();
            this.cob_P4 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cbo_P4_0 = new DevComponents.Editors.ComboItem();
            this.cbo_P4_1 = new DevComponents.Editors.ComboItem();
            this.cob_P3 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cbo_P3_0 = new DevComponents.Editors.ComboItem();
            this.cbo_P3_1 = new DevComponents.Editors.ComboItem();
            this.cbo_P3_2 = new DevComponents.Editors.ComboItem();
            this.labelX10 = new DevComponents.DotNetBar.LabelX();
            this.cob_P2 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cbo_P2_0 = new DevComponents.Editors.ComboItem();
            this.cbo_P2_1 = new DevComponents.Editors.ComboItem();
            this.cbo_P2_2 = new DevComponents.Editors.ComboItem();
            this.cbo_P2_3 = new DevComponents.Editors.ComboItem();
            this.cob_P1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.cbo_P1_0 = new DevComponents.Editors.ComboItem();
            this.cbo_P1_1 = new DevComponents.Editors.ComboItem();
            this.cbo_P1_2 = new DevComponents.Editors.ComboItem();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.labelX19 = new DevComponents.DotNetBar.LabelX();
            this.labelX17 = new DevComponents.DotNetBar.LabelX();
            this.labelX12 = new DevComponents.DotNetBar.LabelX();
            this.labelX11 = new DevComponents.DotNetBar.LabelX();
            this.labelX9 = new DevComponents.DotNetBar.LabelX();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.stmain.SuspendLayout();
            this.groupPanel3.SuspendLayout();
            this.groupPanel4.SuspendLayout();
            this.groupPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // stmain
            // 
            this.stmain.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.stmain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnGet,
            this.btnSet,
            this.btnReSet,
            this.toolStripDropDownButton1,
            this.btnExit});
            this.stmain.Location = new System.Drawing.Point(0, 0);
            this.stmain.Name = "stmain";
            this.stmain.Size = new System.Drawing.Size(807, 39);
            this.stmain.TabIndex = 92;
            this.stmain.Text = "toolStrip1";
            // 
            // btnGet
            // 
            this.btnGet.Image = ((System.Drawing.Image)(resources.GetObject("btnGet.Image")));
            this.btnGet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new System.Drawing.Size(136, 36);
            this.btnGet.Text = "Get Information";
            this.btnGet.Click += new System.EventHandler(this.btnGet_Click);
            // 
            // btnSet
            // 
            this.btnSet.Image = ((System.Drawing.Image)(resources.GetObject("btnSet.Image")));
            this.btnSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(156, 36);
            this.btnSet.Text = "Setting Information";
            this.btnSet.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnReSet
            // 
            this.btnReSet.Image = ((System.Drawing.Image)(resources.GetObject("btnReSet.Image")));
            this.btnReSet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnReSet.Name = "btnReSet";
            this.btnReSet.Size = new System.Drawing.Size(139, 36);
            this.btnReSet.Text = "Restore Settings";
            this.btnReSet.Click += new System.EventHandler(this.btnReSet_Click);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRw,
            this.toolStripSeparator1,
            this.btnOnlyR,
            this.toolStripSeparator2,
            this.btnFormat});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(162, 36);
            this.toolStripDropDownButton1.Text = "Mobile Disk Mode";
            this.toolStripDropDownButton1.Visible = false;
            // 
            // btnRw
            // 
            this.btnRw.Name = "btnRw";
            this.btnRw.Size = new System.Drawing.Size(181, 22);
            this.btnRw.Text = "Read/Write Mode";
            this.btnRw.Click += new System.EventHandler(this.btnRw_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // btnOnlyR
            // 
            this.btnOnlyR.Name = "btnOnlyR";
            this.btnOnlyR.Size = new System.Drawing.Size(181, 22);
            this.btnOnlyR.Text = "Read Only Mode";
            this.btnOnlyR.Click += new System.EventHandler(this.btnOnlyR_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // btnFormat
            // 
            this.btnFormat.Name = "btnFormat";
            this.btnFormat.Size = new System.Drawing.Size(181, 22);
            this.btnFormat.Text = "Formatting";
            this.btnFormat.Click += new System.EventHandler(this.btnFormat_Click);
            // 
            // btnExit
            // 
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(64, 36);
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // groupPanel2
            // 
            this.groupPanel2.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupPanel2.Location = new System.Drawing.Point(0, 437);
            this.groupPanel2.Name = "groupPanel2";
            this.groupPanel2.Size = new System.Drawing.Size(807, 37);
            this.groupPanel2.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel2.Style.BackColorGradientAngle = 90;
            this.groupPanel2.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel2.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderBottomWidth = 1;
            this.groupPanel2.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel2.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderLeftWidth = 1;
            this.groupPanel2.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderRightWidth = 1;
            this.groupPanel2.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderTopWidth = 1;
            this.groupPanel2.Style.CornerDiameter = 4;
            this.groupPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel2.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel2.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel2.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel2.TabIndex = 94;
            // 
            // groupPanel3
            // 
            this.groupPanel3.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel3.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel3.Controls.Add(this.txtAppPwd);
            this.groupPanel3.Controls.Add(this.labelX4);
            this.groupPanel3.Controls.Add(this.txtSysPwd);
            this.groupPanel3.Controls.Add(this.labelX6);
            this.groupPanel3.Controls.Add(this.txtSpace);
            this.groupPanel3.Controls.Add(this.dut);
            this.groupPanel3.Controls.Add(this.txtPoliceNumber);
            this.groupPanel3.Controls.Add(this.labelX3);
            this.groupPanel3.Controls.Add(this.txtMachineNo);
            this.groupPanel3.Controls.Add(this.labelX2);
            this.groupPanel3.Controls.Add(this.txtConnectNo);
            this.groupPanel3.Controls.Add(this.labelX1);
            this.groupPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanel3.Location = new System.Drawing.Point(0, 39);
            this.groupPanel3.Name = "groupPanel3";
            this.groupPanel3.Size = new System.Drawing.Size(807, 110);
            this.groupPanel3.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel3.Style.BackColorGradientAngle = 90;
            this.groupPanel3.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel3.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel3.Style.BorderBottomWidth = 1;
            this.groupPanel3.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel3.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel3.Style.BorderLeftWidth = 1;
            this.groupPanel3.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel3.Style.BorderRightWidth = 1;
            this.groupPanel3.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel3.Style.BorderTopWidth = 1;
            this.groupPanel3.Style.CornerDiameter = 4;
            this.groupPanel3.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel3.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel3.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel3.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel3.TabIndex = 95;
            // 
            // txtAppPwd
            // 
            this.txtAppPwd.Border.Class = "TextBoxBorder";
            this.txtAppPwd.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtAppPwd.Location = new System.Drawing.Point(383, 62);
            this.txtAppPwd.MaxLength = 6;
            this.txtAppPwd.Name = "txtAppPwd";
            this.txtAppPwd.PasswordChar = '*';
            this.txtAppPwd.ShortcutsEnabled = false;
            this.txtAppPwd.Size = new System.Drawing.Size(144, 23);
            this.txtAppPwd.TabIndex = 11;
            // 
            // labelX4
            // 
            this.labelX4.AutoSize = true;
            this.labelX4.BackColor = System.Drawing.Color.Transparent;
            this.labelX4.Location = new System.Drawing.Point(293, 65);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(99, 18);
            this.labelX4.TabIndex = 10;
            this.labelX4.Text = "User Password：";
            // 
            // txtSysPwd
            // 
            this.txtSysPwd.Border.Class = "TextBoxBorder";
            this.txtSysPwd.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSysPwd.Location = new System.Drawing.Point(140, 62);
            this.txtSysPwd.MaxLength = 6;
            this.txtSysPwd.Name = "txtSysPwd";
            this.txtSysPwd.PasswordChar = '*';
            this.txtSysPwd.ShortcutsEnabled = false;
            this.txtSysPwd.Size = new System.Drawing.Size(148, 23);
            this.txtSysPwd.TabIndex = 9;
            // 
            // labelX6
            // 
            this.labelX6.AutoSize = true;
            this.labelX6.BackColor = System.Drawing.Color.Transparent;
            this.labelX6.Location = new System.Drawing.Point(9, 65);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(136, 18);
            this.labelX6.TabIndex = 8;
            this.labelX6.Text = "Administer Password：";
            // 
            // txtSpace
            // 
            this.txtSpace.Border.Class = "TextBoxBorder";
            this.txtSpace.Enabled = false;
            this.txtSpace.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSpace.Location = new System.Drawing.Point(616, 62);
            this.txtSpace.MaxLength = 100;
            this.txtSpace.Name = "txtSpace";
            this.txtSpace.Size = new System.Drawing.Size(145, 23);
            this.txtSpace.TabIndex = 7;
            // 
            // dut
            // 
            this.dut.AutoSize = true;
            this.dut.BackColor = System.Drawing.Color.Transparent;
            this.dut.Location = new System.Drawing.Point(540, 65);
            this.dut.Name = "dut";
            this.dut.Size = new System.Drawing.Size(81, 18);
            this.dut.TabIndex = 6;
            this.dut.Text = "Disk Space：";
            // 
            // txtPoliceNumber
            // 
            this.txtPoliceNumber.Border.Class = "TextBoxBorder";
            this.txtPoliceNumber.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtPoliceNumber.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPoliceNumber.Location = new System.Drawing.Point(616, 17);
            this.txtPoliceNumber.MaxLength = 14;
            this.txtPoliceNumber.Name = "txtPoliceNumber";
            this.txtPoliceNumber.ShortcutsEnabled = false;
            this.txtPoliceNumber.Size = new System.Drawing.Size(145, 23);
            this.txtPoliceNumber.TabIndex = 5;
            this.txtPoliceNumber.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPoliceNumber_KeyPress);
            // 
            // labelX3
            // 
            this.labelX3.AutoSize = true;
            this.labelX3.BackColor = System.Drawing.Color.Transparent;
            this.labelX3.Location = new System.Drawing.Point(559, 20);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(62, 18);
            this.labelX3.TabIndex = 4;
            this.labelX3.Text = "User No：";
            // 
            // txtMachineNo
            // 
            this.txtMachineNo.Border.Class = "TextBoxBorder";
            this.txtMachineNo.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMachineNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMachineNo.Location = new System.Drawing.Point(384, 17);
            this.txtMachineNo.MaxLength = 14;
            this.txtMachineNo.Name = "txtMachineNo";
            this.txtMachineNo.ShortcutsEnabled = false;
            this.txtMachineNo.Size = new System.Drawing.Size(144, 23);
            this.txtMachineNo.TabIndex = 3;
            this.txtMachineNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMachineNo_KeyPress);
            // 
            // labelX2
            // 
            this.labelX2.AutoSize = true;
            this.labelX2.BackColor = System.Drawing.Color.Transparent;
            this.labelX2.Location = new System.Drawing.Point(301, 20);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(93, 18);
            this.labelX2.TabIndex = 2;
            this.labelX2.Text = "Equipment No：";
            // 
            // txtConnectNo
            // 
            this.txtConnectNo.Border.Class = "TextBoxBorder";
            this.txtConnectNo.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtConnectNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtConnectNo.Location = new System.Drawing.Point(141, 17);
            this.txtConnectNo.MaxLength = 9;
            this.txtConnectNo.Name = "txtConnectNo";
            this.txtConnectNo.ShortcutsEnabled = false;
            this.txtConnectNo.Size = new System.Drawing.Size(148, 23);
            this.txtConnectNo.TabIndex = 1;
            this.txtConnectNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtConnectNo_KeyPress);
            // 
            // labelX1
            // 
            this.labelX1.AutoSize = true;
            this.labelX1.BackColor = System.Drawing.Color.Transparent;
            this.labelX1.Location = new System.Drawing.Point(114, 20);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(31, 18);
            this.labelX1.TabIndex = 0;
            this.labelX1.Text = "SN：";
            // 
            // groupPanel4
            // 
            this.groupPanel4.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel4.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel4.Controls.Add(this.txtSysDatetime);
            this.groupPanel4.Controls.Add(this.labelX16);
            this.groupPanel4.Controls.Add(this.txtDatetime);
            this.groupPanel4.Controls.Add(this.labelX7);
            this.groupPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupPanel4.Location = new System.Drawing.Point(0, 149);
            this.groupPanel4.Name = "groupPanel4";
            this.groupPanel4.Size = new System.Drawing.Size(807, 60);
            this.groupPanel4.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel4.Style.BackColorGradientAngle = 90;
            this.groupPanel4.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel4.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel4.Style.BorderBottomWidth = 1;
            this.groupPanel4.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel4.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel4.Style.BorderLeftWidth = 1;
            this.groupPanel4.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel4.Style.BorderRightWidth = 1;
            this.groupPanel4.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel4.Style.BorderTopWidth = 1;
            this.groupPanel4.Style.CornerDiameter = 4;
            this.groupPanel4.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel4.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel4.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel4.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel4.TabIndex = 97;
            // 
            // txtSysDatetime
            // 
            this.txtSysDatetime.Border.Class = "TextBoxBorder";
            this.txtSysDatetime.Enabled = false;
            this.txtSysDatetime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtSysDatetime.Location = new System.Drawing.Point(472, 17);
            this.txtSysDatetime.MaxLength = 7;
            this.txtSysDatetime.Name = "txtSysDatetime";
            this.txtSysDatetime.Size = new System.Drawing.Size(209, 23);
            this.txtSysDatetime.TabIndex = 3;
            // 
            // labelX16
            // 
            this.labelX16.AutoSize = true;
            this.labelX16.BackColor = System.Drawing.Color.Transparent;
            this.labelX16.Location = new System.Drawing.Point(387, 20);
            this.labelX16.Name = "labelX16";
            this.labelX16.Size = new System.Drawing.Size(93, 18);
            this.labelX16.TabIndex = 2;
            this.labelX16.Text = "PC Date/Time：";
            // 
            // txtDatetime
            // 
            this.txtDatetime.Border.Class = "TextBoxBorder";
            this.txtDatetime.Enabled = false;
            this.txtDatetime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtDatetime.Location = new System.Drawing.Point(140, 17);
            this.txtDatetime.MaxLength = 7;
            this.txtDatetime.Name = "txtDatetime";
            this.txtDatetime.Size = new System.Drawing.Size(209, 23);
            this.txtDatetime.TabIndex = 1;
            // 
            // labelX7
            // 
            this.labelX7.AutoSize = true;
            this.labelX7.BackColor = System.Drawing.Color.Transparent;
            this.labelX7.Location = new System.Drawing.Point(15, 20);
            this.labelX7.Name = "labelX7";
            this.labelX7.Size = new System.Drawing.Size(130, 18);
            this.labelX7.TabIndex = 0;
            this.labelX7.Text = "Recorder Date/Time：";
            // 
            // groupPanel5
            // 
            this.groupPanel5.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel5.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel5.Controls.Add(this.cob_P9);
            this.groupPanel5.Controls.Add(this.cob_P11);
            this.groupPanel5.Controls.Add(this.labelX18);
            this.groupPanel5.Controls.Add(this.cob_P10);
            this.groupPanel5.Controls.Add(this.txtVer);
            this.groupPanel5.Controls.Add(this.cob_P6);
            this.groupPanel5.Controls.Add(this.cob_P5);
            this.groupPanel5.Controls.Add(this.cob_P8);
            this.groupPanel5.Controls.Add(this.cob_P7);
            this.groupPanel5.Controls.Add(this.labelX13);
            this.groupPanel5.Controls.Add(this.labelX14);
            this.groupPanel5.Controls.Add(this.cob_P4);
            this.groupPanel5.Controls.Add(this.cob_P3);
            this.groupPanel5.Controls.Add(this.labelX10);
            this.groupPanel5.Controls.Add(this.cob_P2);
            this.groupPanel5.Controls.Add(this.cob_P1);
            this.groupPanel5.Controls.Add(this.labelX5);
            this.groupPanel5.Controls.Add(this.labelX19);
            this.groupPanel5.Controls.Add(this.labelX17);
            this.groupPanel5.Controls.Add(this.labelX12);
            this.groupPanel5.Controls.Add(this.labelX11);
            this.groupPanel5.Controls.Add(this.labelX9);
            this.groupPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPanel5.Location = new System.Drawing.Point(0, 209);
            this.groupPanel5.Name = "groupPanel5";
            this.groupPanel5.Size = new System.Drawing.Size(807, 228);
            this.groupPanel5.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel5.Style.BackColorGradientAngle = 90;
            this.groupPanel5.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel5.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel5.Style.BorderBottomWidth = 1;
            this.groupPanel5.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel5.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel5.Style.BorderLeftWidth = 1;
            this.groupPanel5.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel5.Style.BorderRightWidth = 1;
            this.groupPanel5.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel5.Style.BorderTopWidth = 1;
            this.groupPanel5.Style.CornerDiameter = 4;
            this.groupPanel5.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel5.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel5.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel5.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel5.TabIndex = 98;
            // 
            // cob_P9
            // 
            this.cob_P9.DisplayMember = "Text";
            this.cob_P9.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P9.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P9.FormattingEnabled = true;
            this.cob_P9.ItemHeight = 17;
            this.cob_P9.Items.AddRange(new object[] {
            this.cob_P9_0,
            this.cob_P9_1,
            this.cob_P9_2,
            this.cob_P9_3,
            this.cob_P9_4,
            this.cob_P9_5});
            this.cob_P9.Location = new System.Drawing.Point(567, 184);
            this.cob_P9.Name = "cob_P9";
            this.cob_P9.Size = new System.Drawing.Size(121, 23);
            this.cob_P9.TabIndex = 25;
            // 
            // cob_P9_0
            // 
            this.cob_P9_0.Text = "Never";
            // 
            // cob_P9_1
            // 
            this.cob_P9_1.Text = "1 Min";
            // 
            // cob_P9_2
            // 
            this.cob_P9_2.Text = "3 Min";
            // 
            // cob_P9_3
            // 
            this.cob_P9_3.Text = "5 Min";
            // 
            // cob_P9_4
            // 
            this.cob_P9_4.Text = "10 Min";
            // 
            // cob_P9_5
            // 
            this.cob_P9_5.Text = "30 Min";
            // 
            // cob_P11
            // 
            this.cob_P11.DisplayMember = "Text";
            this.cob_P11.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P11.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P11.FormattingEnabled = true;
            this.cob_P11.ItemHeight = 17;
            this.cob_P11.Items.AddRange(new object[] {
            this.comboItem5,
            this.comboItem6});
            this.cob_P11.Location = new System.Drawing.Point(228, 184);
            this.cob_P11.Name = "cob_P11";
            this.cob_P11.Size = new System.Drawing.Size(121, 23);
            this.cob_P11.TabIndex = 23;
            // 
            // comboItem5
            // 
            this.comboItem5.Text = "OFF";
            // 
            // comboItem6
            // 
            this.comboItem6.Text = "ON";
            // 
            // labelX18
            // 
            this.labelX18.AutoSize = true;
            this.labelX18.BackColor = System.Drawing.Color.Transparent;
            this.labelX18.Location = new System.Drawing.Point(136, 187);
            this.labelX18.Name = "labelX18";
            this.labelX18.Size = new System.Drawing.Size(99, 18);
            this.labelX18.TabIndex = 22;
            this.labelX18.Text = "Motion Detect：";
            // 
            // cob_P10
            // 
            this.cob_P10.DisplayMember = "Text";
            this.cob_P10.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P10.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P10.FormattingEnabled = true;
            this.cob_P10.ItemHeight = 17;
            this.cob_P10.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2});
            this.cob_P10.Location = new System.Drawing.Point(567, 144);
            this.cob_P10.Name = "cob_P10";
            this.cob_P10.Size = new System.Drawing.Size(121, 23);
            this.cob_P10.TabIndex = 21;
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "OFF";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "ON";
            // 
            // txtVer
            // 
            this.txtVer.Border.Class = "TextBoxBorder";
            this.txtVer.Enabled = false;
            this.txtVer.Location = new System.Drawing.Point(64, 3);
            this.txtVer.MaxLength = 17;
            this.txtVer.Name = "txtVer";
            this.txtVer.Size = new System.Drawing.Size(121, 21);
            this.txtVer.TabIndex = 18;
            this.txtVer.Visible = false;
            // 
            // cob_P6
            // 
            this.cob_P6.DisplayMember = "Text";
            this.cob_P6.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P6.FormattingEnabled = true;
            this.cob_P6.ItemHeight = 17;
            this.cob_P6.Items.AddRange(new object[] {
            this.cbo_P6_0,
            this.cbo_P6_1});
            this.cob_P6.Location = new System.Drawing.Point(228, 103);
            this.cob_P6.Name = "cob_P6";
            this.cob_P6.Size = new System.Drawing.Size(121, 23);
            this.cob_P6.TabIndex = 17;
            // 
            // cbo_P6_0
            // 
            this.cbo_P6_0.Text = "ON";
            // 
            // cbo_P6_1
            // 
            this.cbo_P6_1.Text = "OFF";
            // 
            // cob_P5
            // 
            this.cob_P5.DisplayMember = "Text";
            this.cob_P5.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P5.Enabled = false;
            this.cob_P5.FormattingEnabled = true;
            this.cob_P5.ItemHeight = 15;
            this.cob_P5.Items.AddRange(new object[] {
            this.cbo_P5_0,
            this.cbo_P5_1});
            this.cob_P5.Location = new System.Drawing.Point(64, 37);
            this.cob_P5.Name = "cob_P5";
            this.cob_P5.Size = new System.Drawing.Size(121, 21);
            this.cob_P5.TabIndex = 16;
            this.cob_P5.Visible = false;
            // 
            // cbo_P5_0
            // 
            this.cbo_P5_0.Text = "开";
            // 
            // cbo_P5_1
            // 
            this.cbo_P5_1.Text = "关";
            // 
            // cob_P8
            // 
            this.cob_P8.DisplayMember = "Text";
            this.cob_P8.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P8.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P8.FormattingEnabled = true;
            this.cob_P8.ItemHeight = 17;
            this.cob_P8.Items.AddRange(new object[] {
            this.cbo_P8_0,
            this.cbo_P8_1,
            this.cbo_P8_2,
            this.cbo_P8_3});
            this.cob_P8.Location = new System.Drawing.Point(567, 106);
            this.cob_P8.Name = "cob_P8";
            this.cob_P8.Size = new System.Drawing.Size(121, 23);
            this.cob_P8.TabIndex = 15;
            // 
            // cbo_P8_0
            // 
            this.cbo_P8_0.Text = "OFF";
            // 
            // cbo_P8_1
            // 
            this.cbo_P8_1.Text = "1 Min";
            // 
            // cbo_P8_2
            // 
            this.cbo_P8_2.Text = "3 Min";
            // 
            // cbo_P8_3
            // 
            this.cbo_P8_3.Text = "5 Min";
            // 
            // cob_P7
            // 
            this.cob_P7.DisplayMember = "Text";
            this.cob_P7.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P7.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P7.FormattingEnabled = true;
            this.cob_P7.ItemHeight = 17;
            this.cob_P7.Items.AddRange(new object[] {
            this.cbo_P7_0,
            this.cbo_P7_1});
            this.cob_P7.Location = new System.Drawing.Point(228, 144);
            this.cob_P7.Name = "cob_P7";
            this.cob_P7.Size = new System.Drawing.Size(121, 23);
            this.cob_P7.TabIndex = 13;
            // 
            // cbo_P7_0
            // 
            this.cbo_P7_0.Text = "Manual";
            // 
            // cbo_P7_1
            // 
            this.cbo_P7_1.Text = "Automatic";
            // 
            // labelX13
            // 
            this.labelX13.AutoSize = true;
            this.labelX13.BackColor = System.Drawing.Color.Transparent;
            this.labelX13.Location = new System.Drawing.Point(117, 147);
            this.labelX13.Name = "labelX13";
            this.labelX13.Size = new System.Drawing.Size(118, 18);
            this.labelX13.TabIndex = 12;
            this.labelX13.Text = "Infrared Setting：";
            // 
            // labelX14
            // 
            this.labelX14.AutoSize = true;
            this.labelX14.BackColor = System.Drawing.Color.Transparent;
            this.labelX14.Location = new System.Drawing.Point(123, 103);
            this.labelX14.Name = "labelX14";
            this.labelX14.Size = new System.Drawing.Size(112, 18);
            this.labelX14.TabIndex = 10;
            this.labelX14.Text = "Cycle Recording：";
            // 
            // cob_P4
            // 
            this.cob_P4.DisplayMember = "Text";
            this.cob_P4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P4.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P4.FormattingEnabled = true;
            this.cob_P4.ItemHeight = 17;
            this.cob_P4.Items.AddRange(new object[] {
            this.cbo_P4_0,
            this.cbo_P4_1});
            this.cob_P4.Location = new System.Drawing.Point(567, 61);
            this.cob_P4.Name = "cob_P4";
            this.cob_P4.Size = new System.Drawing.Size(121, 23);
            this.cob_P4.TabIndex = 7;
            // 
            // cbo_P4_0
            // 
            this.cbo_P4_0.Text = "ON";
            // 
            // cbo_P4_1
            // 
            this.cbo_P4_1.Text = "OFF";
            // 
            // cob_P3
            // 
            this.cob_P3.DisplayMember = "Text";
            this.cob_P3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P3.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P3.FormattingEnabled = true;
            this.cob_P3.ItemHeight = 17;
            this.cob_P3.Items.AddRange(new object[] {
            this.cbo_P3_0,
            this.cbo_P3_1,
            this.cbo_P3_2});
            this.cob_P3.Location = new System.Drawing.Point(228, 61);
            this.cob_P3.Name = "cob_P3";
            this.cob_P3.Size = new System.Drawing.Size(121, 23);
            this.cob_P3.TabIndex = 5;
            // 
            // cbo_P3_0
            // 
            this.cbo_P3_0.Text = "5 Min";
            // 
            // cbo_P3_1
            // 
            this.cbo_P3_1.Text = "10 Min";
            // 
            // cbo_P3_2
            // 
            this.cbo_P3_2.Text = "30 Min";
            // 
            // labelX10
            // 
            this.labelX10.AutoSize = true;
            this.labelX10.BackColor = System.Drawing.Color.Transparent;
            this.labelX10.Location = new System.Drawing.Point(123, 64);
            this.labelX10.Name = "labelX10";
            this.labelX10.Size = new System.Drawing.Size(112, 18);
            this.labelX10.TabIndex = 4;
            this.labelX10.Text = "Segmented Video：";
            // 
            // cob_P2
            // 
            this.cob_P2.DisplayMember = "Text";
            this.cob_P2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P2.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P2.FormattingEnabled = true;
            this.cob_P2.ItemHeight = 17;
            this.cob_P2.Items.AddRange(new object[] {
            this.cbo_P2_0,
            this.cbo_P2_1,
            this.cbo_P2_2,
            this.cbo_P2_3});
            this.cob_P2.Location = new System.Drawing.Point(567, 19);
            this.cob_P2.Name = "cob_P2";
            this.cob_P2.Size = new System.Drawing.Size(121, 23);
            this.cob_P2.TabIndex = 3;
            // 
            // cbo_P2_0
            // 
            this.cbo_P2_0.Text = "5 M";
            // 
            // cbo_P2_1
            // 
            this.cbo_P2_1.Text = "8 M";
            // 
            // cbo_P2_2
            // 
            this.cbo_P2_2.Text = "12 M";
            // 
            // cbo_P2_3
            // 
            this.cbo_P2_3.Text = "16 M";
            // 
            // cob_P1
            // 
            this.cob_P1.DisplayMember = "Text";
            this.cob_P1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cob_P1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cob_P1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cob_P1.FormattingEnabled = true;
            this.cob_P1.ItemHeight = 17;
            this.cob_P1.Items.AddRange(new object[] {
            this.cbo_P1_0,
            this.cbo_P1_1,
            this.cbo_P1_2});
            this.cob_P1.Location = new System.Drawing.Point(228, 19);
            this.cob_P1.Name = "cob_P1";
            this.cob_P1.Size = new System.Drawing.Size(121, 23);
            this.cob_P1.TabIndex = 1;
            // 
            // cbo_P1_0
            // 
            this.cbo_P1_0.Text = "1920x1080  P30";
            // 
            // cbo_P1_1
            // 
            this.cbo_P1_1.Text = "1440x1080  P30";
            // 
            // cbo_P1_2
            // 
            this.cbo_P1_2.Text = "720  P30";
            // 
            // labelX5
            // 
            this.labelX5.AutoSize = true;
            this.labelX5.BackColor = System.Drawing.Color.Transparent;
            this.labelX5.Location = new System.Drawing.Point(117, 22);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(118, 18);
            this.labelX5.TabIndex = 0;
            this.labelX5.Text = "Video Resolution：";
            // 
            // labelX19
            // 
            this.labelX19.AutoSize = true;
            this.labelX19.BackColor = System.Drawing.Color.Transparent;
            this.labelX19.Location = new System.Drawing.Point(497, 187);
            this.labelX19.Name = "labelX19";
            this.labelX19.Size = new System.Drawing.Size(74, 18);
            this.labelX19.TabIndex = 24;
            this.labelX19.Text = "Power Off：";
            // 
            // labelX17
            // 
            this.labelX17.AutoSize = true;
            this.labelX17.BackColor = System.Drawing.Color.Transparent;
            this.labelX17.Location = new System.Drawing.Point(472, 147);
            this.labelX17.Name = "labelX17";
            this.labelX17.Size = new System.Drawing.Size(99, 18);
            this.labelX17.TabIndex = 20;
            this.labelX17.Text = "Pre-recording：";
            // 
            // labelX12
            // 
            this.labelX12.AutoSize = true;
            this.labelX12.BackColor = System.Drawing.Color.Transparent;
            this.labelX12.Location = new System.Drawing.Point(490, 109);
            this.labelX12.Name = "labelX12";
            this.labelX12.Size = new System.Drawing.Size(81, 18);
            this.labelX12.TabIndex = 14;
            this.labelX12.Text = "Off Screen：";
            // 
            // labelX11
            // 
            this.labelX11.AutoSize = true;
            this.labelX11.BackColor = System.Drawing.Color.Transparent;
            this.labelX11.Location = new System.Drawing.Point(521, 64);
            this.labelX11.Name = "labelX11";
            this.labelX11.Size = new System.Drawing.Size(50, 18);
            this.labelX11.TabIndex = 6;
            this.labelX11.Text = "Alert：";
            // 
            // labelX9
            // 
            this.labelX9.AutoSize = true;
            this.labelX9.BackColor = System.Drawing.Color.Transparent;
            this.labelX9.Location = new System.Drawing.Point(453, 22);
            this.labelX9.Name = "labelX9";
            this.labelX9.Size = new System.Drawing.Size(118, 18);
            this.labelX9.TabIndex = 2;
            this.labelX9.Text = "Photo Resolution：";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmSetSOLBETOR_Eng
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(807, 474);
            this.Controls.Add(this.groupPanel5);
            this.Controls.Add(this.groupPanel4);
            this.Controls.Add(this.groupPanel3);
            this.Controls.Add(this.groupPanel2);
            this.Controls.Add(this.stmain);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetSOLBETOR_Eng";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Recorder Setting";
            this.Load += new System.EventHandler(this.frmSetSOLBETOR229_Load);
            this.stmain.ResumeLayout(false);
            this.stmain.PerformLayout();
            this.groupPanel3.ResumeLayout(false);
            this.groupPanel3.PerformLayout();
            this.groupPanel4.ResumeLayout(false);
            this.groupPanel4.PerformLayout();
            this.groupPanel5.ResumeLayout(false);
            this.groupPanel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip stmain;
        private System.Windows.Forms.ToolStripButton btnSet;
        private System.Windows.Forms.ToolStripButton btnExit;
        private System.Windows.Forms.ToolStripButton btnGet;
        private System.Windows.Forms.ToolStripButton btnReSet;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel3;
        private DevComponents.DotNetBar.Controls.TextBoxX txtPoliceNumber;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.TextBoxX txtMachineNo;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.Controls.TextBoxX txtConnectNo;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel4;
        private DevComponents.DotNetBar.Controls.TextBoxX txtDatetime;
        private DevComponents.DotNetBar.LabelX labelX7;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel5;
        private DevComponents.DotNetBar.LabelX labelX5;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem btnRw;
        private System.Windows.Forms.ToolStripMenuItem btnOnlyR;
        private System.Windows.Forms.ToolStripMenuItem btnFormat;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P8;
        private DevComponents.DotNetBar.LabelX labelX12;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P7;
        private DevComponents.DotNetBar.LabelX labelX13;
        private DevComponents.DotNetBar.LabelX labelX14;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P4;
        private DevComponents.DotNetBar.LabelX labelX11;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P3;
        private DevComponents.DotNetBar.LabelX labelX10;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P2;
        private DevComponents.DotNetBar.LabelX labelX9;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P6;
        private DevComponents.Editors.ComboItem cbo_P6_0;
        private DevComponents.Editors.ComboItem cbo_P6_1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P5;
        private DevComponents.Editors.ComboItem cbo_P5_0;
        private DevComponents.Editors.ComboItem cbo_P5_1;
        private DevComponents.Editors.ComboItem cbo_P8_0;
        private DevComponents.Editors.ComboItem cbo_P8_1;
        private DevComponents.Editors.ComboItem cbo_P8_2;
        private DevComponents.Editors.ComboItem cbo_P8_3;
        private DevComponents.Editors.ComboItem cbo_P7_0;
        private DevComponents.Editors.ComboItem cbo_P7_1;
        private DevComponents.Editors.ComboItem cbo_P4_0;
        private DevComponents.Editors.ComboItem cbo_P4_1;
        private DevComponents.Editors.ComboItem cbo_P3_0;
        private DevComponents.Editors.ComboItem cbo_P3_1;
        private DevComponents.Editors.ComboItem cbo_P3_2;
        private DevComponents.Editors.ComboItem cbo_P2_0;
        private DevComponents.Editors.ComboItem cbo_P2_1;
        private DevComponents.Editors.ComboItem cbo_P2_2;
        private DevComponents.Editors.ComboItem cbo_P2_3;
        private DevComponents.Editors.ComboItem cbo_P1_0;
        private DevComponents.Editors.ComboItem cbo_P1_1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtSysDatetime;
        private DevComponents.DotNetBar.LabelX labelX16;
        private System.Windows.Forms.Timer timer1;
        private DevComponents.DotNetBar.Controls.TextBoxX txtAppPwd;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.Controls.TextBoxX txtSysPwd;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.Controls.TextBoxX txtSpace;
        private DevComponents.DotNetBar.LabelX dut;
        private DevComponents.DotNetBar.Controls.TextBoxX txtVer;
        private DevComponents.Editors.ComboItem cbo_P1_2;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P11;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.Editors.ComboItem comboItem6;
        private DevComponents.DotNetBar.LabelX labelX18;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P10;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.DotNetBar.LabelX labelX17;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cob_P9;
        private DevComponents.Editors.ComboItem cob_P9_0;
        private DevComponents.Editors.ComboItem cob_P9_1;
        private DevComponents.Editors.ComboItem cob_P9_2;
        private DevComponents.Editors.ComboItem cob_P9_3;
        private DevComponents.Editors.ComboItem cob_P9_4;
        private DevComponents.Editors.ComboItem cob_P9_5;
        private DevComponents.DotNetBar.LabelX labelX19;
    }
}
