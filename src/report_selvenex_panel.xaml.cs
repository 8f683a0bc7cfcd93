/*
 * Shows a report window whose tabs each collect filter values from their controls, post them to a
 * remote endpoint and present the JSON reply. The reply becomes a local report, a combo-box list
 * or, for the password change, a message box. Each request follows one path: a button click or tab
 * load attaches DoWork and RunWorkerCompleted handlers to one of the BackgroundWorker fields and
 * starts it if idle. DoWork reads the controls through synchronous Dispatcher.Invoke calls, calls
 * PostForm on the worker thread and checks the reply's status field, filling a ReportViewer or
 * combo box back on the UI thread when it is 200; the completion handler then detaches both
 * handlers. The user name from the constructor goes into every request and the stored password
 * into every one except the password change, while the bound PanelLoading property drives the busy
 * overlay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json;

namespace Nortevo
{
    public partial class report_selvenex_panel : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for PanelLoading; the request handlers set it to true while a request is
        /// in flight and back to false on their success, no-data and exception paths.
        /// </summary>
        private bool _panelLoading;
        private string username = "";
        /// <summary>
        /// Sent as the password (the "number" form field on the form posts, the password query
        /// parameter on the URL calls) with every request except the password change, and replaced
        /// by the new password once the server reports a successful update.
        /// </summary>
        private string password = "";
        /// <summary>
        /// Sent as retailer_id by pollyreport_DoWork; no other request in this class reads it.
        /// </summary>
        private string id = "";
        private string retailer_code = "";
        /// <summary>
        /// Each worker is paired with the handlers that its click or Loaded handler attaches just
        /// before RunWorkerAsync and that its RunWorkerCompleted handler detaches afterwards, so a
        /// worker carries subscriptions only while a run is pending or active.
        /// </summary>
        private readonly BackgroundWorker statementWorker = new BackgroundWorker();
        private readonly BackgroundWorker qubeeListsWorker = new BackgroundWorker();
        /// <summary>
        /// Shared by four searches (qubeeReport, dpdc_desco_search_trx, beximco_search_trx and
        /// TrainTicket_search_trx); because each click starts it only when IsBusy is false, at most
        /// one of these searches runs at a time.
        /// </summary>
        private readonly BackgroundWorker searchWorker = new BackgroundWorker();
        private readonly BackgroundWorker topUpListsWorker = new BackgroundWorker();
        private readonly BackgroundWorker topUpReportWorker = new BackgroundWorker();
        private readonly BackgroundWorker passwordWorker = new BackgroundWorker();
        private readonly BackgroundWorker pollyreport = new BackgroundWorker();
        /// <summary>
        /// Date bounds for the train search, kept as "yyyy-MM-dd" strings; the CalendarClosed
        /// handlers update them and the search reads these fields from the worker thread instead of
        /// reading the pickers.
        /// </summary>
        public string trainDateto = "";
        public string trainDateform = "";
        /// <summary>
        /// Initial overlay text; nothing in this class changes it after construction, though the
        /// public setter raises PropertyChanged for any later change.
        /// </summary>
        private string _panelMainMessage = "Processing ,Please Wait .....";
        private string _panelSubMessage = "";

        /// <summary>
        /// Builds the window, sets every date picker to today, fixes the short date format and
        /// stores the caller's user name, password, id and retailer_code for later requests.
        /// </summary>
        public report_selvenex_panel(string user_name, string pass_word, string id, string retailer_code)
        {
            InitializeComponent();
            // CultureInfo.Clone returns a writable copy, so the short date pattern can be changed
            // on the next line without touching a shared read-only culture object; the copy is
            // installed only for the thread that constructs the window.
            Thread.CurrentThread.CurrentCulture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            // A DatePicker without an explicit Language formats its Text with the current culture,
            // so the pickers' Text becomes "yyyy-MM-dd", the form the handlers post as date_from
            // and date_to; Convert.ToDateTime in the CalendarClosed handlers parses with the same
            // pattern.
            Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
            // Every picker starts at today, so a search run without touching the dates covers only
            // the current day.
            dtp_date_form.SelectedDate = DateTime.Today;
            dtp_date_to.SelectedDate = DateTime.Today;
            dtp_q_date_form.SelectedDate = DateTime.Today;
            dtp_q_date_to.SelectedDate = DateTime.Today;
            dtp_s_date_to.SelectedDate = DateTime.Today;
            dtp_s_date_from.SelectedDate = DateTime.Today;
            polly_datefrom.SelectedDate = DateTime.Today;
            polly_date_to.SelectedDate = DateTime.Today;
            dateform.SelectedDate = DateTime.Today;
            dateTo.SelectedDate = DateTime.Today;
            DateFrom.SelectedDate = DateTime.Today;
            DateTo.SelectedDate = DateTime.Today;
            trainDateFrom.SelectedDate = DateTime.Today;
            trainDateTo.SelectedDate = DateTime.Today;
            // Gives the train search today's date in both bounds even when neither calendar is
            // ever opened, since the CalendarClosed handlers are the only other place these
            // strings change.
            trainDateform = trainDateto = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            // Makes the window its own binding source, so XAML bindings to PanelLoading, the two
            // messages and the commands resolve against this instance.
            this.DataContext = this;
            username = user_name;
            password = pass_word;
            this.id = id;
            this.retailer_code = retailer_code;
        }

        /// <summary>
        /// Raised by RaisePropertyChanged with the property name, which lets bound overlay elements
        /// refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Bound overlay flag; the setter raises PropertyChanged on every assignment, even when the
        /// value does not change.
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

        /// <summary>
        /// Secondary overlay text; only ChangeSubMessageCommand writes it in this class.
        /// </summary>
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

        /// <summary>
        /// Each read of a command property builds a new DelegateCommand around its lambda;
        /// PanelCloseCommand and HidePanelCommand both just set PanelLoading to false.
        /// </summary>
        public ICommand PanelCloseCommand
        {
            get
            {
                return new DelegateCommand(new Action(delegate () { PanelLoading = false; }));
            }
        }

        /// <summary>
        /// Sets PanelLoading to true, which shows the overlay through its binding.
        /// </summary>
        public ICommand ShowPanelCommand
        {
            get
            {
                return new DelegateCommand(new Action(delegate () { PanelLoading = true; }));
            }
        }

        public ICommand HidePanelCommand
        {
            get
            {
                return new DelegateCommand(new Action(delegate () { PanelLoading = false; }));
            }
        }

        /// <summary>
        /// Writes the current local time into PanelSubMessage, for example "Message: " followed by
        /// DateTime.Now in the thread's culture format.
        /// </summary>
        public ICommand ChangeSubMessageCommand
        {
            get
            {
                return new DelegateCommand(new Action(delegate ()
                {
                    PanelSubMessage = string.Format("Message: {0}", DateTime.Now);
                }));
            }
        }

        /// <summary>
        /// Null check skips the call when nothing has subscribed; the name passed must match the
        /// property name exactly, or bindings to that property will not refresh.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Runs the account statement report: it reads the two statement date pickers, posts them
        /// with the credentials, turns each returned row into a StatementReply and binds the list
        /// to ReportViewerStatement.
        /// </summary>
        private void statement_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string date_from = "", date_to = "";
                // Dispatcher.Invoke blocks until the UI thread has run the block, so date_from and
                // date_to hold the picker text before the request string is built; the button is
                // disabled here to prevent a second start while the report is loading.
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    date_from = dtp_s_date_from.Text;
                    date_to = dtp_s_date_to.Text;
                    PanelLoading = true;
                    btn_statement.IsEnabled = false;
                }));
                string url = "https://203.0.113.10/Selvenex/selvenex_statement.php";
                // Uri.EscapeDataString percent-encodes each value so that an "&" or "=" inside a
                // name, password or date cannot split the form into extra fields.
                string postData = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&date_from=" + Uri.EscapeDataString(date_from) + "&date_to=" + Uri.EscapeDataString(date_to);
                // PostForm blocks this worker thread until the whole body arrives; network
                // failures and error HTTP statuses surface as exceptions handled by the catch
                // below.
                string response = PostForm(url, postData);
                // An empty body is reported to the user exactly like a non-200 status, as "No
                // Transaction Found!!".
                if (response != "")
                {
                    // The reply is parsed twice: this dynamic pass only reads status, and the
                    // assignment to int throws if status is missing or not numeric, which sends
                    // control to the catch.
                    dynamic result = JsonConvert.DeserializeObject(response);
                    int status = result.status;
                    int index = 0;
                    if (status.Equals(200))
                    {
                        // Typed second pass over the same text; TrxData holds one array per
                        // transaction, with column 0 the date, 1 the details and 2, 3 and 4 the
                        // debit, credit and balance.
                        StatementReply data = JsonConvert.DeserializeObject<StatementReply>(response);
                        List<StatementReply> ListData = new List<StatementReply>();
                        while (data.TrxData.Count > index)
                        {
                            object date1 = data.TrxData[index][0];
                            object details = data.TrxData[index][1];
                            double debit = Convert.ToDouble(data.TrxData[index][2]);
                            double credit = Convert.ToDouble(data.TrxData[index][3]);
                            double balance = Convert.ToDouble(data.TrxData[index][4]);
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                ListData.Add(new StatementReply() { Date = date1, Details = details, Debit = debit, Credit = credit, Balance = balance });
                            }));
                            // The loop stops when index reaches TrxData.Count, so an empty TrxData
                            // yields an empty list and a report with no rows rather than the
                            // not-found message.
                            index++;
                        }
                        this.Dispatcher.Invoke(new Action(delegate ()
                        {
                            // Reset clears the viewer's earlier data sources and report
                            // definition, so the source added next is the only one; "statement"
                            // must match the dataset name declared inside the embedded report.
                            ReportViewerStatement.Reset();
                            ReportDataSource dataSource = new ReportDataSource("statement", ListData);
                            ReportViewerStatement.LocalReport.DataSources.Add(dataSource);
                            // The report definition is loaded from an assembly manifest resource,
                            // looked up by its namespace-qualified name.
                            ReportViewerStatement.LocalReport.ReportEmbeddedResource = "Nortevo.ReportStatement.rdlc";
                            ReportViewerStatement.RefreshReport();
                            PanelLoading = false;
                            btn_statement.IsEnabled = true;
                        }));
                    }
                    else
                    {
                        // A non-200 status clears any previous report and re-enables the button
                        // before telling the user nothing was found.
                        this.Dispatcher.Invoke(new Action(delegate ()
                        {
                            ReportViewerStatement.Reset();
                            PanelLoading = false;
                            btn_statement.IsEnabled = true;
                            MessageBox.Show("No Transaction Found!!");
                        }));
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(delegate ()
                    {
                        ReportViewerStatement.Reset();
                        PanelLoading = false;
                        btn_statement.IsEnabled = true;
                        MessageBox.Show("No Transaction Found!!");
                    }));
                }
            }
            catch (Exception ex)
            {
                // The catch restores the viewer, the overlay and the button so the user can retry,
                // then shows the exception text.
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    ReportViewerStatement.Reset();
                    PanelLoading = false;
                    btn_statement.IsEnabled = true;
                }));
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs after statement_DoWork returns and undoes what btn_statement_Click attached, so the
        /// next click's += leaves exactly one subscription instead of running statement_DoWork
        /// twice.
        /// </summary>
        private void statement_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            statementWorker.DoWork -= statement_DoWork;
            statementWorker.RunWorkerCompleted -= statement_RunWorkerCompleted;
            // BackgroundWorker.CancelAsync throws InvalidOperationException unless
            // WorkerSupportsCancellation is true, so the flag is set right before the call.
            statementWorker.WorkerSupportsCancellation = true;
            statementWorker.CancelAsync();
            statementWorker.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Fetches the status list for the "qubee" transaction type and binds it to three combo
        /// boxes: the qubee status filter, the polly status filter and the train ticket status
        /// filter.
        /// </summary>
        private void qubeeLists_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = true;
                }));
                string url = "https://203.0.113.10/Selvenex/selvenex_status_list.php";
                string postData = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&transaction=qubee";
                string response = PostForm(url, postData);
                if (response != "")
                {
                    dynamic result = JsonConvert.DeserializeObject(response);
                    int status = result.status;
                    int index = 0;
                    if (status.Equals(200))
                    {
                        QubeeReply data = JsonConvert.DeserializeObject<QubeeReply>(response);
                        List<QubeeReply> ListData = new List<QubeeReply>();
                        // The "All" entry with id "0" goes first, so SelectedIndex 0 selects it;
                        // the train search later turns that "0" into an empty status, meaning no
                        // status filter.
                        ListData.Add(new QubeeReply() { Wimaxid = "0", Wimax = "All" });
                        while (data.TrxData.Count > index)
                        {
                            object operatorId = data.TrxData[index][0];
                            object operatorName = data.TrxData[index][1];
                            // The same list object is bound to all three combo boxes, and the
                            // binding and the selection of index 0 are repeated for each row, so
                            // once the loop ends each box shows the list with "All" selected.
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                ListData.Add(new QubeeReply() { Wimaxid = operatorId, Wimax = operatorName });
                                cmb_status_qubee.ItemsSource = ListData;
                                cmb_status_qubee.DisplayMemberPath = "Wimax";
                                cmb_status_qubee.SelectedValuePath = "Wimaxid";
                                cmb_status_qubee.SelectedIndex = 0;
                                cmb_polly_status.ItemsSource = ListData;
                                cmb_polly_status.DisplayMemberPath = "Wimax";
                                cmb_polly_status.SelectedValuePath = "Wimaxid";
                                cmb_polly_status.SelectedIndex = 0;
                                trainTicketStatus.ItemsSource = ListData;
                                trainTicketStatus.DisplayMemberPath = "Wimax";
                                trainTicketStatus.SelectedValuePath = "Wimaxid";
                                trainTicketStatus.SelectedIndex = 0;
                            }));
                            index++;
                        }
                    }
                }
                // Runs for an empty reply and a non-200 status as well: the overlay is cleared
                // without any message and the combo boxes keep whatever items they already had.
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                }));
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Detaches the list handlers attached by tab_qubee_report_Loaded, so reloading the tab
        /// attaches them once again instead of stacking them.
        /// </summary>
        private void qubeeLists_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            qubeeListsWorker.DoWork -= qubeeLists_DoWork;
            qubeeListsWorker.RunWorkerCompleted -= qubeeLists_RunWorkerCompleted;
            qubeeListsWorker.WorkerSupportsCancellation = true;
            qubeeListsWorker.CancelAsync();
            qubeeListsWorker.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Runs the qubee transaction search: it gathers operator, connection type, amount range,
        /// dates, status and account number from the qubee tab, posts them and shows the rows in
        /// TopupReportViewer2.
        /// </summary>
        private void qubeeReport_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string opId = "", conne_type = "", amount_min = "", amount_max = "", date_form = "", date_to = "", status = "", phone_no = "";
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    btn_q_search_trx.IsEnabled = false;
                    PanelLoading = true;
                    // An "All" selection becomes an empty string, which is sent as an empty filter
                    // value; any other choice is sent as its displayed text, not as a selected
                    // value.
                    if (cmb_qubee.Text.ToString().Equals("All"))
                        opId = "";
                    else
                        opId = cmb_qubee.Text.ToString();
                    if (cmb_q_conn_type.Text.ToString().Equals("All"))
                        conne_type = "";
                    else
                        conne_type = cmb_q_conn_type.Text.ToString();
                    amount_min = txt_q_amount_min.Text;
                    amount_max = txt_q_amount_max.Text;
                    // A one-sided amount range is turned into a single amount: min "50" with an
                    // empty max sends 50 for both bounds, and when both boxes are empty both
                    // bounds are sent empty.
                    if (amount_min != "" && amount_max == "")
                        amount_max = amount_min;
                    if (amount_min == "" && amount_max != "")
                        amount_min = amount_max;
                    date_form = dtp_q_date_form.Text;
                    date_to = dtp_q_date_to.Text;
                    if (cmb_status_qubee.Text.ToString().Equals("All"))
                        status = "";
                    else
                        status = cmb_status_qubee.Text.ToString();
                    phone_no = txt_acc_no.Text;
                }));
                string url = "https://203.0.113.10/Selvenex/selvenex_qubee_report.php";
                // The same credentials as the statement request, followed by every filter, each
                // escaped so that user-typed text cannot add form fields.
                string postData = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&operator_id=" + Uri.EscapeDataString(opId) + "&contype=" + Uri.EscapeDataString(conne_type) + "&msisdn=" + Uri.EscapeDataString(phone_no) + "&status_code=" + Uri.EscapeDataString(status) + "&date_from=" + Uri.EscapeDataString(date_form) + "&date_to=" + Uri.EscapeDataString(date_to) + "&amount_from=" + Uri.EscapeDataString(amount_min) + "&amount_to=" + Uri.EscapeDataString(amount_max);
                string response = PostForm(url, postData);
                if (response != "")
                {
                    dynamic result = JsonConvert.DeserializeObject(response);
                    int resultStatus = result.status;
                    int index = 0;
                    if (resultStatus.Equals(200))
                    {
                        // Each row is read by column position: 0 serial, 1 account number, 2
                        // operator, 3 amount, 4 connection type, 5 time, 7 send status, 8
                        // transaction id; column 6 is not read, and a row with fewer than nine
                        // cells throws into the catch.
                        QubeeReply data = JsonConvert.DeserializeObject<QubeeReply>(response);
                        List<QubeeReply> ListData = new List<QubeeReply>();
                        while (data.TrxData.Count > index)
                        {
                            object serial = data.TrxData[index][0];
                            object phoneNo = data.TrxData[index][1];
                            object operatorName = data.TrxData[index][2];
                            object conn_type = data.TrxData[index][4];
                            object amount = data.TrxData[index][3];
                            object time = data.TrxData[index][5];
                            object sendStatus = data.TrxData[index][7];
                            object trx_id = data.TrxData[index][8];
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                ListData.Add(new QubeeReply() { Serial = serial, AccountNo = phoneNo, Wimax = operatorName, Conn_type = conn_type, Amount = amount, Time = time, SendStatus = sendStatus, Trx_id = trx_id });
                            }));
                            index++;
                        }
                        this.Dispatcher.Invoke(new Action(delegate ()
                        {
                            TopupReportViewer2.Reset();
                            // "DataSet3" must match the dataset name inside the embedded qubee
                            // transaction report, or the report cannot find its rows.
                            ReportDataSource dataSource = new ReportDataSource("DataSet3", ListData);
                            TopupReportViewer2.LocalReport.DataSources.Add(dataSource);
                            TopupReportViewer2.LocalReport.ReportEmbeddedResource = "Nortevo.QubeeTransactionReport.rdlc";
                            TopupReportViewer2.RefreshReport();
                            PanelLoading = false;
                            btn_q_search_trx.IsEnabled = true;
                        }));
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(delegate ()
                        {
                            TopupReportViewer2.Reset();
                            PanelLoading = false;
                            btn_q_search_trx.IsEnabled = true;
                            MessageBox.Show("No Transaction Found!!");
                        }));
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(delegate ()
                    {
                        TopupReportViewer2.Reset();
                        PanelLoading = false;
                        btn_q_search_trx.IsEnabled = true;
                        MessageBox.Show("No Transaction Found!!");
                    }));
                }
            }
            catch (Exception ex)
            {
                // Unlike the statement handler, this catch shows the error inside the UI-thread
                // block, after the viewer, overlay and button have been reset.
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    TopupReportViewer2.Reset();
                    PanelLoading = false;
                    btn_q_search_trx.IsEnabled = true;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// searchWorker is shared with three other searches, so only the qubee handlers are removed
        /// here and any handlers another click attached stay in place.
        /// </summary>
        private void qubeeReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            searchWorker.DoWork -= qubeeReport_DoWork;
            searchWorker.RunWorkerCompleted -= qubeeReport_RunWorkerCompleted;
            searchWorker.WorkerSupportsCancellation = true;
            searchWorker.CancelAsync();
            searchWorker.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Loads the top-up operator list and then the top-up status list with two blocking
        /// requests in sequence; the operator list fills cmb_operator, and the status list fills
        /// both cmb_status and beximco_status.
        /// </summary>
        private void topUpLists_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = true;
                }));
                string operatorUrl = "https://203.0.113.10/Selvenex/selvenex_topup_operator_list.php";
                string operatorPostData = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&transaction=topup";
                string operatorResponse = PostForm(operatorUrl, operatorPostData);
                if (operatorResponse != "")
                {
                    dynamic result = JsonConvert.DeserializeObject(operatorResponse);
                    int status = result.status;
                    int index = 0;
                    if (status.Equals(200))
                    {
                        // Operator rows use column 0 as the id and column 1 as the display name,
                        // behind an "All" entry with id "0".
                        RootObject data = JsonConvert.DeserializeObject<RootObject>(operatorResponse);
                        List<RootObject> ListData = new List<RootObject>();
                        ListData.Add(new RootObject() { OperatorId = "0", OperatorName = "All" });
                        while (data.TrxData.Count > index)
                        {
                            object operatorId = data.TrxData[index][0];
                            object operatorName = data.TrxData[index][1];
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                ListData.Add(new RootObject() { OperatorId = operatorId, OperatorName = operatorName });
                                cmb_operator.ItemsSource = ListData;
                                cmb_operator.DisplayMemberPath = "OperatorName";
                                cmb_operator.SelectedValuePath = "operatorId";
                                cmb_operator.SelectedIndex = 0;
                            }));
                            index++;
                        }
                    }
                }
                // The status request runs whether or not the operator request returned data; only
                // an exception skips it.
                string statusUrl = "https://203.0.113.10/Selvenex/selvenex_status_list.php";
                string statusPostData = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&transaction=topup";
                string statusResponse = PostForm(statusUrl, statusPostData);
                if (statusResponse != "")
                {
                    dynamic result = JsonConvert.DeserializeObject(statusResponse);
                    int status = result.status;
                    int index = 0;
                    if (status.Equals(200))
                    {
                        RootObject data = JsonConvert.DeserializeObject<RootObject>(statusResponse);
                        List<RootObject> ListData = new List<RootObject>();
                        ListData.Add(new RootObject() { OperatorId = "0", OperatorName = "All" });
                        while (data.TrxData.Count > index)
                        {
                            object operatorId = data.TrxData[index][0];
                            object operatorName = data.TrxData[index][1];
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                ListData.Add(new RootObject() { OperatorId = operatorId, OperatorName = operatorName });
                                cmb_status.ItemsSource = ListData;
                                // One list is bound to two status filters, so cmb_status and
                                // beximco_status always offer the same entries.
                                beximco_status.ItemsSource = ListData;
                                cmb_status.DisplayMemberPath = "OperatorName";
                                beximco_status.DisplayMemberPath = "OperatorName";
                                cmb_status.SelectedValuePath = "operatorId";
                                beximco_status.SelectedValuePath = "operatorId";
                                cmb_status.SelectedIndex = 0;
                                beximco_status.SelectedIndex = 0;
                            }));
                            index++;
                        }
                    }
                }
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ex)
            {
                // Any exception in either request closes the whole window before the message is
                // shown, unlike the other list loader, which only hides the overlay.
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    Close();
                }));
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Detaches the handlers attached by tab_topup_report_Loaded.
        /// </summary>
        private void topUpLists_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            topUpListsWorker.DoWork -= topUpLists_DoWork;
            topUpListsWorker.RunWorkerCompleted -= topUpLists_RunWorkerCompleted;
            topUpListsWorker.WorkerSupportsCancellation = true;
            topUpListsWorker.CancelAsync();
            topUpListsWorker.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Runs the top-up transaction search with the same filter rules as the qubee search,
        /// applied to the top-up tab's controls and its own endpoint, and shows the rows in
        /// TopupReportViewer.
        /// </summary>
        private void topUpReport_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string opId = "", conne_type = "", amount_min = "", amount_max = "", date_form = "", date_to = "", status = "", phone_no = "";
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    btn_search_trx.IsEnabled = false;
                    PanelLoading = true;
                    if (cmb_operator.Text.ToString().Equals("All"))
                        opId = "";
                    else
                        opId = cmb_operator.Text.ToString();
                    if (cmb_conn_type.Text.ToString().Equals("All"))
                        conne_type = "";
                    else
                        conne_type = cmb_conn_type.Text.ToString();
                    // The same amount fill as the qubee search: max "" with min "100" sends 100 as
                    // both bounds.
                    amount_min = txt_amount_min.Text;
                    amount_max = txt_amount_max.Text;
                    if (amount_min != "" && amount_max == "")
                        amount_max = amount_min;
                    if (amount_min == "" && amount_max != "")
                        amount_min = amount_max;
                    date_form = dtp_date_form.Text;
                    date_to = dtp_date_to.Text;
                    // "All" becomes an empty status filter; any other status is sent by its
                    // displayed name.
                    if (cmb_status.Text.ToString().Equals("All"))
                        status = "";
                    else
                        status = cmb_status.Text.ToString();
                    phone_no = txt_phone_no.Text;
                }));
                string url = "https://203.0.113.10/Selvenex/selvenex_topup_report.php";
                string postData = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&operator_id=" + Uri.EscapeDataString(opId) + "&contype=" + Uri.EscapeDataString(conne_type) + "&msisdn=" + Uri.EscapeDataString(phone_no) + "&status_code=" + Uri.EscapeDataString(status) + "&date_from=" + Uri.EscapeDataString(date_form) + "&date_to=" + Uri.EscapeDataString(date_to) + "&amount_from=" + Uri.EscapeDataString(amount_min) + "&amount_to=" + Uri.EscapeDataString(amount_max);
                string response = PostForm(url, postData);
                if (response != "")
                {
                    dynamic result = JsonConvert.DeserializeObject(response);
                    int resultStatus = result.status;
                    int index = 0;
                    if (resultStatus.Equals(200))
                    {
                        RootObject data = JsonConvert.DeserializeObject<RootObject>(response);
                        List<RootObject> ListData = new List<RootObject>();
                        while (data.TrxData.Count > index)
                        {
                            object serial = data.TrxData[index][0];
                            object phoneNo = data.TrxData[index][1];
                            object operatorName = data.TrxData[index][2];
                            object conn_type = data.TrxData[index][4];
                            object amount = data.TrxData[index][3];
                            object time = data.TrxData[index][5];
                            object sendStatus = data.TrxData[index][7];
                            object trx_id = data.TrxData[index][8];
                            // Top-up rows carry one more column than the qubee rows: column 9 is a
                            // message, so a row with fewer than ten cells throws into the catch.
                            object msg = data.TrxData[index][9];
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                ListData.Add(new RootObject() { Serial = serial, PhoneNo = phoneNo, OperatorName = operatorName, Conn_type = conn_type, Amount = amount, Time = time, SendStatus = sendStatus, Trx_id = trx_id, Msg = msg });
                            }));
                            index++;
                        }
                        this.Dispatcher.Invoke(new Action(delegate ()
                        {
                            TopupReportViewer.Reset();
                            // "TopupTransaction" must match the dataset name in the embedded
                            // top-up report.
                            ReportDataSource dataSource = new ReportDataSource("TopupTransaction", ListData);
                            TopupReportViewer.LocalReport.DataSources.Add(dataSource);
                            TopupReportViewer.LocalReport.ReportEmbeddedResource = "Nortevo.TopUpTransactionReport.rdlc";
                            TopupReportViewer.RefreshReport();
                            PanelLoading = false;
                            btn_search_trx.IsEnabled = true;
                        }));
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(delegate ()
                        {
                            TopupReportViewer.Reset();
                            PanelLoading = false;
                            btn_search_trx.IsEnabled = true;
                            MessageBox.Show("No Transaction Found!!");
                            topUpReportWorker.WorkerSupportsCancellation = true;
                        }));
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(delegate ()
                    {
                        PanelLoading = false;
                        TopupReportViewer.Reset();
                        btn_search_trx.IsEnabled = true;
                        MessageBox.Show("No Transaction Found!!");
                        topUpReportWorker.WorkerSupportsCancellation = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    TopupReportViewer.Reset();
                    PanelLoading = false;
                    btn_search_trx.IsEnabled = true;
                }));
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Detaches the handlers attached by btn_search_trx_Click.
        /// </summary>
        private void topUpReport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            topUpReportWorker.DoWork -= topUpReport_DoWork;
            topUpReportWorker.RunWorkerCompleted -= topUpReport_RunWorkerCompleted;
            topUpReportWorker.WorkerSupportsCancellation = true;
            topUpReportWorker.CancelAsync();
            topUpReportWorker.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Sends a password change built from the three password boxes and shows the server's reply
        /// text; the click handler has already checked that new and confirm match, so confirm_pass
        /// is read but not sent.
        /// </summary>
        private void changePassword_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string old_pass = "", new_pass = "", confirm_pass = "";
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    old_pass = txt_old_pass.Password;
                    new_pass = txt_new_pass.Password;
                    confirm_pass = txt_confirm_pass.Password;
                }));
                string url = "https://203.0.113.10/Selvenex/selvenex_change_password.php";
                // The typed old password goes in the number field instead of the stored password,
                // so the server checks what the user entered now.
                string postData = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(old_pass) + "&newPassword=" + Uri.EscapeDataString(new_pass);
                string response = PostForm(url, postData);
                if (response != "")
                {
                    dynamic result = JsonConvert.DeserializeObject(response);
                    int status = result.status;
                    this.Dispatcher.Invoke(new Action(delegate ()
                    {
                        // TrxData is read as the message text; only when it contains the success
                        // phrase is the stored password replaced, so later report requests
                        // authenticate with the new one.
                        string message = result.TrxData;
                        if (message.Contains("Password Successfully Updated"))
                            password = new_pass;
                        MessageBox.Show(message);
                        btn_update_pass.IsEnabled = true;
                        PanelLoading = false;
                        // For any non-empty reply, success or refusal, all three boxes are
                        // cleared, so the user has to type every password again.
                        txt_old_pass.Password = "";
                        txt_new_pass.Password = "";
                        txt_confirm_pass.Password = "";
                    }));
                }
                else
                {
                    // An empty reply shows no message and leaves the password boxes filled for
                    // another attempt.
                    this.Dispatcher.Invoke(new Action(delegate ()
                    {
                        btn_update_pass.IsEnabled = true;
                        PanelLoading = false;
                    }));
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    btn_update_pass.IsEnabled = true;
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Detaches the handlers attached by btn_update_pass_Click.
        /// </summary>
        private void changePassword_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            passwordWorker.DoWork -= changePassword_DoWork;
            passwordWorker.RunWorkerCompleted -= changePassword_RunWorkerCompleted;
            passwordWorker.WorkerSupportsCancellation = true;
            passwordWorker.CancelAsync();
            passwordWorker.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Runs the polly bill report: it gathers the amount range, dates, status and bill number,
        /// posts them with the stored retailer id and shows the rows in PollyReportViewer.
        /// </summary>
        private void pollyreport_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string Amount_min = "", Amount_max = "", date_form = "", date_to = "", status = "", bill_no_no = "";
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    btn_polly_biddyut_report.IsEnabled = false;
                    PanelLoading = true;
                    Amount_min = polly_amount_min.Text;
                    Amount_max = polly_amount_max.Text;
                    // The same amount fill as the other searches: min "20" and max "" send 20 as
                    // both bounds.
                    if (Amount_min != "" && Amount_max == "")
                        Amount_max = Amount_min;
                    if (Amount_min == "" && Amount_max != "")
                        Amount_min = Amount_max;
                    date_form = polly_datefrom.Text;
                    date_to = polly_date_to.Text;
                    if (cmb_polly_status.Text.ToString().Equals("All"))
                        status = "";
                    else
                        status = cmb_polly_status.Text.ToString();
                    bill_no_no = polly_bill_no.Text;
                }));
                string url = "https://203.0.113.10/api/polli/polly_trx_report.php";
                // This request also sends the constructor's id as retailer_id, which the other
                // report requests do not send.
                string postData = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&retailer_id=" + Uri.EscapeDataString(id) + "&bill_no=" + Uri.EscapeDataString(bill_no_no) + "&status_code=" + Uri.EscapeDataString(status) + "&date_from=" + Uri.EscapeDataString(date_form) + "&date_to=" + Uri.EscapeDataString(date_to) + "&amount_from=" + Uri.EscapeDataString(Amount_min) + "&amount_to=" + Uri.EscapeDataString(Amount_max);
                string response = PostForm(url, postData);
                if (response != "")
                {
                    dynamic result = JsonConvert.DeserializeObject(response);
                    int resultStatus = result.status;
                    if (resultStatus.Equals(200))
                    {
                        // The typed TrxData is handed straight to the report as its data source,
                        // unlike the top-up and qubee searches, which copy the rows column by
                        // column.
                        PollyBiddutReply data = JsonConvert.DeserializeObject<PollyBiddutReply>(response);
                        this.Dispatcher.Invoke(new Action(delegate ()
                        {
                            PollyReportViewer.Reset();
                            ReportDataSource dataSource = new ReportDataSource("polly_biddyut_trans_report", data.TrxData);
                            PollyReportViewer.LocalReport.DataSources.Add(dataSource);
                            PollyReportViewer.LocalReport.ReportEmbeddedResource = "Nortevo.PollyBiddyutReport.rdlc";
                            PollyReportViewer.RefreshReport();
                            PanelLoading = false;
                            btn_polly_biddyut_report.IsEnabled = true;
                        }));
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(delegate ()
                        {
                            PollyReportViewer.Reset();
                            PanelLoading = false;
                            btn_polly_biddyut_report.IsEnabled = true;
                            MessageBox.Show("No Transaction Found!!");
                            pollyreport.WorkerSupportsCancellation = true;
                        }));
                    }
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(delegate ()
                    {
                        PanelLoading = false;
                        PollyReportViewer.Reset();
                        btn_polly_biddyut_report.IsEnabled = true;
                        MessageBox.Show("No Transaction Found!!");
                        pollyreport.WorkerSupportsCancellation = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PollyReportViewer.Reset();
                    PanelLoading = false;
                    btn_polly_biddyut_report.IsEnabled = true;
                }));
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Detaches the handlers attached by btn_polly_biddyut_report_Click.
        /// </summary>
        private void pollyreport_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pollyreport.DoWork -= pollyreport_DoWork;
            pollyreport.RunWorkerCompleted -= pollyreport_RunWorkerCompleted;
            pollyreport.WorkerSupportsCancellation = true;
            pollyreport.CancelAsync();
            pollyreport.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Sends postdata as a UTF-8 application/x-www-form-urlencoded POST body and returns the
        /// whole response body as text. It blocks until the reply is read, which is why callers run
        /// it only inside DoWork. GetResponse throws WebException on network failure and on error
        /// HTTP statuses. The callers that pass an empty string put their parameters in the URL
        /// instead, so a zero-length body is written.
        /// </summary>
        public string PostForm(string url, string postdata)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] bytes = Encoding.UTF8.GetBytes(postdata);
            using (Stream requestStream = request.GetRequestStream())
                requestStream.Write(bytes, 0, bytes.Length);
            // The nested using blocks dispose the reader, the stream and the response even when
            // ReadToEnd throws.
            using (WebResponse response = request.GetResponse())
            using (Stream responseStream = response.GetResponseStream())
            using (StreamReader reader = new StreamReader(responseStream))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Attaches the top-up search handlers and starts the worker only if it is idle; the
        /// matching completion handler removes them again.
        /// </summary>
        private void btn_search_trx_Click(object sender, RoutedEventArgs e)
        {
            topUpReportWorker.DoWork += topUpReport_DoWork;
            topUpReportWorker.RunWorkerCompleted += topUpReport_RunWorkerCompleted;
            if (!topUpReportWorker.IsBusy)
                topUpReportWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Checks the boxes in order (old, new, confirm, then new equals confirm), shows the
        /// message for the first failure and focuses that box; only a full pass disables the
        /// button, shows the overlay and starts the worker, because changePassword_DoWork does
        /// neither.
        /// </summary>
        private void btn_update_pass_Click(object sender, RoutedEventArgs e)
        {
            if (txt_old_pass.Password == "")
            {
                MessageBox.Show("Please Insert Your Old Password");
                txt_old_pass.Focus();
            }
            else if (txt_new_pass.Password == "")
            {
                MessageBox.Show("Please Insert Your New Password");
                txt_new_pass.Focus();
            }
            else if (txt_confirm_pass.Password == "")
            {
                MessageBox.Show("Please Confirm Your Password");
                txt_confirm_pass.Focus();
            }
            else if (txt_new_pass.Password != txt_confirm_pass.Password)
            {
                MessageBox.Show("Password Doesn't Matched.Please Type Correct Password");
                txt_confirm_pass.Focus();
            }
            else
            {
                btn_update_pass.IsEnabled = false;
                PanelLoading = true;
                passwordWorker.DoWork += changePassword_DoWork;
                passwordWorker.RunWorkerCompleted += changePassword_RunWorkerCompleted;
                if (!passwordWorker.IsBusy)
                    passwordWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Starts the qubee search on the shared searchWorker; if another search is running, the
        /// worker stays busy and RunWorkerAsync is not called.
        /// </summary>
        private void btn_q_search_trx_Click(object sender, RoutedEventArgs e)
        {
            searchWorker.DoWork += qubeeReport_DoWork;
            searchWorker.RunWorkerCompleted += qubeeReport_RunWorkerCompleted;
            if (!searchWorker.IsBusy)
                searchWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Resets the connection type and operator filters to their first item, then loads the
        /// status lists in the background.
        /// </summary>
        private void tab_qubee_report_Loaded(object sender, RoutedEventArgs e)
        {
            cmb_q_conn_type.SelectedIndex = 0;
            cmb_qubee.SelectedIndex = 0;
            qubeeListsWorker.DoWork += qubeeLists_DoWork;
            qubeeListsWorker.RunWorkerCompleted += qubeeLists_RunWorkerCompleted;
            if (!qubeeListsWorker.IsBusy)
                qubeeListsWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Resets the connection type filter to its first item, then loads the operator and status
        /// lists in the background.
        /// </summary>
        private void tab_topup_report_Loaded(object sender, RoutedEventArgs e)
        {
            cmb_conn_type.SelectedIndex = 0;
            topUpListsWorker.DoWork += topUpLists_DoWork;
            topUpListsWorker.RunWorkerCompleted += topUpLists_RunWorkerCompleted;
            if (!topUpListsWorker.IsBusy)
                topUpListsWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Attaches the statement handlers and starts the statement worker if it is idle.
        /// </summary>
        private void btn_statement_Click(object sender, RoutedEventArgs e)
        {
            statementWorker.DoWork += statement_DoWork;
            statementWorker.RunWorkerCompleted += statement_RunWorkerCompleted;
            if (!statementWorker.IsBusy)
                statementWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Attaches the polly report handlers and starts that worker if it is idle.
        /// </summary>
        private void btn_polly_biddyut_report_Click(object sender, RoutedEventArgs e)
        {
            pollyreport.DoWork += pollyreport_DoWork;
            pollyreport.RunWorkerCompleted += pollyreport_RunWorkerCompleted;
            if (!pollyreport.IsBusy)
                pollyreport.RunWorkerAsync();
        }

        /// <summary>
        /// Starts this transaction search on the shared searchWorker, using the date pickers
        /// dateform and dateTo and the type chosen in comboBox.
        /// </summary>
        private void dpdc_desco_search_trx_Click(object sender, RoutedEventArgs e)
        {
            searchWorker.DoWork += dpdc_desco_search_trx_DoWork;
            searchWorker.RunWorkerCompleted += dpdc_desco_search_trx_RunWorkerCompleted;
            if (!searchWorker.IsBusy)
                searchWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Removes only this search's handlers from the shared searchWorker.
        /// </summary>
        private void dpdc_desco_search_trx_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            searchWorker.DoWork -= dpdc_desco_search_trx_DoWork;
            searchWorker.RunWorkerCompleted -= dpdc_desco_search_trx_RunWorkerCompleted;
            searchWorker.WorkerSupportsCancellation = true;
            searchWorker.CancelAsync();
            searchWorker.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Reads both dates and the type on the UI thread and requests the transactions with all
        /// parameters in the query string. On status 200 it binds the reply's totalData to
        /// dpdc_descoReportViewer; otherwise it shows a message.
        /// </summary>
        private void dpdc_desco_search_trx_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string form = "", to = "", type = "";
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = true;
                    // Text shorter than two characters gets a leading zero: "5" becomes "05"; text
                    // in the usual "yyyy-MM-dd" form is passed through unchanged.
                    if (dateform.Text.Length < 2)
                        form = "0" + dateform.Text;
                    else
                        form = dateform.Text;
                    if (dateTo.Text.Length < 2)
                        to = "0" + dateTo.Text;
                    else
                        to = dateTo.Text;
                    type = comboBox.Text.ToString();
                }));
                if (form != "" && to != "" && type != "")
                {
                    // All parameters, the credentials included, go in the escaped query string,
                    // and PostForm sends an empty body.
                    string url = "https://api.service.example/Decktop/dpdc_desco_transaction?dateForm=" + Uri.EscapeDataString(form) + "&dateTo=" + Uri.EscapeDataString(to) + "&type=" + Uri.EscapeDataString(type) + "&username=" + Uri.EscapeDataString(username) + "&password=" + Uri.EscapeDataString(password);
                    string postData = "";
                    string response = PostForm(url, postData);
                    if (response != "")
                    {
                        dynamic result = JsonConvert.DeserializeObject(response);
                        int status = result.status;
                        if (status.Equals(200))
                        {
                            DpdcDescoRootObject data = JsonConvert.DeserializeObject<DpdcDescoRootObject>(response);
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                dpdc_descoReportViewer.Reset();
                                // "DESCODPDCDataSet" must match the dataset name in the embedded
                                // report; totalData is bound directly without copying rows.
                                ReportDataSource dataSource = new ReportDataSource("DESCODPDCDataSet", data.totalData);
                                dpdc_descoReportViewer.LocalReport.DataSources.Add(dataSource);
                                dpdc_descoReportViewer.LocalReport.ReportEmbeddedResource = "Nortevo.DPDCDESCOTransactionReport.rdlc";
                                dpdc_descoReportViewer.RefreshReport();
                                PanelLoading = false;
                                dpdc_desco_search_trx.IsEnabled = true;
                            }));
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                dpdc_descoReportViewer.Reset();
                                PanelLoading = false;
                                dpdc_desco_search_trx.IsEnabled = true;
                                MessageBox.Show("No Transaction Found!!");
                                searchWorker.WorkerSupportsCancellation = true;
                            }));
                        }
                    }
                    else
                    {
                        PanelLoading = false;
                        MessageBox.Show("Please Fill All Input", "Warning", MessageBoxButton.OK);
                    }
                }
                else
                {
                    PanelLoading = false;
                    MessageBox.Show("Please Fill All Input", "Warning", MessageBoxButton.OK);
                }
                // Runs after every branch that did not throw, so the overlay ends hidden whichever
                // message was shown.
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Starts the account transaction search on the shared searchWorker, using DateFrom,
        /// DateTo, beximco_status and AccountTextBox.
        /// </summary>
        private void beximco_search_trx_Click(object sender, RoutedEventArgs e)
        {
            searchWorker.DoWork += beximco_search_trx_DoWork;
            searchWorker.RunWorkerCompleted += beximco_search_trx_RunWorkerCompleted;
            if (!searchWorker.IsBusy)
                searchWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Removes only this search's handlers from the shared searchWorker.
        /// </summary>
        private void beximco_search_trx_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            searchWorker.DoWork -= beximco_search_trx_DoWork;
            searchWorker.RunWorkerCompleted -= beximco_search_trx_RunWorkerCompleted;
            searchWorker.WorkerSupportsCancellation = true;
            searchWorker.CancelAsync();
            searchWorker.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Reads the dates, status and account number, requests the matching transactions with the
        /// parameters in the query string and, on status 200, binds totalData to
        /// BeximcoReportViewer.
        /// </summary>
        private void beximco_search_trx_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string form = "", to = "", status2 = "", accountNo = "";
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = true;
                    if (DateFrom.Text.Length < 2)
                        form = "0" + DateFrom.Text;
                    else
                        form = DateFrom.Text;
                    if (DateTo.Text.Length < 2)
                        to = "0" + DateTo.Text;
                    else
                        to = DateTo.Text;
                    // Unlike the other filters, the "All" choice is sent as the literal text "All"
                    // rather than as an empty string.
                    if (beximco_status.Text.ToString().Equals("All"))
                        status2 = "All";
                    else
                        status2 = beximco_status.Text.ToString();
                    // The account number is sent as typed, and an empty box still lets the request
                    // go ahead, because only the two dates are checked below.
                    accountNo = AccountTextBox.Text;
                }));
                if (form != "" && to != "")
                {
                    string url = "https://api.service.example/Decktop/beximco_transaction?dateForm=" + Uri.EscapeDataString(form) + "&dateTo=" + Uri.EscapeDataString(to) + "&status=" + Uri.EscapeDataString(status2) + "&accountNo=" + Uri.EscapeDataString(accountNo) + "&username=" + Uri.EscapeDataString(username) + "&password=" + Uri.EscapeDataString(password);
                    string postData = "";
                    string response = PostForm(url, postData);
                    if (response != "")
                    {
                        dynamic result = JsonConvert.DeserializeObject(response);
                        int status = result.status;
                        if (status.Equals(200))
                        {
                            BeximcoRootObject data = JsonConvert.DeserializeObject<BeximcoRootObject>(response);
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                BeximcoReportViewer.Reset();
                                // "BeximcoTransactionDataset" must match the dataset name in the
                                // embedded report.
                                ReportDataSource dataSource = new ReportDataSource("BeximcoTransactionDataset", data.totalData);
                                BeximcoReportViewer.LocalReport.DataSources.Add(dataSource);
                                BeximcoReportViewer.LocalReport.ReportEmbeddedResource = "Nortevo.BeximcoTransactionReport.rdlc";
                                BeximcoReportViewer.RefreshReport();
                                PanelLoading = false;
                                beximco_search_trx.IsEnabled = true;
                            }));
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                BeximcoReportViewer.Reset();
                                PanelLoading = false;
                                beximco_search_trx.IsEnabled = true;
                                MessageBox.Show("No Transaction Found!!");
                                searchWorker.WorkerSupportsCancellation = true;
                            }));
                        }
                    }
                    else
                    {
                        PanelLoading = false;
                        MessageBox.Show("Please Fill All Input", "Warning", MessageBoxButton.OK);
                    }
                }
                else
                {
                    PanelLoading = false;
                    MessageBox.Show("Please Fill All Input", "Warning", MessageBoxButton.OK);
                }
                // Clears the overlay after whichever branch ran, as the other URL-based searches
                // do.
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Strips every non-digit and tells the user: "12a3" becomes "123". Assigning Text raises
        /// TextChanged again, but the cleaned text no longer matches, so the second pass does
        /// nothing and the handler does not loop.
        /// </summary>
        private void txt_q_amount_min_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(txt_q_amount_min.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    txt_q_amount_min.Text = Regex.Replace(txt_q_amount_min.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// The same digits-only rule; a decimal point is stripped as well, so "12.5" becomes "125",
        /// and amounts entered here are always whole numbers.
        /// </summary>
        private void txt_q_amount_max_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(txt_q_amount_max.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    txt_q_amount_max.Text = Regex.Replace(txt_q_amount_max.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Keeps the account number digits-only; since the text is never parsed as a number,
        /// leading zeros such as "017" are preserved.
        /// </summary>
        private void qubeeAccountNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(txt_acc_no.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    txt_acc_no.Text = Regex.Replace(txt_acc_no.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Digits-only rule for the polly minimum amount; an empty box matches nothing, so clearing
        /// the field raises no message.
        /// </summary>
        private void polly_amount_min_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(polly_amount_min.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    polly_amount_min.Text = Regex.Replace(polly_amount_min.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Digits-only rule for the polly maximum amount; a pasted "1,000" becomes "1000".
        /// </summary>
        private void polly_amount_max_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(polly_amount_max.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    polly_amount_max.Text = Regex.Replace(polly_amount_max.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Keeps the bill number digits-only, with leading zeros preserved because the value stays
        /// text.
        /// </summary>
        private void polly_bill_no_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(polly_bill_no.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    polly_bill_no.Text = Regex.Replace(polly_bill_no.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Digits-only rule for the top-up minimum amount, the same as on the qubee tab.
        /// </summary>
        private void txt_amount_min_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(txt_amount_min.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    txt_amount_min.Text = Regex.Replace(txt_amount_min.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Digits-only rule for the top-up maximum amount.
        /// </summary>
        private void txt_amount_max_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(txt_amount_max.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    txt_amount_max.Text = Regex.Replace(txt_amount_max.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Keeps the top-up phone number digits-only, so a typed "+" or space is removed: "+88 01"
        /// becomes "8801".
        /// </summary>
        private void txt_phone_no_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (Regex.IsMatch(txt_phone_no.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    txt_phone_no.Text = Regex.Replace(txt_phone_no.Text, "[^0-9]", "");
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Checks the stored date strings rather than the pickers; when both are missing, the two
        /// warnings are shown one after the other and no search starts.
        /// </summary>
        private void TrainTicketReportButton_Click(object sender, RoutedEventArgs e)
        {
            if (trainDateform != "" && trainDateto != "")
            {
                searchWorker.DoWork += TrainTicket_search_trx_DoWork;
                searchWorker.RunWorkerCompleted += TrainTicket_search_trx_RunWorkerCompleted;
                if (!searchWorker.IsBusy)
                    searchWorker.RunWorkerAsync();
            }
            else
            {
                if (trainDateform == "")
                {
                    MessageBox.Show("You Must Select Date From ", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                if (trainDateto == "")
                {
                    MessageBox.Show("You Must Select Date To ", "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        /// <summary>
        /// Removes only the train handlers from the shared searchWorker.
        /// </summary>
        private void TrainTicket_search_trx_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            searchWorker.DoWork -= TrainTicket_search_trx_DoWork;
            searchWorker.RunWorkerCompleted -= TrainTicket_search_trx_RunWorkerCompleted;
            searchWorker.WorkerSupportsCancellation = true;
            searchWorker.CancelAsync();
            searchWorker.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Requests train ticket transactions for the stored date strings and the selected status
        /// and, on status 200, binds the reply's data list to TrainTicketReportViewer; a refused
        /// request shows the server's own message.
        /// </summary>
        private void TrainTicket_search_trx_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string statusName = "", statuscode = "";
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = true;
                    statusName = trainTicketStatus.Text.ToString();
                    // SelectedValue comes from Wimaxid, bound by qubeeLists_DoWork; with nothing
                    // selected it is null, ToString throws and the catch shows the error.
                    statuscode = trainTicketStatus.SelectedValue.ToString();
                }));
                if (trainDateform != "" && trainDateto != "")
                {
                    // "0" is the id of the "All" placeholder, so choosing "All" sends an empty
                    // status, which means no status filter.
                    if (statuscode == "0")
                    {
                        statuscode = "";
                    }
                    // The dates are the "yyyy-MM-dd" strings kept by the CalendarClosed handlers,
                    // escaped like the other query values.
                    string url = "https://api.service.example/Decktop/train_transaction?dateForm=" + Uri.EscapeDataString(trainDateform) + "&dateTo=" + Uri.EscapeDataString(trainDateto) + "&username=" + Uri.EscapeDataString(username) + "&password=" + Uri.EscapeDataString(password) + "&status=" + Uri.EscapeDataString(statuscode);
                    string postData = "";
                    string response = PostForm(url, postData);
                    if (response != "")
                    {
                        dynamic result = JsonConvert.DeserializeObject(response);
                        int status = result.status;
                        if (status.Equals(200))
                        {
                            trainticketObject data = JsonConvert.DeserializeObject<trainticketObject>(response);
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                TrainTicketReportViewer.Reset();
                                ReportDataSource dataSource = new ReportDataSource("TranTicketTransactionDataset", data.data);
                                TrainTicketReportViewer.LocalReport.DataSources.Add(dataSource);
                                TrainTicketReportViewer.LocalReport.ReportEmbeddedResource = "Nortevo.TranTicketTransactionReport.rdlc";
                                TrainTicketReportViewer.RefreshReport();
                                PanelLoading = false;
                                TrainTicketReportButton.IsEnabled = true;
                            }));
                        }
                        else
                        {
                            // On a non-200 status the reply's message field is shown as the server
                            // sent it, instead of the fixed not-found text.
                            string message = result.message;
                            this.Dispatcher.Invoke(new Action(delegate ()
                            {
                                TrainTicketReportViewer.Reset();
                                PanelLoading = false;
                                TrainTicketReportButton.IsEnabled = true;
                                MessageBox.Show(message);
                            }));
                        }
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(delegate ()
                        {
                            TrainTicketReportViewer.Reset();
                            PanelLoading = false;
                            TrainTicketReportButton.IsEnabled = true;
                            MessageBox.Show("No Transaction Found!!");
                        }));
                    }
                }
                else
                {
                    PanelLoading = false;
                    MessageBox.Show("Please Fill All Input", "Warning", MessageBoxButton.OK);
                }
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Rebuilds trainDateform as a zero-padded "yyyy-MM-dd" string whenever the from-calendar
        /// closes. For a month of 3 and a day of 12 the pieces are "-03" and "-12". The text is
        /// parsed with the current culture, whose short date pattern the constructor set. Empty or
        /// unreadable text throws before the field is assigned, so the earlier value is kept and
        /// the catch shows the error.
        /// </summary>
        private void trainDateFrom_CalendarClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                DateTime date = Convert.ToDateTime(trainDateFrom.Text.Trim());
                trainDateform = date.Year.ToString();
                // Single-digit months get a leading zero, so month 3 becomes "-03" and month 11
                // stays "-11".
                if (date.Month.ToString().Length < 2)
                    trainDateform = trainDateform + "-0" + date.Month.ToString();
                else
                    trainDateform = trainDateform + "-" + date.Month.ToString();
                if (date.Day.ToString().Length < 2)
                    trainDateform = trainDateform + "-0" + date.Day.ToString();
                else
                    trainDateform = trainDateform + "-" + date.Day.ToString();
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Keeps trainDateto in step with the to-calendar, using the same parse and zero-padding as
        /// trainDateFrom_CalendarClosed.
        /// </summary>
        private void trainDateTo_CalendarClosed(object sender, RoutedEventArgs e)
        {
            try
            {
                DateTime date = Convert.ToDateTime(trainDateTo.Text.Trim());
                trainDateto = date.Year.ToString();
                if (date.Month.ToString().Length < 2)
                    trainDateto = trainDateto + "-0" + date.Month.ToString();
                else
                    trainDateto = trainDateto + "-" + date.Month.ToString();
                // Single-digit days get a leading zero: day 7 becomes "-07".
                if (date.Day.ToString().Length < 2)
                    trainDateto = trainDateto + "-0" + date.Day.ToString();
                else
                    trainDateto = trainDateto + "-" + date.Day.ToString();
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(delegate ()
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }
        }
    }
}
