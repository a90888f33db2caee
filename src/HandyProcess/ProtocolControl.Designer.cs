using DSkin.Controls;
using System;
using System.Linq;
using System.IO.Ports;
using System.IO;
using System.Windows.Forms;
using HandyModule;

namespace HandyProcess
{
    partial class ProtocolControl
    {
     
        public event SaveDataEventHandler SaveDataEvent;
        [System.ComponentModel.Description("显示名称")]
        [System.ComponentModel.Category("Customs")]
        public string DisplayName { get => displayName; set { displayName = value; dLabelName.Text = displayName; Invalidate(); } }
        [System.ComponentModel.Description("设备连接类型")]
        [System.ComponentModel.Category("Customs")]
        public ConnectType[] ConnectTypes { get => connectTypes; set { connectTypes = value; dComboBoxType.DataSource = (from x in this.connectTypes select new { Key = x, Value = x.GetDescription() }).ToArray(); Invalidate(); } }
        [System.ComponentModel.Description("打印机模板文件路径")]
        [System.ComponentModel.Category("Customs")]
        public string PrinterPath { get => printerPath; set { printerPath = value; } }
        [System.ComponentModel.Description("打印机模板文件扩展")]
        [System.ComponentModel.Category("Customs")]
        public string PrinterType { get => printerType; set { printerType = value; } }
        public void LoadData(ConnectArgs args)
        {
            loaded = false;
            device = args;
            this.dComboBoxType.SelectedValue = device.Type;
            RefereshUI(device.Type);
            this.dComboBoxComPort.SelectedValue = "COM" + device.ComPort;
            this.dComboBoxBaudrate.SelectedValue = device.Baudrate.ToString();
            this.dTextBoxIPAddress.Text = device.IPAdress;
            this.dTextBoxIPPort.Text = device.IPPort.ToString();
            this.dComboBoxPrinterName.SelectedValue = device.PrinterName;
            if (Path.IsPathRooted(device.PrinterMode))
            {
                this.dComboBoxPrinterMode.SelectedValue = Path.GetFileName(device.PrinterMode);
            }
            else
            {
                this.dComboBoxPrinterMode.SelectedValue = device.PrinterMode;
            }

            loaded = true;
        }
        public ConnectArgs SaveData()
        {

            device.Type = (ConnectType)this.dComboBoxType.SelectedValue;
            if (this.dComboBoxComPort.Text != "")
            {
                device.ComPort = Convert.ToInt32(this.dComboBoxComPort.Text.Trim("COM".ToCharArray()));
            }
            if (this.dComboBoxBaudrate.Text != "")
            {
                device.Baudrate = Convert.ToInt32(this.dComboBoxBaudrate.Text);
            }
            device.IPAdress = this.dTextBoxIPAddress.Text.Trim();
            if (this.dTextBoxIPPort.Text != "")
            {
                device.IPPort = Convert.ToInt32(this.dTextBoxIPPort.Text);
            }
            if (this.dComboBoxPrinterName.Text != "")
            {
                device.PrinterName = this.dComboBoxPrinterName.Text;
            }
            if (this.dComboBoxPrinterMode.Text != "")
            {
                device.PrinterMode = Path.Combine(printerPath.GetAbsolutePath(),this.dComboBoxPrinterMode.Text);
            }


            return device;
        }

        private void RefereshUI(ConnectType type)
        {

            switch (type)
            {
                case ConnectType.None:
                    this.dPanelIPAddress.Visible = false;
                    this.dPanelIPPort.Visible = false;
                    this.dPanelComPort.Visible = false;
                    this.dPanelBaudrate.Visible = false;
                    this.dPanelPrinterName.Visible = false;
                    this.dPanelPrinterMode.Visible = false;

                    break;
                case ConnectType.Serial:
                    this.dComboBoxComPort.DataSource = System.IO.Ports.SerialPort.GetPortNames();
                    this.dComboBoxBaudrate.DataSource = System.Enum.GetValues(typeof(EBaudRate)).OfType<Enum>().Select(x=>x.GetDescription()).ToArray();

                    this.dPanelIPAddress.Visible = false;
                    this.dPanelIPPort.Visible = false;
                    this.dPanelBaudrate.Visible = true;
                    this.dPanelComPort.Visible = true;
                    this.dPanelPrinterName.Visible = false;
                    this.dPanelPrinterMode.Visible = false;
                    break;
                case ConnectType.tcpClient:
                case ConnectType.tcpServer:
                    this.dPanelIPPort.Visible = true;
                    this.dPanelIPAddress.Visible = true;
                    this.dPanelComPort.Visible = false;
                    this.dPanelBaudrate.Visible = false;
                    this.dPanelPrinterName.Visible = false;
                    this.dPanelPrinterMode.Visible = false;
                    break;
                case ConnectType.Printer:
                    this.dComboBoxPrinterName.DataSource = HandyModule.Printer.Driver.GetInstallDriver();
                    this.dComboBoxPrinterMode.DataSource = printerPath.GetAbsolutePath().GetFileNamesByExtensions(printerType).ToArray();
                    this.dPanelIPPort.Visible = false;
                    this.dPanelIPAddress.Visible = false;
                    this.dPanelBaudrate.Visible = false;
                    this.dPanelComPort.Visible = false;
                    this.dPanelPrinterMode.Visible = true;
                    this.dPanelPrinterName.Visible = true;
                    break;
                default:
                    break;
            }
        }

        private void DComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var type = (ConnectType)dComboBoxType.SelectedValue;

            RefereshUI(type);
            if (loaded)
            {
                SaveDataEvent?.Invoke(SaveData());
            }
        }
        ////过滤
        private void DTextBoxIPAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)8)
            {
                if (e.KeyChar != '.')
                {
                    if (e.KeyChar < '0' || e.KeyChar > '9')
                    {
                        e.Handled = true;
                    }
                }
            }
        }
        private void DTextBoxIPAddress_TextChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                SaveDataEvent?.Invoke(SaveData());
            }
        }
        private void DTextBoxIPPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)8)
            {
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    e.Handled = true;
                }
            }
        }

        private void DTextBoxIPPort_TextChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                SaveDataEvent?.Invoke(SaveData());
            }
        }
        private void DComboBoxComPort_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (loaded)
            {
                SaveDataEvent?.Invoke(SaveData());
            }

        }
        private void DComboBoxBaudrate_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (loaded)
            {
                SaveDataEvent?.Invoke(SaveData());
            }

        }

        private void DComboBoxPrinterName_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                SaveDataEvent?.Invoke(SaveData());
            }
        }
        private void DComboBoxPrinterMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                SaveDataEvent?.Invoke(SaveData());
            }
        }

        public delegate void SaveDataEventHandler(ConnectArgs args);

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.dPanel = new DSkin.Controls.DSkinNewPanel();
            this.dPanelPrinterMode = new DSkin.Controls.DSkinNewPanel();
            this.dSkinNewPanel9 = new DSkin.Controls.DSkinNewPanel();
            this.dComboBoxPrinterMode = new DSkin.Controls.DSkinComboBox();
            this.dSkinLabel7 = new DSkin.Controls.DSkinLabel();
            this.dPanelPrinterName = new DSkin.Controls.DSkinNewPanel();
            this.dSkinNewPanel7 = new DSkin.Controls.DSkinNewPanel();
            this.dComboBoxPrinterName = new DSkin.Controls.DSkinComboBox();
            this.dSkinLabel6 = new DSkin.Controls.DSkinLabel();
            this.dPanelBaudrate = new DSkin.Controls.DSkinNewPanel();
            this.dSkinNewPanel5 = new DSkin.Controls.DSkinNewPanel();
            this.dComboBoxBaudrate = new DSkin.Controls.DSkinComboBox();
            this.dSkinLabel5 = new DSkin.Controls.DSkinLabel();
            this.dPanelComPort = new DSkin.Controls.DSkinNewPanel();
            this.dSkinNewPanel4 = new DSkin.Controls.DSkinNewPanel();
            this.dComboBoxComPort = new DSkin.Controls.DSkinComboBox();
            this.dSkinLabel4 = new DSkin.Controls.DSkinLabel();
            this.dPanelIPPort = new DSkin.Controls.DSkinNewPanel();
            this.dSkinNewPanel3 = new DSkin.Controls.DSkinNewPanel();
            this.dTextBoxIPPort = new DSkin.Controls.DSkinTextBox();
            this.dSkinLabel3 = new DSkin.Controls.DSkinLabel();
            this.dPanelIPAddress = new DSkin.Controls.DSkinNewPanel();
            this.dSkinNewPanel2 = new DSkin.Controls.DSkinNewPanel();
            this.dTextBoxIPAddress = new DSkin.Controls.DSkinTextBox();
            this.dSkinLabel2 = new DSkin.Controls.DSkinLabel();
            this.dPanelType = new DSkin.Controls.DSkinNewPanel();
            this.dSkinNewPanel1 = new DSkin.Controls.DSkinNewPanel();
            this.dComboBoxType = new DSkin.Controls.DSkinComboBox();
            this.dSkinLabel1 = new DSkin.Controls.DSkinLabel();
            this.dLabelName = new DSkin.Controls.DSkinLabel();
            this.dPanel.SuspendLayout();
            this.dPanelPrinterMode.SuspendLayout();
            this.dSkinNewPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxPrinterMode.InnerListBox)).BeginInit();
            this.dPanelPrinterName.SuspendLayout();
            this.dSkinNewPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxPrinterName.InnerListBox)).BeginInit();
            this.dPanelBaudrate.SuspendLayout();
            this.dSkinNewPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxBaudrate.InnerListBox)).BeginInit();
            this.dPanelComPort.SuspendLayout();
            this.dSkinNewPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxComPort.InnerListBox)).BeginInit();
            this.dPanelIPPort.SuspendLayout();
            this.dSkinNewPanel3.SuspendLayout();
            this.dPanelIPAddress.SuspendLayout();
            this.dSkinNewPanel2.SuspendLayout();
            this.dPanelType.SuspendLayout();
            this.dSkinNewPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxType.InnerListBox)).BeginInit();
            this.SuspendLayout();
            // 
            // dPanel
            // 
            this.dPanel.BackColor = System.Drawing.Color.Transparent;
            this.dPanel.Controls.Add(this.dPanelPrinterMode);
            this.dPanel.Controls.Add(this.dPanelPrinterName);
            this.dPanel.Controls.Add(this.dPanelBaudrate);
            this.dPanel.Controls.Add(this.dPanelComPort);
            this.dPanel.Controls.Add(this.dPanelIPPort);
            this.dPanel.Controls.Add(this.dPanelIPAddress);
            this.dPanel.Controls.Add(this.dPanelType);
            this.dPanel.Controls.Add(this.dLabelName);
            this.dPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dPanel.Location = new System.Drawing.Point(0, 0);
            this.dPanel.Name = "dPanel";
            this.dPanel.Size = new System.Drawing.Size(450, 150);
            this.dPanel.TabIndex = 0;
            this.dPanel.Text = "dSkinNewPanel1";
            // 
            // dPanelPrinterMode
            // 
            this.dPanelPrinterMode.BackColor = System.Drawing.Color.Transparent;
            this.dPanelPrinterMode.Controls.Add(this.dSkinNewPanel9);
            this.dPanelPrinterMode.Controls.Add(this.dSkinLabel7);
            this.dPanelPrinterMode.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPanelPrinterMode.Location = new System.Drawing.Point(0, 270);
            this.dPanelPrinterMode.Name = "dPanelPrinterMode";
            this.dPanelPrinterMode.Size = new System.Drawing.Size(433, 40);
            this.dPanelPrinterMode.TabIndex = 12;
            this.dPanelPrinterMode.Text = "dSkinNewPanel1";
            // 
            // dSkinNewPanel9
            // 
            this.dSkinNewPanel9.BackColor = System.Drawing.Color.Transparent;
            this.dSkinNewPanel9.Controls.Add(this.dComboBoxPrinterMode);
            this.dSkinNewPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinNewPanel9.Location = new System.Drawing.Point(120, 0);
            this.dSkinNewPanel9.Name = "dSkinNewPanel9";
            this.dSkinNewPanel9.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.dSkinNewPanel9.Size = new System.Drawing.Size(313, 40);
            this.dSkinNewPanel9.TabIndex = 5;
            this.dSkinNewPanel9.Text = "dSkinNewPanel9";
            // 
            // dComboBoxPrinterMode
            // 
            this.dComboBoxPrinterMode.AutoDrawSelecedItem = true;
            this.dComboBoxPrinterMode.ButtonBorderWidth = 1;
            this.dComboBoxPrinterMode.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxPrinterMode.DisplayMember = null;
            this.dComboBoxPrinterMode.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dComboBoxPrinterMode.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxPrinterMode.HoverImage = null;
            this.dComboBoxPrinterMode.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxPrinterMode.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterMode.InnerListBox.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterMode.InnerListBox.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterMode.InnerListBox.Borders.RightColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterMode.InnerListBox.Borders.TopColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterMode.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxPrinterMode.InnerListBox.Name = "";
            this.dComboBoxPrinterMode.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxPrinterMode.InnerListBox.TabIndex = 0;
            this.dComboBoxPrinterMode.InnerListBox.Value = 0D;
            this.dComboBoxPrinterMode.IsDrawText = false;
            this.dComboBoxPrinterMode.ItemHoverBackColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.dComboBoxPrinterMode.Location = new System.Drawing.Point(20, 5);
            this.dComboBoxPrinterMode.Name = "dComboBoxPrinterMode";
            this.dComboBoxPrinterMode.NormalImage = null;
            this.dComboBoxPrinterMode.PaddingLeft = 2;
            this.dComboBoxPrinterMode.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxPrinterMode.PressedImage = null;
            this.dComboBoxPrinterMode.Radius = 0;
            this.dComboBoxPrinterMode.SelectedIndex = -1;
            this.dComboBoxPrinterMode.ShowArrow = true;
            this.dComboBoxPrinterMode.ShowButtonBorder = true;
            this.dComboBoxPrinterMode.Size = new System.Drawing.Size(290, 30);
            this.dComboBoxPrinterMode.TabIndex = 4;
            this.dComboBoxPrinterMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxPrinterMode.TextPadding = 3;
            this.dComboBoxPrinterMode.ToolStripDropDown.BorderColor = System.Drawing.Color.DarkGray;
            this.dComboBoxPrinterMode.ToolStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.dComboBoxPrinterMode.ToolStripDropDown.MinimumSize = new System.Drawing.Size(18, 18);
            this.dComboBoxPrinterMode.ToolStripDropDown.Name = "";
            this.dComboBoxPrinterMode.ToolStripDropDown.Padding = new System.Windows.Forms.Padding(0);
            this.dComboBoxPrinterMode.ToolStripDropDown.Resizable = false;
            this.dComboBoxPrinterMode.ToolStripDropDown.ResizeGridColor = System.Drawing.Color.FromArgb(125, 125, 125);
            this.dComboBoxPrinterMode.ToolStripDropDown.ResizeGridSize = new System.Drawing.Size(16, 16);
            this.dComboBoxPrinterMode.ToolStripDropDown.Size = new System.Drawing.Size(18, 18);
            this.dComboBoxPrinterMode.ToolStripDropDown.WhereIsResizeGrid = DSkin.ResizeGridLocation.BottomRight;
            this.dComboBoxPrinterMode.ValueMember = null;
            this.dComboBoxPrinterMode.SelectedIndexChanged += new System.EventHandler(this.DComboBoxPrinterMode_SelectedIndexChanged);
            // 
            // dSkinLabel7
            // 
            this.dSkinLabel7.AutoSize = false;
            this.dSkinLabel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.dSkinLabel7.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel7.Location = new System.Drawing.Point(0, 0);
            this.dSkinLabel7.Name = "dSkinLabel7";
            this.dSkinLabel7.Size = new System.Drawing.Size(120, 40);
            this.dSkinLabel7.TabIndex = 3;
            this.dSkinLabel7.Text = "打印机模板:";
            this.dSkinLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dPanelPrinterName
            // 
            this.dPanelPrinterName.BackColor = System.Drawing.Color.Transparent;
            this.dPanelPrinterName.Controls.Add(this.dSkinNewPanel7);
            this.dPanelPrinterName.Controls.Add(this.dSkinLabel6);
            this.dPanelPrinterName.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPanelPrinterName.Location = new System.Drawing.Point(0, 230);
            this.dPanelPrinterName.Name = "dPanelPrinterName";
            this.dPanelPrinterName.Size = new System.Drawing.Size(433, 40);
            this.dPanelPrinterName.TabIndex = 11;
            this.dPanelPrinterName.Text = "dSkinNewPanel1";
            // 
            // dSkinNewPanel7
            // 
            this.dSkinNewPanel7.BackColor = System.Drawing.Color.Transparent;
            this.dSkinNewPanel7.Controls.Add(this.dComboBoxPrinterName);
            this.dSkinNewPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinNewPanel7.Location = new System.Drawing.Point(120, 0);
            this.dSkinNewPanel7.Name = "dSkinNewPanel7";
            this.dSkinNewPanel7.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.dSkinNewPanel7.Size = new System.Drawing.Size(313, 40);
            this.dSkinNewPanel7.TabIndex = 5;
            this.dSkinNewPanel7.Text = "dSkinNewPanel7";
            // 
            // dComboBoxPrinterName
            // 
            this.dComboBoxPrinterName.AutoDrawSelecedItem = true;
            this.dComboBoxPrinterName.ButtonBorderWidth = 1;
            this.dComboBoxPrinterName.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxPrinterName.DisplayMember = null;
            this.dComboBoxPrinterName.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dComboBoxPrinterName.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxPrinterName.HoverImage = null;
            this.dComboBoxPrinterName.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxPrinterName.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterName.InnerListBox.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterName.InnerListBox.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterName.InnerListBox.Borders.RightColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterName.InnerListBox.Borders.TopColor = System.Drawing.Color.Silver;
            this.dComboBoxPrinterName.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxPrinterName.InnerListBox.Name = "";
            this.dComboBoxPrinterName.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxPrinterName.InnerListBox.TabIndex = 0;
            this.dComboBoxPrinterName.InnerListBox.Value = 0D;
            this.dComboBoxPrinterName.IsDrawText = false;
            this.dComboBoxPrinterName.ItemHoverBackColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.dComboBoxPrinterName.Location = new System.Drawing.Point(20, 5);
            this.dComboBoxPrinterName.Name = "dComboBoxPrinterName";
            this.dComboBoxPrinterName.NormalImage = null;
            this.dComboBoxPrinterName.PaddingLeft = 2;
            this.dComboBoxPrinterName.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxPrinterName.PressedImage = null;
            this.dComboBoxPrinterName.Radius = 0;
            this.dComboBoxPrinterName.SelectedIndex = -1;
            this.dComboBoxPrinterName.ShowArrow = true;
            this.dComboBoxPrinterName.ShowButtonBorder = true;
            this.dComboBoxPrinterName.Size = new System.Drawing.Size(290, 30);
            this.dComboBoxPrinterName.TabIndex = 4;
            this.dComboBoxPrinterName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxPrinterName.TextPadding = 3;
            this.dComboBoxPrinterName.ToolStripDropDown.BorderColor = System.Drawing.Color.DarkGray;
            this.dComboBoxPrinterName.ToolStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.dComboBoxPrinterName.ToolStripDropDown.MinimumSize = new System.Drawing.Size(18, 18);
            this.dComboBoxPrinterName.ToolStripDropDown.Name = "";
            this.dComboBoxPrinterName.ToolStripDropDown.Padding = new System.Windows.Forms.Padding(0);
            this.dComboBoxPrinterName.ToolStripDropDown.Resizable = false;
            this.dComboBoxPrinterName.ToolStripDropDown.ResizeGridColor = System.Drawing.Color.FromArgb(125, 125, 125);
            this.dComboBoxPrinterName.ToolStripDropDown.ResizeGridSize = new System.Drawing.Size(16, 16);
            this.dComboBoxPrinterName.ToolStripDropDown.Size = new System.Drawing.Size(18, 18);
            this.dComboBoxPrinterName.ToolStripDropDown.WhereIsResizeGrid = DSkin.ResizeGridLocation.BottomRight;
            this.dComboBoxPrinterName.ValueMember = null;
            this.dComboBoxPrinterName.SelectedIndexChanged += new System.EventHandler(this.DComboBoxPrinterName_SelectedIndexChanged);
            // 
            // dSkinLabel6
            // 
            this.dSkinLabel6.AutoSize = false;
            this.dSkinLabel6.Dock = System.Windows.Forms.DockStyle.Left;
            this.dSkinLabel6.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel6.Location = new System.Drawing.Point(0, 0);
            this.dSkinLabel6.Name = "dSkinLabel6";
            this.dSkinLabel6.Size = new System.Drawing.Size(120, 40);
            this.dSkinLabel6.TabIndex = 3;
            this.dSkinLabel6.Text = "打印机名称:";
            this.dSkinLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dPanelBaudrate
            // 
            this.dPanelBaudrate.BackColor = System.Drawing.Color.Transparent;
            this.dPanelBaudrate.Controls.Add(this.dSkinNewPanel5);
            this.dPanelBaudrate.Controls.Add(this.dSkinLabel5);
            this.dPanelBaudrate.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPanelBaudrate.Location = new System.Drawing.Point(0, 190);
            this.dPanelBaudrate.Name = "dPanelBaudrate";
            this.dPanelBaudrate.Size = new System.Drawing.Size(433, 40);
            this.dPanelBaudrate.TabIndex = 10;
            this.dPanelBaudrate.Text = "dSkinNewPanel1";
            // 
            // dSkinNewPanel5
            // 
            this.dSkinNewPanel5.BackColor = System.Drawing.Color.Transparent;
            this.dSkinNewPanel5.Controls.Add(this.dComboBoxBaudrate);
            this.dSkinNewPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinNewPanel5.Location = new System.Drawing.Point(120, 0);
            this.dSkinNewPanel5.Name = "dSkinNewPanel5";
            this.dSkinNewPanel5.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.dSkinNewPanel5.Size = new System.Drawing.Size(313, 40);
            this.dSkinNewPanel5.TabIndex = 5;
            this.dSkinNewPanel5.Text = "dSkinNewPanel5";
            // 
            // dComboBoxBaudrate
            // 
            this.dComboBoxBaudrate.AutoDrawSelecedItem = true;
            this.dComboBoxBaudrate.ButtonBorderWidth = 1;
            this.dComboBoxBaudrate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxBaudrate.DisplayMember = null;
            this.dComboBoxBaudrate.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dComboBoxBaudrate.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxBaudrate.HoverImage = null;
            this.dComboBoxBaudrate.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxBaudrate.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxBaudrate.InnerListBox.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dComboBoxBaudrate.InnerListBox.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dComboBoxBaudrate.InnerListBox.Borders.RightColor = System.Drawing.Color.Silver;
            this.dComboBoxBaudrate.InnerListBox.Borders.TopColor = System.Drawing.Color.Silver;
            this.dComboBoxBaudrate.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxBaudrate.InnerListBox.Name = "";
            this.dComboBoxBaudrate.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxBaudrate.InnerListBox.TabIndex = 0;
            this.dComboBoxBaudrate.InnerListBox.Value = 0D;
            this.dComboBoxBaudrate.IsDrawText = false;
            this.dComboBoxBaudrate.ItemHoverBackColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.dComboBoxBaudrate.Location = new System.Drawing.Point(20, 5);
            this.dComboBoxBaudrate.Name = "dComboBoxBaudrate";
            this.dComboBoxBaudrate.NormalImage = null;
            this.dComboBoxBaudrate.PaddingLeft = 2;
            this.dComboBoxBaudrate.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxBaudrate.PressedImage = null;
            this.dComboBoxBaudrate.Radius = 0;
            this.dComboBoxBaudrate.SelectedIndex = -1;
            this.dComboBoxBaudrate.ShowArrow = true;
            this.dComboBoxBaudrate.ShowButtonBorder = true;
            this.dComboBoxBaudrate.Size = new System.Drawing.Size(290, 30);
            this.dComboBoxBaudrate.TabIndex = 4;
            this.dComboBoxBaudrate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxBaudrate.TextPadding = 3;
            this.dComboBoxBaudrate.ToolStripDropDown.BorderColor = System.Drawing.Color.DarkGray;
            this.dComboBoxBaudrate.ToolStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.dComboBoxBaudrate.ToolStripDropDown.MinimumSize = new System.Drawing.Size(18, 18);
            this.dComboBoxBaudrate.ToolStripDropDown.Name = "";
            this.dComboBoxBaudrate.ToolStripDropDown.Padding = new System.Windows.Forms.Padding(0);
            this.dComboBoxBaudrate.ToolStripDropDown.Resizable = false;
            this.dComboBoxBaudrate.ToolStripDropDown.ResizeGridColor = System.Drawing.Color.FromArgb(125, 125, 125);
            this.dComboBoxBaudrate.ToolStripDropDown.ResizeGridSize = new System.Drawing.Size(16, 16);
            this.dComboBoxBaudrate.ToolStripDropDown.Size = new System.Drawing.Size(18, 18);
            this.dComboBoxBaudrate.ToolStripDropDown.WhereIsResizeGrid = DSkin.ResizeGridLocation.BottomRight;
            this.dComboBoxBaudrate.ValueMember = null;
            this.dComboBoxBaudrate.SelectedIndexChanged += new System.EventHandler(this.DComboBoxBaudrate_SelectedIndexChanged);
            // 
            // dSkinLabel5
            // 
            this.dSkinLabel5.AutoSize = false;
            this.dSkinLabel5.Dock = System.Windows.Forms.DockStyle.Left;
            this.dSkinLabel5.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel5.Location = new System.Drawing.Point(0, 0);
            this.dSkinLabel5.Name = "dSkinLabel5";
            this.dSkinLabel5.Size = new System.Drawing.Size(120, 40);
            this.dSkinLabel5.TabIndex = 3;
            this.dSkinLabel5.Text = "波特率:";
            this.dSkinLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dPanelComPort
            // 
            this.dPanelComPort.BackColor = System.Drawing.Color.Transparent;
            this.dPanelComPort.Controls.Add(this.dSkinNewPanel4);
            this.dPanelComPort.Controls.Add(this.dSkinLabel4);
            this.dPanelComPort.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPanelComPort.Location = new System.Drawing.Point(0, 150);
            this.dPanelComPort.Name = "dPanelComPort";
            this.dPanelComPort.Size = new System.Drawing.Size(433, 40);
            this.dPanelComPort.TabIndex = 9;
            this.dPanelComPort.Text = "dSkinNewPanel1";
            // 
            // dSkinNewPanel4
            // 
            this.dSkinNewPanel4.BackColor = System.Drawing.Color.Transparent;
            this.dSkinNewPanel4.Controls.Add(this.dComboBoxComPort);
            this.dSkinNewPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinNewPanel4.Location = new System.Drawing.Point(120, 0);
            this.dSkinNewPanel4.Name = "dSkinNewPanel4";
            this.dSkinNewPanel4.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.dSkinNewPanel4.Size = new System.Drawing.Size(313, 40);
            this.dSkinNewPanel4.TabIndex = 5;
            this.dSkinNewPanel4.Text = "dSkinNewPanel4";
            // 
            // dComboBoxComPort
            // 
            this.dComboBoxComPort.AutoDrawSelecedItem = true;
            this.dComboBoxComPort.ButtonBorderWidth = 1;
            this.dComboBoxComPort.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxComPort.DisplayMember = null;
            this.dComboBoxComPort.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dComboBoxComPort.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxComPort.HoverImage = null;
            this.dComboBoxComPort.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxComPort.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxComPort.InnerListBox.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dComboBoxComPort.InnerListBox.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dComboBoxComPort.InnerListBox.Borders.RightColor = System.Drawing.Color.Silver;
            this.dComboBoxComPort.InnerListBox.Borders.TopColor = System.Drawing.Color.Silver;
            this.dComboBoxComPort.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxComPort.InnerListBox.Name = "";
            this.dComboBoxComPort.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxComPort.InnerListBox.TabIndex = 0;
            this.dComboBoxComPort.InnerListBox.Value = 0D;
            this.dComboBoxComPort.IsDrawText = false;
            this.dComboBoxComPort.ItemHoverBackColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.dComboBoxComPort.Location = new System.Drawing.Point(20, 5);
            this.dComboBoxComPort.Name = "dComboBoxComPort";
            this.dComboBoxComPort.NormalImage = null;
            this.dComboBoxComPort.PaddingLeft = 2;
            this.dComboBoxComPort.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxComPort.PressedImage = null;
            this.dComboBoxComPort.Radius = 0;
            this.dComboBoxComPort.SelectedIndex = -1;
            this.dComboBoxComPort.ShowArrow = true;
            this.dComboBoxComPort.ShowButtonBorder = true;
            this.dComboBoxComPort.Size = new System.Drawing.Size(290, 30);
            this.dComboBoxComPort.TabIndex = 4;
            this.dComboBoxComPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxComPort.TextPadding = 3;
            this.dComboBoxComPort.ToolStripDropDown.BorderColor = System.Drawing.Color.DarkGray;
            this.dComboBoxComPort.ToolStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.dComboBoxComPort.ToolStripDropDown.MinimumSize = new System.Drawing.Size(18, 18);
            this.dComboBoxComPort.ToolStripDropDown.Name = "";
            this.dComboBoxComPort.ToolStripDropDown.Padding = new System.Windows.Forms.Padding(0);
            this.dComboBoxComPort.ToolStripDropDown.Resizable = false;
            this.dComboBoxComPort.ToolStripDropDown.ResizeGridColor = System.Drawing.Color.FromArgb(125, 125, 125);
            this.dComboBoxComPort.ToolStripDropDown.ResizeGridSize = new System.Drawing.Size(16, 16);
            this.dComboBoxComPort.ToolStripDropDown.Size = new System.Drawing.Size(18, 18);
            this.dComboBoxComPort.ToolStripDropDown.WhereIsResizeGrid = DSkin.ResizeGridLocation.BottomRight;
            this.dComboBoxComPort.ValueMember = null;
            this.dComboBoxComPort.SelectedIndexChanged += new System.EventHandler(this.DComboBoxComPort_SelectedIndexChanged);
            // 
            // dSkinLabel4
            // 
            this.dSkinLabel4.AutoSize = false;
            this.dSkinLabel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.dSkinLabel4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel4.Location = new System.Drawing.Point(0, 0);
            this.dSkinLabel4.Name = "dSkinLabel4";
            this.dSkinLabel4.Size = new System.Drawing.Size(120, 40);
            this.dSkinLabel4.TabIndex = 3;
            this.dSkinLabel4.Text = "端口号:";
            this.dSkinLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dPanelIPPort
            // 
            this.dPanelIPPort.BackColor = System.Drawing.Color.Transparent;
            this.dPanelIPPort.Controls.Add(this.dSkinNewPanel3);
            this.dPanelIPPort.Controls.Add(this.dSkinLabel3);
            this.dPanelIPPort.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPanelIPPort.Location = new System.Drawing.Point(0, 110);
            this.dPanelIPPort.Name = "dPanelIPPort";
            this.dPanelIPPort.Size = new System.Drawing.Size(433, 40);
            this.dPanelIPPort.TabIndex = 8;
            this.dPanelIPPort.Text = "dSkinNewPanel1";
            // 
            // dSkinNewPanel3
            // 
            this.dSkinNewPanel3.BackColor = System.Drawing.Color.Transparent;
            this.dSkinNewPanel3.Controls.Add(this.dTextBoxIPPort);
            this.dSkinNewPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinNewPanel3.Location = new System.Drawing.Point(120, 0);
            this.dSkinNewPanel3.Name = "dSkinNewPanel3";
            this.dSkinNewPanel3.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.dSkinNewPanel3.Size = new System.Drawing.Size(313, 40);
            this.dSkinNewPanel3.TabIndex = 5;
            this.dSkinNewPanel3.Text = "dSkinNewPanel3";
            // 
            // dTextBoxIPPort
            // 
            this.dTextBoxIPPort.BitmapCache = false;
            this.dTextBoxIPPort.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxIPPort.Location = new System.Drawing.Point(20, 5);
            this.dTextBoxIPPort.MaxLength = 5;
            this.dTextBoxIPPort.Name = "dTextBoxIPPort";
            this.dTextBoxIPPort.Size = new System.Drawing.Size(290, 30);
            this.dTextBoxIPPort.TabIndex = 4;
            this.dTextBoxIPPort.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxIPPort.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxIPPort.WaterText = "";
            this.dTextBoxIPPort.WaterTextOffset = new System.Drawing.Point(0, 0);
            this.dTextBoxIPPort.TextChanged += new System.EventHandler(this.DTextBoxIPPort_TextChanged);
            this.dTextBoxIPPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DTextBoxIPPort_KeyPress);
            // 
            // dSkinLabel3
            // 
            this.dSkinLabel3.AutoSize = false;
            this.dSkinLabel3.Dock = System.Windows.Forms.DockStyle.Left;
            this.dSkinLabel3.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel3.Location = new System.Drawing.Point(0, 0);
            this.dSkinLabel3.Name = "dSkinLabel3";
            this.dSkinLabel3.Size = new System.Drawing.Size(120, 40);
            this.dSkinLabel3.TabIndex = 3;
            this.dSkinLabel3.Text = "IP端口:";
            this.dSkinLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dPanelIPAddress
            // 
            this.dPanelIPAddress.BackColor = System.Drawing.Color.Transparent;
            this.dPanelIPAddress.Controls.Add(this.dSkinNewPanel2);
            this.dPanelIPAddress.Controls.Add(this.dSkinLabel2);
            this.dPanelIPAddress.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPanelIPAddress.Location = new System.Drawing.Point(0, 70);
            this.dPanelIPAddress.Name = "dPanelIPAddress";
            this.dPanelIPAddress.Size = new System.Drawing.Size(433, 40);
            this.dPanelIPAddress.TabIndex = 7;
            this.dPanelIPAddress.Text = "dSkinNewPanel1";
            // 
            // dSkinNewPanel2
            // 
            this.dSkinNewPanel2.BackColor = System.Drawing.Color.Transparent;
            this.dSkinNewPanel2.Controls.Add(this.dTextBoxIPAddress);
            this.dSkinNewPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinNewPanel2.Location = new System.Drawing.Point(120, 0);
            this.dSkinNewPanel2.Name = "dSkinNewPanel2";
            this.dSkinNewPanel2.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.dSkinNewPanel2.Size = new System.Drawing.Size(313, 40);
            this.dSkinNewPanel2.TabIndex = 5;
            this.dSkinNewPanel2.Text = "dSkinNewPanel2";
            // 
            // dTextBoxIPAddress
            // 
            this.dTextBoxIPAddress.BitmapCache = false;
            this.dTextBoxIPAddress.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxIPAddress.Location = new System.Drawing.Point(20, 5);
            this.dTextBoxIPAddress.Name = "dTextBoxIPAddress";
            this.dTextBoxIPAddress.Size = new System.Drawing.Size(290, 30);
            this.dTextBoxIPAddress.TabIndex = 3;
            this.dTextBoxIPAddress.TransparencyKey = System.Drawing.Color.Empty;
            this.dTextBoxIPAddress.WaterFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dTextBoxIPAddress.WaterText = "";
            this.dTextBoxIPAddress.WaterTextOffset = new System.Drawing.Point(0, 0);
            this.dTextBoxIPAddress.TextChanged += new System.EventHandler(this.DTextBoxIPAddress_TextChanged);
            this.dTextBoxIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DTextBoxIPAddress_KeyPress);
            // 
            // dSkinLabel2
            // 
            this.dSkinLabel2.AutoSize = false;
            this.dSkinLabel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.dSkinLabel2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel2.Location = new System.Drawing.Point(0, 0);
            this.dSkinLabel2.Name = "dSkinLabel2";
            this.dSkinLabel2.Size = new System.Drawing.Size(120, 40);
            this.dSkinLabel2.TabIndex = 3;
            this.dSkinLabel2.Text = "IP地址:";
            this.dSkinLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dPanelType
            // 
            this.dPanelType.BackColor = System.Drawing.Color.Transparent;
            this.dPanelType.Controls.Add(this.dSkinNewPanel1);
            this.dPanelType.Controls.Add(this.dSkinLabel1);
            this.dPanelType.Dock = System.Windows.Forms.DockStyle.Top;
            this.dPanelType.Location = new System.Drawing.Point(0, 30);
            this.dPanelType.Name = "dPanelType";
            this.dPanelType.Size = new System.Drawing.Size(433, 40);
            this.dPanelType.TabIndex = 6;
            this.dPanelType.Text = "dSkinNewPanel1";
            // 
            // dSkinNewPanel1
            // 
            this.dSkinNewPanel1.BackColor = System.Drawing.Color.Transparent;
            this.dSkinNewPanel1.Controls.Add(this.dComboBoxType);
            this.dSkinNewPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dSkinNewPanel1.Location = new System.Drawing.Point(120, 0);
            this.dSkinNewPanel1.Name = "dSkinNewPanel1";
            this.dSkinNewPanel1.Padding = new System.Windows.Forms.Padding(20, 5, 20, 5);
            this.dSkinNewPanel1.Size = new System.Drawing.Size(313, 40);
            this.dSkinNewPanel1.TabIndex = 4;
            this.dSkinNewPanel1.Text = "dSkinNewPanel1";
            // 
            // dComboBoxType
            // 
            this.dComboBoxType.AutoDrawSelecedItem = true;
            this.dComboBoxType.ButtonBorderWidth = 1;
            this.dComboBoxType.DialogResult = System.Windows.Forms.DialogResult.None;
            this.dComboBoxType.DisplayMember = "Value";
            this.dComboBoxType.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dComboBoxType.HoverColor = System.Drawing.Color.Empty;
            this.dComboBoxType.HoverImage = null;
            this.dComboBoxType.InnerListBox.BackColor = System.Drawing.Color.Transparent;
            this.dComboBoxType.InnerListBox.Borders.AllColor = System.Drawing.Color.Silver;
            this.dComboBoxType.InnerListBox.Borders.BottomColor = System.Drawing.Color.Silver;
            this.dComboBoxType.InnerListBox.Borders.LeftColor = System.Drawing.Color.Silver;
            this.dComboBoxType.InnerListBox.Borders.RightColor = System.Drawing.Color.Silver;
            this.dComboBoxType.InnerListBox.Borders.TopColor = System.Drawing.Color.Silver;
            this.dComboBoxType.InnerListBox.Location = new System.Drawing.Point(0, 0);
            this.dComboBoxType.InnerListBox.Name = "";
            this.dComboBoxType.InnerListBox.ScrollBarWidth = 12;
            this.dComboBoxType.InnerListBox.TabIndex = 0;
            this.dComboBoxType.InnerListBox.Value = 0D;
            this.dComboBoxType.IsDrawText = false;
            this.dComboBoxType.ItemHoverBackColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.dComboBoxType.Location = new System.Drawing.Point(20, 5);
            this.dComboBoxType.Name = "dComboBoxType";
            this.dComboBoxType.NormalImage = null;
            this.dComboBoxType.PaddingLeft = 2;
            this.dComboBoxType.PressColor = System.Drawing.Color.Empty;
            this.dComboBoxType.PressedImage = null;
            this.dComboBoxType.Radius = 0;
            this.dComboBoxType.SelectedIndex = -1;
            this.dComboBoxType.ShowArrow = true;
            this.dComboBoxType.ShowButtonBorder = true;
            this.dComboBoxType.Size = new System.Drawing.Size(290, 30);
            this.dComboBoxType.TabIndex = 3;
            this.dComboBoxType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dComboBoxType.TextPadding = 3;
            this.dComboBoxType.ToolStripDropDown.BorderColor = System.Drawing.Color.DarkGray;
            this.dComboBoxType.ToolStripDropDown.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.dComboBoxType.ToolStripDropDown.MinimumSize = new System.Drawing.Size(18, 18);
            this.dComboBoxType.ToolStripDropDown.Name = "";
            this.dComboBoxType.ToolStripDropDown.Padding = new System.Windows.Forms.Padding(0);
            this.dComboBoxType.ToolStripDropDown.Resizable = false;
            this.dComboBoxType.ToolStripDropDown.ResizeGridColor = System.Drawing.Color.FromArgb(125, 125, 125);
            this.dComboBoxType.ToolStripDropDown.ResizeGridSize = new System.Drawing.Size(16, 16);
            this.dComboBoxType.ToolStripDropDown.Size = new System.Drawing.Size(18, 18);
            this.dComboBoxType.ToolStripDropDown.WhereIsResizeGrid = DSkin.ResizeGridLocation.BottomRight;
            this.dComboBoxType.ValueMember = "Key";
            this.dComboBoxType.SelectedIndexChanged += new System.EventHandler(this.DComboBoxType_SelectedIndexChanged);
            // 
            // dSkinLabel1
            // 
            this.dSkinLabel1.AutoSize = false;
            this.dSkinLabel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dSkinLabel1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dSkinLabel1.Location = new System.Drawing.Point(0, 0);
            this.dSkinLabel1.Name = "dSkinLabel1";
            this.dSkinLabel1.Size = new System.Drawing.Size(120, 40);
            this.dSkinLabel1.TabIndex = 3;
            this.dSkinLabel1.Text = "通讯类型:";
            this.dSkinLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dLabelName
            // 
            this.dLabelName.AutoSize = false;
            this.dLabelName.BackColor = System.Drawing.Color.FromArgb(30, 0, 0, 0);
            this.dLabelName.Dock = System.Windows.Forms.DockStyle.Top;
            this.dLabelName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.dLabelName.Location = new System.Drawing.Point(0, 0);
            this.dLabelName.Name = "dLabelName";
            this.dLabelName.Size = new System.Drawing.Size(433, 30);
            this.dLabelName.TabIndex = 5;
            this.dLabelName.Text = "设备名称";
            this.dLabelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dLabelName.TextInnerPadding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            // 
            // ProtocolControl
            // 
            this.Controls.Add(this.dPanel);
            this.Name = "ProtocolControl";
            this.RightBottom = null;
            this.Size = new System.Drawing.Size(450, 150);
            this.dPanel.ResumeLayout(false);
            this.dPanelPrinterMode.ResumeLayout(false);
            this.dSkinNewPanel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxPrinterMode.InnerListBox)).EndInit();
            this.dPanelPrinterName.ResumeLayout(false);
            this.dSkinNewPanel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxPrinterName.InnerListBox)).EndInit();
            this.dPanelBaudrate.ResumeLayout(false);
            this.dSkinNewPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxBaudrate.InnerListBox)).EndInit();
            this.dPanelComPort.ResumeLayout(false);
            this.dSkinNewPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxComPort.InnerListBox)).EndInit();
            this.dPanelIPPort.ResumeLayout(false);
            this.dSkinNewPanel3.ResumeLayout(false);
            this.dSkinNewPanel3.PerformLayout();
            this.dPanelIPAddress.ResumeLayout(false);
            this.dSkinNewPanel2.ResumeLayout(false);
            this.dSkinNewPanel2.PerformLayout();
            this.dPanelType.ResumeLayout(false);
            this.dSkinNewPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dComboBoxType.InnerListBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DSkin.Controls.DSkinNewPanel dPanel;
        private DSkin.Controls.DSkinLabel dLabelName;
        private DSkin.Controls.DSkinNewPanel dPanelType;
        private DSkin.Controls.DSkinLabel dSkinLabel1;
        private DSkin.Controls.DSkinNewPanel dPanelBaudrate;
        private DSkin.Controls.DSkinLabel dSkinLabel5;
        private DSkin.Controls.DSkinNewPanel dPanelComPort;
        private DSkin.Controls.DSkinLabel dSkinLabel4;
        private DSkin.Controls.DSkinNewPanel dPanelIPPort;
        private DSkin.Controls.DSkinLabel dSkinLabel3;
        private DSkin.Controls.DSkinNewPanel dPanelIPAddress;
        private DSkin.Controls.DSkinLabel dSkinLabel2;
        private DSkin.Controls.DSkinNewPanel dSkinNewPanel5;
        private DSkin.Controls.DSkinNewPanel dSkinNewPanel4;
        private DSkin.Controls.DSkinNewPanel dSkinNewPanel3;
        private DSkin.Controls.DSkinNewPanel dSkinNewPanel2;
        private DSkin.Controls.DSkinNewPanel dSkinNewPanel1;
        private DSkin.Controls.DSkinComboBox dComboBoxType;
        private DSkin.Controls.DSkinComboBox dComboBoxBaudrate;
        private DSkin.Controls.DSkinComboBox dComboBoxComPort;
        private DSkin.Controls.DSkinTextBox dTextBoxIPAddress;
        private DSkin.Controls.DSkinTextBox dTextBoxIPPort;
        private DSkin.Controls.DSkinNewPanel dPanelPrinterMode;
        private DSkin.Controls.DSkinNewPanel dSkinNewPanel9;
        private DSkin.Controls.DSkinComboBox dComboBoxPrinterMode;
        private DSkin.Controls.DSkinLabel dSkinLabel7;
        private DSkin.Controls.DSkinNewPanel dPanelPrinterName;
        private DSkin.Controls.DSkinNewPanel dSkinNewPanel7;
        private DSkin.Controls.DSkinComboBox dComboBoxPrinterName;
        private DSkin.Controls.DSkinLabel dSkinLabel6;
    }
}
