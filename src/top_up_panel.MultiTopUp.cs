/*
 * Reads, checks and sends up to four top-up rows as the DoWork step of a background worker,
 * reaching the window's controls only through synchronous Dispatcher.Invoke calls. Filled rows are
 * gathered into dictionaries keyed "1", "2" and so on, then checked one by one on the UI thread,
 * with the captured status flag stopping at the first failing row. When every row passes, each one
 * is posted as a form, and the reply fields build a summary. The summary is shown at the end; with
 * an empty summary, the recharge button is re-enabled and the loading panel is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Newtonsoft.Json;
namespace Nortevo
{
    /// <summary>
    /// Interaction logic for top_up_panel.xaml
    /// </summary>
    public partial class top_up_panel : Window, INotifyPropertyChanged
    {
        private void multiTopUp_DoWork(object sender, DoWorkEventArgs e)
        {
            bool status;
            // Indexed by row key from 1 upward, so slot 0 is never used.
            string[] msisdn_number = new string[5];
            string[] txt_conn_type = new string[5];
            string[] txt_amount = new string[5];
            // Values are typed dynamic, so Text, IsChecked and Focus are resolved at run time on
            // whatever control FindName returned.
            Dictionary<string, dynamic> msisdnBoxes = new Dictionary<string, dynamic>();
            Dictionary<string, dynamic> conn_type = new Dictionary<string, dynamic>();
            Dictionary<string, dynamic> amount = new Dictionary<string, dynamic>();
            for (int i_i = 1; i_i < 5; i_i++)
            {

                // The worker thread cannot touch controls, so each lookup runs on the UI thread;
                // Invoke waits, so the dictionaries are complete before validation starts.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    TextBox mssidn_number = someStackPanel.FindName("txt_msisdn_number" + i_i) as TextBox;
                    RadioButton conn_type1 = someStackPanel.FindName("rdr_prepaid" + i_i) as RadioButton;
                    TextBox amount1 = someStackPanel.FindName("amount" + i_i) as TextBox;
                    // Only rows with a number are kept, renumbered without gaps: if boxes 1 and 3
                    // are filled, box 3 is stored under key "2".
                    if(mssidn_number.Text != ""){
                        string row = (msisdnBoxes.Count + 1).ToString();
                        msisdnBoxes.Add(row, mssidn_number);
                        conn_type.Add(row, conn_type1);
                        amount.Add(row, amount1);
                    }
                }));
                
            }
         
            string multitop_message = "";
            status = true;
            // Each row is checked on the UI thread so that it can take focus and show a message
            // box.
            for (int i = 1; i <= msisdnBoxes.Count; i++)
            {
                try {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            // The empty checks and the length checks are two separate chains, so
                            // one row can show a message from each; the row's values are stored
                            // only when the last else is reached.
                            if (msisdnBoxes[i.ToString()].Text == "")
                            {

                                msisdnBoxes[i.ToString()].Focus();
                                MessageBox.Show("Number Cannot Be Empty.");

                                status = false;
                            }
                            else if (amount[i.ToString()].Text == "")
                            {

                                amount[i.ToString()].Focus();
                                MessageBox.Show(" Amount Connot Be Empty");
                                status = false;
                            }
                            // A valid row needs an amount of at most 6 characters ("1000000"
                            // fails) and a number of exactly 11 characters.
                            if (amount[i.ToString()].Text.Length > 6)
                            {

                                amount[i.ToString()].Focus();
                                MessageBox.Show(" Amount Connot grater Then 7 Digit");
                                status = false;
                            }
                            else if (msisdnBoxes[i.ToString()].Text.Length < 11)
                            {

                                msisdnBoxes[i.ToString()].Focus();
                                MessageBox.Show("Number Cannot be Less Then 11 Digit .");
                                status = false;
                            }
                            else if (msisdnBoxes[i.ToString()].Text.Length > 11)
                            {
                                MessageBox.Show("Number Cannot be greater Then 11 Digit. ");
                                msisdnBoxes[i.ToString()].Focus();
                                status = false;

                            }
                            else
                            {
                                if (status)
                                    status = true;
                                // The checked radio button gives "prepaid", and anything else
                                // gives "postpaid".
                                msisdn_number[i] = msisdnBoxes[i.ToString()].Text;
                                if (conn_type[i.ToString()].IsChecked == true)
                                {
                                    txt_conn_type[i] = "prepaid";
                                }
                                else
                                {
                                    txt_conn_type[i] = "postpaid";
                                }
                                txt_amount[i] = amount[i.ToString()].Text;
                            }

                        }
                        catch (Exception err)
                        {
                            MessageBox.Show("Error:" + err.Message);
                            status = false;
                        }
                    }));
                }
                catch (Exception ex)
                {
                    // Clears the row, puts the form back in its ready state and shows the error.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        msisdnBoxes[i.ToString()].Text = "";
                        amount[i.ToString()].Text = "";
                        process_recharge.IsEnabled = true;
                        txt_msisdn_number1.Focus();
                        conn_type[i.ToString()].IsChecked = true;
                        PanelLoading = false;
                        MessageBox.Show(ex.Message);
                    }));
                }
                // The first failing row ends validation, and with status false nothing is sent.
                if (status == false)
                {
                    break;
                }
            }

            if (status == true)
            {
                for (int i_i = 1; i_i <= msisdnBoxes.Count; i_i++)
                {
                    try
                    {
                            if ((msisdn_number[i_i] != "" && txt_conn_type[i_i] != "" && txt_amount[i_i] != "") && (status == true))
                            {
                                string url = "https://pos.example/default/api/topup.php";
                                // The body is built by plain concatenation; only username and
                                // password go through FormValue, and the number, amount and type
                                // are added as entered.
                                string postData = "iemi_no=" + FormValue(username) + "&msisdn=" + msisdn_number[i_i] + "&amount=" + txt_amount[i_i] + "&con_type=" + txt_conn_type[i_i] + "&pin_code=" + FormValue(password);
                                string salesbackurl = PostForm(url, postData);
                                // An empty reply adds nothing to the summary.
                                if (salesbackurl != "")
                                {
                                    // Reply fields are '@'-separated: field 1 becomes the message
                                    // and field 2 the transaction id, while field 0 and anything
                                    // after field 2 are ignored. For example, "x@Done@123" gives
                                    // "Message: Done" and "Transaction Id: 123".
                                    string[] split = salesbackurl.Split('@');
                                    int p_i = 0;
                                    multitop_message = multitop_message + "Mobile Number: " + msisdn_number[i_i] + "\r\nAmount: " + txt_amount[i_i] + "\r\n";
                                    foreach (string p in split)
                                    {
                                        if (p_i == 3)
                                        {
                                            break;
                                        }
                                        else if (p_i == 2)
                                            multitop_message = multitop_message + "Transaction Id: " + p + "\r\n";
                                        else if (p_i == 1)
                                        {
                                            multitop_message = multitop_message + "Message: " + p + "\r\n";
                                        }
                                        p_i++;

                                    }
                                    multitop_message += "-------------------------------------------\r\n";
                                    multitop_message += "\r\n\r\n";

                                }
                            }
                            else
                            {
                                break;
                            }
                            // After each send, even when the reply was empty, the sent row is
                            // cleared on the UI thread and the button and panel are reset.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    msisdnBoxes[i_i.ToString()].Text = "";
                                    amount[i_i.ToString()].Text = "";
                                    process_recharge.IsEnabled = true;
                                    txt_msisdn_number1.Focus();
                                    conn_type[i_i.ToString()].IsChecked = true;
                                    PanelLoading = false;
                                }
                                catch (Exception)
                                {
                                    // If clearing the row fails, the form is still reset and a
                                    // warning is shown.
                                    PanelLoading = false;
                                    process_recharge.IsEnabled = true;
                                    txt_msisdn_number1.Focus();
                                    MessageBox.Show("Moble Number And Amount should Be In Same Line.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                            }));

                    }
                    catch (Exception ex)
                    {
                        // A failed send clears that row and shows the error, and the loop goes on
                        // to the next row.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            msisdnBoxes[i_i.ToString()].Text = "";
                            amount[i_i.ToString()].Text = "";
                            process_recharge.IsEnabled = true;
                            txt_msisdn_number1.Focus();
                            conn_type[i_i.ToString()].IsChecked = true;
                            PanelLoading = false;
                            MessageBox.Show(ex.Message);
                        }));
                    }

                }
            }
            // The summary covers every row that got a reply and is shown once, after all rows have
            // been sent.
            if (multitop_message != "")
            {
                MessageBox.Show(multitop_message);
            }
            else
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    process_recharge.IsEnabled = true;
                    PanelLoading = false;
                }));
            }
        }
    }
}
