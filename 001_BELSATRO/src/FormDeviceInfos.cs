/*
 * Shows a device's identification and status in a fixed-size window and opens its service
 * configuration text in a separate viewer. The constructor builds an HTTP service client from the
 * address and port, then fetches identification and then status. It fills both views only if both
 * fetches succeed. Failed fetches mostly show a message box and leave the views empty, but a
 * connection failure during the status fetch disposes the form and rethrows. Dispose releases the
 * viewer and the service client.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using SeltaNia;
using SeltaNia.API;
using SeltaNia.DeviceService.API;
using SeltaNia.Factory;

namespace BELSATRO
{
    // ReSharper disable once InconsistentNaming
    internal class FormDeviceInfos : Form
    {
        private readonly IPAddress _ipAddress;
        private readonly int _webServicePort;

        private readonly string _lockId;
        private readonly string _deviceName;
        private readonly IServiceInterface _serviceClient;
        private FormTextViewer _viewer;
        private IContainer components;
        private UcDeviceIdentificationView ucDeviceIdentificationView1;
        private UcStatusView ucStatusView1;
        private Button btClose;
        private Button btService;
        private Panel panel1;

        /// <summary>
        /// IPAddress.Parse needs the endpoint host to be a literal address; a host name makes it
        /// throw FormatException.
        /// </summary>
        public FormDeviceInfos(ISiLADevice device, string lockId)
            : this(IPAddress.Parse(device.DeviceEndpointUri.Host), device.DeviceEndpointUri.Port, lockId, device.DeviceName)
        {
        }

        public FormDeviceInfos(IPAddress ipAddress, int webServicePort, string lockId, string deviceName)
        {
            // Runs first so the views exist before data is put in them and so the Text assigned
            // below replaces the designer's title.
            InitializeComponent();
            _ipAddress = ipAddress ?? throw new ArgumentNullException(nameof(ipAddress));
            _webServicePort = webServicePort;
            _lockId = lockId;
            _deviceName = deviceName;
            var builder = new UriBuilder { Host = _ipAddress.ToString(), Port = _webServicePort, Scheme = Uri.UriSchemeHttp };
            _serviceClient = ServiceFactory.Create(builder.Uri);
            Text = deviceName + @" Device Info";

            DeviceIdentification deviceIdentification;
            try
            {
                PMS.GetDeviceIdentification(_ipAddress, _webServicePort, _lockId, out deviceIdentification, 5000);
            }
            catch (ConnectException exception)
            {
                // Returning here, as in the other returning catches, leaves the form open but
                // skips filling both views.
                MessageBox.Show(exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            catch (CommandException exception)
            {
                MessageBox.Show(exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Status status;
            try
            {
                status = PMS.GetStatus(_ipAddress, _webServicePort, 5000);
            }
            catch (ConnectException)
            {
                // Unlike the identification fetch, a connection failure here disposes the form,
                // including the service client, and passes the exception to the caller.
                Dispose();
                throw;
            }
            catch (CommandException exception)
            {
                MessageBox.Show(exception.Message);
                return;
            }

            // Reached only when both fetches succeeded.
            ucDeviceIdentificationView1.SetDeviceIdentification(deviceIdentification);
            ucStatusView1.SetStatus(status);
        }

        private void BtService_Click(object sender, EventArgs e)
        {
            if (_serviceClient == null)
                return;
            var decodeMenuItem = new ToolStripMenuItem("&Decode...", null, DecodeClicked);
            decodeMenuItem.Enabled = false;
            // Disposes any earlier viewer so only the latest one is held, and Dispose can release
            // it.
            _viewer?.Dispose();
            _viewer = new FormTextViewer(_serviceClient.Service_GetConfiguration("<SERVICE_USER>", "<SERVICE_PASSWORD>"),
                _deviceName + @" Service Information", new[] { decodeMenuItem });
            // Blocks until the viewer is closed.
            _viewer.ShowDialog();
        }

        private void DecodeClicked(object sender, EventArgs e)
        {
        }

        private void BtClose_Click(object sender, EventArgs e)
        {            
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // The viewer and client are released only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                _viewer?.Dispose();
                _serviceClient?.Dispose();
            }            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places identification on top, status below and both buttons in a bottom-docked panel;
        /// btClose is the CancelButton, so Escape closes the form.
        /// </summary>
        private void InitializeComponent()
        {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormDeviceInfos));
			this.btClose = new Button();
			this.btService = new Button();
			this.ucStatusView1 = new UcStatusView();
			this.ucDeviceIdentificationView1 = new UcDeviceIdentificationView();
			this.panel1 = new Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btClose
			// 
			this.btClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btClose.DialogResult = DialogResult.Cancel;
			this.btClose.Location = new System.Drawing.Point(437, 14);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(112, 23);
			this.btClose.TabIndex = 2;
			this.btClose.Text = "Close";
			this.btClose.UseVisualStyleBackColor = true;
			this.btClose.Click += new System.EventHandler(this.BtClose_Click);
			// 
			// btService
			// 
			this.btService.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btService.DialogResult = DialogResult.None;
			this.btService.Location = new System.Drawing.Point(12, 14);
			this.btService.Name = "btService";
			this.btService.Size = new System.Drawing.Size(149, 23);
			this.btService.TabIndex = 3;
			this.btService.Text = "Show Service Information...";
			this.btService.UseVisualStyleBackColor = true;
			this.btService.Click += new System.EventHandler(this.BtService_Click);
			// 
			// ucStatusView1
			// 
			this.ucStatusView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ucStatusView1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ucStatusView1.Location = new System.Drawing.Point(12, 288);
			this.ucStatusView1.Name = "ucStatusView1";
			this.ucStatusView1.Size = new System.Drawing.Size(537, 300);
			this.ucStatusView1.TabIndex = 1;
			// 
			// ucDeviceIdentificationView1
			// 
			this.ucDeviceIdentificationView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.ucDeviceIdentificationView1.AutoScroll = true;
			this.ucDeviceIdentificationView1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ucDeviceIdentificationView1.Location = new System.Drawing.Point(12, 12);
			this.ucDeviceIdentificationView1.Name = "ucDeviceIdentificationView1";
			this.ucDeviceIdentificationView1.Size = new System.Drawing.Size(537, 270);
			this.ucDeviceIdentificationView1.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.btClose);
			this.panel1.Controls.Add(this.btService);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 601);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(561, 49);
			this.panel1.TabIndex = 4;
			// 
			// FormDeviceInfos
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.CancelButton = this.btClose;
			this.ClientSize = new System.Drawing.Size(561, 650);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.ucStatusView1);
			this.Controls.Add(this.ucDeviceIdentificationView1);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Name = "FormDeviceInfos";
			this.Text = "FormDeviceInfos";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

        }
    }
}
