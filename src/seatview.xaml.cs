/*
 * Shows a bus seat map from an '@'-separated server reply passed in by the caller, lets the user
 * tick seats, pick a boarding point and enter a name and mobile number, then books the seats with
 * two HTTP requests. The constructor stores the trip and account values, splits the seat reply
 * into a field, starts a background worker that fills the boarding-point list, and builds three
 * seat lists for binding. The check and uncheck handlers keep parallel comma-separated strings of
 * seat names, seat IDs and fares, plus an integer total, which the confirm step sends to the
 * server. Both workers reach UI elements only through Dispatcher.Invoke and drive the loading
 * overlay through PanelLoading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;
using System.IO;
using Microsoft.Win32;
using System.Security.Principal;

namespace Nortevo
{
    /// <summary>
    /// Interaction logic for seatview.xaml
    /// </summary>
    public partial class seatview : System.Windows.Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Fields of the seat reply: [1] is the seat count, then one triple per seat, so seat i
        /// (1-based) has its ID at 2+3(i-1), name at 3+3(i-1) and fare at 4+3(i-1).
        /// </summary>
        string[] urlOutputArray;
        /// <summary>
        /// Bound row for the seat lists; TheList fills only TheText/TheValue, TheList1 only the
        /// ...1 pair and TheList2 only the ...2 pair.
        /// </summary>
        public class SeatItem
        {
            public string TheText { get; set; }
            public int TheValue { get; set; }
            public int Thefair { get; set; }

            public string TheText1 { get; set; }
            public int TheValue1 { get; set; }
            public int Thefair1 { get; set; }

            public string TheText2 { get; set; }
            public int TheValue2 { get; set; }
            public int Thefair2 { get; set; }

            public int seatname { get; set; }
            public int seattotalamount { get; set; }

        }

        /// <summary>
        /// Seats 1 to 10; 11 to 20 go in TheList1 and 21 to 30 in TheList2, so seats past 30 are
        /// not listed.
        /// </summary>
        public ObservableCollection<SeatItem> TheList { get; set; }
        public ObservableCollection<SeatItem> TheList1 { get; set; }
        public ObservableCollection<SeatItem> TheList2 { get; set; }

        /// <summary>
        /// Running total of the selected seats' fares, each fare rounded to a whole number before
        /// it is added or subtracted.
        /// </summary>
        int seatfair = 0;
        int tfair = 0;
        /// <summary>
        /// Starts at 1 and is sent as no_of_seat, so one selected seat and no selected seat both
        /// count as 1.
        /// </summary>
        int seatCount = 1;

        System.ComponentModel.RunWorkerCompletedEventArgs e;
        object sender;
        /// <summary>
        /// Comma-separated names of the selected seats, null when none is selected; seatid and
        /// seatfairurl hold the matching IDs and raw fare strings in the same order.
        /// </summary>
        string seatdata;
        string appusername;
        string userpassword;
        string userid;
        string bussky;
        string optionid;
        string source;
        string destination;
        string trxid;
        string seadname;
        string seatfairurl;
        string seatid;


        /// <summary>
        /// The seat reply must be split before CreateCheckBoxList, which reads urlOutputArray, and
        /// InitializeComponent must run first so the worker can later reach the named controls.
        /// </summary>
        public seatview(string urlOutput2, string username, string password, string id, string sky, string busoptiontimeid, string sourcename, string selectdestinationname, string trx_id)
        {
            seatdata = urlOutput2;
            appusername = username;
            userpassword = password;
            userid = id;
            bussky = sky;
            optionid = busoptiontimeid;
            source = sourcename;
            destination = selectdestinationname;
            trxid = trx_id;
            urlOutputArray = urlOutput2.Split('@');
            InitializeComponent();
            // Starts the boarding-point download in the background; the window keeps building
            // while it runs.
            BoardingPointwork(sender, e);
           CreateCheckBoxList();
        }

        /// <summary>
        /// Sends a form-encoded POST and returns the whole response body as text. With the empty
        /// body that callers pass, all parameters travel in the query string. A failing HTTP status
        /// makes GetResponse throw a WebException, which the callers' catch blocks handle.
        /// </summary>
        public string PostForm(string url, string postdata)
        {
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";

            byte[] data = Encoding.UTF8.GetBytes(postdata);
            using (System.IO.Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);

            using (WebResponse response = request.GetResponse())
            using (System.IO.Stream dataStream = response.GetResponseStream())
            using (var reader = new StreamReader(dataStream))
            {
                return reader.ReadToEnd();
            }
        }

        #region Changed Panel Properties

        // Declare the loading panel's property
        private bool _panelLoading = false;
        /// <summary>
        /// Default overlay text shown while PanelLoading is true.
        /// </summary>
        private string _panelMainMessage = "Processing .....";
        private string _panelSubMessage = "";

        /// <summary>
        /// Bound flag for the loading overlay; the setter always raises PropertyChanged so the
        /// overlay follows every assignment, including ones made through Dispatcher.Invoke from the
        /// workers.
        /// </summary>
        public bool PanelLoading
        {
            get
            {
                return _panelLoading;
            }
            set
            {
                _panelLoading = value;
                RaisePropertyChanged("PanelLoading");
            }
        }

        public string PanelMainMessage
        {
            get
            {
                return _panelMainMessage;
            }
            set
            {
                _panelMainMessage = value;
                RaisePropertyChanged("PanelMainMessage");
            }
        }

        public string PanelSubMessage
        {
            get
            {
                return _panelSubMessage;
            }
            set
            {
                _panelSubMessage = value;
                RaisePropertyChanged("PanelSubMessage");
            }
        }

        #endregion

        #region ICommand Panel Properties

        // ICommand Properties
        public ICommand PanelCloseCommand
        {
            get
            {
                // Each getter builds a new command object wrapping a lambda; this one and
                // HidePanelCommand both hide the overlay.
                return new DelegateCommand(() => PanelLoading = false);
            }
        }

        public ICommand ShowPanelCommand
        {
            get
            {
                return new DelegateCommand(() => PanelLoading = true);
            }
        }

        public ICommand HidePanelCommand
        {
            get
            {
                return new DelegateCommand(() => PanelLoading = false);
            }
        }

        public ICommand ChangeSubMessageCommand
        {
            get
            {
                // Puts the current local time into the overlay's sub-message.
                return new DelegateCommand(() => PanelSubMessage = string.Format("Message: {0}", DateTime.Now));
            }
        }

        #endregion


        #region Event Handlers [INotifyPropertyChanged Members]

        public event PropertyChangedEventHandler PropertyChanged;

        // Raise PropertyChanged Event to update the variables has changed from the code behind
        protected void RaisePropertyChanged(string propertyName)
        {
            // Skipped when nothing has subscribed, which is the case until the window's bindings
            // attach.
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
        /// <summary>
        /// Keeps the mobile number box to digits plus a set of navigation and modifier keys.
        /// </summary>
        private void txt_msisdn_number_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Once the box holds more than 14 characters every key is swallowed, Delete and the
            // arrows included.
            if (mobileTextBox.Text.Length > 14)
            {
                e.Handled = true;
            }
            else
            {

                // Only listed keys reach the box; Backspace is not listed, so it is blocked as
                // well.
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) ||
                (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||
                (e.Key == Key.Escape) ||
                (e.Key == Key.Tab) ||
                (e.Key == Key.Capital) ||
                (e.Key == Key.LeftShift) ||
                (e.Key == Key.LeftCtrl) ||
                (e.Key == Key.LWin) ||
                (e.Key == Key.LeftAlt) ||
                (e.Key == Key.RightAlt) ||
                (e.Key == Key.RightCtrl) ||
                (e.Key == Key.RightShift) ||
                (e.Key == Key.Left) ||
                (e.Key == Key.Up) ||
                (e.Key == Key.Down) ||
                (e.Key == Key.Right) ||
                (e.Key == Key.Return) ||
                (e.Key == Key.Delete) ||
                (e.Key == Key.System)
               )
                {
                    //do nothing
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Runs BoardingPointapicall off the UI thread; it is wired by BoardingPointwork and
        /// unwired when it completes.
        /// </summary>
        private readonly BackgroundWorker BoardingPoint = new BackgroundWorker();
        /// <summary>
        /// Runs on a worker thread, so every change to controls or PanelLoading goes through
        /// Dispatcher.Invoke. The reply is '@'-separated: [0] status, [1] count of boarding points,
        /// then four fields per point.
        /// </summary>
        public void BoardingPointapicall(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = true;
                }));

                // Every value is joined into the query string without escaping.
                string bordingpointurl = "https://www.ticketing.example/final/BdTickets/BdBusTicket.php?imei=" + appusername + "&pin=" + userpassword + "&trx_id=" + trxid + "&option_id=" + optionid + "&fromname=" + source + "&toname=" + destination + "&securityKey=" + bussky + "&mode=boardingpoints";
                string postdata = "";
                string urlOutput = PostForm(bordingpointurl, postdata);
                if (urlOutput != "")
                {
                    // This local array shadows the field, so the seat data the checkbox handlers
                    // read is left untouched.
                    string[] urlOutputArray = urlOutput.Split('@');
                    // Any status other than "200" is an error reply whose text sits in field [1].
                    if (urlOutputArray[0].Trim() == "200")
                    {
                        int optioncount = Convert.ToInt32(urlOutputArray[1]);
                        List<boardingpointdataRootObject> ListData = new List<boardingpointdataRootObject>();
                        // Placeholder entry with an empty ID; it is selected at the end, so with
                        // no choice made the confirm step sends an empty boarding point ID.
                        ListData.Add(new boardingpointdataRootObject() { boardingpointID = "", boardingpointdata = "--Select--" });
                        for (int i = 1; i <= optioncount; i++)
                        {
                            // Point i uses fields 2, 3 and 4 of its group of four, so for i = 2
                            // these are indices 6, 7 and 8 and index 9 is skipped.
                            object optionId = urlOutputArray[2 + (4 * (i - 1))];
                            object id = urlOutputArray[3 + (4 * (i - 1))];
                            object to = urlOutputArray[4 + (4 * (i - 1))];
                            // Display text is the second and third fields joined with a comma.
                            object optiondata = id + "," + to;

                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                ListData.Add(new boardingpointdataRootObject() { boardingpointID = optionId, boardingpointdata = optiondata });
                            }));
                        }
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            // The combo shows boardingpointdata and yields boardingpointID as its
                            // SelectedValue, which temprequestDoWork sends.
                            bording.ItemsSource = ListData;
                            bording.DisplayMemberPath = "boardingpointdata";
                            bording.SelectedValuePath = "boardingpointID";
                            bording.SelectedIndex = 0;
                        }));
                    }
                    else
                    {
                        var message = urlOutputArray[1].Trim();
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            System.Windows.MessageBox.Show(message, "Error", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                            // An error reply closes the seat window after the message is
                            // dismissed.
                            Close();
                        }));
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        // An empty reply is treated as a technical error and also closes the
                        // window.
                        System.Windows.MessageBox.Show("Technical error. Please try again later", "Error", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                        Close();
                    }));
                }
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ed)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                }));
                // Shown straight from the worker thread, after the overlay has been hidden.
                System.Windows.MessageBox.Show(ed.Message);
            }
        }

        #region BoardingPoint

        // Boarding Point Background Worker
        private void BoardingPoint_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Unwiring the handlers here means a later call to BoardingPointwork adds exactly one
            // handler again instead of stacking a second DoWork run.
            this.BoardingPoint.DoWork -= this.BoardingPointapicall;
            this.BoardingPoint.RunWorkerCompleted -= this.BoardingPoint_RunWorkerCompleted;
            BoardingPoint.WorkerSupportsCancellation = true;
            BoardingPoint.CancelAsync();
            BoardingPoint.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Called once from the constructor; the IsBusy check keeps a second start from throwing
        /// while a run is in progress.
        /// </summary>
        private void BoardingPointwork(object sender, RunWorkerCompletedEventArgs e)
        {
            this.BoardingPoint.DoWork += this.BoardingPointapicall;
            this.BoardingPoint.RunWorkerCompleted += this.BoardingPoint_RunWorkerCompleted;
            if (!BoardingPoint.IsBusy)
                BoardingPoint.RunWorkerAsync();

        }
        #endregion

        /// <summary>
        /// Builds the three seat lists from the reply fields, then sets the window as its own
        /// DataContext so the bindings read the filled lists and the panel properties.
        /// </summary>
        public void CreateCheckBoxList()
        {
            // Field [1] is the number of seats; a non-numeric value throws here, inside the
            // constructor.
            int maxCount = Convert.ToInt32(urlOutputArray[1]);

            TheList = new ObservableCollection<SeatItem>();
            int maxnumber;
            

            // Caps the first list at 10 seats; with 7 seats it holds 1 to 7 and the later loops do
            // nothing because they start at 11 and 21.
            if (maxCount > 10)
            {
                maxnumber = 10;
            }
            else
            {
                maxnumber = maxCount;
            }

            for (int i = 1; i <= maxnumber; i++)
            {
                // TheValue is the seat's 1-based position, the same number the check handlers read
                // back from the checkbox Tag to find its ID and fare.
                TheList.Add(new SeatItem()
                {
                    TheText = urlOutputArray[3 + (3 * (i - 1))].Trim(),
                    TheValue = i,
                });
            }


            TheList1 = new ObservableCollection<SeatItem>();
            int maxnumber1;


            if (maxCount > 20)
            {
                maxnumber1 = 20;
            }
            else
            {
                maxnumber1 = maxCount;
            }

            // With 14 seats this loop covers 11 to 14; with 25 it covers 11 to 20.
            for (int i = 11; i <= maxnumber1; i++)
            {
                TheList1.Add(new SeatItem()
                {
                    TheText1 = urlOutputArray[3 + (3 * (i - 1))].Trim(),
                    TheValue1 = i,
                });
            }


            TheList2 = new ObservableCollection<SeatItem>();
            int maxnumber2;


            if (maxCount > 30)
            {
                maxnumber2 = 30;
            }
            else
            {
                maxnumber2 = maxCount;
            }

            // Covers 21 up to 30 at most.
            for (int i = 21; i <= maxnumber2; i++)
            {
                TheList2.Add(new SeatItem()
                {
                    TheText2 = urlOutputArray[3 + (3 * (i - 1))].Trim(),
                    TheValue2 = i,
                });
            }


            this.DataContext = this;
        }
        /// <summary>
        /// Adds a ticked seat to the selection. Content is the seat name and Tag is taken as its
        /// 1-based position in the reply.
        /// </summary>
        private void CheckBoxZone_Checked(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            string seatno = checkBox.Content.ToString();
            string selectedId = checkBox.Tag.ToString();


            double t;
            int n = System.Convert.ToInt32(selectedId);

            // The first seat starts the name string; each later one is appended with a comma and
            // raises seatCount, so seatCount equals the number of names.
            if (seadname == null)
            {
                seadname = seatno;
            }
            else
            {
                seadname = seadname + "," + seatno;
                seatCount = seatCount + 1;
            }

            if (seatid == null)
            {
                // Seat ID for position n, e.g. n = 2 reads index 5.
                seatid = urlOutputArray[2 + (3 * (n - 1))];
            }
            else
            {
                seatid = seatid + "," + urlOutputArray[2 + (3 * (n - 1))];
            }




            // Fare for position n is at 4+3(n-1). The text is parsed as a double and then rounded
            // by Convert.ToInt32, which rounds halves to even, so "450.5" adds 450 and "451.5"
            // adds 452.
            if (seatfair == 0)
            {
                t = System.Convert.ToDouble(urlOutputArray[4 + (3 * (n - 1))]);

                seatfair = System.Convert.ToInt32(t);
                // The raw fare text is kept separately so the server receives the fares exactly as
                // it sent them.
                seatfairurl = urlOutputArray[4 + (3 * (n - 1))];
            }
            else
            {
                t = System.Convert.ToDouble(urlOutputArray[4 + (3 * (n - 1))]);

                seatfair = seatfair + System.Convert.ToInt32(t);
                seatfairurl = seatfairurl + "," + urlOutputArray[4 + (3 * (n - 1))];
            }

            // Picking seats A1 at 500 and A2 at 500.00 shows "A1,A2" and 1000, with seatid holding
            // both IDs and seatfairurl "500,500.00".
            this.Dispatcher.Invoke(new Action(() =>
            {
                seatnum.Content = seadname;
                totalamount.Content = seatfair;

            }));

        }

        /// <summary>
        /// Removes an unticked seat by rebuilding the name, ID and fare strings from every entry
        /// whose name differs from the checkbox's Content. Entries are matched by position, so the
        /// three strings must stay in the same order.
        /// </summary>
        private void CheckBoxZone_Unchecked(object sender, RoutedEventArgs e)
        {
            var checkBox = (CheckBox)sender;
            string seatno = checkBox.Content.ToString();
            string selectedId = checkBox.Tag.ToString();

            string[] seatnamearray = seadname.Split(',');
            string[] seatidarray = seatid.Split(',');
            // A null fare string becomes one empty entry, and the bounds check below puts an empty
            // fare in for any position it lacks.
            string[] seatfairarray = (seatfairurl ?? "").Split(',');

            string seadn = null;
            string seatidd = null;
            string seatfairs = null;

            double t1;

            var count = seatnamearray.Count();

            // For "A1,A2,A3" with A2 unticked the names become "A1,A3" and the IDs and fares lose
            // their second entry.
            for (int i = 0; i < count; i++)
            {
                if (seatnamearray[i] != seatno)
                {
                    string fair = i < seatfairarray.Length ? seatfairarray[i] : "";
                    if (seadn == null)
                    {
                        seadn = seatnamearray[i];
                        seatidd = seatidarray[i];
                        seatfairs = fair;
                    }
                    else
                    {
                        seadn = seadn + "," + seatnamearray[i];
                        seatidd = seatidd + "," + seatidarray[i];
                        seatfairs = seatfairs + "," + fair;
                    }
                }
                else
                {
                    // Subtracts the fare again from the reply via the Tag position, with the same
                    // rounding used when it was added, so the total goes back to its earlier
                    // value.
                    t1 = System.Convert.ToDouble(urlOutputArray[4 + (3 * (System.Convert.ToInt32(selectedId) - 1))]);
                    int t2 = System.Convert.ToInt32(t1);
                    seatfair = seatfair - t2;


                }
            }

            // When the last seat is unticked all three strings become null, so the next tick
            // starts them fresh.
            seadname = seadn;
            seatid = seatidd;
            seatfairurl = seatfairs;
            // Recounts from the surviving names; with none left the count goes back to 1.
            seatCount = seadname == null ? 1 : seadname.Split(',').Length;

            this.Dispatcher.Invoke(new Action(() =>
            {
                seatnum.Content = seadname;
                totalamount.Content = seatfair;
            }));
        }



/// <summary>
/// Locks every input and the button before the booking starts, so the selection can't change while
/// the worker reads it; only the exception path unlocks them again.
/// </summary>
private void confirmButton_Click(object sender, RoutedEventArgs e)
        {
            listBoxZone.IsEnabled = false;
            listBoxZone2.IsEnabled = false;
            listBoxZone3.IsEnabled = false;
            bording.IsEnabled = false;
            nameTextBox.IsEnabled = false;
            mobileTextBox.IsEnabled = false;
            confirmButton.IsEnabled = false;
            temprequestfunction(sender, e);
           
        }
        #region temprequest

        //APi background worker
        private readonly BackgroundWorker temprequest = new BackgroundWorker();
        
        /// <summary>
        /// Wires the handlers on every call; the completion handler unwires them, so a retry after
        /// an exception runs DoWork once.
        /// </summary>
        private void temprequestfunction(object sender, EventArgs e)
        {
            this.temprequest.DoWork += this.temprequestDoWork;
            this.temprequest.RunWorkerCompleted += this.temprequest_RunWorkerCompleted;
            if (!temprequest.IsBusy)
                temprequest.RunWorkerAsync();

        }
        private void temprequest_RunWorkerCompleted(object sender, System.EventArgs e)
        {
            this.temprequest.DoWork -= this.temprequestDoWork;
            this.temprequest.RunWorkerCompleted -= this.temprequest_RunWorkerCompleted;
            temprequest.WorkerSupportsCancellation = true;
            temprequest.CancelAsync();
            temprequest.Dispose();
            GC.Collect();

        }
        /// <summary>
        /// Books the seats in two steps: a temporary-seat request that returns a ticket number and
        /// total fare, then a final-issue request that uses them. Every reply is '@'-separated with
        /// a status in [0].
        /// </summary>
        public void temprequestDoWork(object sender, DoWorkEventArgs e)
        {
            string bordingid = "";
            string name = "";
            string mobilenumber = "";
            try
            {
                // Invoke is synchronous, so the three locals are filled on the UI thread before
                // the URL is built.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    bordingid = Convert.ToString(bording.SelectedValue);
                    name = nameTextBox.Text;
                    mobilenumber = mobileTextBox.Text;
                    PanelLoading = true;
                }));

                // Only the boarding point ID, name and mobile number are URI-escaped; the
                // comma-separated seat strings and the other values go in as they are.
                string urlstring = "https://203.0.113.10/bus_bd/bus.php?imei=" + appusername + "&pin=" + userpassword + "&mode=temporaryseats&option_id=" + optionid + "&seatid=" + seatid + "&seat_no=" + seadname + "&no_of_seat=" + seatCount + "&boardingpointsid=" + Uri.EscapeDataString(bordingid) + "&securityKey=" + bussky + "&name=" + Uri.EscapeDataString(name) + "&mobilenumber=" + Uri.EscapeDataString(mobilenumber) + "&seatfare=" + seatfairurl;
                string postdata = "";
                string urlOutput2 = PostForm(urlstring, postdata);  //set data to urlOutput data

                if (urlOutput2 != "")
                {
                    string[] urlOutputArray = urlOutput2.Split('@');
                    if (urlOutputArray[0].Trim() == "200")
                    {
                        // On success field [1] is the temporary ticket number and [2] the total
                        // fare, both passed on to the final request.
                        string tiketnum = urlOutputArray[1];
                        string totalfare = urlOutputArray[2];

                        // The transaction ID given to the constructor is sent as the receipt
                        // number.
                        string final = "https://ticketing.example:443/final/BdTickets/BdBusTicket.php?imei=" + appusername + "&pin=" + userpassword + "&mode=finalseatissue&ticket_no=" + tiketnum + "&total_amount=" + totalfare + "&recieptno=" + trxid + "&securityKey=" + bussky;

                        string urlOutput3 = PostForm(final, postdata);
                        if (urlOutput3 != "")
                        {
                            string[] urlOutputArray2 = urlOutput3.Split('@');
                            if (urlOutputArray2[0].Trim() == "200")
                            {
                                // A successful final reply carries at least 16 fields; 1 to 8 and
                                // 15 appear in the summary, while the date and seat fields are
                                // read but not shown.
                                var tiketnum2 = urlOutputArray2[1].Trim();
                                var pinnumber = urlOutputArray2[2].Trim();
                                var from = urlOutputArray2[3].Trim();
                                var boardingpoint = urlOutputArray2[4].Trim();
                                var to = urlOutputArray2[5].Trim();
                                var dropingpoint = urlOutputArray2[6].Trim();
                                var buscompanyid = urlOutputArray2[7].Trim();
                                var buscompanyname = urlOutputArray2[8].Trim();
                                var JDate = urlOutputArray2[9].Trim();
                                var seat = urlOutputArray2[10].Trim();
                                var ticketdate = urlOutputArray2[11].Trim();
                                var TotalAmount = urlOutputArray2[15].Trim();

                                string d = "Ticket Number: " + tiketnum2 + "\nPin Number: " + pinnumber + "\nForm: " + from + "\nBording Point: " + boardingpoint + "\nTo: " + to + "\nDroping Point: " + dropingpoint + "\nBus Company: " + buscompanyid + "\n" + buscompanyname + "\nTotal Amount: " + TotalAmount;

                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    // The message box offers only OK, so the window closes once it
                                    // is dismissed.
                                    if (MessageBoxResult.OK == MessageBox.Show(d, "Successfull", MessageBoxButton.OK, MessageBoxImage.Information))
                                    {
                                        Close();
                                    }
                                }));
                            }
                            else
                            {
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    // A failed final step shows the whole raw reply, status
                                    // included.
                                    MessageBox.Show(urlOutput3.ToString().Trim(), "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                                    Close();
                                }));
                            }
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                            
                                PanelLoading = false;
                                MessageBox.Show("Technical Error. please try again later", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                                Close();
                            }));
                        }
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                           
                            PanelLoading = false;
                            var message = urlOutputArray[1].Trim();
                            // This one server text is replaced by a generic message; any other
                            // error text is shown as it came.
                            if(message== "insufficient balance")
                            {
                                MessageBox.Show("Technical fault", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            else
                            {
                                MessageBox.Show(urlOutputArray[1].Trim(), "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                           
                            // Every server-side outcome closes the window; only an exception
                            // leaves it open for another try.
                            Close();
                        }));
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                       
                        PanelLoading = false;
                        MessageBox.Show("Technical Error. please try again later", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        Close();
                    }));
                }
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ed)
            {
                // Unlocks the inputs so the user can change the selection and confirm again.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    listBoxZone.IsEnabled = true;
                    listBoxZone2.IsEnabled = true;
                    listBoxZone3.IsEnabled = true;
                    bording.IsEnabled = true;
                    nameTextBox.IsEnabled = true;
                    mobileTextBox.IsEnabled = true;
                    confirmButton.IsEnabled = true;
                }));
                System.Windows.MessageBox.Show(ed.Message);
            }

        }
        #endregion
        private void listBoxZone_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
    /// <summary>
    /// Item type for the boarding-point combo: boardingpointID is its value path and
    /// boardingpointdata its display text; status and TrxData are not set here.
    /// </summary>
    public class boardingpointdataRootObject
    {
        public int status { get; set; }
        public object boardingpointdata { get; set; }
        public object boardingpointID { get; set; }
        public List<PollyBiddutTrxData> TrxData { get; set; }
    }

    /// <summary>
    /// Holds a seat name and total amount as untyped values together with a TrxData list.
    /// </summary>
    public class seatRootObject
    {
        public object seatname { get; set; }
        public object seattotalamount { get; set; }

        public List<PollyBiddutTrxData> TrxData { get; set; }
    }
}
