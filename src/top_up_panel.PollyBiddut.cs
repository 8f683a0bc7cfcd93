/*
 * Handles input, validation and launch steps for the electricity bill tabs and bulk recharge in
 * the top-up window. Key filters limit two phone-number boxes to digits plus navigation and
 * modifier keys. GotFocus handlers on the account fields check the earlier fields when a later one
 * is entered, warn, and send focus back to the first empty or mismatched field. The register and
 * bill-pay buttons check their inputs, set the loading flag and start the shared pollybiddut
 * background worker with an operation name that its DoWork handler receives. Other handlers reset
 * the DPDC/DESCO tab, build a sample Excel sheet, or open the JalviVo dialog.
 */
using System;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Controls;
using System.ComponentModel;
using Newtonsoft.Json;
using Microsoft.CSharp;




namespace Nortevo
{
    /// <summary>
    /// Top_up_panel.xaml 的互動邏輯
    /// </summary>
    public partial class top_up_panel : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Limits the third number box to digits, with a length cap. Once the box already holds 15
        /// or more characters, every key is marked handled, including digits and arrows. Below that
        /// length, only top-row and keypad digits, the listed navigation, modifier and Enter/Delete
        /// keys, and Key.System (the key reported while Alt is held) pass through. Every other key,
        /// letters and punctuation among them, is marked handled.
        /// </summary>
        private void txt_msisdn_number3_KeyDown(object sender, KeyEventArgs e)
        {
            if (txt_msisdn_number3.Text.Length > 14)
            {
                e.Handled = true;
            }
            else
            {
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Escape || e.Key == Key.Tab ||
                    e.Key == Key.CapsLock || e.Key == Key.LeftShift || e.Key == Key.LeftCtrl || e.Key == Key.LWin || e.Key == Key.LeftAlt || e.Key == Key.RightAlt || e.Key == Key.RightCtrl ||
                    e.Key == Key.RightShift || e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Enter || e.Key == Key.Delete || e.Key == Key.System)
                {
                }
                else
                {
                    e.Handled = true;
                }
            }

        }

        private void amount_KeyDown3(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Applies the same filter as the third number box to the fourth one: a 15-character cap,
        /// then digits and the listed control keys only.
        /// </summary>
        private void txt_msisdn_number4_KeyDown(object sender, KeyEventArgs e)
        {
            if (txt_msisdn_number4.Text.Length > 14)
            {
                e.Handled = true;
            }
            else
            {
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Escape || e.Key == Key.Tab ||
                    e.Key == Key.CapsLock || e.Key == Key.LeftShift || e.Key == Key.LeftCtrl || e.Key == Key.LWin || e.Key == Key.LeftAlt || e.Key == Key.RightAlt || e.Key == Key.RightCtrl ||
                    e.Key == Key.RightShift || e.Key == Key.Left || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Enter || e.Key == Key.Delete || e.Key == Key.System)
                {
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        private void amount_KeyDown4(object sender, KeyEventArgs e)
        {

        }

        private void tab_ctrl_pelrolor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs when the confirm field gets focus. If the account number is still empty, it warns
        /// and moves focus back to the account number box, so the user can't fill the confirmation
        /// first.
        /// </summary>
        private void Polly_confirmaccnumber_GotFocus(object sender, RoutedEventArgs e)
        {
            string account_number = polly_accountnumber.Text;

            if (account_number == "")
            {
                MessageBox.Show("Account Number Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                polly_accountnumber.Focus();
            }
            else
            {
                Polly_confirmaccnumber.Focus();
            }
        }

        /// <summary>
        /// Guards the bill amount field. The amount can't be entered before a bill number exists.
        /// On an empty bill number, focus goes back to that box after the warning. Otherwise focus
        /// is set on the amount box.
        /// </summary>
        private void Polly_billAmount_GotFocus(object sender, RoutedEventArgs e)
        {
            string billnumber = polly_bill_pay_number.Text;

            if (billnumber == "")
            {
                MessageBox.Show("Bill Number Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                polly_bill_pay_number.Focus();
            }
            else
            {
                polly_bill_pay_amount.Focus();
            }
        }

        /// <summary>
        /// Applies the same guard to the Beximco amount field, using the Beximco account number.
        /// </summary>
        private void beximco_billAmount_GotFocus(object sender, RoutedEventArgs e)
        {
            string accno = beximco_account_number.Text;

            if (accno=="")
            {
                MessageBox.Show("Account Number Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                beximco_account_number.Focus();
            }
            else
            {
                beximco_bill_amount.Focus();
            }
        }




        /// <summary>
        /// Runs when the customer name field gets focus. It checks, in order, that the account
        /// number is filled, that the confirmation is filled, and that the two match exactly
        /// (case-sensitive string equality). The first failure shows its warning and moves focus to
        /// the field at fault. For example, "123" against "1234" goes back to the confirm box.
        /// </summary>
        private void coustinername_GotFocus(object sender, RoutedEventArgs e)
        {
            string polly_accntnumbr = polly_accountnumber.Text;
            string polly_cfmaccntnmbr = Polly_confirmaccnumber.Text;

            if (polly_accntnumbr != "")
            {
                if (polly_cfmaccntnmbr != "")
                {
                    if (polly_cfmaccntnmbr == polly_accntnumbr)
                    {
                        pollycoustinername.Focus();
                    }
                    else
                    {
                        MessageBox.Show("Account Number does not match", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Polly_confirmaccnumber.Focus();
                    }
                }
                else
                {
                    MessageBox.Show("Confirm Account Number Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    Polly_confirmaccnumber.Focus();
                }
            }
            else
            {
                MessageBox.Show("Account Number Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                polly_accountnumber.Focus();
            }


        }


        /// <summary>
        /// Repeats the account checks from the name field and adds a non-empty customer name check.
        /// Focus only stays on the phone field when all four conditions hold.
        /// </summary>
        private void coustomerphonenumber_GotFocus(object sender, RoutedEventArgs e)
        {

            string customer_name = pollycoustinername.Text;
            string polly_accntnumbr = polly_accountnumber.Text;
            string polly_cfmaccntnmbr = Polly_confirmaccnumber.Text;


            if(polly_accntnumbr != "")
            {
                if(polly_cfmaccntnmbr != ""){
                    if(polly_cfmaccntnmbr == polly_accntnumbr)
                    {
                        if (customer_name != ""){
                            coustomerphonenumber.Focus();
                        }else{
                            MessageBox.Show("Customer Name Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                             pollycoustinername.Focus();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Account Number does not match", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        Polly_confirmaccnumber.Focus();
                    }
                }
                else
                {
                    MessageBox.Show("Confirm Account Number Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    Polly_confirmaccnumber.Focus();
                }
            }
            else
            {
                MessageBox.Show("Account Number Can not be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                polly_accountnumber.Focus();
            }
           
        }


        /// <summary>
        /// Validates the registration form in order before starting the background job. This method
        /// checks that the confirmation is filled but not that it equals the account number; that
        /// match is checked only by the focus handlers.
        /// </summary>
        private void pollyRegister_Click(object sender, RoutedEventArgs e)
        {
            string polly_accntnumbr = polly_accountnumber.Text;
            string polly_cfmaccntnmbr = Polly_confirmaccnumber.Text;
            string customer_name = pollycoustinername.Text;
            string customer_number = coustomerphonenumber.Text;

            string operationtype = "registration";

            if(polly_accntnumbr != "")
            {
                if(polly_cfmaccntnmbr != "")
                {
                    if (customer_name != "")
                    {
                        if (customer_number != "")
                        {
                            // The phone number must be exactly 11 characters. For example, both
                            // "0170000000" (10) and "017000000012" (12) get the warning and start
                            // nothing.
                            if(customer_number.Length == 11)
                            {
                                qubeePayButton.IsEnabled = false;

                                PanelLoading = true;

                                // Subscribes the DoWork and completion handlers on each click that
                                // passes validation.
                                pollybiddut.DoWork += pollybiddut_DoWork;
                                pollybiddut.RunWorkerCompleted += pollybiddut_RunWorkerCompleted;

                                // The worker is started only when it is idle. The string
                                // "registration" reaches DoWork as the event argument, which tells
                                // it which operation to run.
                                if (!pollybiddut.IsBusy)
                                {
                                    pollybiddut.RunWorkerAsync(operationtype);
                                }
                            }else
                            {
                                MessageBox.Show("Customer Phone Number Cannot Be Less Than 11 Digit", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }
                            
                        }
                        else
                        {
                            MessageBox.Show("Customer's Phone Number Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                            coustomerphonenumber.Focus();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Customer's Name Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                        pollycoustinername.Focus();
                    }
                }
                else
                {
                    MessageBox.Show("Confirm Account Number Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    Polly_confirmaccnumber.Focus();
                }
            }
            else
            {
                MessageBox.Show("Account Number Can Not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                polly_accountnumber.Focus();
            }
        }

        
        /// <summary>
        /// Starts the bill-pay job once both the bill number and the amount are non-empty. Nothing
        /// here checks that the amount is numeric. On failure, focus moves to the empty field
        /// before the warning box appears.
        /// </summary>
        private void pollyBillPay_Click(object sender, RoutedEventArgs e)
        {
            
            string billnumber = polly_bill_pay_number.Text;
            string billamount = polly_bill_pay_amount.Text;

            string operationtype = "billpay";

            if(billnumber != "")
            {
                if (billamount != "")
                {
                    qubeePayButton.IsEnabled = false;

                    PanelLoading = true;

                    // Subscribes handlers on the same worker and with the same DoWork method as
                    // registration. Only the "billpay" argument tells the two operations apart.
                    pollybiddut.DoWork += pollybiddut_DoWork;
                    pollybiddut.RunWorkerCompleted += pollybiddut_RunWorkerCompleted;

                    if (!pollybiddut.IsBusy)
                    {
                        pollybiddut.RunWorkerAsync(operationtype);
                    }
                }
                else
                {
                    polly_bill_pay_amount.Focus();
                    MessageBox.Show("Amount Can not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
       
            }
            else
            {
                polly_bill_pay_number.Focus();
                MessageBox.Show("Bill Number Can not Be Empty", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }



        /// <summary>
        /// Disables the browse button and file name box, sets the loading flag, and starts the
        /// bulk_recharge worker with no argument. DoWork gets no file name from this method.
        /// </summary>
        private void browse_Click(object sender, RoutedEventArgs e)
        {
            fileBrowse.IsEnabled = false;

            PanelLoading = true;
            FileNameTextBox.IsEnabled = false;

            bulk_recharge.DoWork += bulk_recharge_DoWork;
            bulk_recharge.RunWorkerCompleted += bulk_recharge_RunWorkerCompleted;

            if (!bulk_recharge.IsBusy)
            {
                bulk_recharge.RunWorkerAsync();
            }
          
        }


        /// <summary>
        /// Opens a new visible, maximized Excel workbook filled with a two-row sample of the bulk
        /// recharge layout: number in column A, connection type in B, amount in C. Any COM failure,
        /// such as Excel not being installed, is caught and its message is shown.
        /// </summary>
        private void sampleSheetLink_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Gets the COM class from a fixed class id and casts the created object to the
                // Excel Application interface, so Excel is started at run time through COM.
                Type type = Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));
                Microsoft.Office.Interop.Excel.Application excelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(type);
                excelApp.Visible = true;
                excelApp.WindowState = Microsoft.Office.Interop.Excel.XlWindowState.xlMaximized;
                Microsoft.Office.Interop.Excel.Workbook xlWorkBook;
                xlWorkBook = excelApp.Workbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
                Microsoft.Office.Interop.Excel.Worksheet xlWorkSheet = xlWorkBook.Worksheets[1];

                DateTime myDateTime = DateTime.Now;

                // Each cell is set to the text format "@" before its value is written. Without it,
                // Excel would read "01700000001" as a number and drop the leading zero, and "100"
                // would become numeric.
                xlWorkSheet.get_Range("A1", Type.Missing).NumberFormat = "@";
                xlWorkSheet.get_Range("A1", Type.Missing).FormulaLocal = "01700000001";
                xlWorkSheet.get_Range("B1", Type.Missing).NumberFormat = "@";
                xlWorkSheet.get_Range("B1", Type.Missing).FormulaLocal = "prepaid";
                xlWorkSheet.get_Range("C1", Type.Missing).NumberFormat = "@";
                xlWorkSheet.get_Range("C1", Type.Missing).FormulaLocal = "100";

                xlWorkSheet.get_Range("A2", Type.Missing).NumberFormat = "@";
                xlWorkSheet.get_Range("A2", Type.Missing).FormulaLocal = "01700000002";
                xlWorkSheet.get_Range("B2", Type.Missing).NumberFormat = "@";
                xlWorkSheet.get_Range("B2", Type.Missing).FormulaLocal = "postpaid";
                xlWorkSheet.get_Range("C2", Type.Missing).NumberFormat = "@";
                xlWorkSheet.get_Range("C2", Type.Missing).FormulaLocal = "100";

            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }



        private void bustickettab_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void bus_ticket_source_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Resets the DPDC/DESCO tab to its starting state when that tab is selected. The header is
        /// read as a string and compared exactly, so any other header, or a non-string header,
        /// matches no case and changes nothing.
        /// </summary>
        private void tab_ctrl_pelrolor_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            string selectedTab = (((sender as TabControl).SelectedItem as TabItem).Header as string);

            switch (selectedTab)
            {


                case "DPDC/DESCO":

                    // Clears the customer, location and payer inputs. It also hides the submit,
                    // back, message, amount and transaction-id controls, so only the enquiry step
                    // is shown when the tab is reopened.
                    dpdcBillYear.Text = null;
                    dpdcBillYear.Text = null;
                    dpdcCoustomerNo.Text = null;
                    location.Text = null;
                    dpdcPayerMBL.Text = null;
                    dpdcEnquiry.Visibility = Visibility;
                    dpdcbillsubmit.Visibility = Visibility.Hidden;
                    BackTODPDC.Visibility = Visibility.Hidden;
                    messageLabel.Visibility = Visibility.Hidden;
                    messageTextBlock.Visibility = Visibility.Hidden;
                    messageTextBlock.Text = null;
                    amountlabel.Visibility = Visibility.Hidden;
                    amountTextBox.Visibility = Visibility.Hidden;
                    pwTrxId.Text = null;
                    pwTrxId.Visibility = Visibility.Hidden;
                    trxlabel.Visibility = Visibility.Hidden;


                    break;

            }
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event. Marking it handled keeps this combo box's
        /// selection change from reaching ancestor handlers such as the tab control's
        /// SelectionChanged, which would otherwise run the tab reset logic.
        /// </summary>
        private void busoptiontime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
        }


        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {


        }

        

        private void polly_bill_pay_number_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Opens the JalviVo window modally with this window's username and password. The loading
        /// flag is cleared first, and ShowDialog blocks this handler until that window closes.
        /// </summary>
        private void JalviVo_Click(object sender, RoutedEventArgs e)
        {
            JalviVo jalviVo = new JalviVo(username,password);

            PanelLoading = false;
            jalviVo.ShowDialog();
        }
    }
}
