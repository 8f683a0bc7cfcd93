/*
 * Runs a WPF window that walks a user through booking one train ticket: journey date, source
 * station, a three-letter destination prefix, destination, passenger type, train, class, phone
 * number and, for some passenger types, an age, then a price quote and a purchase. Each remote
 * step sends a POST to one endpoint with a different mode through PostForm on the shared
 * trainTicketBackGround worker, splits the "@"-separated reply, and fills the next combo box
 * through the dispatcher. Choices are kept in public string fields that later requests read, so
 * the steps must run in order. IsHitTestVisible on each control opens the next step and closes
 * later ones when an earlier choice is cleared.
 */
using System;
using System.Windows.Controls;
using System.Text;
using System.IO;
using System.Net;
using System.Windows;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Input;
using System.Management;
using System.Threading;
using System.Windows.Controls.Primitives;

namespace Nortevo
{
    /// <summary>
    /// Interaction logic for trainTicket.xaml
    /// </summary>
    public partial class trainTicket : Window
    {
        /// <summary>
        /// Parsed journey date; CalendarClosed derives trainjdate and date from it.
        /// </summary>
        DateTime journeyDate;
        /// <summary>
        /// Year-month-day string built in CalendarClosed; the shown code only checks it for
        /// emptiness in the source drop-down guard.
        /// </summary>
        public string trainjdate = "";
        /// <summary>
        /// Day of the month only, e.g. "5"; sent as journey_date in the source_list and cost_info
        /// requests.
        /// </summary>
        public string date = "";
        public string sourcename = "";
        public string sourceid = "";
        public string trainTicketdestinationName = "";
        public string trainTicketdestinationId = "";
        /// <summary>
        /// Passenger-type fields: the display text, the combined "id@number" selected value, and
        /// its two halves after splitting.
        /// </summary>
        public string trainTicketpassengerName = "";
        public string trainTicketpassengerIddata = "";
        public string trainTicketpassengerId = "";
        /// <summary>
        /// Second half of the passenger value; "1" makes the age box appear and is sent as
        /// number_of_seat in the quote request.
        /// </summary>
        public string trainTicketpassengerInfonumber = "";
        /// <summary>
        /// The destination prefix typed by the user; a lookup starts when it reaches exactly three
        /// letters.
        /// </summary>
        public string DestinationCharacter = "";
        public string passengerAge = "";
        public string classid = "";
        public string classname = "";
        public string trainName = "";
        public string trainIddata = "";
        public string passengerPhoneNumber = "";
        /// <summary>
        /// Quote id from a successful cost_info reply; the purchase step sends only this value.
        /// </summary>
        public string trxId = "";
        /// <summary>
        /// Sent with every request, username as imei_no and password as pin_code.
        /// </summary>
        string username = "";
        string password = "";
        string id = "";
        /// <summary>
        /// One worker shared by all five remote steps; each step attaches its own DoWork and
        /// RunWorkerCompleted pair before starting it, and its completed handler detaches that pair
        /// again.
        /// </summary>
        private readonly BackgroundWorker trainTicketBackGround = new BackgroundWorker();
        /// <summary>
        /// Stores the credentials that every request built below appends to its query string.
        /// </summary>
        public trainTicket(string user_name, string pass_word, string id)
        {
            InitializeComponent();
            username = user_name;
            password = pass_word;
            this.id = id;
        }

        /// <summary>
        /// Backing fields for the loading-panel properties; the main message starts as "Processing
        /// .....".
        /// </summary>
        private bool _panelLoading;
        private string _panelMainMessage = "Processing .....";
        private string _panelSubMessage = "";
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shows or hides the loading panel; each worker sets it true before its request and false
        /// afterwards, always through the dispatcher.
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


        /// <summary>
        /// Each getter builds a new DelegateCommand whose action sets PanelLoading to false.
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

        /// <summary>
        /// New command on each access whose action sets PanelLoading to true.
        /// </summary>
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

        /// <summary>
        /// Sets the sub-message to "Message: " followed by the current local time.
        /// </summary>
        public ICommand ChangeSubMessageCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    PanelSubMessage = string.Format("Message: {0}", DateTime.Now);
                });
            }
        }

        /// <summary>
        /// The null check makes raising with no subscribers a no-op.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Turns null into an empty value and percent-encodes the rest, so a space becomes "%20"
        /// and "&amp;" becomes "%26" and cannot split a query parameter.
        /// </summary>
        private static string EncodeQueryValue(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }

        /// <summary>
        /// Sends postdata as a form-encoded POST body and returns the whole reply as text; every
        /// call here passes an empty body and carries its parameters in the URL query.
        /// </summary>
        public string PostForm(String url, String postdata)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // The body is sent as UTF-8 bytes; with an empty string the request stream gets zero
            // bytes.
            var bytes = Encoding.UTF8.GetBytes(postdata);
            using (var newStream = request.GetRequestStream())
                newStream.Write(bytes, 0, bytes.Length);
            // A non-success HTTP status makes GetResponse throw, which the callers' catch blocks
            // report.
            using (var response = request.GetResponse())
            using (var responseStream = response.GetResponseStream())
            using (var reader = new StreamReader(responseStream))
            {
                return reader.ReadToEnd();
            }
        }



        /// <summary>
        /// Picking a date starts the chain: it derives the date strings and then requests the
        /// source station list.
        /// </summary>
        private void trainticket_CalendarClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                // The DatePicker's Text is empty rather than null when no date is picked.
                if (trainjourney.Text != "")
                {
                    // Parsed with the current culture; text that does not parse throws a
                    // FormatException, which the catch below shows.
                    journeyDate = Convert.ToDateTime(trainjourney.Text.Trim());
                    // No zero padding: month 3 and day 5 give "<year>-3-5".
                    trainjdate = journeyDate.Year.ToString() + '-' + journeyDate.Month.ToString() + '-' + journeyDate.Day.ToString();
                    date = journeyDate.Day.ToString();
                    // Starts the source lookup on the background worker.
                    train_ticket_source(sender, e);
                }
                else
                {
                    MessageBox.Show("Select Your Journey Date", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    trainjourney.Focus();
                }

            }
            catch (Exception error)
            {
                // Called on the UI thread, so Invoke runs the action at once.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    MessageBox.Show(error.Message);
                }));
            }
        }

        /// <summary>
        /// Attaches the source-list handlers and starts the worker; the IsBusy check keeps a second
        /// run from starting while one is in progress.
        /// </summary>
        private void train_ticket_source(object sender, EventArgs e)
        {
            trainTicketBackGround.DoWork += new DoWorkEventHandler(train_ticket_DoWork);
            trainTicketBackGround.RunWorkerCompleted += new RunWorkerCompletedEventHandler(train_ticket_source_RunWorkerCompleted);
            if (!trainTicketBackGround.IsBusy)
                trainTicketBackGround.RunWorkerAsync();
        }

        /// <summary>
        /// Detaches the source-list pair so the next step's handlers are the ones that run on the
        /// shared worker.
        /// </summary>
        void train_ticket_source_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.trainTicketBackGround.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.train_ticket_DoWork);
            this.trainTicketBackGround.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.train_ticket_source_RunWorkerCompleted);
            this.trainTicketBackGround.WorkerSupportsCancellation = true;
            this.trainTicketBackGround.CancelAsync();
            this.trainTicketBackGround.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Runs off the UI thread; every control access below goes through Dispatcher.Invoke.
        /// </summary>
        public void train_ticket_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Locks trainticketBox and shows the panel until the request finishes.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = true;
                    trainticketBox.IsEnabled = false;
                }));
                // source_list request for the chosen day; all values pass through
                // EncodeQueryValue.
                String url = "https://www.ticket-gateway.example/partner_services/train.php?" +
                    "imei_no=" + EncodeQueryValue(username) + "&pin_code=" + EncodeQueryValue(password) + "&mode=source_list&" +
                    "journey_date=" + EncodeQueryValue(date);
                String postData = "";
                String urlOutput = PostForm(url, postData);

                // An empty reply is treated as a technical error and nothing is parsed.
                if (urlOutput != "")
                {
                    // Reply layout: status, count n, then n id/name pairs. "200@2@A@Alpha@B@Beta"
                    // splits into six parts with two sources.
                    String[] urlOutputArray = urlOutput.Split('@');
                    // Trimmed so whitespace around the status still matches "200".
                    if (urlOutputArray[0].Trim() == "200")
                    {


                        // A non-numeric count throws FormatException and ends in the catch below.
                        int companies = Convert.ToInt32(urlOutputArray[1]);
                        List<RootObjectBuscompany> ListData = new List<RootObjectBuscompany>();
                        // Placeholder at index 0 with an empty id; later handlers treat
                        // "--Select--" or an empty id as no choice.
                        ListData.Add(new RootObjectBuscompany { companyId = "", companyName = "--Select--" });
                        // Pair i sits at indices 2i and 2i+1: i=1 reads 2 and 3, i=2 reads 4 and
                        // 5. A reply shorter than the count promises throws
                        // IndexOutOfRangeException.
                        for (int i = 1; i <= companies; i++)
                        {
                            object sourceId = urlOutputArray[2 + 2 * (i - 1)];
                            object sourceName = urlOutputArray[3 + 2 * (i - 1)];
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                ListData.Add(new RootObjectBuscompany { companyId = sourceId, companyName = sourceName });
                                trainSource.IsHitTestVisible = true;
                            }));
                        }
                        // Binds the list once all pairs are added; the combo shows companyName and
                        // yields companyId as its selected value.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            trainSource.ItemsSource = ListData;
                            trainSource.DisplayMemberPath = "companyName";
                            trainSource.SelectedValuePath = "companyId";
                            trainSource.SelectedIndex = 0;
                        }));
                    }
                    else
                    {
                        // On a non-200 status the second field holds the message shown before
                        // trainTicketfrom is closed.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            String status = urlOutputArray[1].Trim();
                            MessageBox.Show(status, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            trainTicketfrom.Close();
                        }));
                    }
                }
                else
                {
                    // Hides the panel here; the call after this block also re-enables
                    // trainticketBox.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.PanelLoading = false;
                        MessageBox.Show("Technical error. Please try again later", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    }));

                }
                // Reached after each non-exception branch, restoring the panel and input box.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                    trainticketBox.IsEnabled = true;
                }));
            }
            catch (Exception error)
            {
                // Exceptions (network, parsing, short reply) restore the UI the same way and show
                // the exception text.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                    trainticketBox.IsEnabled = true;
                }));
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// Validates the source choice and opens the destination prefix box when it is real.
        /// </summary>
        private void train_ticket_source_DropDownClosed(object sender, EventArgs e)
        {
            // Both strings are set together in CalendarClosed, so this blocks picking a source
            // before a date.
            if (trainjdate != "" && date != "")
            {
                try
                {
                    sourcename = trainSource.Text.ToString();
                    // With nothing selected SelectedValue is null and ToString throws; the catch
                    // below hides the panel and shows the message.
                    sourceid = trainSource.SelectedValue.ToString();
                    // The placeholder has an empty id and the text "--Select--", so both checks
                    // reject it.
                    if (sourceid != "" && sourcename != "--Select--")
                    {
                        destinationcharacter.IsHitTestVisible = true;
                    }

                    else
                    {
                        MessageBox.Show("Please Select Source Name First", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        trainSource.IsHitTestVisible = true;
                        trainSource.Focus();
                        destinationcharacter.IsHitTestVisible = false;
                        // Clearing the prefix keeps a stale three-letter value from reaching later
                        // requests.
                        destinationcharacter.Text = null;
                        DestinationCharacter = "";
                    }
                }
                catch (Exception error)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        PanelLoading = false;
                    }));
                    MessageBox.Show(error.Message);
                }
            }
            else
            {
                // No date yet: refocus the date picker and lock the source combo.
                MessageBox.Show("Please Select Journey Date First", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                trainjourney.Focus();
                trainSource.IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// Backspace refreshes the stored prefix; once it is empty every later step is locked
        /// again.
        /// </summary>
        private void trainTicketDestinationKeyUp(object sender, KeyEventArgs e)
        {
            String temp = e.Key.ToString();
            if (e.Key == Key.Back)
            {
                DestinationCharacter = destinationcharacter.Text;
            }
            // Other keys leave DestinationCharacter as TextChanged last set it.
            if (DestinationCharacter == "")
            {
                destinationComboBox.IsHitTestVisible = false;
                traintrainpassenger.IsHitTestVisible = false;
                traintrainpassenger.IsHitTestVisible = false;
                SelectTrainComboBox.IsHitTestVisible = false;
                trainClassComboBox.IsHitTestVisible = false;
                passengerAgeTextBox.IsHitTestVisible = false;
                train_submite.IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// Key handler on the prefix box: with a real source chosen it starts the destination
        /// lookup at three letters; without one it clears the box and locks every later step.
        /// </summary>
        private void trainTicketDestination(object sender, KeyEventArgs e)
        {

            if (sourcename != "--Select--" && sourcename != "")
            {
                DestinationCharacter = destinationcharacter.Text;
                // Exactly three letters starts a lookup; any other length locks the steps that
                // depend on the destination list.
                if (DestinationCharacter.Length == 3)
                {
                    // Same pair the TextChanged handler attaches; the IsBusy check keeps only one
                    // lookup running at a time.
                    trainTicketBackGround.DoWork += new DoWorkEventHandler(trainTicketDestinationCharacterDoWork);
                    trainTicketBackGround.RunWorkerCompleted += new RunWorkerCompletedEventHandler(trainTicketDestinationCharacter);
                    if (!trainTicketBackGround.IsBusy)
                        trainTicketBackGround.RunWorkerAsync();
                }
                else
                {
                    destinationComboBox.IsHitTestVisible = false;
                    traintrainpassenger.IsHitTestVisible = false;
                    SelectTrainComboBox.IsHitTestVisible = false;
                    trainClassComboBox.IsHitTestVisible = false;
                    phoneNumberTextBox.IsHitTestVisible = false;
                    passengerAgeTextBox.IsHitTestVisible = false;
                    train_submite.IsHitTestVisible = false;
                }

            }
            else
            {
                // No source chosen, so the typed prefix is discarded before the warning.
                destinationcharacter.Text = null;
                DestinationCharacter = "";
                MessageBox.Show("Please Select Source Name First", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                destinationcharacter.IsHitTestVisible = false;
                destinationComboBox.IsHitTestVisible = false;
                traintrainpassenger.IsHitTestVisible = false;
                SelectTrainComboBox.IsHitTestVisible = false;
                trainClassComboBox.IsHitTestVisible = false;
                phoneNumberTextBox.IsHitTestVisible = false;
                passengerAgeTextBox.IsHitTestVisible = false;
                train_submite.IsHitTestVisible = false;
            }

        }

        /// <summary>
        /// Keeps the prefix to English letters and spaces and starts the destination lookup at
        /// three characters.
        /// </summary>
        private void trainTicketcharacter_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Any character outside letters and space triggers the warning.
                if (Regex.IsMatch(destinationcharacter.Text, "[^a-zA-Z ]"))
                {
                    MessageBox.Show("Please enter only English Character.");
                    // Drops every such character wherever it stands. Setting Text raises
                    // TextChanged again, so the check reruns on the cleaned text.
                    destinationcharacter.Text = Regex.Replace(destinationcharacter.Text, "[^a-zA-Z ]", "");
                }
                else
                {
                    // Clean text: store it and decide on the lookup by length.
                    DestinationCharacter = destinationcharacter.Text;
                    // A fourth character gives length 4, locks later steps and starts nothing;
                    // deleting back to three starts a new lookup.
                    if (DestinationCharacter.Length == 3)
                    {
                        trainTicketBackGround.DoWork += new DoWorkEventHandler(trainTicketDestinationCharacterDoWork);
                        trainTicketBackGround.RunWorkerCompleted += new RunWorkerCompletedEventHandler(trainTicketDestinationCharacter);
                        if (!trainTicketBackGround.IsBusy)
                            trainTicketBackGround.RunWorkerAsync();

                    }
                    else
                    {
                        destinationComboBox.IsHitTestVisible = false;
                        traintrainpassenger.IsHitTestVisible = false;
                        SelectTrainComboBox.IsHitTestVisible = false;
                        trainClassComboBox.IsHitTestVisible = false;
                        phoneNumberTextBox.IsHitTestVisible = false;
                        passengerAgeTextBox.IsHitTestVisible = false;
                        train_submite.IsHitTestVisible = false;
                    }

                }
            }
            catch (Exception error)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(error.Message);
                }));
            }
        }

        /// <summary>
        /// Detaches the destination pair from the shared worker after the run.
        /// </summary>
        void trainTicketDestinationCharacter(object sender, RunWorkerCompletedEventArgs e)
        {
            this.trainTicketBackGround.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.trainTicketDestinationCharacterDoWork);
            this.trainTicketBackGround.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.trainTicketDestinationCharacter);
            this.trainTicketBackGround.WorkerSupportsCancellation = true;
            this.trainTicketBackGround.CancelAsync();
            this.trainTicketBackGround.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Fetches destinations for the source and prefix, and from the same reply the passenger
        /// types.
        /// </summary>
        public void trainTicketDestinationCharacterDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = true;
                    trainticketBox.IsEnabled = false;
                }));
                // destination_list request with the source id and the three-letter prefix.
                String url = "https://www.ticket-gateway.example/partner_services/train.php?" +
                    "imei_no=" + EncodeQueryValue(username) + "&pin_code=" + EncodeQueryValue(password) + "&mode=destination_list&" +
                    "source_code=" + EncodeQueryValue(sourceid) + "&destination=" + EncodeQueryValue(DestinationCharacter) + "";
                String postData = "";
                String urlOutput = PostForm(url, postData);

                if (urlOutput != "")
                {
                    String[] urlOutputArray = urlOutput.Split('@');
                    if (urlOutputArray[0].Trim() == "200")
                    {


                        // First block: status, count n, n id/name destination pairs, as in the
                        // source list.
                        int destinationCounts = Convert.ToInt32(urlOutputArray[1]);
                        List<RootObjecttrainTicketDestination> ListData = new List<RootObjecttrainTicketDestination>();
                        List<RootObjecttrainTicketpassenger> passengerListData = new List<RootObjecttrainTicketpassenger>();
                        ListData.Add(new RootObjecttrainTicketDestination { companyId = "", companyName = "--Select--" });
                        // The passenger list gets its own "--Select--" placeholder with an empty
                        // value.
                        passengerListData.Add(new RootObjecttrainTicketpassenger { passengerinfoid = "", passengerinfotype = "--Select--" });

                        for (int i = 1; i <= destinationCounts; i++)
                        {
                            object DestinationId = urlOutputArray[2 + 2 * (i - 1)];
                            object DestinationName = urlOutputArray[3 + 2 * (i - 1)];
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                ListData.Add(new RootObjecttrainTicketDestination { companyId = DestinationId, companyName = DestinationName });
                                destinationComboBox.IsHitTestVisible = true;
                            }));
                        }
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            destinationComboBox.ItemsSource = ListData;
                            destinationComboBox.DisplayMemberPath = "companyName";
                            destinationComboBox.SelectedValuePath = "companyId";
                            destinationComboBox.SelectedIndex = 0;
                        }));
                        // Second status follows the pairs: with n=2 the pairs fill 2..5, so the
                        // status is at 6 and the passenger count at 7.
                        int position_status = destinationCounts * 2 + 2;
                        // Trimmed like the first status.
                        if (urlOutputArray[position_status].Trim() == "200")
                        {
                            int passengerCount_position = position_status + 1;
                            // Passenger entries are triples after this count: id, type name,
                            // number.
                            int passengerCount = Convert.ToInt32(urlOutputArray[passengerCount_position]);

                            for (int i = 1; i <= passengerCount; i++)
                            {
                                // These three bases do not change per pass; the offset 3*(i-1)
                                // selects the triple.
                                int passengerinfostart_point = Convert.ToInt32(passengerCount_position + 1);
                                int passengerinfotypestart_point = Convert.ToInt32(passengerCount_position + 2);
                                int passengerinfonumberstart_point = Convert.ToInt32(passengerCount_position + 3);

                                // Joins id and number with '@' so one selected value carries both;
                                // with n=1, triple 1 reads 6, 7 and 8, so "P@Adult@1" at those
                                // indices gives value "P@1" shown as "Adult".
                                object passengerinfoid = urlOutputArray[passengerinfostart_point + 3 * (i - 1)] + '@' + urlOutputArray[passengerinfonumberstart_point + 3 * (i - 1)];
                                object passengerinfotype = urlOutputArray[passengerinfotypestart_point + 3 * (i - 1)];
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    passengerListData.Add(new RootObjecttrainTicketpassenger { passengerinfoid = passengerinfoid, passengerinfotype = passengerinfotype });

                                }));
                            }
                            // Bound after the loop; the combo shows the type name and yields the
                            // joined "id@number".
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                traintrainpassenger.ItemsSource = passengerListData;
                                traintrainpassenger.DisplayMemberPath = "passengerinfotype";
                                traintrainpassenger.SelectedValuePath = "passengerinfoid";
                                traintrainpassenger.SelectedIndex = 0;

                            }));
                        }
                        else
                        {
                            // Second status not "200": the next field holds the message, then
                            // trainTicketfrom is closed.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                this.PanelLoading = false;
                                String status = urlOutputArray[position_status + 1].Trim();
                                MessageBox.Show(status, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                trainTicketfrom.Close();
                            }));
                        }
                    }
                    else
                    {
                        // First status not "200": the second field holds the message.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.PanelLoading = false;
                            String status = urlOutputArray[1].Trim();
                            MessageBox.Show(status, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            trainTicketfrom.Close();
                        }));
                    }
                }
                else
                {
                    // Empty reply: technical error, then trainTicketfrom is closed.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.PanelLoading = false;
                        MessageBox.Show("Technical error. Please try again later", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        trainTicketfrom.Close();
                    }));

                }

            }
            catch (Exception error)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                }));
                MessageBox.Show(error.Message);
            }
            // Runs after the try and the catch, so the panel and input box are restored on both
            // paths.
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.PanelLoading = false;
                trainticketBox.IsEnabled = true;
            }));
        }

        /// <summary>
        /// Records the destination and opens passenger selection when a real destination, with a
        /// non-empty id, was chosen.
        /// </summary>
        private void destinationComboBox_DropDownClosed(object sender, EventArgs e)
        {
            trainTicketdestinationName = destinationComboBox.Text.ToString();
            trainTicketdestinationId = destinationComboBox.SelectedValue.ToString();
            PanelLoading = true;
            if (trainTicketdestinationId != "")
            {
                traintrainpassenger.IsHitTestVisible = true;
                PanelLoading = false;
            }
            else
            {
                MessageBox.Show("Please Select Destination Name First", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                traintrainpassenger.IsHitTestVisible = false;
                passengerAgeTextBox.IsHitTestVisible = false;
                train_submite.IsHitTestVisible = false;
                PanelLoading = false;
            }


        }

        /// <summary>
        /// Splits the passenger value, shows the age box only for number "1", and starts the
        /// train-list lookup.
        /// </summary>
        private void traintrainpassenger_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                trainTicketpassengerName = traintrainpassenger.Text.ToString();
                trainTicketpassengerIddata = traintrainpassenger.SelectedValue.ToString();
                if (trainTicketpassengerName != "--Select--" && trainTicketpassengerName != "")
                {
                    // "id@number" splits into two parts; a value with no '@' makes the index 1
                    // read throw, which the catch reports.
                    String[] passengerData = trainTicketpassengerIddata.Split('@');
                    trainTicketpassengerId = passengerData[0];
                    trainTicketpassengerInfonumber = passengerData[1];
                    // "1" needs an age, so the box and label are shown; other numbers hide and
                    // clear them.
                    if (trainTicketpassengerInfonumber == "1")
                    {
                        passengerAgeTextBox.Visibility = Visibility.Visible;
                        passengerAgeLabel.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        // Clearing the age keeps a value typed for an earlier passenger type from
                        // being sent.
                        passengerAgeTextBox.Text = "";
                        passengerAgeTextBox.Visibility = Visibility.Hidden;
                        passengerAgeLabel.Visibility = Visibility.Hidden;
                        // A phone already at 11 digits means nothing else is missing, so submit
                        // opens at once.
                        if (passengerPhoneNumber.Length == 11)
                        {

                            train_submite.IsHitTestVisible = true;
                        }
                    }
                    // The train lookup needs source, prefix and destination, all set by earlier
                    // steps.
                    trainTicketBackGround.DoWork += new DoWorkEventHandler(trainNameDoWork);
                    trainTicketBackGround.RunWorkerCompleted += new RunWorkerCompletedEventHandler(trainNameRunWorkerCompleted);
                    if (!trainTicketBackGround.IsBusy)
                        trainTicketBackGround.RunWorkerAsync();
                }
                else
                {
                    // Placeholder chosen: lock age and submit until a real passenger type is
                    // picked.
                    MessageBox.Show("Please Select passenger", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    traintrainpassenger.IsHitTestVisible = true;
                    traintrainpassenger.Focus();
                    passengerAgeTextBox.IsHitTestVisible = false;
                    passengerAgeTextBox.Text = null;
                    passengerAgeTextBox.Visibility = Visibility.Hidden;
                    passengerAgeLabel.Visibility = Visibility.Hidden;
                    train_submite.IsHitTestVisible = false;
                }

            }
            catch (Exception error)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(error.Message);
                }));
            }

        }

        /// <summary>
        /// Backspace refreshes the stored age; an empty age locks submit.
        /// </summary>
        private void passengerAgeTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                passengerAge = passengerAgeTextBox.Text;
            }
            if (passengerAge == "")
            {
                train_submite.IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// Keeps the age to digits and opens submit only for exactly two digits.
        /// </summary>
        private void passengerAgeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(passengerAgeTextBox.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    // Removes every non-digit; setting Text raises this handler again on the
                    // cleaned text.
                    passengerAgeTextBox.Text = Regex.Replace(passengerAgeTextBox.Text, "[^0-9]", "");
                }
                else
                {
                    passengerAge = passengerAgeTextBox.Text;
                    // "25" opens submit; "5" or "125" keep it closed.
                    if (passengerAge.Length == 2)
                    {
                        train_submite.IsHitTestVisible = true;
                    }
                    else
                    {
                        train_submite.IsHitTestVisible = false;
                    }
                }
            }
            catch (Exception error)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(error.Message);
                }));
            }
        }

        /// <summary>
        /// Guards the age box against typing before a passenger type is chosen, and against ages
        /// longer than two digits.
        /// </summary>
        private void passengerAgeTextBox_KeyDown(object sender, KeyEventArgs e)
        {

            if (trainTicketpassengerName != "--Select--" && trainTicketpassengerName != "")
            {

                // KeyDown runs before the key lands, so an age still being typed has fewer than two
                // digits here; only a longer one resets the later steps.
                passengerAge = passengerAgeTextBox.Text;
                int totalValues = passengerAge.Count();
                if (passengerAge.Length <= 2)
                {
                }
                else
                {
                    train_submite.IsHitTestVisible = false;
                    SelectTrainComboBox.IsHitTestVisible = false;
                    trainClassComboBox.IsHitTestVisible = false;
                    phoneNumberTextBox.Text = null;
                    phoneNumberTextBox.IsHitTestVisible = false;
                }
            }
            else
            {
                MessageBox.Show("Please Select passenger First", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                passengerAgeTextBox.IsHitTestVisible = false;
                train_submite.IsHitTestVisible = false;
                traintrainpassenger.Focus();
                train_submite.IsHitTestVisible = false;
                SelectTrainComboBox.IsHitTestVisible = false;
                trainClassComboBox.IsHitTestVisible = false;
                phoneNumberTextBox.Text = null;
                phoneNumberTextBox.IsHitTestVisible = false;
            }

        }

        /// <summary>
        /// Detaches the train-list pair from the shared worker after the run.
        /// </summary>
        void trainNameRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.trainTicketBackGround.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.trainNameDoWork);
            this.trainTicketBackGround.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.trainNameRunWorkerCompleted);
            this.trainTicketBackGround.WorkerSupportsCancellation = true;
            this.trainTicketBackGround.CancelAsync();
            this.trainTicketBackGround.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Fetches the trains and their classes for the chosen route in one reply.
        /// </summary>
        public void trainNameDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = true;
                    trainticketBox.IsEnabled = false;
                }));
                // train_list request with source id, prefix and destination id.
                String url = "https://www.ticket-gateway.example//partner_services/train.php?" +
                     "imei_no=" + EncodeQueryValue(username) + "&pin_code=" + EncodeQueryValue(password) + "&mode=train_list&source_code=" + EncodeQueryValue(sourceid) + "" +
                     "&destination=" + EncodeQueryValue(DestinationCharacter) + "&destination_code=" + EncodeQueryValue(trainTicketdestinationId) + "";
                String postData = "";
                String urlOutput = PostForm(url, postData);

                if (urlOutput != "")
                {
                    String[] urlOutputArray = urlOutput.Split('@');

                    if (urlOutputArray[0].Trim() == "200")
                    {


                        // First block: status, count n, then n train id/name pairs.
                        int trainCounts = Convert.ToInt32(urlOutputArray[1]);
                        List<RootObjecttrainTicketDestination> trainListData = new List<RootObjecttrainTicketDestination>();
                        List<RootObjecttrainTicketpassenger> classListData = new List<RootObjecttrainTicketpassenger>();
                        trainListData.Add(new RootObjecttrainTicketDestination { companyId = "", companyName = "--Select--" });
                        classListData.Add(new RootObjecttrainTicketpassenger { passengerinfoid = "", passengerinfotype = "--Select--" });

                        for (int i = 1; i <= trainCounts; i++)
                        {
                            object trainId = urlOutputArray[2 + 2 * (i - 1)];
                            object trainName = urlOutputArray[3 + 2 * (i - 1)];
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                trainListData.Add(new RootObjecttrainTicketDestination { companyId = trainId, companyName = trainName });
                                SelectTrainComboBox.IsHitTestVisible = true;
                            }));
                        }
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            SelectTrainComboBox.ItemsSource = trainListData;
                            SelectTrainComboBox.DisplayMemberPath = "companyName";
                            SelectTrainComboBox.SelectedValuePath = "companyId";
                            SelectTrainComboBox.SelectedIndex = 0;
                        }));
                        // Class status follows the train pairs: with n=1 the pair is at 2 and 3,
                        // the status at 4, class count at 5, class pairs from 6.
                        int trainclassstatusposition = trainCounts * 2 + 2;
                        // Compared without Trim, so this status must be exactly "200".
                        if (urlOutputArray[trainclassstatusposition] == "200")
                        {
                            int trainclasscount = Convert.ToInt32(urlOutputArray[trainclassstatusposition + 1]);
                            // These hold array positions of the first class id and name, not ids
                            // themselves.
                            int trainClassId = trainclassstatusposition + 2;
                            int trainClassName = trainclassstatusposition + 3;

                            for (int i = 1; i <= trainclasscount; i++)
                            {
                                // Class pair i is at trainClassId+2(i-1) and
                                // trainClassName+2(i-1); with the base at 6 pair 2 reads 8 and 9.
                                object classid = urlOutputArray[trainClassId + 2 * (i - 1)];
                                object classname = urlOutputArray[trainClassName + 2 * (i - 1)];

                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    classListData.Add(new RootObjecttrainTicketpassenger { passengerinfoid = classid, passengerinfotype = classname });
                                }));
                            }
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                trainClassComboBox.ItemsSource = classListData;
                                trainClassComboBox.DisplayMemberPath = "passengerinfotype";
                                trainClassComboBox.SelectedValuePath = "passengerinfoid";
                                trainClassComboBox.SelectedIndex = 0;
                            }));
                        }
                        else
                        {
                            // Class status not "200": the following field holds the message.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                this.PanelLoading = false;
                                String status = urlOutputArray[trainclassstatusposition + 1].Trim();
                                MessageBox.Show(status, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                trainTicketfrom.Close();
                            }));
                        }

                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.PanelLoading = false;
                            String status = urlOutputArray[1].Trim();
                            MessageBox.Show(status, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            trainTicketfrom.Close();
                        }));
                    }
                }
            }
            catch (Exception error)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                }));
                MessageBox.Show(error.Message);
            }
            // Runs after the try and the catch, restoring the panel and input box on both paths.
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.PanelLoading = false;
                trainticketBox.IsEnabled = true;
            }));
        }

        /// <summary>
        /// Records the train and opens class selection; the placeholder locks class, phone and
        /// submit.
        /// </summary>
        private void SelectTrainComboBox_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                trainName = SelectTrainComboBox.Text.ToString();
                // Null when nothing is selected; ToString then throws and the catch reports it.
                trainIddata = SelectTrainComboBox.SelectedValue.ToString();
                if (trainName != "--Select--" && trainName != "")
                {
                    trainClassComboBox.IsHitTestVisible = true;
                }
                else
                {
                    MessageBox.Show("Please Select Train", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    SelectTrainComboBox.IsHitTestVisible = true;
                    SelectTrainComboBox.Focus();
                    trainClassComboBox.IsHitTestVisible = false;
                    phoneNumberTextBox.Text = null;
                    phoneNumberTextBox.IsHitTestVisible = false;
                    train_submite.IsHitTestVisible = false;
                }
            }
            catch (Exception error)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(error.Message);
                }));
            }
        }

        /// <summary>
        /// Records the class and opens the phone box; the placeholder clears the phone and locks
        /// submit.
        /// </summary>
        private void trainClassComboBox_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                classname = trainClassComboBox.Text.ToString();
                classid = trainClassComboBox.SelectedValue.ToString();
                if (classname != "--Select--" && classname != "")
                {
                    phoneNumberTextBox.IsHitTestVisible = true;
                }
                else
                {
                    MessageBox.Show("Please Select Train Class", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    trainClassComboBox.IsHitTestVisible = true;
                    trainClassComboBox.Focus();
                    phoneNumberTextBox.IsHitTestVisible = false;
                    phoneNumberTextBox.Text = null;
                    train_submite.IsHitTestVisible = false;
                }
            }
            catch (Exception error)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(error.Message);
                }));
            }
        }

        /// <summary>
        /// Keeps the phone to digits and, at exactly 11 digits, opens the age box or submit
        /// depending on passenger number.
        /// </summary>
        private void phoneNumberTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(phoneNumberTextBox.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    // Removes every non-digit. Setting Text raises this handler again, which
                    // re-checks the cleaned text.
                    phoneNumberTextBox.Text = Regex.Replace(phoneNumberTextBox.Text, "[^0-9]", "");
                }
                else
                {
                    // Digits only here, so the length check counts digits.
                    passengerPhoneNumber = phoneNumberTextBox.Text;
                    if (passengerPhoneNumber.Length == 11)
                    {
                        // Number "1" still needs a two-digit age, which the age handler uses to
                        // open submit.
                        if (trainTicketpassengerInfonumber == "1")
                        {
                            passengerAgeTextBox.IsHitTestVisible = true;
                        }
                        else
                        {
                            train_submite.IsHitTestVisible = true;
                            passengerAgeTextBox.Text = "";
                        }
                    }
                    else
                    {
                        // Fewer or more than 11 digits locks submit and age entry.
                        train_submite.IsHitTestVisible = false;
                        passengerAgeTextBox.IsHitTestVisible = false;
                    }
                }
            }
            catch (Exception error)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(error.Message);
                }));
            }
        }

        /// <summary>
        /// Requests the price quote once every earlier choice is present.
        /// </summary>
        private void train_submite_Click(object sender, RoutedEventArgs e)
        {

            // Each listed field must be non-empty; a missing one shows "Insufficient Input" and
            // sends nothing.
            if (date != "" && sourcename != "" && sourceid != "" && DestinationCharacter != ""
                && trainTicketdestinationName != "" && trainTicketdestinationId != "" && trainTicketpassengerName != ""
                && trainTicketpassengerInfonumber != "" && trainTicketpassengerId != "" && passengerPhoneNumber != "" && classid != "" && trainIddata != "")
            {
                // Hiding submit stops a second quote request; the exception path shows it again so
                // the user can retry.
                train_submite.Visibility = Visibility.Hidden;
                trainTicketBackGround.DoWork += new DoWorkEventHandler(trainSearchDoWork);
                trainTicketBackGround.RunWorkerCompleted += new RunWorkerCompletedEventHandler(trainSearchRunWorkerCompleted);
                if (!trainTicketBackGround.IsBusy)
                    trainTicketBackGround.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show("Insufficient Input", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Detaches the quote pair from the shared worker after the run.
        /// </summary>
        void trainSearchRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.trainTicketBackGround.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.trainSearchDoWork);
            this.trainTicketBackGround.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.trainSearchRunWorkerCompleted);
            this.trainTicketBackGround.WorkerSupportsCancellation = true;
            this.trainTicketBackGround.CancelAsync();
            this.trainTicketBackGround.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Requests the price for the full booking and shows it with Buy and Cancel, or shows the
        /// server's message with Cancel only.
        /// </summary>
        public void trainSearchDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = true;
                    trainticketBox.IsEnabled = false;
                }));
                // cost_info request carrying every choice, including names as well as ids, the
                // phone, the day, the seat number and the age.
                String url = "https://www.ticket-gateway.example//partner_services/train.php?" +
                    "imei_no=" + EncodeQueryValue(username) + "&pin_code=" + EncodeQueryValue(password) + "&mode=cost_info&source_code=" + EncodeQueryValue(sourceid) + "&" +
                    "destination_code=" + EncodeQueryValue(trainTicketdestinationId) + "&train_code=" + EncodeQueryValue(trainIddata) + "&class_code=" + EncodeQueryValue(classid) + "" +
                    "&passanger_code=" + EncodeQueryValue(trainTicketpassengerId) + "&journey_date=" + EncodeQueryValue(date) + "&passenger_phone=" + EncodeQueryValue(passengerPhoneNumber) + "" +
                    "&source_name=" + EncodeQueryValue(sourcename) + "&destination_name=" + EncodeQueryValue(trainTicketdestinationName) + "&train_name=" + EncodeQueryValue(trainName) + "&number_of_seat=" + EncodeQueryValue(trainTicketpassengerInfonumber) + "" +
                    "&age=" + EncodeQueryValue(passengerAge) + "" + "&train_class_name=" + EncodeQueryValue(classname) + "";
                String postData = "";
                String urlOutput = PostForm(url, postData);

                if (urlOutput != "")
                {
                    String[] urlOutputArray = urlOutput.Split('@');


                    // Success layout is status, transaction id, amount: "200@T9@350" gives trxId
                    // "T9" and amount "350".
                    if (urlOutputArray[0].Trim() == "200")
                    {

                        this.Dispatcher.Invoke(new Action(() =>
                        {

                            amountTextBox.Visibility = Visibility.Visible;
                            TicketPriceLabel.Visibility = Visibility.Visible;
                            amountTextBox.Text = urlOutputArray[2].Trim();
                            // Stored for the purchase step, which sends only this id.
                            trxId = urlOutputArray[1].Trim();
                            CencelButton.Visibility = Visibility.Visible;
                            BuyTicketButton.Visibility = Visibility.Visible;
                            CencelButton.IsHitTestVisible = true;
                            BuyTicketButton.IsHitTestVisible = true;
                        }));

                    }
                    else
                    {
                        // Failure leaves the second field as the message shown in messageTextBox;
                        // only Cancel is offered.
                        this.Dispatcher.Invoke(new Action(() =>
                        {

                            errorMessagelabel.Visibility = Visibility.Visible;
                            messageTextBox.Visibility = Visibility.Visible;
                            messageTextBox.Text = urlOutputArray[1].Trim();
                            CencelButton.Visibility = Visibility.Visible;
                            CencelButton.IsHitTestVisible = true;

                        }));
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.PanelLoading = false;
                        MessageBox.Show("Technical error. Please try again later", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        trainTicketfrom.Close();
                    }));
                }
                // Reached after each non-exception branch, restoring the panel and input box.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                    trainticketBox.IsEnabled = true;
                }));
            }
            catch (Exception error)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                    trainticketBox.IsEnabled = true;
                    // Submit becomes visible again so another quote can be requested.
                    train_submite.Visibility = Visibility.Visible;
                }));
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// Closes trainTicketfrom without purchasing.
        /// </summary>
        private void CencelButton_Click(object sender, RoutedEventArgs e)
        {
            trainTicketfrom.Close();
        }

        /// <summary>
        /// Starts the purchase only when a quote returned a transaction id.
        /// </summary>
        private void BuyTicketButton_Click(object sender, RoutedEventArgs e)
        {
            // trxId is set only by a successful cost_info reply.
            if (trxId != "")
            {
                trainTicketBackGround.DoWork += new DoWorkEventHandler(buyTrainTicketDoWork);
                trainTicketBackGround.RunWorkerCompleted += new RunWorkerCompletedEventHandler(buyTrainTicketRunWorkerCompleted);
                if (!trainTicketBackGround.IsBusy)
                    trainTicketBackGround.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show("Transaction Not Found, Please Try Again");
            }




        }

        /// <summary>
        /// Detaches the purchase pair from the shared worker after the run.
        /// </summary>
        void buyTrainTicketRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.trainTicketBackGround.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.buyTrainTicketDoWork);
            this.trainTicketBackGround.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.buyTrainTicketRunWorkerCompleted);
            this.trainTicketBackGround.WorkerSupportsCancellation = true;
            this.trainTicketBackGround.CancelAsync();
            this.trainTicketBackGround.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Confirms the quoted transaction and, on success, opens the result window on its own UI
        /// thread.
        /// </summary>
        public void buyTrainTicketDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = true;
                    trainticketBox.IsEnabled = false;
                }));
                // purchase_ticket request with the transaction id from the quote.
                String url = "https://www.ticket-gateway.example/partner_services/train.php?" +
                    "imei_no=" + EncodeQueryValue(username) + "&pin_code=" + EncodeQueryValue(password) + "&mode=purchase_ticket&" +
                    "id=" + EncodeQueryValue(trxId) + "";
                String postData = "";
                String urlOutput = PostForm(url, postData);

                if (urlOutput != "")
                {
                    String[] urlOutputArray = urlOutput.Split('@');
                    // On success the whole split reply goes to the result window.
                    if (urlOutputArray[0].Trim() == "200")
                    {

                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            trainTicketfrom.Close();
                        }));
                        // The new window gets its own thread and dispatcher so it does not depend
                        // on the thread whose window is being closed.
                        Thread NewWindowThread = new Thread(new ThreadStart(() =>
                        {
                            successfulTrainTicket window = new successfulTrainTicket(urlOutputArray);
                            window.Show();
                            // Runs the message loop for the new window; the thread stays in this
                            // call while that loop runs.
                            System.Windows.Threading.Dispatcher.Run();
                        }));
                        // WPF windows must be created on an STA thread.
                        NewWindowThread.SetApartmentState(ApartmentState.STA);
                        // A background thread does not by itself keep the process alive.
                        NewWindowThread.IsBackground = true;
                        NewWindowThread.Start();
                    }
                    else
                    {
                        // Purchase refused: the second field holds the message, then
                        // trainTicketfrom is closed.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            String status = urlOutputArray[1].Trim();
                            MessageBox.Show(status, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            trainTicketfrom.Close();
                        }));
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        this.PanelLoading = false;
                        MessageBox.Show("Technical error. Please try again later", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        trainTicketfrom.Close();
                    }));

                }
                // Each branch above has called trainTicketfrom.Close(), so only the loading flag
                // is cleared and trainticketBox stays disabled.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                }));
            }
            catch (Exception error)
            {
                // Exceptions restore the panel and input box and show the exception text.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                    trainticketBox.IsEnabled = true;
                }));
                MessageBox.Show(error.Message);
            }
        }
    }
}
