/*
 * Backs a WPF window that keeps the session's user name, password, id and retailer code, a large
 * set of public string fields and several BackgroundWorker instances. The constructor builds the
 * XAML content, makes the window its own binding source, stores the credentials and starts the
 * balance worker. A loading-panel state, made of a visibility flag plus main and sub messages, is
 * exposed through properties that raise PropertyChanged. Commands let the view show, hide or
 * update that state.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Xml.XPath;
using Microsoft.Reporting.WinForms;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Excel = Microsoft.Office.Interop.Excel;
using System.Data.SqlTypes;


namespace Nortevo
{
    using Orientation = System.Windows.Controls.Orientation;

    public partial class top_up_panel : Window, INotifyPropertyChanged
    {
        string username = "";
        string password = "";
        string id = "";
        string retailer_code = "";
        public string sky = "";
        public string sourcename = "";
        public string sourceid = "";
        public string trainTicketdestinationName = "";
        public string trainTicketdestinationId = "";
        public string trainTicketpassengerName = "";
        public string trainTicketpassengerIddata = "";
        public string trainTicketpassengerId = "";
        public string trainTicketpassengerInfonumber = "";
        public string selectdestinationname = "";
        public string selectdestinationid = "";
        public string companynamename = "";
        public string companynameid = "";
        public string trx_id = "";
        public string busoptiontimedata = "";
        public string busoptiontimeid = "";
        public string date = "";
        public string DestinationCharacter = "";
        public string passengerAge = "";
        public string westZoneYear = "";
        public string westZoneBillMonth = "";
        /// <summary>
        /// Each worker is created along with the window; in the code shown, only balanceWorker gets
        /// handlers and is started.
        /// </summary>
        BackgroundWorker multiTopUpWorker = new BackgroundWorker();
        BackgroundWorker qubeeBeximcoWorker = new BackgroundWorker();
        BackgroundWorker balanceWorker = new BackgroundWorker();
        BackgroundWorker pollybiddut = new BackgroundWorker();
        BackgroundWorker bulk_recharge = new BackgroundWorker();
        BackgroundWorker dpdcbillPay = new BackgroundWorker();
        BackgroundWorker wasaBillPay = new BackgroundWorker();

        public string dpdcBillyear;
        public string dpdcBillmonth;
        private DateTime dpdcBillDate;
        private DateTime westZoneMonthData;
        public string title = "PelroLor";
        public string Version = "1.0.0.3";



        public top_up_panel(string user_name, string pass_word, string id, string retailer_code)
        {
            // InitializeComponent must run first so that named elements such as dpdcBillYear exist
            // before they are touched below.
            InitializeComponent();
            this.Title = title + " V: " + Version;
            // Makes bindings in the XAML resolve against this window's own properties, such as
            // PanelLoading and PanelMainMessage.
            DataContext = this;
            dpdcBillYear.Text = null;
            username = user_name;
            password = pass_word;
            this.id = id;
            this.retailer_code = retailer_code;
            // Handlers are attached and the credential fields assigned before RunWorkerAsync, so
            // the started work can see them and its completion handler is called.
            balanceWorker.DoWork += balance_DoWork;
            balanceWorker.RunWorkerCompleted += balance_RunWorkerCompleted;
            balanceWorker.RunWorkerAsync();


        }


        private bool _panelLoading;
        /// <summary>
        /// The setter always raises PropertyChanged, even when the new value equals the old one, so
        /// bound views refresh on every assignment.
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

        private string _panelMainMessage = "Processing .....";
        public string PanelMainMessage
        {
            get { return _panelMainMessage; }
            set
            {
                _panelMainMessage = value;
                RaisePropertyChanged("PanelMainMessage");
            }
        }

        private string _panelSubMessage = "";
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
        /// Each read of a command property creates a new DelegateCommand; the close and hide
        /// commands both just clear PanelLoading.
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
                    // Sets the sub message to "Message: " followed by the current local time,
                    // formatted in the current culture's default format.
                    PanelSubMessage = string.Format("Message: {0}", DateTime.Now);
                });
            }
        }

        /// <summary>
        /// With no subscribers the event is null and the call does nothing. Otherwise each handler
        /// receives this window and the given name, which must match the property's name exactly
        /// for bindings to update.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
