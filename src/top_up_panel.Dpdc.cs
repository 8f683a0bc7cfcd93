/*
 * Runs the DPDC bill enquiry and payment flow for this window, starts the DESCO enquiry, and
 * resets the DPDC, WASA and West Zone forms when their back buttons are clicked. The enquiry posts
 * a form to the utility endpoint and, on a positive total, shows the amount and the returned
 * trans_id. The payment step reads those two values back from amountTextBox and pwTrxId and sends
 * them with the same customer details, so the enquiry must succeed before submitting. Background
 * work reaches controls only through Dispatcher.Invoke and toggles the PanelLoading flag around
 * each request. The DPDC payment and the DESCO enquiry share the dpdcbillPay worker, attaching
 * their handlers before each run and removing them when it completes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace Nortevo
{
    public partial class top_up_panel : Window, INotifyPropertyChanged
    {
        /// <summary>
        ///  DPDC Bill Payment
        /// </summary>
        private void dpdc_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs as a DoWork handler on a worker thread, so every control access goes through
            // the UI thread's dispatcher. Any exception, including a failed request or unreadable
            // JSON, lands in the catch block. That block turns off PanelLoading and shows the
            // message with the back button.
            try
            {
                // The locals start as empty strings, so if the dispatcher call leaves them
                // untouched, the input check below treats them as missing.
                string CoustomerNo = "", dpdcBillLocation = "", PayerMBL = "";
                // Dispatcher.Invoke blocks until the delegate has run on the UI thread, so the
                // three locals are filled before the check that follows reads them.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    // PanelLoading stays true until one of the two later dispatcher calls, after
                    // the request or in the catch block, sets it back to false.
                    PanelLoading = true;
                    CoustomerNo = dpdcCoustomerNo.Text;
                    dpdcBillLocation = location.Text;
                    PayerMBL = dpdcPayerMBL.Text;
                }));

                // All three text values plus the year and month must be non-empty. dpdcBillyear
                // and dpdcBillmonth are class fields rather than controls, so they are read
                // directly from this thread.
                if (CoustomerNo != "" && dpdcBillLocation != "" && PayerMBL != "" && dpdcBillyear != "" && dpdcBillmonth != "")
                {
                    string url = "https://api.billpay.example/PelrolortransactionMYCash/Utility_DPDC";
                    // service_type=DPDC_Enquiry marks this as the lookup; the payment call below
                    // posts to the same URL with service_type=DPDC. Location, username and
                    // password pass through FormValue before being joined in.
                    string param = "service_type=DPDC_Enquiry&payerMobileNo=" + PayerMBL + "&billNo=" + CoustomerNo + "&billMonth=" + dpdcBillmonth + "&location=" + FormValue(dpdcBillLocation) + "&billYear=" + dpdcBillyear + "&username=" + FormValue(username) +
                    "&password=" + FormValue(password) + "&format=json";
                    // PostForm returns the response body as a string, which is parsed as JSON into
                    // a dynamic object so fields such as status and total_amount are read by name.
                    string strResult = PostForm(url, param);
                    dynamic dyanmicResult = JsonConvert.DeserializeObject(strResult);

                    // A status of 200 means the lookup answered; any other status shows the
                    // response's message field instead.
                    if (dyanmicResult.status == 200)
                    {
                        // The dynamic conversion to decimal throws if total_amount is missing or
                        // not a number, and the catch block below then shows that exception's
                        // message.
                        decimal totalamount = dyanmicResult.total_amount;
                        // trans_id is kept so the payment request can refer back to this enquiry.
                        string TrxId = dyanmicResult.trans_id;
                        // Only a positive amount opens the payment step; a total of 0, for
                        // example, shows msg_text with the back button instead.
                        if (totalamount > 0)
                        {
                            this.Dispatcher.Invoke((Action)(() =>
                            {
                                amountlabel.Visibility = System.Windows.Visibility.Visible;
                                amountTextBox.Visibility = System.Windows.Visibility.Visible;
                                dpdcbillsubmit.Visibility = System.Windows.Visibility.Visible;
                                // InvariantCulture keeps a dot as the decimal separator, so 1250.5
                                // appears as "1250.5" on any locale. This text is later sent
                                // unchanged as totalAmount.
                                amountTextBox.Text = totalamount.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                // pwTrxId holds the enquiry's trans_id, and dpdcBillPayDoWork
                                // reads it back as transId.
                                pwTrxId.Text = TrxId;
                                BackTODPDC.Visibility = System.Windows.Visibility.Visible;
                                trxlabel.Visibility = System.Windows.Visibility.Visible;
                                pwTrxId.Visibility = System.Windows.Visibility.Visible;
                            }));
                        }
                        else
                        {
                            string msg_text = dyanmicResult.msg_text;
                            this.Dispatcher.Invoke((Action)(() =>
                            {
                                messageTextBlock.Visibility = System.Windows.Visibility.Visible;
                                BackTODPDC.Visibility = System.Windows.Visibility.Visible;
                                messageLabel.Visibility = System.Windows.Visibility.Visible;
                                messageTextBlock.Text = msg_text;
                            }));
                        }
                    }
                    else
                    {
                        string message = dyanmicResult.message;
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            messageTextBlock.Visibility = System.Windows.Visibility.Visible;
                            BackTODPDC.Visibility = System.Windows.Visibility.Visible;
                            messageLabel.Visibility = System.Windows.Visibility.Visible;
                            messageTextBlock.Text = message;
                        }));
                    }
                }
                else
                {
                    // Shown without the dispatcher, and the form is left as it is so the user can
                    // fill the gaps.
                    System.Windows.MessageBox.Show("Please Fill All Input");
                }
                // Reached after every outcome that does not throw; the catch block clears
                // PanelLoading itself because an exception skips this call.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ue)
            {
                string message = ue.Message;
                this.Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = false;
                    messageTextBlock.Visibility = System.Windows.Visibility.Visible;
                    BackTODPDC.Visibility = System.Windows.Visibility.Visible;
                    messageLabel.Visibility = System.Windows.Visibility.Visible;
                    messageTextBlock.Text = message;
                }));
            }
        }

        /// <summary>
        /// Returns the DPDC form to its enquiry state. It empties the inputs, hides the amount,
        /// transaction and message controls and the submit and back buttons, clears the year and
        /// month fields, and selects dpdc_desco.
        /// </summary>
        private void BackTODPDC_Click(object sender, RoutedEventArgs e)
        {
            
            this.Dispatcher.Invoke((Action)(() =>
            {
                
                
                dpdcBillYear.Text = null;
                dpdcCoustomerNo.Text = null;
                location.Text = null;
                dpdcPayerMBL.Text = null;
                // Copies the window's own Visibility, which is Visible while the window is shown,
                // so the enquiry button reappears.
                dpdcEnquiry.Visibility= this.Visibility;
                dpdcbillsubmit.Visibility = System.Windows.Visibility.Hidden;
                BackTODPDC.Visibility = System.Windows.Visibility.Hidden;
                messageLabel.Visibility = System.Windows.Visibility.Hidden;
                messageTextBlock.Visibility = System.Windows.Visibility.Hidden;
                messageTextBlock.Text = null;
                amountlabel.Visibility = System.Windows.Visibility.Hidden;
                amountTextBox.Visibility = System.Windows.Visibility.Hidden;
                amountTextBox.Text = null;
                pwTrxId.Text = null;
                pwTrxId.Visibility = System.Windows.Visibility.Hidden;
                trxlabel.Visibility = System.Windows.Visibility.Hidden;
                dpdcBillyear = null;
                dpdcBillmonth = null;
            }));
            // Runs outside the dispatcher call because a click handler is already on the UI
            // thread.
            dpdc_desco.IsSelected = true;
            
        }

        /// <summary>
        /// Resets the WASA form the same way. It empties the customer, mobile, amount and
        /// transaction fields, hides the result and pay controls, and shows the enquiry button. It
        /// then makes the customer and mobile boxes editable again and selects dpdc_desco.
        /// </summary>
        private void BackToWasa_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke((Action)(() =>
            {
                wasaCoustomerNo.Text = null;
                wasaCoustomerMobileNo.Text = null;
                wasaBillAmount.Text = null;
                wasaBillAmount.Visibility = System.Windows.Visibility.Hidden;
                wasabillAmountLevel.Visibility = System.Windows.Visibility.Hidden;
                WasaEnquiry.Visibility = this.Visibility;
                wasaMessageLevel.Visibility = System.Windows.Visibility.Hidden;
                messageText.Visibility = System.Windows.Visibility.Hidden;
                backToWasa.Visibility = System.Windows.Visibility.Hidden;
                WasaBillPay.Visibility = System.Windows.Visibility.Hidden;
                // The two input boxes are set back to editable, ready for a new customer number
                // and mobile number.
                wasaCoustomerNo.IsReadOnly = false;
                wasaCoustomerMobileNo.IsReadOnly = false;
                wasaBillTrx.Text = null;
                wasaBillTrx.Visibility = System.Windows.Visibility.Hidden;
                wasatrxLevel.Visibility = System.Windows.Visibility.Hidden;
                wasaBillPayMessageLevel.Visibility = System.Windows.Visibility.Hidden;
                wasaBillPayMessageBox.Visibility = System.Windows.Visibility.Hidden;
                wasaBillPayMessageBox.Text = null;
            }));
            dpdc_desco.IsSelected = true;
            
        }

        /// <summary>
        /// Resets the West Zone form. It empties the inputs and result fields, hides the message,
        /// amount, transaction and pay controls, and shows the enquiry button. It then sets
        /// westZoneYear and westZoneBillMonth to empty strings and selects dpdc_desco.
        /// </summary>
        private void BackToWestZone_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke((Action)(() =>
            {
                westZoneMonth.Text = null;
                westZoneCoustomerNumber.Text = null;
                westZoneCoustomerMobileNo.Text = null;
                westZoneEnquiry.Visibility = this.Visibility;
                backTowestZone.Visibility = System.Windows.Visibility.Hidden;
                westZonemessageText.Text = null;
                westZoneMessageLevel.Visibility = System.Windows.Visibility.Hidden;
                westZonemessageText.Visibility = System.Windows.Visibility.Hidden;
                westZoneCoustomerNumber.IsReadOnly = false;
                westZoneCoustomerMobileNo.IsReadOnly = false;
                westZoneCoustomerNumber.IsHitTestVisible = false;
                westZoneCoustomerMobileNo.IsHitTestVisible = false;
                westZoneBillMessage.Text = null;
                westZoneBillMessage.Visibility = System.Windows.Visibility.Hidden;
                WestZoneBillMessageLevel.Visibility = System.Windows.Visibility.Hidden;
                westZoneBillAmount.Text = null;
                westZoneBillAmount.Visibility = System.Windows.Visibility.Hidden;
                WestZoneBillAmountLevel.Visibility = System.Windows.Visibility.Hidden;
                westZoneBillTrx.Text = null;
                westZoneBillTrx.Visibility = System.Windows.Visibility.Hidden;
                WestZoneBillTrxLevel.Visibility = System.Windows.Visibility.Hidden;
                westZoneBillPay.Visibility = System.Windows.Visibility.Hidden;
                westZoneYear = "";
                westZoneBillMonth = "";
            }));
            dpdc_desco.IsSelected = true;
        }
        /// <summary>
        /// Starts the DPDC payment using the amount and transaction id left on screen by a
        /// successful enquiry. A click while the shared worker is busy does nothing.
        /// </summary>
        private void dpdcbillsubmit_Click(object sender, RoutedEventArgs e)
        {
            if (dpdcbillPay.IsBusy) return;
            this.Dispatcher.Invoke((Action)(() =>
            {
                // PanelLoading is set before the worker starts; dpdcBillPayDoWork sets it again
                // and clears it on every outcome.
                PanelLoading = true;
                string dpdcCustomerNumber = dpdcCoustomerNo.Text;
                 string locations = location.Text;
                 string dpdcPayerMobileNumber = dpdcPayerMBL.Text;
                 string dpdcAmount = amountTextBox.Text;
            }));

            // The enquiry, submit and back buttons are hidden so none of them can be clicked while
            // the payment runs.
            dpdcEnquiry.Visibility = System.Windows.Visibility.Hidden;
            dpdcbillsubmit.Visibility = System.Windows.Visibility.Hidden;
            BackTODPDC.Visibility = System.Windows.Visibility.Hidden;

            // dpdcbillPay is shared with the DESCO enquiry. Its handlers are attached for each run
            // and detached in the completed handler, so only one job's DoWork is wired at a time.
            // A click while the worker is busy returns at the top, before anything is hidden.
            dpdcbillPay.DoWork += new System.ComponentModel.DoWorkEventHandler(dpdcBillPayDoWork);
            dpdcbillPay.RunWorkerCompleted += new RunWorkerCompletedEventHandler(dpdcBillRunWorkerCompleted);
            // Checked again right before RunWorkerAsync, which throws if the worker is already
            // running.
            if (!dpdcbillPay.IsBusy)
            {
                dpdcbillPay.RunWorkerAsync();
            }

        }

        /// <summary>
        /// Runs on the UI thread once dpdcBillPayDoWork returns. Removing both handlers leaves the
        /// shared worker with nothing attached, so the next job's handlers don't fire alongside
        /// these. Without this, a later DESCO enquiry would also run the payment DoWork.
        /// </summary>
        private void dpdcBillRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            dpdcbillPay.DoWork -= new DoWorkEventHandler(dpdcBillPayDoWork);
            dpdcbillPay.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(dpdcBillRunWorkerCompleted);
            // CancelAsync throws unless WorkerSupportsCancellation is true, so the flag is set
            // first.
            dpdcbillPay.WorkerSupportsCancellation = true;
            dpdcbillPay.CancelAsync();
            dpdcbillPay.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Sends the payment for the enquired bill and needs the amount as well as the enquiry
        /// inputs. On success, on a non-200 status and on an exception it empties the DPDC form,
        /// hides the payment controls and selects dpdc_desco. A new enquiry is therefore needed
        /// after any attempt.
        /// </summary>
        private void dpdcBillPayDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string CoustomerNo = "", dpdcBillLocation = "", PayerMBL = "", amount = "", TrxId = "";
                this.Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = true;
                    CoustomerNo = dpdcCoustomerNo.Text;
                    dpdcBillLocation = location.Text;
                    PayerMBL = dpdcPayerMBL.Text;
                    // The amount and TrxId come from the controls the enquiry filled, so whatever
                    // text is in amountTextBox at this moment is what gets sent.
                    amount = amountTextBox.Text;
                    TrxId = pwTrxId.Text;
                }));

                if (CoustomerNo != "" && dpdcBillLocation != "" && PayerMBL != "" && dpdcBillyear != "" && dpdcBillmonth != "" && amount != "")
                {
                    string url = "https://api.billpay.example/PelrolortransactionMYCash/Utility_DPDC";
                    // Uses the same endpoint and customer fields as the enquiry, with
                    // service_type=DPDC and the enquiry's transId and totalAmount appended. These
                    // two values are joined in as they stand, without FormValue.
                    string param = "service_type=DPDC&payerMobileNo=" + PayerMBL + "&billNo=" + CoustomerNo + "&billMonth=" + dpdcBillmonth + "&location=" + FormValue(dpdcBillLocation) + "&billYear=" + dpdcBillyear + "&username=" + FormValue(username) +
                    "&password=" + FormValue(password) + "&format=json&transId="+TrxId+"&totalAmount="+amount;
                    string strResult = PostForm(url, param);
                    dynamic dyanmicResult = JsonConvert.DeserializeObject(strResult);
                    // status is converted to int before the comparison. A response where it cannot
                    // be converted throws, and the catch block then reports the exception and
                    // resets the form.
                    int status = dyanmicResult.status;
                    // Both text fields are read before branching: msg_text becomes the success
                    // message and message the error text.
                    string message = dyanmicResult.message;
                    string msg_text = dyanmicResult.msg_text;
                    if (status == 200)
                    {
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            PanelLoading = false;
                            // MessageBox.Show blocks until it is dismissed, so the form is cleared
                            // only after the user closes the result box.
                            MessageBox.Show(msg_text, "Successful", MessageBoxButton.OK);
                            dpdcBillYear.Text = null;
                            dpdcCoustomerNo.Text = null;
                            location.Text = null;
                            dpdcPayerMBL.Text = null;
                            dpdcEnquiry.Visibility = this.Visibility;
                            dpdcbillsubmit.Visibility = System.Windows.Visibility.Hidden;
                            BackTODPDC.Visibility = System.Windows.Visibility.Hidden;
                            messageLabel.Visibility = System.Windows.Visibility.Hidden;
                            messageTextBlock.Visibility = System.Windows.Visibility.Hidden;
                            messageTextBlock.Text = null;
                            amountlabel.Visibility = System.Windows.Visibility.Hidden;
                            amountTextBox.Visibility = System.Windows.Visibility.Hidden;
                            amountTextBox.Text = null;
                            pwTrxId.Text = null;
                            pwTrxId.Visibility = System.Windows.Visibility.Hidden;
                            trxlabel.Visibility = System.Windows.Visibility.Hidden;
                            dpdc_desco.IsSelected = true;
                        }));
                    }
                    else
                    {
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            PanelLoading = false;
                            MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            dpdcBillYear.Text = null;
                            dpdcCoustomerNo.Text = null;
                            location.Text = null;
                            dpdcPayerMBL.Text = null;
                            dpdcEnquiry.Visibility = this.Visibility;
                            dpdcbillsubmit.Visibility = System.Windows.Visibility.Hidden;
                            BackTODPDC.Visibility = System.Windows.Visibility.Hidden;
                            messageLabel.Visibility = System.Windows.Visibility.Hidden;
                            messageTextBlock.Visibility = System.Windows.Visibility.Hidden;
                            messageTextBlock.Text = null;
                            amountlabel.Visibility = System.Windows.Visibility.Hidden;
                            amountTextBox.Visibility = System.Windows.Visibility.Hidden;
                            amountTextBox.Text = null;
                            pwTrxId.Text = null;
                            pwTrxId.Visibility = System.Windows.Visibility.Hidden;
                            trxlabel.Visibility = System.Windows.Visibility.Hidden;
                            dpdc_desco.IsSelected = true;
                        }));
                    }
                }
                else
                {
                    // Unlike the other outcomes, missing input only clears PanelLoading and shows
                    // a prompt; the form is not reset.
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        PanelLoading = false;
                        MessageBox.Show("Please Fill All Input");
                    }));
                }
            }
            catch (Exception ue)
            {
                // The exception is shown through the dispatcher because the catch block runs on
                // the worker thread.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = false;
                    MessageBox.Show(ue.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    dpdcBillYear.Text = null;
                    dpdcCoustomerNo.Text = null;
                    location.Text = null;
                    dpdcPayerMBL.Text = null;
                    dpdcEnquiry.Visibility = this.Visibility;
                    dpdcbillsubmit.Visibility = System.Windows.Visibility.Hidden;
                    BackTODPDC.Visibility = System.Windows.Visibility.Hidden;
                    messageLabel.Visibility = System.Windows.Visibility.Hidden;
                    messageTextBlock.Visibility = System.Windows.Visibility.Hidden;
                    messageTextBlock.Text = null;
                    amountlabel.Visibility = System.Windows.Visibility.Hidden;
                    amountTextBox.Visibility = System.Windows.Visibility.Hidden;
                    amountTextBox.Text = null;
                    pwTrxId.Text = null;
                    pwTrxId.Visibility = System.Windows.Visibility.Hidden;
                    trxlabel.Visibility = System.Windows.Visibility.Hidden;
                    dpdc_desco.IsSelected = true;
                }));
            }
        }

        /// <summary>
        /// When the mobile number box gains focus with an empty bill number, a warning appears and
        /// focus moves back to the bill number box. The bill number therefore has to be entered
        /// first.
        /// </summary>
        private void descoPayerMblnumber_GotFocus(object sender, RoutedEventArgs e)
        {
            string descoCustomerNo = "";
            descoCustomerNo = descoBillNotextBox.Text;
            if(descoCustomerNo != "")
            {
                descoPayerMblnumber.Focus();
            }
            else
            {
                MessageBox.Show("Bill No Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                descoBillNotextBox.Focus();
            }

        }

        /// <summary>
        /// Validates the DESCO bill number and payer mobile number, then starts the enquiry on the
        /// shared dpdcbillPay worker. Empty fields and short numbers show a message and focus the
        /// offending box without starting any work.
        /// </summary>
        private void descoBillPayEnquri_Click(object sender, RoutedEventArgs e)
        {
            if (dpdcbillPay.IsBusy) return;
            string payerNumber = "";
            string descoCustomerNo = "";
            payerNumber = descoPayerMblnumber.Text;
            descoCustomerNo = descoBillNotextBox.Text;
            if(descoCustomerNo != "")
            {
                if(payerNumber != "")
                {
                    // Only the character count is checked: a 10-character entry is refused, and
                    // any entry of 11 or more passes.
                    if(descoPayerMblnumber.Text.Length < 11)
                    {
                        MessageBox.Show("Payer Mobile No Can Not Be Less Than 11 Digit.");
                        descoPayerMblnumber.Focus();
                    }
                    else
                    {
                        // The enquiry button is hidden and both inputs are made read-only, so the
                        // values being looked up stay as sent while the run lasts.
                        descoBillPayEnquri.Visibility = System.Windows.Visibility.Hidden;
                        descoBillNotextBox.IsReadOnly = true;
                        descoPayerMblnumber.IsReadOnly = true;
                        // DescoEnquiryDoWork and its completed handler go on the same worker the
                        // DPDC payment uses, and the completed handler takes them off again.
                        dpdcbillPay.DoWork += new System.ComponentModel.DoWorkEventHandler(DescoEnquiryDoWork);
                        dpdcbillPay.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DescoEnquiryRunWorkerCompleted);
                        if (!dpdcbillPay.IsBusy)
                        {
                            dpdcbillPay.RunWorkerAsync();
                        }

                    }

                }
                else
                {
                    MessageBox.Show("Payer Mobile No Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    descoPayerMblnumber.Focus();
                }
                
            }
            else
            {
                MessageBox.Show("Bill No Can Not Be Empty.");
                descoBillNotextBox.Focus();
            }
            
            
        }

        /// <summary>
        /// Mirrors dpdcBillRunWorkerCompleted for the DESCO enquiry, removing its two handlers so
        /// the shared worker is clear for the next DPDC payment or DESCO enquiry.
        /// </summary>
        private void DescoEnquiryRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            dpdcbillPay.DoWork -= new DoWorkEventHandler(DescoEnquiryDoWork);
            dpdcbillPay.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(DescoEnquiryRunWorkerCompleted);
            dpdcbillPay.WorkerSupportsCancellation = true;
            dpdcbillPay.CancelAsync();
            dpdcbillPay.Dispose();
            GC.Collect();
        }
    }
}
