/*
 * Runs the panel's network jobs on background workers and handles its input events. The jobs are a
 * postpaid account payment, two bill-service tasks (registration and bill payment), a balance
 * lookup and a bulk top-up read from an Excel sheet. Each job posts a URL-encoded form through
 * PostForm, splits the '@'-separated reply and shows the chosen fields in a message box. Worker
 * handlers are attached just before RunWorkerAsync and detached again in the matching
 * RunWorkerCompleted, so each start adds one fresh pair. The payment and top-up completions then
 * start a balance refresh. UI controls are read and written only inside Dispatcher.Invoke, because
 * DoWork runs off the UI thread.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Excel;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Nortevo
{
    /// <summary>
    /// Interaction logic for top_up_panel.xaml
    /// </summary>
    public partial class top_up_panel : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs when the multi top-up worker finishes. It detaches that worker's handlers, disposes
        /// it, then attaches the balance handlers and starts a balance refresh so the shown balance
        /// reflects the recharge. The IsBusy guard keeps RunWorkerAsync from throwing when a
        /// refresh is already running.
        /// </summary>
        void multiTopUp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            multiTopUpWorker.DoWork -= multiTopUp_DoWork;
            multiTopUpWorker.RunWorkerCompleted -= multiTopUp_RunWorkerCompleted;
            multiTopUpWorker.WorkerSupportsCancellation = true;
            multiTopUpWorker.CancelAsync();
            multiTopUpWorker.Dispose();
            GC.Collect();

            balanceWorker.DoWork += balance_DoWork;
            balanceWorker.RunWorkerCompleted += balance_RunWorkerCompleted;
            if (!balanceWorker.IsBusy)
                balanceWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Background job for the postpaid account payment. It reads the inputs on the UI thread,
        /// posts them, and shows the reply fields. It always ends by clearing the inputs,
        /// re-enabling the pay button and hiding the loading panel, both on success and in the
        /// catch block.
        /// </summary>
        void qubee_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string Account_no = "";
                string txt_conn_type = "";
                string abill_amount = "";
                // The text boxes belong to the UI thread, so their values are copied into locals
                // through the dispatcher before any network work.
                this.Dispatcher.Invoke(new System.Action(()=>{
                   Account_no = account_no.Text;
                   // The connection type is fixed to "postpaid" here, so the emptiness check below
                   // only really tests the account number and the amount.
                   txt_conn_type = "postpaid";
                   abill_amount = bill_amount.Text;

                }));

                if (Account_no != "" && txt_conn_type != "" && abill_amount != "")
                {
                    string Url = "https://pos.topup-service.example/default/api/qubee/wimax_topup.php";
                    // The account number and amount are appended as typed, while the stored
                    // credentials pass through FormValue first.
                    string postData = "iemi_no=" + FormValue(username) + "&account_no=" +Account_no + "&amount=" + abill_amount + "&con_type=" + txt_conn_type + "&pin_code=" + FormValue(password) + "&wimax=qubee";
                    string parsingdata = PostForm(Url, postData);

                    // An empty reply shows nothing, and control falls through to the UI reset
                    // below.
                    if (parsingdata != "")
                    {
                        string[] statement = parsingdata.Split('@');
                        // Pads the array to at least 8 slots so that indexes 1 to 7 exist even for
                        // a short reply. Missing slots are null and print as empty text. For
                        // example, "OK@Done@T1" gives length 3, is padded to 8, and shows blank
                        // Account, Retailer, hotline and RID lines.
                        Array.Resize(ref statement, Math.Max(statement.Length, 8));
                        string Message = "";
                        {
                            // Only fields 1 to 4, 6 and 7 are shown. Fields 0 and 5 of the reply
                            // are not used in the message.
                            Message += "Message: " + statement[1] + "\r\n";
                            Message += "Trx Id: " + statement[2] + "\r\n";
                            Message += "Account: " + statement[3] + "\r\n";
                            Message += "Retailer: " + statement[4] + "\r\n";
                            Message += "PelroLor Hotline: " + statement[6] + "\r\n";
                            Message += "RID: " + statement[7] + "\r\n";
                        }
                        System.Windows.MessageBox.Show(Message);

                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Please Fill All Input");
                }

                // The reset runs after every path through the try block, including empty input and
                // an empty reply, so the button never stays disabled.
                this.Dispatcher.Invoke(new System.Action(()=>{
                   account_no.Text ="";
                   bill_amount.Text="";
                    qubeePayButton.IsEnabled = true;
                    account_no.Focus();
                    PanelLoading = false;
                }));


            }
            catch (Exception ex)
            {
                        // Any failure, for example a WebException from PostForm or a rejected
                        // request, gets the same UI reset as success, and the exception text is
                        // shown.
                        this.Dispatcher.Invoke(new System.Action(()=>{
                           account_no.Text ="";
                           bill_amount.Text="";
                            qubeePayButton.IsEnabled = true;
                            account_no.Focus();
                            PanelLoading = false;
                            System.Windows.MessageBox.Show(ex.Message);
                        }));

            }
        }
        /// <summary>
        /// Background job for the two bill-service tasks. The string passed to RunWorkerAsync
        /// chooses the task: "registration" or "billpay". Any other argument, including null, does
        /// nothing. There is no try/catch here, so exceptions end the job and arrive in
        /// pollybiddut_RunWorkerCompleted through e.Error.
        /// </summary>
        void pollybiddut_DoWork(object sender, DoWorkEventArgs e)
        {
            String polly__reg_account_number="";
            String polly_coustiner_name="";
            String coustomer_phone_number ="";
            String billnumber = "";
            String polly_bill_amount = "";
            // Counts reply fields from 1 in the registration branch. It is used to skip field 1
            // and to stop after field 4.
            int k = 1;
            string do_task = (string)e.Argument;

            if (do_task == "registration")
            {
                // Copies the three registration inputs off the UI thread before posting.
                this.Dispatcher.Invoke(new System.Action(()=>{
                   polly__reg_account_number = polly_accountnumber.Text;
                   polly_coustiner_name = pollycoustinername.Text;
                   coustomer_phone_number = coustomerphonenumber.Text;
                }));
                if (polly__reg_account_number != "" && polly_coustiner_name != "" && coustomer_phone_number != "")
                {
                    string Url = "https://pos.topup-service.example/default/api/polli/polli_regs.php";
                    // Only the customer name and the credentials pass through FormValue. The
                    // account number and phone are sent as typed.
                    string postData = "imei_no=" + FormValue(username) + "&pin_code=" + FormValue(password) + "&acc_no=" + polly__reg_account_number + "&cust_phn=" + coustomer_phone_number + "&cust_name=" + FormValue(polly_coustiner_name);
                    string parsingdata = PostForm(Url, postData);
                    if (parsingdata != "")
                    {
                        string[] statement = parsingdata.Split('@');
                        String ms ="";
                        // Joins reply fields 2 to 4 (array indexes 1 to 3) with trailing spaces.
                        // For example, "A@B@C@D@E" gives "B C D ". A reply with fewer fields
                        // simply yields fewer words.
                        foreach (string at in statement)
                        {
                                if (k == 5)
                                {
                                    break;
                                }
                                if (k!=1)
                                {
                                    ms += at + " ";
                                }
                                k = k + 1;
                        }
                        System.Windows.MessageBox.Show(ms);

                        // Clears all registration inputs, including the confirmation box, only
                        // after a non-empty reply. Other outcomes rely on the completed handler to
                        // hide the loading panel and re-enable the button.
                        this.Dispatcher.Invoke(new System.Action(()=>{
                               PanelLoading = false;
                                qubeePayButton.IsEnabled = true;
                               polly_accountnumber.Text="";
                               pollycoustinername.Text="";
                               coustomerphonenumber.Text="";
                               Polly_confirmaccnumber.Text = "";
                     
                            }));

                        
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("error");
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Please Fill All Input");
                }
            }
            else if (do_task == "billpay")
            {
                // Copies the bill number and amount off the UI thread.
                this.Dispatcher.Invoke(new System.Action(()=>{
                    billnumber = polly_bill_pay_number.Text;
                    polly_bill_amount = polly_bill_pay_amount.Text;
                }));
                if (billnumber != "" && polly_bill_amount != "")
                {
                    string Url = "https://pos.topup-service.example/default/api/polli/polli.php";
                    string postData = "imei_no=" + FormValue(username) + "&pin_code=" + FormValue(password) + "&bill_no=" + billnumber + "&amount=" + polly_bill_amount;
                    string parsingdata = PostForm(Url, postData);

                    if (parsingdata != "")
                    {
                        string[] statement = parsingdata.Split('@');
                        // Pads to at least 6 slots so that statement[5] is always valid. For a
                        // reply "X@Y", slots 2 to 5 are null and their lines show no value.
                        Array.Resize(ref statement, Math.Max(statement.Length, 6));
                        String p = "";
                        p += "\r\n";
                        p += "Message :" + statement[1] + "\r\n ";
                        p += "Transaction Id :" + statement[2] + "\r\n ";
                        p += "Bill Amount :" + statement[3] + "\r\n ";
                        p += "Extra Charge :" + statement[4] + "\r\n ";
                        p += "Total Amount :" + statement[5] + "\r\n ";
                        System.Windows.MessageBox.Show(p);
                        // Clears the bill inputs only after a non-empty reply. Empty replies and
                        // empty input leave the fields as typed.
                        this.Dispatcher.Invoke(new System.Action(()=>{
                             PanelLoading = false;
                            qubeePayButton.IsEnabled = true;
                            polly_bill_pay_number.Text = "";
                            polly_bill_pay_amount.Text = "";
                     
                        }));

                    }
                    else
                    {
                        System.Windows.MessageBox.Show("error");
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Please Fill All Input");
                }
            }
        }
        /// <summary>
        /// Runs on the UI thread after either bill-service task. It always restores the loading
        /// panel and button, because the DoWork paths for empty input and empty replies do not. It
        /// also shows any exception that escaped DoWork. It then detaches both handlers and
        /// disposes the worker. Unlike the payment handlers, it does not start a balance refresh.
        /// </summary>
        void pollybiddut_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            PanelLoading = false;
            qubeePayButton.IsEnabled = true;
            if (e.Error != null)
                System.Windows.MessageBox.Show(e.Error.Message);
            pollybiddut.DoWork -= pollybiddut_DoWork;
            pollybiddut.RunWorkerCompleted -= pollybiddut_RunWorkerCompleted;
            pollybiddut.WorkerSupportsCancellation = true;
            pollybiddut.CancelAsync();
            pollybiddut.Dispose();
            GC.Collect();
        }
        /// <summary>
        /// Completion of the postpaid payment job. It detaches and disposes that worker, then
        /// attaches the balance handlers and refreshes the balance. UI cleanup already happened
        /// inside qubee_DoWork.
        /// </summary>
        void qubee_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) 
        {
            qubeeBeximcoWorker.DoWork -= qubee_DoWork;
            qubeeBeximcoWorker.RunWorkerCompleted -= qubee_RunWorkerCompleted;
            qubeeBeximcoWorker.WorkerSupportsCancellation = true;
            qubeeBeximcoWorker.CancelAsync();
            qubeeBeximcoWorker.Dispose();
            GC.Collect();
            balanceWorker.DoWork += balance_DoWork;
            balanceWorker.RunWorkerCompleted += balance_RunWorkerCompleted;
            if (!balanceWorker.IsBusy)
                balanceWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Background balance lookup. It posts the credentials and expects a JSON reply. Only when
        /// "status" is 200 is element 0 of "TrxData" written into lb_balance. Any other status
        /// leaves the label unchanged without a message.
        /// </summary>
        void balance_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {
                string Url = "https://pos.topup-service.example/default/Selvenex/selvenex_balnce_and_mini_statement2.php";
                string postData = "name=" + FormValue(username) + "&number=" + FormValue(password);
                string parsingdata = PostForm(Url, postData);

                if (parsingdata != "")
                {
                    // Uses dynamic access, so a reply without "status" or with a non-numeric value
                    // fails at run time and is caught below. Non-JSON text throws from
                    // DeserializeObject and is caught the same way.
                    dynamic jsonObject = JsonConvert.DeserializeObject(parsingdata);
                    int Status = jsonObject.status;
                    if (Status == 200)
                    {
                        // jsonObject is captured by the lambda and read on the UI thread, where
                        // TrxData[0] is converted to the label's text.
                        this.Dispatcher.Invoke(new System.Action(()=>{
                            lb_balance.Text = jsonObject.TrxData[0];
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown through the dispatcher so that the message box is owned by the
                // UI thread.
                this.Dispatcher.Invoke(new System.Action(()=>{
                 System.Windows.MessageBox.Show(ex.Message);
                }));
            }
        }
        /// <summary>
        /// Detaches the balance handlers so the next start, from a tab load, a label click or
        /// another job's completion, attaches exactly one fresh pair.
        /// </summary>
        void balance_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            balanceWorker.DoWork -= balance_DoWork;
            balanceWorker.RunWorkerCompleted -= balance_RunWorkerCompleted;
            balanceWorker.WorkerSupportsCancellation = true;
            balanceWorker.CancelAsync();
            balanceWorker.Dispose();
            GC.Collect();

        }
        /// <summary>
        /// Background bulk top-up. It lets the user pick an Excel file and reads its first sheet.
        /// For each row it sends one top-up request and builds a summary line from the reply, then
        /// shows the whole summary once at the end. Every exit path re-enables the browse button,
        /// clears the file name box and hides the loading panel.
        /// </summary>
        void bulk_recharge_DoWork(object sender, DoWorkEventArgs e) 
        {
            string filename = "";
            OpenFileDialog theDialog = new OpenFileDialog();
            theDialog.Filter = "Excell File |*.xls;*.xlsx";
            // The file dialog is shown through the dispatcher because it must run on the UI
            // thread. A cancel or close returns false or null and goes to the last else branch.
            if (this.Dispatcher.Invoke(() => theDialog.ShowDialog()) == true)
            {
                string FileExtension = Path.GetExtension(theDialog.FileName);
                // Equals is ordinal and case-sensitive, so a name ending in ".XLSX" is sent to the
                // error branch.
                if (FileExtension.Equals(".xls") || FileExtension.Equals(".xlsx"))
                {
                    filename = theDialog.FileName;
                    this.Dispatcher.Invoke(new System.Action(()=>{
                        FileNameTextBox.Text = filename;
                    }));
                    

                    if (filename != "")
                    {
                        FileStream stream = null;
                        try
                        {
                            String file_name = Path.GetFileName(filename);
                            // Opened read-only. The finally block disposes the stream on both
                            // success and failure.
                            stream = File.Open(filename, FileMode.Open, FileAccess.Read);
                            IExcelDataReader excelReader;
                            DataSet result;
                            // The extension picks the reader: the binary reader for .xls and the
                            // OpenXml reader for .xlsx. AsDataSet loads every sheet into
                            // result.Tables.
                            if (FileExtension.Equals(".xls"))
                            {
                                //1. Reading from a binary Excel file ('97-2003 format; *.xls)
                                excelReader = ExcelReaderFactory.CreateBinaryReader(stream);
                                result = excelReader.AsDataSet();

                            }
                            else
                            {
                                //2. Reading from a OpenXml Excel file (2007 format; *.xlsx)
                                excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
                                result = excelReader.AsDataSet();
                            }
                            //3. DataSet - The result of each spreadsheet will be created in the result.Tables
                            excelReader.IsFirstRowAsColumnNames = true;


                            String output = "";
                            // Only the first sheet is read. Each row must hold the number in
                            // column 0, the connection type in column 1 and the amount in column
                            // 2. A row with fewer than three columns throws inside ItemArray
                            // access, outside the per-row try.
                            foreach (DataRow row in result.Tables[0].Rows)
                            {
                                String number = row.ItemArray[0].ToString();
                                String connectiontype = row.ItemArray[1].ToString();
                                String amount = row.ItemArray[2].ToString();

                                try
                                {
                                    // The first row with any empty cell in these three columns
                                    // ends the loop, so rows after a blank row are never sent.
                                    if (number != "" && connectiontype != "" && amount != "")
                                    {


                                        string Url = "https://pos.topup-service.example/default/api/topup.php";
                                        // Sends the number, amount and type exactly as they appear
                                        // in the cell text.
                                        string postData = "iemi_no=" + FormValue(username) + "&msisdn=" + number + "&amount=" + amount + "&con_type=" + connectiontype + "&pin_code=" + FormValue(password);
                                        String parsingdata = PostForm(Url, postData);
                                        if (parsingdata != "")
                                        {
                                            string[] statement = parsingdata.Split('@');
                                            // Appends the number and the amount, then reply fields
                                            // 0 to 2 joined by "--", with no separator after the
                                            // third. For example, number 017, amount 50 and reply
                                            // "a@b@c@d" give "017--50--a--b--c", followed by a
                                            // blank line. An empty reply adds nothing for that
                                            // row.
                                            int k = 0;
                                            output += number + "--" + amount + "--";

                                            foreach (string st in statement)
                                            {
                                                if (k == 3)
                                                {
                                                    break;
                                                }
                                                if (k == 2)
                                                    output += st;
                                                else
                                                    output += st + "--";
                                                k = k + 1;
                                            }
                                            output += "\r\n\r\n";
                                        }

                                    }
                                    else
                                    {
                                        break;
                                    }
                                    
                                    // Clears the file name box after each processed row.
                                    this.Dispatcher.Invoke(new System.Action(()=>{
                                      FileNameTextBox.Text = "";
                                    }));
                                    
                                }
                                catch (Exception ex)
                                {
                                    
                                    // A failure on one row is reported at once and resets the UI,
                                    // but the loop continues with the next row. The final summary
                                    // still lists the rows that succeeded.
                                    this.Dispatcher.Invoke(new System.Action(() =>
                                    {
                                        fileBrowse.IsEnabled = true;
                                        FileNameTextBox.Text = "";
                                        PanelLoading = false;
                                        System.Windows.MessageBox.Show(ex.Message);
                                    }));
                                   
                                }
                            }
                            
                                    // Shows the collected summary once, skipping it when no row
                                    // produced a reply, then restores the controls.
                                    this.Dispatcher.Invoke(new System.Action(()=>{
                                       if (output != "")
                                       {
                                           System.Windows.MessageBox.Show(output);                 

                                       }

                                       fileBrowse.IsEnabled = true;
                                       FileNameTextBox.Text = "";
                                       PanelLoading = false;
                                    }));
                            


                            excelReader.Close();
                        }
                        catch (Exception ex)
                        {
                            // Catches failures while opening or parsing the file, or outside the
                            // per-row try, and reports them together with the exception text.
                            this.Dispatcher.Invoke(new System.Action(()=>{

                                fileBrowse.IsEnabled = true;
                                FileNameTextBox.Text = "";
                                PanelLoading = false;
                                System.Windows.MessageBox.Show("Errror:Please Attach Correct File \n" + ex.Message);

                            }));
                            
                        }
                        finally
                        {
                            stream?.Dispose();
                        }
                    }
                    else
                    {
                        // Shown when the chosen file name is empty. It uses the same reset and
                        // message as the other file errors.
                        this.Dispatcher.Invoke(new System.Action(()=>{
                               fileBrowse.IsEnabled = true;
                               FileNameTextBox.Text = "";
                               PanelLoading = false;
                               System.Windows.MessageBox.Show("Errror:Please Attach Correct File \n");
                        }));
                       
                    }
                }
                else
                {
                    // Reached when the extension is neither ".xls" nor ".xlsx".
                    this.Dispatcher.Invoke(new System.Action(()=>{
                                fileBrowse.IsEnabled = true;
                                FileNameTextBox.Text = "";
                                PanelLoading = false;
                                System.Windows.MessageBox.Show("Errror:Please Attach Correct File \n");
                    }));
                   
                }
            }

            else
            {
                // Reached when the dialog is cancelled or closed. It uses the same reset and
                // message as an invalid file.
                this.Dispatcher.Invoke(new System.Action(()=>{
                             fileBrowse.IsEnabled = true;
                                FileNameTextBox.Text = "";
                                PanelLoading = false;
                                System.Windows.MessageBox.Show("Errror:Please Attach Correct File \n");
                }));
                
            }
        }
        /// <summary>
        /// Completion of the bulk top-up job. It detaches and disposes that worker, then starts a
        /// balance refresh if none is running.
        /// </summary>
        void bulk_recharge_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) 
        {
            bulk_recharge.DoWork -= bulk_recharge_DoWork;
            bulk_recharge.RunWorkerCompleted -= bulk_recharge_RunWorkerCompleted;
            bulk_recharge.WorkerSupportsCancellation = true;
            bulk_recharge.CancelAsync();
            bulk_recharge.Dispose();
            GC.Collect();
            balanceWorker.DoWork += balance_DoWork;
            balanceWorker.RunWorkerCompleted += balance_RunWorkerCompleted;
            if (!balanceWorker.IsBusy)
                balanceWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Clears the stored credentials before the window closes and opens a new MainWindow in its
        /// place.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            username = "";
            password = "";
            MainWindow main = new MainWindow();
            main.Show();
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Validates the account payment inputs in a fixed order and stops at the first failure,
        /// focusing the offending box. When the worker is already busy it returns before attaching
        /// handlers, so a double click cannot attach a second pair.
        /// </summary>
        private void qubeePay_Click(object sender, RoutedEventArgs e)
        {
            if (qubeeBeximcoWorker.IsBusy) return;

            if (account_no.Text.Equals(""))
            {
                System.Windows.MessageBox.Show("Account Number Can not be Empty");
                account_no.Focus();
            }
            else if (bill_amount.Text.Equals(""))
            {
                System.Windows.MessageBox.Show("Bill Amount Cannot be Empty");
                bill_amount.Focus();

            }
            else if (bill_amount.Text.Length > 6)
            {
                System.Windows.MessageBox.Show("Amount Connot grater than 7 Digit");
                bill_amount.Focus();
            }

            else if (account_no.Text.Length > 11)
            {
                System.Windows.MessageBox.Show("Number Cannot be greater than 11 Digit ");
                account_no.Focus();
            }
            else
            {
                // The button is disabled and the loading panel shown before the worker starts.
                // qubee_DoWork restores both when it finishes.
                qubeePayButton.IsEnabled = false;
                PanelLoading = true;
                qubeeBeximcoWorker.DoWork += qubee_DoWork;
              qubeeBeximcoWorker. RunWorkerCompleted += qubee_RunWorkerCompleted;
                if (!qubeeBeximcoWorker.IsBusy)
                    qubeeBeximcoWorker.RunWorkerAsync();
          
            }
        }
        /// <summary>
        /// Starts the multi top-up worker. The button is disabled and the loading panel shown
        /// first. multiTopUp_RunWorkerCompleted then detaches the handlers and starts a balance
        /// refresh.
        /// </summary>
        private void process_recharge_Click(object sender, RoutedEventArgs e)
        {
            process_recharge.IsEnabled = false;
            PanelLoading = true;
            multiTopUpWorker.DoWork += multiTopUp_DoWork;
            multiTopUpWorker.RunWorkerCompleted += multiTopUp_RunWorkerCompleted;
            if (!multiTopUpWorker.IsBusy)
                multiTopUpWorker.RunWorkerAsync();

        }

        /// <summary>
        /// Sends postdata as a UTF-8 form body to url and returns the whole response body as one
        /// string. It does this synchronously, so it is called only from worker threads here.
        /// Network failures and non-success HTTP statuses surface as WebException from
        /// GetRequestStream or GetResponse and propagate to the caller.
        /// </summary>
        public String PostForm(string url, string postdata)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            var data = Encoding.UTF8.GetBytes(postdata);
            // The request stream must be written and closed before GetResponse is called, or the
            // request is not complete.
            using (var stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            using (WebResponse webResponse = request.GetResponse())
            using (Stream postresponse = webResponse.GetResponseStream())
            using (StreamReader reader = new StreamReader(postresponse))
            {
                // The nested using blocks dispose the reader, stream and response even though the
                // method returns from inside them.
                return reader.ReadToEnd();
            }

        }

        /// <summary>
        /// Puts the cursor in the first mobile number box when the top-up tab loads.
        /// </summary>
        private void tab_topup_Loaded(object sender, RoutedEventArgs e)
        {
            txt_msisdn_number1.Focus();
        }

        /// <summary>
        /// Enter on the top-up tab starts processing only when both the first number and the first
        /// amount are filled. Otherwise it shows a prompt.
        /// </summary>
        private void tab_topup_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (txt_msisdn_number1.Text != "" && amount1.Text != "")
                {
                    this.process_recharge_Click(sender, e);
                    
                }
                else
                {
                    System.Windows.MessageBox.Show("Please Input Right Mobile Number And Amount");
                }
            }

        }

        /// <summary>
        /// Filters keys for the first mobile number box. Once its text is longer than 14 characters
        /// every key is marked handled, before the digit test. Below that limit, top-row and numpad
        /// digits plus the listed navigation and modifier keys pass, and all other keys are
        /// swallowed.
        /// </summary>
        private void txt_msisdn_number_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txt_msisdn_number1.Text.Length > 14)
            {
                e.Handled = true;
            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
            {
                return;
            }
            else if (e.Key == Key.Escape || e.Key == Key.Tab || e.Key == Key.CapsLock
                || e.Key == Key.LeftShift || e.Key == Key.LeftCtrl || e.Key == Key.LWin || e.Key == Key.LeftAlt
                || e.Key == Key.RightAlt || e.Key == Key.RightCtrl || e.Key == Key.RightShift || e.Key == Key.Left
                || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Enter || e.Key == Key.Delete
                || e.Key == Key.System)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter as the number box, with the cut-off after 10 characters. Once the amount
        /// text is longer than 10 characters, every key is swallowed.
        /// </summary>
        private void amount_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            if (amount1.Text.Length > 10)
            {
                e.Handled = true;
            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
            {
                return;
            }
            else if (e.Key == Key.Escape || e.Key == Key.Tab || e.Key == Key.CapsLock
                || e.Key == Key.LeftShift || e.Key == Key.LeftCtrl || e.Key == Key.LWin || e.Key == Key.LeftAlt
                || e.Key == Key.RightAlt || e.Key == Key.RightCtrl || e.Key == Key.RightShift || e.Key == Key.Left
                || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Enter
                || e.Key == Key.Delete || e.Key == Key.System)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Enter on the account payment tab runs the same path as the pay button, but only when
        /// both fields are non-empty.
        /// </summary>
        private void tab_qubee_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                if (account_no.Text != "" && bill_amount.Text != "")
                {
                    qubeePay_Click(sender, e);
                   
                }
                else
                {
                    System.Windows.MessageBox.Show("Please Input Right Account Number And Bill Amount");
                }
            }
        }

        /// <summary>
        /// Focuses the account number box when the payment tab loads.
        /// </summary>
        private void tab_qubee_Loaded(object sender, RoutedEventArgs e)
        {
            account_no.Focus();

        }

        /// <summary>
        /// Digit-only filter for the account number. Keys are blocked once the text is longer than
        /// 16 characters. qubeePay_Click separately rejects anything over 11 characters.
        /// </summary>
        private void account_no_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (account_no.Text.Length > 16)
            {
                e.Handled = true;
            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
            {
                return;
            }
            else if (e.Key == Key.Escape || e.Key == Key.Tab || e.Key == Key.CapsLock
                || e.Key == Key.LeftShift || e.Key == Key.LeftCtrl || e.Key == Key.LWin || e.Key == Key.LeftAlt
                || e.Key == Key.RightAlt || e.Key == Key.RightCtrl || e.Key == Key.RightShift || e.Key == Key.Left
                || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Enter || e.Key == Key.Delete
                || e.Key == Key.System)
            {
                return;
            }
            else
            {
                e.Handled = true;

            }
        }

        /// <summary>
        /// Digit-only filter for the bill amount. Keys are blocked once the text is longer than 7
        /// characters. qubeePay_Click separately rejects anything over 6 characters.
        /// </summary>
        private void bill_amount_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            if (bill_amount.Text.Length > 7)
            {
                e.Handled = true;
            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
            {
                return;
            }
            else if (e.Key == Key.Escape || e.Key == Key.Tab || e.Key == Key.CapsLock
                || e.Key == Key.LeftShift || e.Key == Key.LeftCtrl || e.Key == Key.LWin || e.Key == Key.LeftAlt
                || e.Key == Key.RightAlt || e.Key == Key.RightCtrl || e.Key == Key.RightShift || e.Key == Key.Left
                || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Enter
                || e.Key == Key.Delete || e.Key == Key.System)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Loading the balance tab starts a refresh. The IsBusy check skips starting when a refresh
        /// is already running.
        /// </summary>
        private void tab_balance_Loaded(object sender, RoutedEventArgs e)
        {
            balanceWorker.DoWork += balance_DoWork;
            balanceWorker.RunWorkerCompleted += balance_RunWorkerCompleted;
            if (!balanceWorker.IsBusy)
                balanceWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Has an empty body, so the event it handles has no effect.
        /// </summary>
        private void btn_topup_trans_report_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Opens the report window with this panel's credentials, id and retailer code. Each click
        /// opens another window.
        /// </summary>
        private void show_report_panel_Click(object sender, RoutedEventArgs e)
        {
            report_selvenex_panel report = new report_selvenex_panel(username, password, id,retailer_code);
            report.Show();
        }

        /// <summary>
        /// Has an empty body, so the event it handles has no effect.
        /// </summary>
        private void myImage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Clicking the balance label starts a refresh through the same attach, start and detach
        /// cycle as the other triggers.
        /// </summary>
        private void lb_balance_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            balanceWorker.DoWork += balance_DoWork;
            balanceWorker.RunWorkerCompleted += balance_RunWorkerCompleted;
            if (!balanceWorker.IsBusy)
                balanceWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Does the same refresh as lb_balance_MouseDown, for the second balance label.
        /// </summary>
        private void lb_balance2_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            balanceWorker.DoWork += balance_DoWork;
            balanceWorker.RunWorkerCompleted += balance_RunWorkerCompleted;
            if (!balanceWorker.IsBusy)
                balanceWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same filter as the first number box, applied to the second number box, with the cut-off
        /// after 14 characters.
        /// </summary>
        private void txt_msisdn_number2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txt_msisdn_number2.Text.Length > 14)
            {
                e.Handled = true;
            }
            else if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9))
            {
                return;
            }
            else if (e.Key == Key.Escape || e.Key == Key.Tab || e.Key == Key.CapsLock
                || e.Key == Key.LeftShift || e.Key == Key.LeftCtrl || e.Key == Key.LWin || e.Key == Key.LeftAlt
                || e.Key == Key.RightAlt || e.Key == Key.RightCtrl || e.Key == Key.RightShift || e.Key == Key.Left
                || e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Right || e.Key == Key.Enter || e.Key == Key.Delete
                || e.Key == Key.System)
            {
                return;
            }
            else
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Has an empty body, so keys in the box it handles are not filtered.
        /// </summary>
        private void amount_KeyDown2(object sender, System.Windows.Input.KeyEventArgs e)
        {

        }
    }
}
