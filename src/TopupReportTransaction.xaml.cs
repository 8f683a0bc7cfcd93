/*
 * Shows a top-up transaction report. The constructor stores the filter values and credentials, and
 * when the window loads they are posted form-encoded to a report endpoint. A JSON reply whose
 * status is 200 has its TrxData rows turned into RootObject items by column position, and these
 * items feed the embedded RDLC report shown in TopupReportViewer. A network failure shows the
 * error text in a message box; an empty reply or any other status leaves the viewer untouched.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms.Integration;
using System.Net;
using System.IO;
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace Nortevo
{
    /// <summary>
    /// Interaction logic for TopupReportTransaction.xaml
    /// </summary>
    public partial class TopupReportTransaction : Window
    {
        /// <summary>
        /// Filters stay as strings and are sent to the server form-encoded, so an unset filter goes
        /// out as an empty field.
        /// </summary>
        string opId = "";
        string conne_type = "";
        string amount_min = "";
        string amount_max="";
        string date_form="";
        string date_to ="";
        string status = "";
        string phone_no = "";

        string username = "";
        string password = "";

        /// <summary>
        /// The constructor only copies the arguments; no request is made until Window_Loaded, so
        /// the values fixed here are the ones that get sent.
        /// </summary>
        public TopupReportTransaction(
            string opId                       ,
            string conne_type                 ,
            string amount_min                 ,
            string amount_max                 ,
            string date_form                  ,
            string date_to                    ,
            string status                     ,
            string phone_no                   ,
            string username                   ,
            string password
            )
        {
            InitializeComponent();

              this.opId = opId;
            this.conne_type = conne_type;
            this.amount_min = amount_min;
            this.amount_max = amount_max;
            this.date_form = date_form;
            this.date_to = date_to;
            this.status = status;
            this.phone_no = phone_no;
            this.username = username;
            this.password = password;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string url = "http://localhost/Lorvevel-2/topupbl/selvenex_topup_report.php";
            // Each value is escaped with Uri.EscapeDataString, so characters such as & or = inside
            // a filter cannot split a field. The parameter names are what the server reads; for
            // example, the password goes out under number.
            string postdata = "name=" + Uri.EscapeDataString(username) + "&number=" + Uri.EscapeDataString(password) + "&operator_id=" + Uri.EscapeDataString(opId) + "&contype=" + Uri.EscapeDataString(conne_type) + "&msisdn=" + Uri.EscapeDataString(phone_no) + "&status_code=" + Uri.EscapeDataString(status) + "&date_from=" + Uri.EscapeDataString(date_form) + "&date_to=" + Uri.EscapeDataString(date_to) + "&amount_from=" + Uri.EscapeDataString(amount_min) + "&amount_to=" + Uri.EscapeDataString(amount_max);
            string result;
            try
            {
                // PostForm blocks until the whole reply is read, and Window_Loaded runs on the UI
                // thread, so the window waits on the request.
                result = PostForm(url, postdata);
            }
            catch (WebException ex)
            {
                // Only WebException is caught here; after the message the window stays open with
                // an empty viewer.
                MessageBox.Show(ex.Message);
                return;
            }

            if (result != "")
            {
                // The reply is parsed loosely first, only to read status, before it is bound to
                // the full RootObject shape.
                dynamic response = JsonConvert.DeserializeObject(result);
                int responseStatus = response.status;
                int index = 0;

                if (responseStatus.Equals(200))
                {
                    RootObject rootObject = JsonConvert.DeserializeObject<RootObject>(result);
                    List<RootObject> ListData = new List<RootObject>();

                    // Each TrxData row is a positional array that needs at least ten columns:
                    // column 3 is the amount, 4 is the connection type and 6 is skipped.
                    while (rootObject.TrxData.Count > index)
                    {
                        object serial = rootObject.TrxData[index][0];
                        object phoneNo = rootObject.TrxData[index][1];
                        object operatorName = rootObject.TrxData[index][2];
                        object conn_type = rootObject.TrxData[index][4];
                        object amount = rootObject.TrxData[index][3];
                        object time = rootObject.TrxData[index][5];
                        object sendStatus = rootObject.TrxData[index][7];
                        object trx_id = rootObject.TrxData[index][8];
                        object msg = rootObject.TrxData[index][9];

                        // Dispatcher.Invoke runs the add synchronously, so ListData is complete
                        // when the loop ends.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            ListData.Add(new RootObject {Serial = serial , PhoneNo = phoneNo, OperatorName = operatorName , Conn_type = conn_type, Amount = amount ,
                                Time = time , SendStatus = sendStatus , Trx_id = trx_id , Msg = msg
                            });
                        }));

                        index++;
                    }

                    // Reset clears the viewer's earlier report setup before the new data source is
                    // attached. The name TopupTransaction must match the dataset name inside the
                    // embedded RDLC.
                    TopupReportViewer.Reset();
                    ReportDataSource reportDataSource = new ReportDataSource("TopupTransaction", ListData);
                    this.TopupReportViewer.LocalReport.DataSources.Add(reportDataSource);
                    this.TopupReportViewer.LocalReport.ReportEmbeddedResource = "Nortevo.TopUpTransactionReport.rdlc";
                    this.TopupReportViewer.RefreshReport();
                }
            }
        }

        /// <summary>
        /// Sends postdata as a UTF-8 form body and returns the whole response body as text. HTTP
        /// error statuses surface from GetResponse as WebException, which Window_Loaded catches.
        /// </summary>
        public string PostForm(string url, string postdata)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";


            byte[] formData = System.Text.UTF8Encoding.UTF8.GetBytes(postdata);
            // The request stream is disposed before GetResponse is called, which finishes writing
            // the body.
            using (System.IO.Stream requestStream = req.GetRequestStream())
                requestStream.Write(formData, 0, formData.Length);
            using (WebResponse resp = req.GetResponse())
            using (Stream responseStream = resp.GetResponseStream())
            using (StreamReader sr = new StreamReader(responseStream))
            {
                return sr.ReadToEnd();
            }
        }
    }
}
