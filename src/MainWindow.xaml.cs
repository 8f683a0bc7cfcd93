/*
 * Signs a user in against a remote endpoint and, on success, opens the top-up panel with the
 * identifiers the server returns. A login click or the Enter key starts a BackgroundWorker running
 * login_DoWork. That method uses Dispatcher.Invoke to read controls and build a machine
 * fingerprint on the UI thread, then posts form data through PostForm. The reply is an
 * '@'-separated string whose first field is a status code: 200 opens the panel and closes this
 * window, 316 offers to register the machine with a second post, and any other code shows the
 * second field. PanelLoading and the two message properties raise PropertyChanged for bindings,
 * because the window is its own DataContext.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Management;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Nortevo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for PanelLoading; it is set true while a login request runs and false once
        /// it finishes or fails.
        /// </summary>
        bool _panelLoading;
        /// <summary>
        /// Default text for the busy overlay's main message; nothing in this class changes it.
        /// </summary>
        private string _panelMainMessage = "Processing ,Please Wait .....";
        private string _panelSubMessage = "";
        /// <summary>
        /// A single worker is reused across clicks; its handlers are attached in btn_login_Click
        /// and detached in login_RunWorkerCompleted.
        /// </summary>
        BackgroundWorker loginWorker = new BackgroundWorker();
        public string title = "PelroLor Desktop";
        public string Version = "1.0.0.3";
        public MainWindow()
        {
            InitializeComponent();
            // The caption is the title followed by " V: " and the Version field.
            this.Title = title + " V: " + Version;

            // Binding to the window itself lets XAML resolve PanelLoading, the message properties
            // and the commands.
            this.DataContext = this;
            txt_username.Focus();
        }
        private void login_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string retailer_code;
                string processor_id = "";

                // Invoke blocks the worker until this block ends, so processor_id is complete
                // before the post is built below.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    //CPU ID
                    ManagementClass managementClass = new ManagementClass("win32_processor");
                    ManagementObjectCollection managementObjCol = managementClass.GetInstances();
                    foreach (ManagementObject managementObj in managementObjCol)
                    {
                        // Only the first processor instance is read because of the break; a null
                        // property value becomes an empty segment through ?. and concatenation.
                        processor_id = managementObj.Properties["processorID"].Value?.ToString();
                        processor_id = processor_id + "/R/" + managementObj.Properties["Revision"].Value?.ToString();
                        break;
                    }

                    //Disk ID

                    string cDrive = "C";
                    // Targets the logical disk whose DeviceID is "C:"; Get loads its properties
                    // before VolumeSerialNumber is read.
                    ManagementObject disk = new ManagementObject(@"win32_logicaldisk.deviceid=""" + cDrive + @":""");
                    disk.Get();
                    string volumeSerial = disk["VolumeSerialNumber"].ToString();

                    // After the MAC is added below, the fingerprint reads
                    // processorID/R/Revision/R/VolumeSerial/R/MAC.
                    processor_id = processor_id + "/R/" + volumeSerial;


                    NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                    String sMacAddress = String.Empty;
                    foreach (NetworkInterface adapter in interfaces)
                    {
                        // An adapter with an empty physical address leaves the string empty, so
                        // the next adapter is tried; the first non-empty address is kept.
                        if (sMacAddress == String.Empty)// only return MAC Address from first card
                        {
                            IPInterfaceProperties properties = adapter.GetIPProperties();
                            sMacAddress = adapter.GetPhysicalAddress().ToString();
                        }
                    }

                    processor_id = processor_id + "/R/" + sMacAddress;

                    btn_login.IsEnabled = false;

                    PanelLoading = true;

                }));
                string username = "";
                string password = "";
                string id = "";

                // The text box and password box belong to the UI thread, so they are read through
                // the dispatcher.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    username = txt_username.Text;
                    password = txt_password.Password;
                }));
                string webAddr = "https://203.0.113.10/topup/panel_authentication3.php";

                // Username and password are escaped for the form body, while processor_id and
                // Version are appended as they are.
                string postdata = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&processor_id=" + processor_id+ "&version="+Version;
                string outputData = PostForm(webAddr, postdata);

                // An empty response body is reported the same way as a credential mismatch.
                if (outputData != "")
                {
                    // For status 200, fields 2 and 3 hold the id and the retailer code; for
                    // example "200@x@17@R9" yields id "17" and retailer code "R9".
                    string[] urlOutputArray = outputData.Split('@');
                    if (urlOutputArray[0] == "200")
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            id = urlOutputArray[2];
                            retailer_code = urlOutputArray[3];
                            success_lb.Text = "Login Successfull.........";
                            // The panel receives the credentials and both server values; it is
                            // shown before this window closes.
                            top_up_panel top_Up_Panel = new top_up_panel(username, password,id, retailer_code);
                            top_Up_Panel.Show();
                            GC.SuppressFinalize(this);
                         
                            this.Close();
                        }));
                    }
                    else if (urlOutputArray[0] == "316")
                    {
                        // For status 316, field 1 is shown as the prompt. Yes posts the same
                        // credentials and fingerprint, without the version, to the registration
                        // endpoint and shows field 1 of that reply. No does nothing more.
                        MessageBoxResult dr = MessageBox.Show(urlOutputArray[1] + ".\n Want to register", "PelroLor", MessageBoxButton.YesNo);
                        switch (dr)
                        {
                            case MessageBoxResult.Yes:
                                webAddr = "https://203.0.113.10/topup/panel_mac_update.php";
                                postdata = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&processor_id=" + processor_id;
                                outputData = PostForm(webAddr, postdata);
                                if (outputData != "")
                                {
                                    string[] macUpdateurlOutputArray = outputData.Split('@');
                                    this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        success_lb.Text = macUpdateurlOutputArray[1];
                                    }));
                                }
                                else
                                {
                                    this.Dispatcher.Invoke(new Action(() =>
                                    {
                                        success_lb.Text = "User Name/Password Mismatched";
                                    }));
                                }
                                break;
                            case MessageBoxResult.No:
                                break;
                        }

                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            success_lb.Text = urlOutputArray[1];
                        }));
                    }


                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        success_lb.Text = "User Name/Password Mismatched";
                    }));
                }

                // The password is cleared after every handled reply, whatever its status.
                this.Dispatcher.Invoke(new Action(() =>
                {

                    txt_password.Password = "";
                }));

                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    btn_login.IsEnabled = true;
                }));

            }
            catch (Exception ee)
            {
                // Any exception, including network or HTTP errors from PostForm, shows its message
                // and re-enables the button and hides the overlay so the user can retry.
                MessageBox.Show(ee.Message);
                this.Dispatcher.Invoke(new Action(() =>
                {


                    btn_login.IsEnabled = true;

                    PanelLoading = false;
                }));
            }
        }
        private void login_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        { loginWorker.DoWork -= new DoWorkEventHandler(login_DoWork);
            loginWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(login_RunWorkerCompleted);

        }
        private void btn_login_Click(object sender, RoutedEventArgs e)
        {
            loginWorker.DoWork += new DoWorkEventHandler(login_DoWork);
            loginWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(login_RunWorkerCompleted);
            // RunWorkerAsync is only called when no run is active.
            if (loginWorker.IsBusy != true) { loginWorker.RunWorkerAsync(); }

        }
        /// <summary>
        /// Sends postdata as a UTF-8 form-encoded POST body and returns the whole response body as
        /// a string. GetResponse throws on connection failures and non-success HTTP statuses, and
        /// the caller catches those exceptions.
        /// </summary>
        public string PostForm(string url, string postdata)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";

            var charsData = System.Text.Encoding.UTF8.GetBytes(postdata);
            using (var stream = httpWebRequest.GetRequestStream())
                stream.Write(charsData, 0, charsData.Length);

            using (var httpResponse = httpWebRequest.GetResponse())
            using (var responseStream = httpResponse.GetResponseStream())
            using (StreamReader streamReader = new StreamReader(responseStream))
            {
                return streamReader.ReadToEnd();
            }
        }
        private void image1_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {

        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter starts the login only when both fields are non-empty; otherwise the prompt
            // text is shown.
            if (e.Key == Key.Enter)
            {
                if (txt_username.Text != "" && txt_password.Password != "")
                {
                    btn_login_Click(sender, e);
                }
                else
                {
                    success_lb.Text = "Please Fill Username && Password";
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool PanelLoading
        {
            get { return _panelLoading; }
            set
            {
                _panelLoading = value;
                RaisePropertyChanged("PanelLoading");
            }
        }

        public string PanelMainMessage
        {
            get { return _panelMainMessage; }
            set
            {
                _panelMainMessage = value;
                RaisePropertyChanged("PanelMainMessage");
            }
        }

        public string PanelSubMessage
        {
            get { return _panelSubMessage; }
            set
            {
                _panelSubMessage = value;
                RaisePropertyChanged("PanelSubMessage");
            }
        }

        /// <summary>
        /// Each access builds a new command that hides the busy overlay.
        /// </summary>
        public ICommand PanelCloseCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PanelLoading = false;
                });
            }
        }

        public ICommand ShowPanelCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PanelLoading = true;
                });
            }
        }

        public ICommand HidePanelCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PanelLoading = false;
                });
            }
        }

        public ICommand ChangeSubMessageCommand
        {
            get
            {
                // Replaces the sub-message with "Message: " followed by the current date and time.
                return new DelegateCommand(() => { PanelSubMessage = string.Format("Message: {0}", DateTime.Now); });
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Without subscribers the notification is skipped.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void txt_username_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void txt_username_LostFocus(object sender, RoutedEventArgs e)
        {
        }
    }
}
