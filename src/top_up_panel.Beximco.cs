/*
 * Handles the Beximco bill payment and the DPDC and West Zone date pickers and entry fields of the
 * top-up window. A click on the pay button checks the inputs on the UI thread, attaches the two
 * Beximco handlers to qubeeBeximcoWorker and starts it. DoWork then reads the inputs through the
 * dispatcher, sends them in a URL through PostForm, shows the JSON reply and resets the form, and
 * RunWorkerCompleted detaches the handlers again. On the DPDC side, closing a calendar splits the
 * chosen date into a year and a two-digit month and unlocks the fields after it. The GotFocus
 * handlers make the DPDC fields fill in order: bill year, customer number, location, payer.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Microsoft.Win32;

namespace Nortevo
{
    public partial class top_up_panel : Window, INotifyPropertyChanged
    {
        #region Beximco Bill Pay 

        /// <summary>
        /// Runs on the worker's thread, so every read or write of a control goes through
        /// Dispatcher.Invoke. Invoke blocks until the UI thread has run the lambda, so the two
        /// locals hold the box texts before the check below reads them.
        /// </summary>
        private void beximco_bill_pay_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string account_number = "";
                string amount = "";

                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = true;
                    account_number = this.beximco_account_number.Text;
                    amount = this.beximco_bill_amount.Text;
                }));

                // Checks the values as they were read at run time, not the ones the click handler
                // checked, so boxes emptied in between still show the fill-in message.
                if (account_number != "" && amount != "")
                {
                    // Each segment passes through Uri.EscapeDataString, so a slash or space in an
                    // input cannot shift the path. For example, account "12 34" is sent as
                    // "12%2034".
                    string url1 = "https://topup-gateway.example/Beximco/beximco.php/" + Uri.EscapeDataString(this.username) + "/" + Uri.EscapeDataString(this.password) + "/" + Uri.EscapeDataString(account_number) + "/" + Uri.EscapeDataString(amount) + "/desktop";

                    // An empty reply skips the message box, but the reset below still runs.
                    string result1 = this.PostForm(url1, "");

                    if (result1 != "")
                    {
                        string status1 = "";
                        dynamic rootObject = JsonConvert.DeserializeObject(result1);

                        // The reply is parsed as dynamic JSON; a body that is not JSON or lacks
                        // status throws and lands in the catch, which enables the button again.
                        if (rootObject.status == 200)
                        {
                            // Only a status of 200 adds the data field, labelled as commission.
                            // Any other status shows just the message.
                            status1 += "Message: " + rootObject.message + "\r\n";
                            status1 += "Commission: " + rootObject.data + "\r\n";
                        }

                        else
                        {
                            status1 += "Message: " + rootObject.message + "\r\n";
                        }

                        MessageBox.Show(status1);
                    }
                }
                else
                {
                    MessageBox.Show("Please Fill All Input");
                }

                // The inputs are cleared only on this normal path. The catch re-enables the button
                // but leaves the typed values in place for another try.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                    beximco_bill_paybutton.IsEnabled = true;
                    beximco_account_number.Text = "";
                    beximco_bill_amount.Text = "";
                }));
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {                
                    this.PanelLoading = false;                
                    beximco_bill_paybutton.IsEnabled = true;
                    System.Windows.MessageBox.Show(ex.Message);
                }));
            }
        }

        /// <summary>
        /// Detaching both handlers matters because the click handler adds them again on every run.
        /// Without this, the worker would call DoWork once for each earlier click.
        /// </summary>
        private void beximco_bill_pay_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            qubeeBeximcoWorker.DoWork -= beximco_bill_pay_DoWork;
            qubeeBeximcoWorker.RunWorkerCompleted -= beximco_bill_pay_RunWorkerCompleted;
            this.qubeeBeximcoWorker.WorkerSupportsCancellation = true;
            this.qubeeBeximcoWorker.CancelAsync();
            this.qubeeBeximcoWorker.Dispose();
            System.GC.Collect();
        }

        private void beximco_bill_paybutton_Click(object sender, RoutedEventArgs e)
        {
            // A click while the worker runs is ignored, so the handlers are never attached twice
            // during one run.
            if (qubeeBeximcoWorker.IsBusy) return;
            try
            {
                // The checks run in order: account empty, account longer than 10 characters,
                // amount empty, then amount range. The first failure shows a warning, focuses that
                // box and starts nothing.
                if (beximco_account_number.Text == "")
                {
                    System.Windows.MessageBox.Show("Account Number Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    beximco_account_number.Focus();
                }
                else if (beximco_account_number.Text.Length > 10)
                {
                    System.Windows.MessageBox.Show("Number Cannot be greater or less than than 8 Digit ", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    beximco_account_number.Focus();
                }
                else if (beximco_bill_amount.Text == "")
                {
                    System.Windows.MessageBox.Show("Bill Amount Cannot be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    beximco_bill_amount.Focus();
                }
                else if (Convert.ToInt32(beximco_bill_amount.Text)<300 || Convert.ToInt32(beximco_bill_amount.Text) >5000)
                {
                    System.Windows.MessageBox.Show("Amount range is 300 to 5000", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    beximco_bill_amount.Focus();
                }
                else
                {
                    // The button stays disabled until DoWork's reset or catch turns it back on, on
                    // the UI thread.
                    beximco_bill_paybutton.IsEnabled = false;
                    this.PanelLoading = true;
                    // qubeeBeximcoWorker is shared with WiMAX; a click while it is busy returns at the top.
                    qubeeBeximcoWorker.DoWork += beximco_bill_pay_DoWork;
                    qubeeBeximcoWorker.RunWorkerCompleted += beximco_bill_pay_RunWorkerCompleted;
                    if (!qubeeBeximcoWorker.IsBusy)
                        qubeeBeximcoWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.PanelLoading = false;
                    System.Windows.MessageBox.Show(ex.Message);
                }));
            }
        }

        #endregion Beximco Bill Pay 

        #region DPDC 



        #region Calender

        // Dpdc Bill year Calender
        private void DPDCCalendarClosed(object sender, RoutedEventArgs e)
        {
            // Runs when the DPDC date picker closes. An empty text asks for a year again, and the
            // other fields stay locked.
            try
            {
                string BillYear = dpdcBillYear.Text;
                if (BillYear != "")
                {
                    // Convert.ToDateTime uses the current culture; text it cannot parse goes to
                    // the catch.
                    dpdcBillDate = Convert.ToDateTime(dpdcBillYear.Text.Trim());
                    dpdcBillyear = dpdcBillDate.Year.ToString();
                    dpdcBillmonth = dpdcBillDate.Month.ToString();
                    // Count() here is LINQ over the string's characters. Month 3 becomes "03",
                    // while 11 stays "11".
                    if (dpdcBillmonth.Count() == 1)
                    {
                        dpdcBillmonth = "0" + dpdcBillmonth;
                    }
                    // The customer number, location and payer fields become clickable and editable
                    // only after a date was parsed.
                    dpdcCoustomerNo.IsHitTestVisible = true;
                    location.IsHitTestVisible = true;
                    dpdcPayerMBL.IsHitTestVisible = true;

                    dpdcCoustomerNo.IsReadOnly = false;
                    location.IsReadOnly = false;
                    dpdcPayerMBL.IsReadOnly = false;
                }
                else
                {
                    System.Windows.MessageBox.Show("Select Bill Year", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    dpdcBillYear.Focus();
                }
            }
            catch (Exception ex)
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }));
            }

        }


        // West Zone data picker
        private void westZoneCalendarClosed(object sender, RoutedEventArgs e)
        {
            // Does the same as the DPDC picker for the West Zone fields, but unlocks only the
            // customer number and mobile boxes. It then moves focus to the customer number box.
            try
            {
                string BillYear = westZoneMonth.Text;
                if (BillYear != "")
                {
                    westZoneMonthData = Convert.ToDateTime(westZoneMonth.Text.Trim());
                    westZoneYear = westZoneMonthData.Year.ToString();
                    westZoneBillMonth = westZoneMonthData.Month.ToString();
                    if (westZoneBillMonth.Count() == 1)
                    {
                        westZoneBillMonth = "0" + westZoneBillMonth;
                    }

                    westZoneCoustomerNumber.IsHitTestVisible = true;
                    westZoneCoustomerMobileNo.IsHitTestVisible = true;

                    westZoneCoustomerNumber.Focus();
                }
                else
                {
                    System.Windows.MessageBox.Show("Select Bill Year", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    westZoneMonth.Focus();
                }
            }
            catch (Exception ex)
            {
                // On a parse failure, the message is shown and focus returns to the month picker
                // so another date can be chosen.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    System.Windows.MessageBox.Show(ex.Message);
                    westZoneMonth.Focus();
                }));
            }

        }
        #endregion

        #region Textbox Focus

        /// <summary>
        /// The check passes once DPDCCalendarClosed has set both year and month. Otherwise a
        /// warning appears and focus is sent back to the bill year picker.
        /// </summary>
        private void CoustomerNo_GotFocusdpdc(object sender, RoutedEventArgs e)
        {
            if (dpdcBillyear != null && dpdcBillmonth != null)
            {
                this.dpdcCoustomerNo.Focus();
            }
            else
            {
                System.Windows.MessageBox.Show("Select Bill Year", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                this.dpdcBillYear.Focus();
            }
        }


        /// <summary>
        /// Entering location requires a customer number. Otherwise focus is sent back to the
        /// customer number box.
        /// </summary>
        private void location_GotFocus(object sender, RoutedEventArgs e)
        {
            string coustomerNo = dpdcCoustomerNo.Text;
            if (coustomerNo != "")
            {
                this.location.Focus();
            }
            else
            {
                System.Windows.MessageBox.Show("Customer No Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                this.dpdcCoustomerNo.Focus();
            }
        }
        private void dpdcPayerMBL_GotFocus(object sender, RoutedEventArgs e)
        {
            // This local shadows the location control, so the control is reached through
            // this.location. Entering the payer box requires a non-empty location.
            string location = this.location.Text;
            if (location != "")
            {
                this.dpdcPayerMBL.Focus();
            }
            else
            {
                System.Windows.MessageBox.Show("Location No Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                this.location.Focus();
            }
        }


        #endregion Focus


        #endregion DPDC

    }
}
