/*
 * Collects an insurance registration through a WPF form and sends it as one web request. Most
 * checks run as focus moves forward: a field's GotFocus or Checked handler reads the previous
 * control into a field, or shows a warning and sends focus back. The three insurance-type radio
 * buttons set instype, fill the installment combo box, and move or hide several controls. On
 * submit, a BackgroundWorker builds a query string from the stored fields and posts it. The first
 * '@'-separated segment of the reply is shown and the window closes. MessageListener is a lazily
 * created single instance holding one Message dependency property.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Text;

namespace Nortevo
{
    /// <summary>
    /// Interaction logic for JalviVo.xaml
    /// </summary>
    public partial class JalviVo : Window
    {
        #region comp object
        /// <summary>
        /// These two fields are never assigned here, so they keep their default null; datapost
        /// forwards them to datapostwork, which does not read them.
        /// </summary>
        System.ComponentModel.RunWorkerCompletedEventArgs e;
        object sender;
        #endregion

        #region Loading_screen

        /// <summary>
        /// Backing field for PanelLoading, the flag that shows or hides the loading panel through
        /// binding.
        /// </summary>
        private bool _panelLoading;

        private string _panelMainMessage = "Processing .....";
        private string _panelSubMessage = "";
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region" All Varriable Gd mail Form"
        /// <summary>
        /// Form values read by the focus and click handlers. datapostapicall sends them in its
        /// query string, so each must be set before submit.
        /// </summary>
        string appusername = "";
        string userpassword = "";
        string name = "";
        string guardian = "";
        string guardianName = "";
        /// <summary>
        /// 0 means no insurance type is chosen yet, and gender_Checked rejects that; 1, 2 and 3 are
        /// set by the three insurance-type radio buttons in instype_Checked.
        /// </summary>
        int instype = 0;
        string gender = "";
        string phonenumber = "";
        string age = "";
        /// <summary>
        /// Holds the address with spaces turned into '+'; datapostapicall turns them back into
        /// spaces before escaping.
        /// </summary>
        string url_address = "";
        string ben_Name = "";
        string amount = "";
        /// <summary>
        /// Runs datapostapicall off the UI thread. Its handlers are attached per submit in
        /// datapostwork and detached in DataPost_RunWorkerCompleted.
        /// </summary>
        readonly BackgroundWorker DataPost = new BackgroundWorker();
        #endregion

        /// <summary>
        /// Stores the credentials, which are later sent as the username and pin parameters of the
        /// registration request.
        /// </summary>
        public JalviVo(string username, string password)
        {
            appusername = username;
            userpassword = password;
            InitializeComponent();
        }

        /// <summary>
        /// Filters keys in the phone box. Digit keys from the top row or the numpad pass, and so do
        /// the listed navigation and modifier keys. Every other key is swallowed by setting
        /// Handled.
        /// </summary>
        private void txt_msisdn_number_KeyDown(object sender, KeyEventArgs e)
        {
            // Once the box holds more than 14 characters (15 or more), every key is swallowed,
            // including digits and navigation keys.
            if (phoneTextBox.Text.Length > 14)
            {
                e.Handled = true;
                return;
            }
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
            {
            }
            else if ((e.Key == Key.Escape || e.Key == Key.Tab || e.Key == Key.CapsLock || e.Key == Key.LeftShift || e.Key == Key.LeftCtrl || e.Key == Key.LWin || e.Key == Key.LeftAlt || e.Key == Key.RightAlt || e.Key == Key.RightCtrl || e.Key == Key.RightShift || e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Enter || e.Key == Key.Delete) || e.Key == Key.System)
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same key filter and 14-character cap as the phone box, applied to the age box.
        /// </summary>
        private void age_KeyDown(object sender, KeyEventArgs e)
        {
            if (ageTextBox.Text.Length > 14)
            {
                e.Handled = true;
                return;
            }
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
            {
            }
            else if ((e.Key == Key.Escape || e.Key == Key.Tab || e.Key == Key.CapsLock || e.Key == Key.LeftShift || e.Key == Key.LeftCtrl || e.Key == Key.LWin || e.Key == Key.LeftAlt || e.Key == Key.RightAlt || e.Key == Key.RightCtrl || e.Key == Key.RightShift || e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Enter || e.Key == Key.Delete) || e.Key == Key.System)
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shared by both guardian radio buttons. Choosing a guardian is only allowed after the
        /// customer name is filled in, and the name is captured here.
        /// </summary>
        private void guardian_Checked(object sender, RoutedEventArgs e)
        {
            name = nameTextBox.Text;
            if (name == "")
            {
                MessageBox.Show("Customer Name can't be enty", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                // Both buttons are cleared so a guardian cannot stay selected while the name is
                // blank.
                guardian_father.IsChecked = false;
                guardianHusband.IsChecked = false;
                nameTextBox.Focus();
                return;
            }
            else
            {
                guardianNameTextBox.Focus();

            }
        }

        /// <summary>
        /// Reads the guardian choice into guardian as "father" or "husband" when focus reaches the
        /// guardian name box. If neither button is checked, focus is sent back to the radio
        /// buttons.
        /// </summary>
        private void guardianNameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            
            if (guardian_father.IsChecked == true)
            {
                guardian = "father";
            }
            else if (guardianHusband.IsChecked == true)
            {
                guardian = "husband";
            }
            else
            {
                MessageBox.Show("Guardian can't be unselecte", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                guardian_father.Focus();
                return;
            }
        }

        /// <summary>
        /// Shared by the three insurance-type radio buttons. It requires a guardian name, then sets
        /// instype and rebuilds the installment combo box. It also moves the beneficiary controls
        /// and adjusts the gender buttons for the chosen type.
        /// </summary>
        private void instype_Checked(object sender, RoutedEventArgs e)
        {
            guardianName = guardianNameTextBox.Text;
            if (guardianName == "")
            {
                MessageBox.Show("Guardian Name can't be enty", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                instypeNibedita.IsChecked = false;
                instypeAccident.IsChecked = false;
                instypeHealth.IsChecked = false;
                guardianNameTextBox.Focus();
                return;
            }
            int i = 0;
            // Row 0 is the "--Select--" placeholder with an empty id; beneficiaryTextBox_GotFocus
            // reads an amount only when SelectedIndex is above 0.
            List<jalvivoRootObject> ListData = new List<jalvivoRootObject>();
            ListData.Add(new jalvivoRootObject() { OperatorId = "", OperatorName = "--Select--" });
            if (instypeNibedita.IsChecked == true)
            {
                instype = 1;
                // Adds ten rows whose id is i and whose display value is i * 580. For example, i =
                // 3 gives id 3 shown as 1740, and i = 10 gives 5800.
                for (i = 1; i <= 10; i++)
                {
                    jalvivoRootObject R = new jalvivoRootObject();
                    R.OperatorId = i;
                    R.OperatorName = i * 580;
                    ListData.Add(R);
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    installmentamount.ItemsSource = ListData;
                    installmentamount.DisplayMemberPath = "OperatorName";
                    installmentamount.SelectedValuePath = "OperatorId";
                    installmentamount.SelectedIndex = 0;
                }));
                installmentamount.Visibility = Visibility.Visible;
                amountLabel.Visibility = Visibility.Visible;
                beneficiaryLabel.Margin = new Thickness(4, 279, 0, 0);
                beneficiaryTextBox.Margin = new Thickness(38, 281, 122, 0);
                // For this type the male button is hidden and the female button is moved into its
                // place, so only female can be chosen.
                genderMale.Visibility = Visibility.Hidden;
                genderFemale.Visibility = Visibility.Visible;
                genderFemale.Margin = new Thickness(0, 122, 215, 0);

            }
            else if (instypeAccident.IsChecked == true)
            {

                // This loop runs once, adding a single row with id 1 and display value 74.
                for (i = 1; i <= 1; i++)
                {
                    instype = 2;
                    jalvivoRootObject R = new jalvivoRootObject();
                    R.OperatorId = i;
                    R.OperatorName = i * 74;
                    ListData.Add(R);
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    installmentamount.ItemsSource = ListData;
                    installmentamount.DisplayMemberPath = "OperatorName";
                    installmentamount.SelectedValuePath = "OperatorId";
                    installmentamount.SelectedIndex = 0;
                }));
                installmentamount.Visibility = Visibility.Visible;
                amountLabel.Visibility = Visibility.Visible;
                beneficiaryLabel.Margin = new Thickness(4, 279, 0, 0);
                beneficiaryTextBox.Margin = new Thickness(38, 281, 122, 0);
                genderMale.Visibility = Visibility.Visible;
                genderFemale.Margin = new Thickness(0, 122, 136, 0);
            }
            else if (instypeHealth.IsChecked == true)
            {
                // The health type hides the amount controls and moves the beneficiary row up,
                // which is why beneficiaryTextBox_GotFocus leaves amount empty when instype is 3.
                instype = 3;
                installmentamount.Visibility = Visibility.Hidden;
                amountLabel.Visibility = Visibility.Hidden;
                beneficiaryTextBox.Margin = new Thickness(38, 251, 122, 0);
                beneficiaryLabel.Margin = new Thickness(4, 248, 0, 0);
                genderMale.Visibility = Visibility.Visible;
                genderFemale.Margin = new Thickness(0, 122, 136, 0);
            }
        }

        /// <summary>
        /// Gender can be picked only after an insurance type, since instype is still 0 until
        /// instype_Checked runs. Picking male also checks the father button and stores guardian
        /// "father".
        /// </summary>
        private void gender_Checked(object sender, RoutedEventArgs e)
        {
            if (instype == 0)
            {
                MessageBox.Show("Insurance Type must need to select", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                genderMale.IsChecked = false;
                genderFemale.IsChecked = false;
                return;
            }
            else if (genderMale.IsChecked == true)
            {
                guardian_father.IsChecked = true;
                guardian = "father";
            }
        }

        /// <summary>
        /// Captures gender as "male" or "female" when focus reaches the age box, or sends focus
        /// back to the male button if neither is checked.
        /// </summary>
        private void ageTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (genderMale.IsChecked == true)
            {
                gender = "male";
            }
            else if (genderFemale.IsChecked == true)
            {
                gender = "female";
            }
            else
            {
                MessageBox.Show("Gender can't be unselecte", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                genderMale.Focus();
                return;
            }
        }

        /// <summary>
        /// Captures age when focus moves to the phone box; a blank age returns focus to the age
        /// box.
        /// </summary>
        private void phoneTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            age = ageTextBox.Text;
            if (age == "")
            {
                MessageBox.Show("Age can't be Emty", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                ageTextBox.Focus();
            }
        }

        /// <summary>
        /// Captures the phone number when focus moves to the address box; a blank number returns
        /// focus to the phone box.
        /// </summary>
        private void addressTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            phonenumber = phoneTextBox.Text;
            if (phonenumber == "")
            {
                MessageBox.Show("Phone number can't be Emty", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                phoneTextBox.Focus();
            }
        }

        /// <summary>
        /// Captures the address and stores it with each space replaced by '+'. For example, "12
        /// Main Rd" becomes "12+Main+Rd".
        /// </summary>
        private void textBox5_GotFocus1(object sender, RoutedEventArgs e)
        {
            string address = addressTextBox.Text;
            if (address == "")
            {
                MessageBox.Show("Adderss can't be Emty", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                addressTextBox.Focus();
                return;
            }
            else
            {
                url_address = address;
                url_address = url_address.Replace(' ', '+');
            }
        }
        /// <summary>
        /// Captures the amount when focus reaches the beneficiary box. For types 1 and 2 it takes
        /// the combo's displayed text, such as "1740", only when a row after the placeholder is
        /// selected. For type 3 it clears amount and captures the address instead.
        /// </summary>
        private void beneficiaryTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            
            if (instype != 3)
            {
                amount = installmentamount.SelectedIndex > 0 ? installmentamount.Text.ToString() : "";
                if (amount == "")
                {
                    MessageBox.Show("Amount can't be Emty", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                    installmentamount.Focus();
                }
            }
            else if(instype == 3)
            {
                amount = "";
                // This handler already runs on the UI thread, so Invoke runs the block at once.
                Dispatcher.Invoke(new Action(() =>
                {
                    string address = addressTextBox.Text;
                    if (address == "")
                    {
                        MessageBox.Show("Adderss can't be Emty", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                        addressTextBox.Focus();
                        return;
                    }
                    else
                    {
                        url_address = address;
                        url_address = url_address.Replace(' ', '+');
                    }
                }));
                
            }
        }

        /// <summary>
        /// The last check before sending: a blank beneficiary name returns focus; otherwise the
        /// post starts.
        /// </summary>
        private void submitButton_Click(object sender, RoutedEventArgs e)
        {
            ben_Name = beneficiaryTextBox.Text;
            if(ben_Name == "")
            {
                MessageBox.Show("Ben.Name can't be Emty", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                beneficiaryTextBox.Focus();
            }
            else
            {
                datapost();
            }
        }

        #region" DATA POST METHOD"
        private void datapost()
        {
            datapostwork(sender, e);
        }
        /// <summary>
        /// Attaches both handlers and starts the worker. If it is still busy, no new run starts,
        /// but the handlers have still been attached.
        /// </summary>
        private void datapostwork(object sender, RunWorkerCompletedEventArgs e)
        {
            DataPost.DoWork += new DoWorkEventHandler(datapostapicall);
            DataPost.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DataPost_RunWorkerCompleted);
            if (!DataPost.IsBusy) DataPost.RunWorkerAsync();
        }
        /// <summary>
        /// Detaches the handlers attached in datapostwork, so the next submit attaches a single
        /// fresh pair. It then disposes the worker.
        /// </summary>
        private void DataPost_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DataPost.DoWork -= new DoWorkEventHandler(datapostapicall);
            DataPost.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(DataPost_RunWorkerCompleted);
            DataPost.WorkerSupportsCancellation = true;
            DataPost.CancelAsync();
            DataPost.Dispose();
            GC.Collect();
        }
        /// <summary>
        /// Runs on the worker thread. It sends every field as an escaped query parameter, with the
        /// address's '+' turned back into spaces first. For example, "12+Main+Rd" is sent as
        /// 12%20Main%20Rd. UI work is sent back through Dispatcher.Invoke.
        /// </summary>
        public void datapostapicall(object sender, DoWorkEventArgs e)
        {
            try
            {
                /////////////////////////////////main Post URL////////////////////////////////////
                string url = "https://www.topup-service.example/Insurance/insuranceRegistration.php?username=" + Uri.EscapeDataString(appusername)
                            + "&pin=" + Uri.EscapeDataString(userpassword) + "&ret_type=" + "desktop" + "&name=" + Uri.EscapeDataString(name) + "&guardian=" + Uri.EscapeDataString(guardian) + "&guardianName=" + Uri.EscapeDataString(guardianName)
                            + "&insType=" + instype + "&gender=" + Uri.EscapeDataString(gender) + "&age=" + Uri.EscapeDataString(age) + "&phone=" + Uri.EscapeDataString(phonenumber) + "&address=" + Uri.EscapeDataString(url_address.Replace('+', ' ')) + "&amount=" + Uri.EscapeDataString(amount)
                            + "&beneficiary=" + Uri.EscapeDataString(ben_Name) + "";
                // The request body is empty; all form data travels in the URL.
                string post_Data = "";
                string datalist = PostForm(url, post_Data);
                if (datalist != "")
                {
                    // Takes the segment after the first '@' as the message. For a reply of
                    // "1@Registered", message is "Registered". A reply with no '@' makes
                    // dataspit[1] throw, and the catch below handles it.
                    string[] dataspit = datalist.Split(new string[] { "@" }, StringSplitOptions.None);
                    string message = dataspit[1];
                    Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBox.Show(message, "Message", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }));
                }
                else
                {
                    // An empty reply counts as failure; the window still closes after the error
                    // box.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBox.Show("Technical error. Please try again later", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        this.Close();
                    }));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Sends a blocking POST with postdata encoded as UTF-8 as a form body, and returns the
        /// whole response as text. Network or HTTP errors thrown by GetRequestStream or GetResponse
        /// reach the caller.
        /// </summary>
        public string PostForm(string url, string postdata)
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
            webRequest.Method = "POST";
            webRequest.ContentType = "application/x-www-form-urlencoded";
            byte[] postByteArray = Encoding.UTF8.GetBytes(postdata);
            using (Stream postStream = webRequest.GetRequestStream())
                postStream.Write(postByteArray, 0, postByteArray.Length);
            using (WebResponse webresponse = webRequest.GetResponse())
            using (Stream answer = webresponse.GetResponseStream())
            using (StreamReader _answer = new StreamReader(answer))
            {
                return _answer.ReadToEnd();
            }
        }


        #region Binding properties

        /// <summary>
        /// Setting this raises PropertyChanged so bound loading-panel elements update.
        /// </summary>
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

        #endregion

        #region Binding events

        /// <summary>
        /// Each read of these command properties builds a new DelegateCommand. The close, show and
        /// hide commands only switch PanelLoading.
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
                return new DelegateCommand(() =>
                {
                    // Replaces the panel's sub-message with a timestamped text.
                    PanelSubMessage = "Message: " + DateTime.Now;
                });
            }
        }



        /// <summary>
        /// Raises PropertyChanged only when a handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        #region" Deserilize Class "
        /// <summary>
        /// Row type for the installment combo box. The properties are typed object so the
        /// placeholder row, which holds strings, and the numbered rows, which hold ints, can share
        /// one list.
        /// </summary>
        public class jalvivoRootObject
        {
            public object OperatorId { get; set; }
            public object OperatorName { get; set; }
        }

        #endregion

        private void textBox5_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Captures the address again when the installment drop-down closes, with the same blank
        /// check and space-to-'+' step as textBox5_GotFocus1.
        /// </summary>
        private void installmentamount_DropDownClosed(object sender, EventArgs e)
        {
            string address = addressTextBox.Text;
            if (address == "")
            {
                MessageBox.Show("Adderss can't be Emty", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                addressTextBox.Focus();
                return;
            }
            else
            {
                url_address = address;
                url_address = url_address.Replace(' ', '+');
            }
        }
    }

    /// <summary>
    /// Holds a Message string as a dependency property on one shared instance.
    /// </summary>
    public class MessageListener : DependencyObject
    {
        /// <summary>
        /// Created on the first read of Instance and reused afterward.
        /// </summary>
        private static MessageListener mInstance;

        private MessageListener() { }

        public static MessageListener Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new MessageListener();

                return mInstance;
            }
        }

        /// <summary>
        /// Registers Message as a string dependency property with a default of null.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
                "Message",
                typeof(String),
                typeof(MessageListener),
                new UIPropertyMetadata(null));

        /// <summary>
        /// Stores the message, writes it to debug output, then calls DispatcherHelper.DoEvents.
        /// </summary>
        public void ReceiveMessage(string message)
        {
            this.Message = message;
            System.Diagnostics.Debug.WriteLine(this.Message);
            DispatcherHelper.DoEvents();
        }

        public string Message
        {
            get
            {
                return (string)GetValue(MessageProperty);
            }

            set
            {
                SetValue(MessageProperty, value);
            }
        }
    }
}
