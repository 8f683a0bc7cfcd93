/*
 * Runs utility bill enquiries on background workers and shows the result in the window. Each
 * DoWork handler reads the customer and mobile numbers on the UI thread, posts a form to an
 * enquiry service, and reads the JSON reply through a dynamic object. It then marshals the amount,
 * transaction id or a message back to the controls. The shared PanelLoading flag is set at the
 * start and cleared on every path, including the exception path. The completion handlers detach
 * the wasaBillPay and dpdcbillPay workers from their handlers and then dispose them.
 */
using System;
using System.Management;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Nortevo
{
    public partial class top_up_panel : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs on a worker thread, so every control access goes through Dispatcher.Invoke. There
        /// are four outcomes: a positive amount shows the amount, transaction id and pay button; a
        /// zero or negative amount shows msg_text; a status other than 200 shows message; an
        /// exception shows its text.
        /// </summary>
        void westZoneEnquiry_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Empty defaults let the lambda below assign these locals. Because Invoke waits
                // for the UI thread, both are set before the check that follows.
                string CoustomerNo ="";
                string PayerMBL= "";

                Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = true;
                    CoustomerNo = westZoneCoustomerNumber.Text;
                    PayerMBL = westZoneCoustomerMobileNo.Text;
                }));
                
                // Only empty strings are rejected; an input made of spaces passes and is sent.
                if (CoustomerNo != "" && PayerMBL != "")
                {
                    string url = "https://api.topup-gateway.example/PelrolortransactionMYCash/Utility_WZPDCL";
                    // The mobile and bill numbers are escaped, but the month, year and credentials
                    // are appended as they are.
                    string urlparam = "service_type=" + "WZPDCL_Enquiry" + "&payerMobileNo=" + Uri.EscapeDataString(PayerMBL) + "&billNo="
                        + Uri.EscapeDataString(CoustomerNo) + "&billMonth=" + westZoneBillMonth + "&billYear=" + westZoneYear + "&username=" + FormValue(username) + "&password=" + FormValue(password) +
                        "&format=json";

                    // The reply text is parsed by Json.NET into a dynamic tree, so a missing or
                    // mistyped field shows up only when it is read or converted.
                    string s = PostForm(url, urlparam);

                    dynamic jsonDe = JsonConvert.DeserializeObject(s);
                    // If status cannot be converted to int, the conversion throws, and the catch
                    // below shows that exception's message.
                    int status = jsonDe.status;
                    if (status == 200)
                    {
                        // total_amount is read as decimal, so a fractional amount is shown as sent.
                        decimal totalamount = jsonDe.total_amount;
                        string TrxId = jsonDe.trans_id;
                        // An amount of zero or less is treated as nothing to pay. For example,
                        // total_amount 0 takes the else branch and shows msg_text.
                        if (totalamount > 0)
                        {
                            Dispatcher.Invoke((Action)(() =>
                            {
                                WestZoneBillAmountLevel.Visibility = Visibility.Visible;
                                westZoneBillAmount.Visibility = Visibility.Visible;
                                westZoneBillPay.Visibility = Visibility.Visible;
                                // InvariantCulture keeps the decimal point fixed, so 1250.50 is
                                // shown as "1250.50" whatever the system culture is.
                                westZoneBillAmount.Text = totalamount.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                westZoneBillTrx.Text = TrxId;
                                backTowestZone.Visibility = Visibility.Visible;
                                WestZoneBillTrxLevel.Visibility = Visibility.Visible;
                                westZoneBillTrx.Visibility = Visibility.Visible;
                            }));
                        }
                        else
                        {
                            // This is read before the Invoke so the lambda captures a plain string
                            // rather than the dynamic object.
                            string msg_text = jsonDe.msg_text;
                            Dispatcher.Invoke((Action)(() =>
                            {
                                westZoneMessageLevel.Visibility = Visibility.Visible;
                                westZonemessageText.Visibility = Visibility.Visible;
                                westZonemessageText.Text = msg_text;
                                backTowestZone.Visibility = Visibility.Visible;
                            }));
                        }
                    }
                    else
                    {
                        string message = jsonDe.message;
                        Dispatcher.Invoke((Action)(() =>
                        {
                            westZoneMessageLevel.Visibility = Visibility.Visible;
                            westZonemessageText.Visibility = Visibility.Visible;
                            westZonemessageText.Text = message;
                            backTowestZone.Visibility = Visibility.Visible;
                        }));
                    }
                }
                else
                {
                    // This path also falls through to the loading reset below, so the panel does
                    // not stay in its loading state.
                    MessageBox.Show("Please Fill All Input");
                }

                // This runs after every branch that did not throw. The catch block clears the flag
                // itself because this line is skipped when an exception occurs.
                Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ex)
            {
                // Only the exception message is shown; the exception is not rethrown, so the
                // worker completes normally.
                var message = ex.Message;

                Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = false;
                    westZoneMessageLevel.Visibility = Visibility.Visible;
                    westZonemessageText.Visibility = Visibility.Visible;
                    westZonemessageText.Text = message;
                    backTowestZone.Visibility = Visibility.Visible;
                }));
            }

        }

        /// <summary>
        /// Detaches both handlers from wasaBillPay so a later subscription does not run them twice,
        /// then releases the worker.
        /// </summary>
        private void WasaEnquiry_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.wasaBillPay.DoWork -= this.wasa_DoWork;
            this.wasaBillPay.RunWorkerCompleted -= WasaEnquiry_RunWorkerCompleted;

            // BackgroundWorker.CancelAsync throws InvalidOperationException unless
            // WorkerSupportsCancellation is true, so this must come first. The worker has already
            // completed at this point, so the cancel has no work to stop.
            this.wasaBillPay.WorkerSupportsCancellation = true;
            this.wasaBillPay.CancelAsync();
            this.wasaBillPay.Dispose();
            GC.Collect();

        }

        /// <summary>
        /// Follows the same flow and outcomes as the West Zone enquiry. Its request carries no bill
        /// month or year, and its messages go to messageText.
        /// </summary>
        void wasa_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string CoustomerNo ="";
                string PayerMBL = "";
                // Invoke is synchronous, so both numbers are read from the UI before the check
                // below.
                Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = true;
                    CoustomerNo = wasaCoustomerNo.Text;
                    PayerMBL = wasaCoustomerMobileNo.Text;

                }));
                if (CoustomerNo != "" && PayerMBL != "")
                {
                    string url = "https://api.utility-gateway.example/PelrolortransactionMYCash/Utility_WASA";
                    // Only the mobile and bill numbers are escaped; the credentials pass through
                    // FormValue.
                    string urlparam = "service_type=" + "WASA_Enquiry" + "&payerMobileNo=" + Uri.EscapeDataString(PayerMBL) + "&billNo=" + Uri.EscapeDataString(CoustomerNo) + "&username=" + FormValue(username) + "&password=" + FormValue(password) +
                         "&format=json";

                    string s = PostForm(url, urlparam);

                    dynamic jsonDe = JsonConvert.DeserializeObject(s);
                    int status = jsonDe.status;
                    // Any status other than 200 is shown through the reply's message field.
                    if (status == 200)
                    {
                        // The amount is read as decimal, so a fractional value is kept.
                        decimal totalamount = jsonDe.total_amount;
                        string TrxId = jsonDe.trans_id;
                        // A zero or negative amount shows msg_text instead of the pay controls.
                        if (totalamount > 0)
                        {
                            Dispatcher.Invoke((Action)(() =>
                            {

                                wasabillAmountLevel.Visibility = Visibility.Visible;
                                wasaBillAmount.Visibility = Visibility.Visible;
                                WasaBillPay.Visibility = Visibility.Visible;
                                // Formatting with InvariantCulture keeps the decimal point the
                                // same on any system culture.
                                wasaBillAmount.Text = totalamount.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                wasaBillTrx.Text = TrxId;
                                backToWasa.Visibility = Visibility.Visible;
                                wasatrxLevel.Visibility = Visibility.Visible;
                                wasaBillTrx.Visibility = Visibility.Visible;
                            }));
                        }
                        else
                        {
                            // This is read before the Invoke so the lambda captures a string
                            // rather than the dynamic reply.
                            string msg_text = jsonDe.msg_text;
                            Dispatcher.Invoke((Action)(() =>
                            {
                                messageText.Visibility = Visibility.Visible;
                                backToWasa.Visibility = Visibility.Visible;
                                wasaMessageLevel.Visibility = Visibility.Visible;
                                messageText.Text = msg_text;
                            }));
                        }
                    }
                    else
                    {
                        string message = jsonDe.message;
                        Dispatcher.Invoke((Action)(() =>
                        {
                            messageText.Visibility = Visibility.Visible;
                            backToWasa.Visibility = Visibility.Visible;
                            wasaMessageLevel.Visibility = Visibility.Visible;
                            messageText.Text = message;
                        }));
                    }
                }
                else
                {
                    MessageBox.Show("Please Fill All Input");
                }
                // Clears the loading state after both the enquiry path and the empty-input path.
                Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = false;
                }));
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                // Clears the loading state here because the reset above is skipped when an
                // exception is thrown.
                Dispatcher.Invoke((Action)(() =>
                {
                    PanelLoading = false;
                    messageText.Visibility = Visibility.Visible;
                    backToWasa.Visibility = Visibility.Visible;
                    wasaMessageLevel.Visibility = Visibility.Visible;
                    messageText.Text = message;
                }));
            }

        }

        /// <summary>
        /// Does the same for dpdcbillPay: detaches dpdc_DoWork and this handler, enables
        /// cancellation before CancelAsync so that call does not throw, then disposes the worker.
        /// </summary>
        private void dpdcEnquiry_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.dpdcbillPay.DoWork -= this.dpdc_DoWork;
            this.dpdcbillPay.RunWorkerCompleted -= dpdcEnquiry_RunWorkerCompleted;

            this.dpdcbillPay.WorkerSupportsCancellation = true;
            this.dpdcbillPay.CancelAsync();
            this.dpdcbillPay.Dispose();
            GC.Collect();

        }
    }
}
