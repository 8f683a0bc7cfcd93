/*
 * Handles dpdc, WASA and west zone bill enquiry and payment from this window. Each click handler
 * checks its text boxes, attaches a DoWork and RunWorkerCompleted pair to a BackgroundWorker and
 * starts it. The payment workers copy the inputs on the UI thread, build form data escaped by
 * FormValue, post it with PostForm and parse the JSON reply. They then show msg_text or message in
 * the panel. Each completed handler detaches its pair so the next click can attach a new one. WASA
 * and west zone share the wasaBillPay worker, so one busy check blocks both, while dpdc uses
 * dpdcbillPay.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Nortevo.Properties;
using Nortevo;
using System.Windows.Forms;
using System.Security.Cryptography;
using Newtonsoft.Json;


namespace Nortevo
{
    public partial class top_up_panel : System.Windows.Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Checks run in order: year and month, customer no, location no, payer mobile, then mobile
        /// length. The first failing check shows a warning and focuses its box. On success it hides
        /// the enquiry button and makes the inputs read-only so they cannot change while the worker
        /// runs. It then raises PanelLoading and starts the worker.
        /// </summary>
        private void dpdcEnquiry_Click(object sender, RoutedEventArgs e) {
            // The early return stops a second click from attaching another handler pair while a
            // run is in progress.
            if (dpdcbillPay.IsBusy) return;

            string customerMobile = dpdcPayerMBL.Text;
            string coNo = dpdcCoustomerNo.Text;
            string location_no = location.Text;

            if (dpdcBillyear != null && dpdcBillmonth != null) {
                if (coNo != "") {
                    if (location_no != "") {
                        if (customerMobile != "") {
                            // Length counts characters, not digits. For example, "0171234567" has
                            // 10 characters and is rejected, while any text of 11 or more
                            // characters passes.
                            if (dpdcPayerMBL.Text.Length < 11)
                            {
                                System.Windows.MessageBox.Show("Payer Mobile No Can Not Be Less Than 11 Digit.");
                                dpdcPayerMBL.Focus();
                            }
                            else
                            {
                                dpdcEnquiry.Visibility = Visibility.Hidden;
                                dpdcCoustomerNo.IsReadOnly = true;
                                location.IsReadOnly = true;
                                dpdcCoustomerNo.IsReadOnly = true;
                                PanelLoading = true;
                                dpdcPayerMBL.IsReadOnly = true;
                                // Handlers are attached on every accepted click. If an earlier
                                // pair were still attached, the next RunWorkerAsync would raise
                                // DoWork once for each attached copy.
                                dpdcbillPay.DoWork += new DoWorkEventHandler(dpdc_DoWork);
                                dpdcbillPay.RunWorkerCompleted += new RunWorkerCompletedEventHandler(dpdcEnquiry_RunWorkerCompleted);
                                // RunWorkerAsync throws InvalidOperationException when the worker
                                // is already running, so IsBusy is checked again right before the
                                // start.
                                if (!dpdcbillPay.IsBusy)
                                {
                                    dpdcbillPay.RunWorkerAsync();
                                }
                            }
                        } else {
                            System.Windows.MessageBox.Show("Payer Mobile No Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                            dpdcPayerMBL.Focus(); }
                    } else {
                        System.Windows.MessageBox.Show("Location No Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        location.Focus();
                    }
                } else {
                    System.Windows.MessageBox.Show("Customer No Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    dpdcCoustomerNo.Focus();
                }
            } else {
                System.Windows.MessageBox.Show("Select Bill Year", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                dpdcBillYear.Focus();
            }
        }

        /// <summary>
        /// Starts the WASA payment on the shared worker. No input is checked here, because
        /// wasa_BillPay_DoWork validates the fields itself. The pay and back buttons are hidden so
        /// they cannot be pressed mid-run, and every branch of the worker shows back again.
        /// </summary>
        private void wasaBillPay_Click(object sender, RoutedEventArgs e)
        {
            if (wasaBillPay.IsBusy) return;
            WasaBillPay.Visibility = Visibility.Hidden;
            backToWasa.Visibility = Visibility.Hidden;
            wasaBillPay.DoWork += new DoWorkEventHandler(wasa_BillPay_DoWork);
            wasaBillPay.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WasaBillPay_RunWorkerCompleted);
            if (!wasaBillPay.IsBusy)
            {
                wasaBillPay.RunWorkerAsync();
            }
        }
        /// <summary>
        /// Runs on the UI thread after wasa_BillPay_DoWork returns and removes the pair attached in
        /// wasaBillPay_Click. Removing with a new delegate works because delegates compare equal by
        /// target and method.
        /// </summary>
        private void WasaBillPay_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wasaBillPay.DoWork -= new DoWorkEventHandler(wasa_BillPay_DoWork);
            wasaBillPay.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(WasaBillPay_RunWorkerCompleted);
            // CancelAsync throws InvalidOperationException unless WorkerSupportsCancellation is
            // true, so the flag must be set first.
            wasaBillPay.WorkerSupportsCancellation = true;
            wasaBillPay.CancelAsync();
            wasaBillPay.Dispose();
            GC.Collect();
        }
        /// <summary>
        /// Runs on the worker thread, where controls cannot be read directly. Dispatcher.Invoke
        /// blocks until its lambda has run on the UI thread, so the four locals are filled before
        /// the emptiness check below reads them.
        /// </summary>
        private void wasa_BillPay_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string CoustomerNo = "";
                string PayerMBL = "";
                string amount = "";
                string trxId = "";
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = true;
                         CoustomerNo = wasaCoustomerNo.Text;
                         PayerMBL = wasaCoustomerMobileNo.Text;
                         amount = wasaBillAmount.Text;
                         trxId = wasaBillTrx.Text;
                         WasaBillPay.Visibility = Visibility.Hidden;
                   
                }));
                // All four values must be non-empty, otherwise no request is sent.
                if (CoustomerNo != "" && PayerMBL != "" && amount != "" && trxId != "")
                {
                    string url = "https://api.utility-gateway.example/PelrolortransactionMYCash/Utility_WASA";
                    // Every user value and credential goes through FormValue. Unescaped, a value
                    // such as "5&x=1" would add an extra form field.
                    string postData = "service_type=WASA&payerMobileNo=" + FormValue(PayerMBL) + "&billNo=" + FormValue(CoustomerNo) + "&username=" + FormValue(username) + "&password=" + FormValue(password) + "&format=json&transId=" + FormValue(trxId) + "&totalAmount=" + FormValue(amount);
                    string xml = PostForm(url, postData);
                    // The reply is read dynamically, and status is converted to int at runtime. If
                    // the reply is not JSON or has no usable status, the exception goes to the
                    // catch block, and its message appears in wasaBillPayMessageBox.
                    dynamic myJsonResponse =  JsonConvert.DeserializeObject(xml); 
                    int statusCode = myJsonResponse.status;
                    string message = myJsonResponse.message;
                    string msg_text = myJsonResponse.msg_text;
                    // The status tested here is a field of the JSON body, not the HTTP status. A
                    // value of 200 shows msg_text, and any other value shows message.
                    if (statusCode == 200)
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            PanelLoading = false;
                            wasaBillPayMessageBox.Visibility = Visibility.Visible;
                            wasaBillPayMessageLevel.Visibility = Visibility.Visible;
                            backToWasa.Visibility = Visibility.Visible;
                            wasaBillPayMessageBox.Text = msg_text;
                        }));
                    }
                    else
                    {
                        Dispatcher.Invoke(new Action(() =>
                       {
                           PanelLoading = false;           
                           wasaBillPayMessageBox.Visibility = Visibility.Visible;
                           wasaBillPayMessageLevel.Visibility = Visibility.Visible;
                            backToWasa.Visibility = Visibility.Visible;
                           wasaBillPayMessageBox.Text = message;
                        })); 
                    }
                }
                else
                {
                    // On this path only the back button reappears. The message box and its label
                    // keep whatever visibility they had.
                    System.Windows.MessageBox.Show("Please Fill All Input");
                    Dispatcher.Invoke(new Action(() =>
                    {
                        PanelLoading = false;
                        backToWasa.Visibility = Visibility.Visible;
                    }));
                }
            }
            catch (Exception ex)
            {
                // Failures in the request, the parsing or the int conversion all end here. This
                // branch clears PanelLoading and restores back, so the panel does not stay in the
                // loading state.
                Dispatcher.Invoke(new Action(() =>
                   {
                       PanelLoading = false;
                       wasaBillPayMessageBox.Visibility = Visibility.Visible;
                       wasaBillPayMessageLevel.Visibility = Visibility.Visible;
                       backToWasa.Visibility = Visibility.Visible;
                       wasaBillPayMessageBox.Text = ex.Message;
                   }));
            }
        }
        /// <summary>
        /// Uses the same checks as the dpdc enquiry but without year or location. Because
        /// wasaBillPay also carries the payments and the west zone work, the busy check refuses the
        /// click while any of them runs.
        /// </summary>
        private void wasaEnquiry_Click(object sender, RoutedEventArgs e)
        {
            if (wasaBillPay.IsBusy) return;
            string customerMobile = wasaCoustomerMobileNo.Text;
            string coNo = wasaCoustomerNo.Text;
          
            if (coNo != "")
            {
                if (customerMobile != "")
                {
                    // Same character-count rule: 11 or more characters are accepted.
                    if (wasaCoustomerMobileNo.Text.Length < 11)
                    {
                        System.Windows.MessageBox.Show("Payer Mobile No Can Not Be Less Than 11 Digit.");
                        wasaCoustomerMobileNo.Focus();
                    }
                    else
                    {
                        WasaEnquiry.Visibility = Visibility.Hidden;
                        wasaCoustomerNo.IsReadOnly = true;
                        wasaCoustomerMobileNo.IsReadOnly = true;
                        wasaBillPay.DoWork += new DoWorkEventHandler(wasa_DoWork);
                        wasaBillPay.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WasaEnquiry_RunWorkerCompleted);
                        if (!wasaBillPay.IsBusy)
                        {
                            wasaBillPay.RunWorkerAsync();
                        }
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Payer Mobile No Can Not Be Empty.");
                    wasaCoustomerMobileNo.Focus();
                }
            }
            else
            {
                System.Windows.MessageBox.Show("Bill No Can Not Be Empty.");
                wasaCoustomerNo.Focus();
            }
        }

        /// <summary>
        /// westZoneYear and westZoneBillMonth are compared with "", so both are strings. The period
        /// is checked first, then the consumer no, then the mobile.
        /// </summary>
        private void westZoneEnquiry_Click(object sender, RoutedEventArgs e)
        {
            if (wasaBillPay.IsBusy) return;
            string coNo = westZoneCoustomerNumber.Text;
            string customerMobile = westZoneCoustomerMobileNo.Text;
            if (westZoneYear != "" && westZoneBillMonth != "")
            {
                if (coNo != "")
                {
                    if (customerMobile != "")
                    {
                        if (westZoneCoustomerMobileNo.Text.Length < 11)
                        {
                            System.Windows.MessageBox.Show("Payer Mobile No Can Not Be Less Than 11 Digit.");
                            westZoneCoustomerMobileNo.Focus();
                        }
                        else
                        {
                            westZoneEnquiry.Visibility = Visibility.Hidden;
                            westZoneCoustomerNumber.IsReadOnly = true;
                            westZoneCoustomerMobileNo.IsReadOnly = true;
                            // The west zone enquiry reuses the water worker. A click while a
                            // water operation is busy returns at the top of this handler.
                            wasaBillPay.DoWork += new DoWorkEventHandler(westZoneEnquiry_DoWork);
                            wasaBillPay.RunWorkerCompleted += new RunWorkerCompletedEventHandler(westZoneEnquiry_RunWorkerCompleted);
                            if (!wasaBillPay.IsBusy)
                            {
                                wasaBillPay.RunWorkerAsync();
                            }
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Payer Mobile No Can Not Be Empty.");
                        westZoneCoustomerMobileNo.Focus();
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Consumer No Can Not Be Empty.");
                    westZoneCoustomerNumber.Focus();
                }
            }
            else
            {
                // westZoneMonth is focused whichever of the two period values was empty.
                System.Windows.MessageBox.Show("Please Select Bill Month."); westZoneMonth.Focus();
            }
        }
        /// <summary>
        /// Follows the same steps as wasaBillPay_Click but attaches the west zone submit pair to
        /// wasaBillPay. Validation again happens inside the worker.
        /// </summary>
        private void westZoneBillPay_Click(object sender, RoutedEventArgs e)
        {
            if (wasaBillPay.IsBusy) return;
            westZoneBillPay.Visibility = Visibility.Hidden;
            backTowestZone.Visibility = Visibility.Hidden;
            wasaBillPay.DoWork += new DoWorkEventHandler(westZone_BillPaySubmit_DoWork);
            wasaBillPay.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WestZoneBillPaySubmit_RunWorkerCompleted);
            if (!wasaBillPay.IsBusy)
            {
                wasaBillPay.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Removes exactly the pair attached in westZoneBillPay_Click, then sets cancellation
        /// support before CancelAsync, as the WASA handler does.
        /// </summary>
        private void WestZoneBillPaySubmit_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wasaBillPay.DoWork -= new DoWorkEventHandler(westZone_BillPaySubmit_DoWork);
            wasaBillPay.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(WestZoneBillPaySubmit_RunWorkerCompleted);
            wasaBillPay.WorkerSupportsCancellation = true;
            wasaBillPay.CancelAsync();
            wasaBillPay.Dispose();
            GC.Collect();
        }
        /// <summary>
        /// Follows the same path as wasa_BillPay_DoWork. It also sends billMonth and billYear,
        /// taken from the westZoneBillMonth and westZoneYear fields outside the Dispatcher call, so
        /// they carry whatever the enquiry step left there.
        /// </summary>
        private void westZone_BillPaySubmit_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string CoustomerNo = "";
                string PayerMBL = "";
                string amount = "";
                string trxId = "";
                Dispatcher.Invoke(new Action(() =>
                {
                       PanelLoading = true;
                       CoustomerNo = westZoneCoustomerNumber.Text;
                       PayerMBL = westZoneCoustomerMobileNo.Text;
                       amount = westZoneBillAmount.Text;
                       trxId = westZoneBillTrx.Text;
                       westZoneBillPay.Visibility = Visibility.Hidden;
                   
                }));
                if (CoustomerNo != "" && PayerMBL != "" && amount != "" && trxId != "")
                {
                    string url = "https://api.topup-service.example/PelrolortransactionMYCash/Utility_WZPDCL";
                    string postData = "service_type=WZPDCL&payerMobileNo=" + FormValue(PayerMBL) + "&billNo=" + FormValue(CoustomerNo) + "&billMonth=" + FormValue(westZoneBillMonth) + "&billYear=" + FormValue(westZoneYear) + "&username=" + FormValue(username) + "&password=" + FormValue(password) + "&format=json&transId=" + FormValue(trxId) + "&totalAmount=" + FormValue(amount);
                    string xml = PostForm(url, postData);
                    dynamic myJsonResponse = JsonConvert.DeserializeObject(xml);
                    int statusCode = myJsonResponse.status;
                    string message = myJsonResponse.message;
                    string msg_text = myJsonResponse.msg_text;
                    if (statusCode == 200)
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            PanelLoading = false;
                            westZoneBillMessage.Visibility = Visibility.Visible;
                            WestZoneBillMessageLevel.Visibility = Visibility.Visible;
                            backTowestZone.Visibility = Visibility.Visible;
                            westZoneBillMessage.Text = msg_text;
                        }));
                    }
                    else if (statusCode != 200)
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            PanelLoading = false;
                            westZoneBillMessage.Visibility = Visibility.Visible;
                            WestZoneBillMessageLevel.Visibility = Visibility.Visible;
                            backTowestZone.Visibility = Visibility.Visible;
                            westZoneBillMessage.Text = message;
                        }));
                    }
                }
                else
                {
                    // Only backTowestZone is shown again here. The message controls are left
                    // unchanged.
                    System.Windows.MessageBox.Show("Please Fill All Input");
                    Dispatcher.Invoke(new Action(() =>
                    {
                        PanelLoading = false;
                        backTowestZone.Visibility = Visibility.Visible;
                    }));
                }
            }
            catch (Exception ex)
            {
                // Any exception from posting, parsing or the int conversion lands here. Its text
                // is shown in westZoneBillMessage, and the loading state is cleared.
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    westZoneBillMessage.Visibility = Visibility.Visible;
                    WestZoneBillMessageLevel.Visibility = Visibility.Visible;
                    backTowestZone.Visibility = Visibility.Visible;
                    westZoneBillMessage.Text = ex.Message;
                   
                }));
            }
        }
        /// <summary>
        /// Convert.ToString gives "" for null, and empty text stays "". Other text is
        /// percent-encoded, so "a b&amp;c" becomes "a%20b%26c", and spaces, &amp; and = cannot
        /// split the form data.
        /// </summary>
        private static string FormValue(object value)
        {
            string text = Convert.ToString(value);
            return string.IsNullOrEmpty(text) ? "" : Uri.EscapeDataString(text);
        }
        /// <summary>
        /// Detaches the enquiry pair attached in westZoneEnquiry_Click, leaving wasaBillPay free
        /// for the next WASA or west zone action.
        /// </summary>
        private void westZoneEnquiry_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wasaBillPay.DoWork -= new DoWorkEventHandler(westZoneEnquiry_DoWork);
            wasaBillPay.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(westZoneEnquiry_RunWorkerCompleted);
            wasaBillPay.WorkerSupportsCancellation = true;
            wasaBillPay.CancelAsync();
            wasaBillPay.Dispose();
            GC.Collect();
        }
    }
}
