/*
 * Runs a two-step DESCO bill flow: an enquiry sends the bill number and payer mobile number to a
 * remote endpoint and, from the JSON reply, shows either a message area or the bill amount, a
 * transaction id and a pay button. The pay step sends those same fields back with that amount and
 * id. Both background methods read control text inside Dispatcher.Invoke before the network call,
 * write results back the same way, and turn PanelLoading on and then off. backToDesco_Click and
 * every outcome of the pay step return the form to its empty, editable state. A separate
 * text-changed handler keeps txt_msisdn_number1 digits-only and unlocks the amount and number
 * boxes in chain order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Newtonsoft.Json;
namespace Nortevo
{
    public partial class top_up_panel : Window, INotifyPropertyChanged
    {
        #region DESCO Bill Payment=============

        /// <summary>
        /// Ends in one of four displays: an input prompt when a field is empty, the message area on
        /// a non-200 status, the message area when status is 200 but total_amount is zero, or the
        /// amount, transaction id and pay controls otherwise. Each branch, the catch included, sets
        /// PanelLoading back to false, so a failure cannot leave the loading state on.
        /// </summary>
        private void DescoEnquiryDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string descoBillNo = "";
                string PayerMblnumber = "";

                // Dispatcher.Invoke blocks until the lambda has run on the UI thread, so both
                // locals hold the box text before the check below reads them. WPF controls may
                // only be read on the thread that owns them.
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = true;
                    descoBillNo = descoBillNotextBox.Text;
                    PayerMblnumber = descoPayerMblnumber.Text;
                }));
                // Only an exact empty string stops the request; a value made only of spaces passes
                // and is sent as typed.
                if (descoBillNo != "" && PayerMblnumber != "")
                {
                    string uri = "https://api.topup-service.example/transactionMYCash/Utility_DESCO";
                    // service_type picks the enquiry and format=json asks for the reply parsed
                    // below. For bill 123 and mobile 0456 the body begins
                    // service_type=DESCO_Enquiry&payerMobileNo=0456&billNo=123.
                    string data = "service_type=" + "DESCO_Enquiry" + "&payerMobileNo=" + PayerMblnumber + "&billNo=" + descoBillNo + 
                        "&username=" + FormValue(username) + "&password=" + FormValue(password) + "&format=json";

                    // The post runs synchronously on the worker thread. Any exception it throws,
                    // or that parsing throws, ends up in the catch below and is shown in the
                    // message area.
                    var res = PostForm(uri, data);


                    // Deserialising without a target type gives a dynamic JSON object, so each
                    // field read below is converted at run time. A missing status cannot convert
                    // to int and throws into the catch.
                    dynamic parsedJson = JsonConvert.DeserializeObject(res);


                    int status = parsedJson.status;
                    string message = parsedJson.message;
                    string msg_text = parsedJson.msg_text;

                    // Only a status of exactly 200 counts as success; any other value shows the
                    // reply's message field.
                    if (status == 200)
                    {
                        // total_amount must convert to decimal. A total of zero means there is
                        // nothing to pay, so msg_text is shown instead of the pay controls.
                        decimal totalamount = parsedJson.total_amount;
                        string TrxId = parsedJson.trans_id;
                        if (totalamount == 0)
                        {
                            string returnMessage = parsedJson.msg_text;
                            Dispatcher.Invoke(new Action(() =>
                            {
                                PanelLoading = false;
                                descomessageLabel.Visibility = Visibility.Visible;
                                descomessageTextBox.Visibility = Visibility.Visible;
                                backToDesco.Visibility = Visibility.Visible;
                                descomessageTextBox.Text = returnMessage;
                            }));
                        }
                        else
                        {
                            Dispatcher.Invoke(new Action(() =>
                            {
                                PanelLoading = false;
                                amount.Visibility = Visibility.Visible;
                                descoBillAmount.Visibility = Visibility.Visible;
                                descotrxLabel.Visibility = Visibility.Visible;
                                descoTrxId.Visibility = Visibility.Visible;
                                // InvariantCulture always writes a dot as the decimal separator,
                                // so 1250.5 appears as "1250.5" whatever the machine's locale. The
                                // pay step sends this text back as totalAmount.
                                descoBillAmount.Text = totalamount.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                // The trans_id from the enquiry is kept in this box and later sent
                                // back as transId, which ties the payment to this enquiry.
                                descoTrxId.Text = TrxId;
                                backToDesco.Visibility = Visibility.Visible;
                                descoBillPay.Visibility = Visibility.Visible;
                            }));



                        }
                    }
                    else
                    {
                        // The failure branch shows the message field, while the zero-amount branch
                        // above shows msg_text.
                        string returnMessage = parsedJson.message;
                        Dispatcher.Invoke(new Action(() =>
                        {
                            PanelLoading = false;
                            descomessageLabel.Visibility = Visibility.Visible;
                            descomessageTextBox.Visibility = Visibility.Visible;
                            backToDesco.Visibility = Visibility.Visible;
                            descomessageTextBox.Text = returnMessage;
                        }));

                    }
                }
                else
                {
                    // With an empty field no request is sent; only a dialog appears, and the
                    // result controls stay hidden.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        PanelLoading = false;
                        MessageBox.Show("Please Fill All Input");
                    }));
                    
                }

            }
            catch(Exception ex)
            {
                // The exception text goes into the same message area used for server messages.
                // backToDesco is shown so the user can reset the form.
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    descomessageLabel.Visibility = Visibility.Visible;
                    descomessageTextBox.Visibility = Visibility.Visible;
                    backToDesco.Visibility = Visibility.Visible;
                    descomessageTextBox.Text = ex.Message;

                }));
            }
        }
        /// <summary>
        /// Returns every DESCO control to its state before an enquiry: the inputs are cleared and
        /// editable again, and the result controls are emptied and hidden. A click handler already
        /// runs on the UI thread, so this Invoke runs the lambda at once.
        /// </summary>
        private void backToDesco_Click(object sender, RoutedEventArgs e)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                descoBillNotextBox.Text = null;
                descoBillNotextBox.IsReadOnly = false;
                descoPayerMblnumber.Text = null;
                descoPayerMblnumber.IsReadOnly = false;
                descomessageLabel.Visibility = Visibility.Hidden;
                descomessageTextBox.Text = null;
                descomessageTextBox.Visibility = Visibility.Hidden;
                amount.Visibility = Visibility.Hidden;
                descoBillAmount.Text = null;
                descoBillAmount.Visibility = Visibility.Hidden;
                descotrxLabel.Visibility = Visibility.Hidden;
                descoTrxId.Text = null;
                descoTrxId.Visibility = Visibility.Hidden;
                descoBillPay.Visibility = Visibility.Hidden;
                backToDesco.Visibility = Visibility.Hidden;
                descoBillPayEnquri.Visibility = Visibility;
            }));

            // Runs after the reset has finished, so the selection changes only once the form is
            // clean.
            descobill.IsSelected = true;
        }

        /// <summary>
        /// Checks the four fields on the UI thread before starting the worker; DescoBillPayDoWork
        /// reads and checks them again itself.
        /// </summary>
        private void descoBillPay_Click(object sender, RoutedEventArgs e)
        {

            string PayerMblnumber = "";
            string BillNo = "";
            string Amount = "";
            string TrxId = "";

            PayerMblnumber = descoPayerMblnumber.Text;
            BillNo = descoBillNotextBox.Text;
            Amount = descoBillAmount.Text;
            TrxId = descoTrxId.Text;
            if (PayerMblnumber != "" && BillNo != "" && Amount != "" && TrxId != "")
            {

                // The handlers are attached before the IsBusy check. A click while a payment is
                // still running therefore adds another subscription even though no new run starts.
                dpdcbillPay.DoWork += DescoBillPayDoWork;
                dpdcbillPay.RunWorkerCompleted += DescoBillPayRunWorkerCompleted;
                // RunWorkerAsync throws InvalidOperationException while a run is active, so a
                // click during a payment starts nothing.
                if (!dpdcbillPay.IsBusy)
                {
                    dpdcbillPay.RunWorkerAsync();
                }
            }
            else
            {
                MessageBox.Show("Please Fill All Input");
            }
 
            
        }
        /// <summary>
        /// Detaches the handlers attached in descoBillPay_Click, so the next click attaches them
        /// again and each start runs DescoBillPayDoWork once. The run has already ended here, and
        /// the same dpdcbillPay field is used again on the next click.
        /// </summary>
        private void DescoBillPayRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            dpdcbillPay.DoWork -= DescoBillPayDoWork;
            dpdcbillPay.RunWorkerCompleted -= DescoBillPayRunWorkerCompleted;
            dpdcbillPay.WorkerSupportsCancellation = true;
            dpdcbillPay.CancelAsync();
            dpdcbillPay.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Sends the payment with the enquiry's transaction id and amount. On every outcome
        /// (success, server error, empty field or exception) it shows a dialog and then resets the
        /// whole DESCO form with descobill selected, so another payment needs a new enquiry.
        /// </summary>
        private void DescoBillPayDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string PayerMblnumber = "";
                string BillNo = "";
                string Amount = "";
                string TrxId = "";

                // As in the enquiry, Invoke is synchronous, so all four locals are filled before
                // the check below.
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = true;
                    PayerMblnumber = descoPayerMblnumber.Text;
                    BillNo = descoBillNotextBox.Text;
                    Amount = descoBillAmount.Text;
                    TrxId = descoTrxId.Text;
                }));
                if (PayerMblnumber != "" && BillNo != "" && Amount != "" && TrxId != "")
                {
                    string uri = "https://api.topup-service.example/transactionMYCash/Utility_DESCO";
                    // Same endpoint as the enquiry; service_type DESCO selects payment. If the
                    // enquiry returned 1250.5 and trans_id T1, the body ends
                    // &transId=T1&totalAmount=1250.5.
                    string data = "service_type=" + "DESCO" + "&payerMobileNo=" + PayerMblnumber + "&billNo=" + BillNo + 
                        "&username=" + FormValue(username) + "&password=" + FormValue(password) + "&format=json" +
                        "&transId="+ TrxId+ "&totalAmount=" + Amount;

                    var res = PostForm(uri, data);


                    dynamic parsedJson = JsonConvert.DeserializeObject(res);


                    // A missing or non-numeric status fails this run-time conversion, and the
                    // catch then resets the form.
                    int status = parsedJson.status;
                    string message = parsedJson.message;
                    string msg_text = parsedJson.msg_text;


                    // The success and failure branches differ only in the dialog text: msg_text on
                    // 200, message otherwise.
                    if (status == 200)
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            PanelLoading = false;
                            // MessageBox.Show blocks inside the Invoke. The worker waits, and the
                            // form is reset only after the user closes the dialog.
                            MessageBox.Show(msg_text, "Successful", MessageBoxButton.OK);
                            descoBillNotextBox.Text = null;
                            descoBillNotextBox.IsReadOnly = false;
                            descoPayerMblnumber.Text = null;
                            descoPayerMblnumber.IsReadOnly = false;
                            descomessageLabel.Visibility = Visibility.Hidden;
                            descomessageTextBox.Text = null;
                            descomessageTextBox.Visibility = Visibility.Hidden;
                            amount.Visibility = Visibility.Hidden;
                            descoBillAmount.Text = null;
                            descoBillAmount.Visibility = Visibility.Hidden;
                            descotrxLabel.Visibility = Visibility.Hidden;
                            descoTrxId.Text = null;
                            descoTrxId.Visibility = Visibility.Hidden;
                            descoBillPay.Visibility = Visibility.Hidden;
                            backToDesco.Visibility = Visibility.Hidden;
                            descoBillPayEnquri.Visibility = Visibility;
                            descobill.IsSelected = true;
                        }));

                    }
                    else
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            PanelLoading = false;
                            MessageBox.Show(message, "Successful", MessageBoxButton.OK);
                            descoBillNotextBox.Text = null;
                            descoBillNotextBox.IsReadOnly = false;
                            descoPayerMblnumber.Text = null;
                            descoPayerMblnumber.IsReadOnly = false;
                            descomessageLabel.Visibility = Visibility.Hidden;
                            descomessageTextBox.Text = null;
                            descomessageTextBox.Visibility = Visibility.Hidden;
                            amount.Visibility = Visibility.Hidden;
                            descoBillAmount.Text = null;
                            descoBillAmount.Visibility = Visibility.Hidden;
                            descotrxLabel.Visibility = Visibility.Hidden;
                            descoTrxId.Text = null;
                            descoTrxId.Visibility = Visibility.Hidden;
                            descoBillPay.Visibility = Visibility.Hidden;
                            backToDesco.Visibility = Visibility.Hidden;
                            descoBillPayEnquri.Visibility = Visibility;
                            descobill.IsSelected = true;
                        }));
                    }
                }
                else
                {
                    // Unlike the enquiry step, an empty field here also clears the inputs and
                    // hides the amount and transaction id.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        PanelLoading = false;
                        MessageBox.Show("Please Fill All Input", "Successful", MessageBoxButton.OK);
                        descoBillNotextBox.Text = null;
                        descoBillNotextBox.IsReadOnly = false;
                        descoPayerMblnumber.Text = null;
                        descoPayerMblnumber.IsReadOnly = false;
                        descomessageLabel.Visibility = Visibility.Hidden;
                        descomessageTextBox.Text = null;
                        descomessageTextBox.Visibility = Visibility.Hidden;
                        amount.Visibility = Visibility.Hidden;
                        descoBillAmount.Text = null;
                        descoBillAmount.Visibility = Visibility.Hidden;
                        descotrxLabel.Visibility = Visibility.Hidden;
                        descoTrxId.Text = null;
                        descoTrxId.Visibility = Visibility.Hidden;
                        descoBillPay.Visibility = Visibility.Hidden;
                        backToDesco.Visibility = Visibility.Hidden;
                        descoBillPayEnquri.Visibility = Visibility;
                        descobill.IsSelected = true;
                    }));
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    // The exception text is shown, and then the same full reset follows, so the
                    // enquiry result is lost.
                    MessageBox.Show(ex.Message, "Successful", MessageBoxButton.OK);
                    descoBillNotextBox.Text = null;
                    descoBillNotextBox.IsReadOnly = false;
                    descoPayerMblnumber.Text = null;
                    descoPayerMblnumber.IsReadOnly = false;
                    descomessageLabel.Visibility = Visibility.Hidden;
                    descomessageTextBox.Text = null;
                    descomessageTextBox.Visibility = Visibility.Hidden;
                    amount.Visibility = Visibility.Hidden;
                    descoBillAmount.Text = null;
                    descoBillAmount.Visibility = Visibility.Hidden;
                    descotrxLabel.Visibility = Visibility.Hidden;
                    descoTrxId.Text = null;
                    descoTrxId.Visibility = Visibility.Hidden;
                    descoBillPay.Visibility = Visibility.Hidden;
                    backToDesco.Visibility = Visibility.Hidden;
                    descoBillPayEnquri.Visibility = Visibility;
                    descobill.IsSelected = true;
                }));
            }
        }
        #endregion DESCO Bill Payment=====

        #region myCash_service

        /// <summary>
        /// Keeps txt_msisdn_number1 digits-only and unlocks the other boxes in a chain. amount1
        /// opens once number 1 has 11 digits; each later number box opens when the amount before it
        /// is non-empty, and each later amount when its number has 11 digits. The checks stand
        /// alone and run only when number 1 changes. Example: number 1 has 11 digits, amount1 is
        /// "50" and number 2 has 10 digits, so amount1 and number 2 open but amount2 does not.
        /// </summary>
        private void txt_msisdn_number1_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Matches any non-digit anywhere in the text. An empty box does not match and goes
                // to the length check, which locks the chain.
                if (System.Text.RegularExpressions.Regex.IsMatch(txt_msisdn_number1.Text, "[^0-9]"))
                {
                    MessageBox.Show("Please enter only numbers.");
                    // Every non-digit is removed, wherever it stands. Setting Text raises this
                    // handler again, and it checks the cleaned value.
                    txt_msisdn_number1.Text = System.Text.RegularExpressions.Regex.Replace(txt_msisdn_number1.Text, "[^0-9]", "");
                }
                else
                {
                    int length = txt_msisdn_number1.Text.Length;
                    // The length must be exactly 11: both 10 and 12 digits lock all seven boxes in
                    // the else branch.
                    if (length == 11)
                    {
                        amount1.IsReadOnly = false;

                        if (amount1.Text.Length > 0)
                        {
                            txt_msisdn_number2.IsReadOnly = false;
                        }
                        if (txt_msisdn_number2.Text.Length == 11)
                        {
                            amount2.IsReadOnly = false;
                        }
                        if (amount2.Text.Length > 0)
                        {
                            txt_msisdn_number3.IsReadOnly = false;
                        }
                        if (txt_msisdn_number3.Text.Length == 11)
                        {
                            amount3.IsReadOnly = false;
                        }
                        if (amount3.Text.Length > 0)
                        {
                            txt_msisdn_number4.IsReadOnly = false;
                        }
                        if (txt_msisdn_number4.Text.Length == 11)
                        {
                            amount4.IsReadOnly = false;
                        }
             
                    }
                    else
                    {
                        amount1.IsReadOnly = true;
                        txt_msisdn_number2.IsReadOnly = true;
                        amount2.IsReadOnly = true;
                        txt_msisdn_number3.IsReadOnly = true;
                        amount3.IsReadOnly = true;
                        txt_msisdn_number4.IsReadOnly = true;
                        amount4.IsReadOnly = true;
                    }

                }
            }
            catch (Exception ex)
            {
                // The handler already runs on the UI thread, so Invoke runs this lambda at once.
                Dispatcher.Invoke(new Action(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ex.Message);
                }));
            }

        }
        #endregion myCash_service
    }
}
