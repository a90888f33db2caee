/*
 * Holds the state behind the connection-settings editor: LoadData fills device and SaveData writes
 * back to it, while loaded stays false during LoadData so change handlers don't raise
 * SaveDataEvent.
 */
using HandyModule;
using System.Windows.Forms;

namespace HandyProcess
{
    public partial class ProtocolControl : DSkin.Controls.DSkinUserControl
    {
        /// <summary>
        /// 载入标记
        /// </summary>
        private bool loaded;
        /// <summary>
        /// 设备信息
        /// </summary>
        private ConnectArgs device;
        private string displayName;
        private ConnectType[] connectTypes;
        /// <summary>
        /// SaveData joins this folder's absolute path with the chosen template name.
        /// </summary>
        private string printerPath;
        private string printerType;

        public ProtocolControl()
        {
            InitializeComponent();
        }

        public ProtocolControl(System.ComponentModel.IContainer container) : this()
        {
            container.Add(this);
        }


    }
}
