using System.ComponentModel;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Reporting.WinForms;
using Microsoft.CSharp.RuntimeBinder;
using System.Management;
using System.Net.NetworkInformation;
using System.Dynamic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;


namespace Nortevo
{
    public partial class top_up_panel : Window, INotifyPropertyChanged, System.Windows.Markup.IComponentConnector
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((Nortevo.top_up_panel)(target)).Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
                    ((Nortevo.top_up_panel)(target)).Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded_1);
                    break;
                case 2:
                    this.tab_ctrl_pelrolor = ((System.Windows.Controls.TabControl)(target));
                    this.tab_ctrl_pelrolor.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.tab_ctrl_pelrolor_SelectionChanged_1);
                    break;
                case 3:
                    this.tab_topup = ((System.Windows.Controls.TabItem)(target));
                    this.tab_topup.Loaded += new System.Windows.RoutedEventHandler(this.tab_topup_Loaded);
                    this.tab_topup.KeyDown += new System.Windows.Input.KeyEventHandler(this.tab_topup_KeyDown);
                    break;
                case 4:
                    this.groupBox2 = ((System.Windows.Controls.GroupBox)(target));
                    break;
                case 5:
                    this.someStackPanel = ((System.Windows.Controls.StackPanel)(target));
                    break;
                case 6:
                    this.txt_msisdn_number1 = ((System.Windows.Controls.TextBox)(target));
                    this.txt_msisdn_number1.KeyDown += new System.Windows.Input.KeyEventHandler(this.txt_msisdn_number_KeyDown);
                    this.txt_msisdn_number1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txt_msisdn_number1_TextChanged);
                    break;
                case 7:
                    this.amount1 = ((System.Windows.Controls.TextBox)(target));
                    this.amount1.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown);
                    this.amount1.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.amount1_TextChanged);
                    break;
                case 8:
                    this.process_recharge = ((System.Windows.Controls.Button)(target));
                    this.process_recharge.Click += new System.Windows.RoutedEventHandler(this.process_recharge_Click_1);
                    break;
                case 9:
                    this.rdr_prepaid1 = ((System.Windows.Controls.RadioButton)(target));
                    break;
                case 10:
                    this.rdr_postpaid1 = ((System.Windows.Controls.RadioButton)(target));
                    break;
                case 11:
                    this.txt_msisdn_number2 = ((System.Windows.Controls.TextBox)(target));
                    this.txt_msisdn_number2.KeyDown += new System.Windows.Input.KeyEventHandler(this.txt_msisdn_number2_KeyDown);
                    this.txt_msisdn_number2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txt_msisdn_number2_TextChanged);
                    break;
                case 12:
                    this.amount2 = ((System.Windows.Controls.TextBox)(target));
                    this.amount2.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown2);
                    this.amount2.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.amount2_TextChanged);
                    break;
                case 13:
                    this.rdr_prepaid2 = ((System.Windows.Controls.RadioButton)(target));
                    break;
                case 14:
                    this.rdr_postpaid2 = ((System.Windows.Controls.RadioButton)(target));
                    break;
                case 15:
                    this.txt_msisdn_number3 = ((System.Windows.Controls.TextBox)(target));
                    this.txt_msisdn_number3.KeyDown += new System.Windows.Input.KeyEventHandler(this.txt_msisdn_number3_KeyDown);
                    this.txt_msisdn_number3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txt_msisdn_number3_TextChanged);
                    break;
                case 16:
                    this.amount3 = ((System.Windows.Controls.TextBox)(target));
                    this.amount3.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown3);
                    this.amount3.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.amount3_TextChanged);
                    break;
                case 17:
                    this.rdr_prepaid3 = ((System.Windows.Controls.RadioButton)(target));
                    break;
                case 18:
                    this.rdr_postpaid3 = ((System.Windows.Controls.RadioButton)(target));
                    break;
                case 19:
                    this.txt_msisdn_number4 = ((System.Windows.Controls.TextBox)(target));
                    this.txt_msisdn_number4.KeyDown += new System.Windows.Input.KeyEventHandler(this.txt_msisdn_number4_KeyDown);
                    this.txt_msisdn_number4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.txt_msisdn_number4_TextChanged);
                    break;
                case 20:
                    this.amount4 = ((System.Windows.Controls.TextBox)(target));
                    this.amount4.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown4);
                    this.amount4.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.amount4_TextChanged);
                    break;
                case 21:
                    this.rdr_prepaid4 = ((System.Windows.Controls.RadioButton)(target));
                    break;
                case 22:
                    this.rdr_postpaid4 = ((System.Windows.Controls.RadioButton)(target));
                    break;
                case 23:
                    this.FileNameTextBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 24:
                    this.fileBrowse = ((System.Windows.Controls.Button)(target));
                    this.fileBrowse.Click += new System.Windows.RoutedEventHandler(this.browse_Click);
                    break;
                case 25:
                    this.canvas1 = ((System.Windows.Controls.Canvas)(target));
                    break;
                case 26:
                    this.textBlock1 = ((System.Windows.Controls.TextBlock)(target));
                    this.textBlock1.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.textBlock1_MouseDown);
                    break;
                case 27:
                    this.dpdc_desco = ((System.Windows.Controls.TabItem)(target));
                    break;
                case 28:
                    this.label = ((System.Windows.Controls.Label)(target));
                    break;
                case 29:
                    this.label1 = ((System.Windows.Controls.Label)(target));
                    break;
                case 30:
                    this.label2 = ((System.Windows.Controls.Label)(target));
                    break;
                case 31:
                    this.label3 = ((System.Windows.Controls.Label)(target));
                    break;
                case 32:
                    this.dpdcCoustomerNo = ((System.Windows.Controls.TextBox)(target));
                    this.dpdcCoustomerNo.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.dpdcCoustomerNo_TextChanged);
                    break;
                case 33:
                    this.dpdcBillYear = ((System.Windows.Controls.DatePicker)(target));
                    this.dpdcBillYear.CalendarClosed += new System.Windows.RoutedEventHandler(this.DPDCCalendarClosed);
                    break;
                case 34:
                    this.location = ((System.Windows.Controls.TextBox)(target));
                    this.location.GotFocus += new System.Windows.RoutedEventHandler(this.location_GotFocus);
                    break;
                case 35:
                    this.dpdcPayerMBL = ((System.Windows.Controls.TextBox)(target));
                    this.dpdcPayerMBL.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown);
                    this.dpdcPayerMBL.GotFocus += new System.Windows.RoutedEventHandler(this.dpdcPayerMBL_GotFocus);
                    this.dpdcPayerMBL.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.dpdcPayerMBL_TextChanged);
                    break;
                case 36:
                    this.dpdcEnquiry = ((System.Windows.Controls.Button)(target));
                    this.dpdcEnquiry.Click += new System.Windows.RoutedEventHandler(this.dpdcEnquiry_Click);
                    break;
                case 37:
                    this.dpdcbillsubmit = ((System.Windows.Controls.Button)(target));
                    this.dpdcbillsubmit.Click += new System.Windows.RoutedEventHandler(this.dpdcbillsubmit_Click);
                    break;
                case 38:
                    this.BackTODPDC = ((System.Windows.Controls.Button)(target));
                    this.BackTODPDC.Click += new System.Windows.RoutedEventHandler(this.BackTODPDC_Click);
                    break;
                case 39:
                    this.messageLabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 40:
                    this.messageTextBlock = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 41:
                    this.amountlabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 42:
                    this.amountTextBox = ((System.Windows.Controls.TextBox)(target));
                    this.amountTextBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown);
                    break;
                case 43:
                    this.pwTrxId = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 44:
                    this.trxlabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 45:
                    this.descobill = ((System.Windows.Controls.TabItem)(target));
                    break;
                case 46:
                    this.descoBillNolabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 47:
                    this.descoBillNotextBox = ((System.Windows.Controls.TextBox)(target));
                    this.descoBillNotextBox.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown);
                    this.descoBillNotextBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.descoBillNotextBox_TextChanged);
                    break;
                case 48:
                    this.PayerMobileNolabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 49:
                    this.descoPayerMblnumber = ((System.Windows.Controls.TextBox)(target));
                    this.descoPayerMblnumber.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown);
                    this.descoPayerMblnumber.GotFocus += new System.Windows.RoutedEventHandler(this.descoPayerMblnumber_GotFocus);
                    this.descoPayerMblnumber.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.descomoBillChecketextBox_TextChanged);
                    break;
                case 50:
                    this.descomessageTextBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 51:
                    this.descoBillAmount = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 52:
                    this.descomessageLabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 53:
                    this.amount = ((System.Windows.Controls.Label)(target));
                    break;
                case 54:
                    this.descotrxLabel = ((System.Windows.Controls.Label)(target));
                    break;
                case 55:
                    this.descoTrxId = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 56:
                    this.descoBillPayEnquri = ((System.Windows.Controls.Button)(target));
                    this.descoBillPayEnquri.Click += new System.Windows.RoutedEventHandler(this.descoBillPayEnquri_Click);
                    break;
                case 57:
                    this.descoBillPay = ((System.Windows.Controls.Button)(target));
                    this.descoBillPay.Click += new System.Windows.RoutedEventHandler(this.descoBillPay_Click);
                    break;
                case 58:
                    this.backToDesco = ((System.Windows.Controls.Button)(target));
                    this.backToDesco.Click += new System.Windows.RoutedEventHandler(this.backToDesco_Click);
                    break;
                case 59:
                    this.tab_qubee = ((System.Windows.Controls.TabItem)(target));
                    this.tab_qubee.KeyDown += new System.Windows.Input.KeyEventHandler(this.tab_qubee_KeyDown);
                    this.tab_qubee.Loaded += new System.Windows.RoutedEventHandler(this.tab_qubee_Loaded);
                    break;
                case 60:
                    this.account_no = ((System.Windows.Controls.TextBox)(target));
                    this.account_no.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.QubeeAccount_TextChanged);
                    this.account_no.KeyDown += new System.Windows.Input.KeyEventHandler(this.account_no_KeyDown);
                    break;
                case 61:
                    this.bill_amount = ((System.Windows.Controls.TextBox)(target));
                    this.bill_amount.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.QubeeAmount_TextChanged);
                    this.bill_amount.KeyDown += new System.Windows.Input.KeyEventHandler(this.bill_amount_KeyDown);
                    break;
                case 62:
                    this.button1 = ((System.Windows.Controls.Button)(target));
                    this.button1.Click += new System.Windows.RoutedEventHandler(this.button1_Click);
                    break;
                case 63:
                    this.beximco_account_number = ((System.Windows.Controls.TextBox)(target));
                    this.beximco_account_number.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.beximcoAccount_TextChanged);
                    break;
                case 64:
                    this.beximco_bill_amount = ((System.Windows.Controls.TextBox)(target));
                    this.beximco_bill_amount.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.beximcoAmount_TextChanged);
                    this.beximco_bill_amount.GotFocus += new System.Windows.RoutedEventHandler(this.beximco_billAmount_GotFocus);
                    this.beximco_bill_amount.KeyDown += new System.Windows.Input.KeyEventHandler(this.bill_amount_KeyDown);
                    break;
                case 65:
                    this.beximco_bill_paybutton = ((System.Windows.Controls.Button)(target));
                    this.beximco_bill_paybutton.Click += new System.Windows.RoutedEventHandler(this.beximco_bill_paybutton_Click);
                    break;
                case 66:
                    this.polly_accountnumber = ((System.Windows.Controls.TextBox)(target));
                    this.polly_accountnumber.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.pollyBiddutAccount_TextChanged);
                    break;
                case 67:
                    this.Polly_confirmaccnumber = ((System.Windows.Controls.TextBox)(target));
                    this.Polly_confirmaccnumber.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.pollyBiddutConfirmAccount_TextChanged);
                    this.Polly_confirmaccnumber.GotFocus += new System.Windows.RoutedEventHandler(this.Polly_confirmaccnumber_GotFocus);
                    break;
                case 68:
                    this.pollycoustinername = ((System.Windows.Controls.TextBox)(target));
                    this.pollycoustinername.GotFocus += new System.Windows.RoutedEventHandler(this.coustinername_GotFocus);
                    break;
                case 69:
                    this.coustomerphonenumber = ((System.Windows.Controls.TextBox)(target));
                    this.coustomerphonenumber.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.pollyBiddutCustomerPhone_TextChanged);
                    this.coustomerphonenumber.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown);
                    this.coustomerphonenumber.GotFocus += new System.Windows.RoutedEventHandler(this.TextBox_GotFocus_1);
                    break;
                case 70:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Button_Click_2);
                    break;
                case 71:
                    this.polly_bill_pay_number = ((System.Windows.Controls.TextBox)(target));
                    this.polly_bill_pay_number.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.pollyBiddutbillNuber_TextChanged);
                    break;
                case 72:
                    this.polly_bill_pay_amount = ((System.Windows.Controls.TextBox)(target));
                    this.polly_bill_pay_amount.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.pollyBiddutbillAmount_TextChanged);
                    this.polly_bill_pay_amount.GotFocus += new System.Windows.RoutedEventHandler(this.Polly_billAmount_GotFocus);
                    this.polly_bill_pay_amount.KeyDown += new System.Windows.Input.KeyEventHandler(this.amount_KeyDown);
                    break;
                case 73:
                    ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Button_Click_3);
                    break;
                case 74:
                    this.wasaCoustomerNo = ((System.Windows.Controls.TextBox)(target));
                    this.wasaCoustomerNo.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.wasaCoustomerNo_TextChanged);
                    break;
                case 75:
                    this.wasaCoustomerMobileNo = ((System.Windows.Controls.TextBox)(target));
                    this.wasaCoustomerMobileNo.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.wasaCoustomer_Mobile_No_TextChanged);
                    break;
                case 76:
                    this.WasaEnquiry = ((System.Windows.Controls.Button)(target));
                    this.WasaEnquiry.Click += new System.Windows.RoutedEventHandler(this.wasaEnquiry_Click);
                    break;
                case 77:
                    this.wasaMessageLevel = ((System.Windows.Controls.Label)(target));
                    break;
                case 78:
                    this.messageText = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 79:
                    this.backToWasa = ((System.Windows.Controls.Button)(target));
                    this.backToWasa.Click += new System.Windows.RoutedEventHandler(this.BackToWasa_Click);
                    break;
                case 80:
                    this.wasabillAmountLevel = ((System.Windows.Controls.Label)(target));
                    break;
                case 81:
                    this.wasaBillAmount = ((System.Windows.Controls.TextBox)(target));
                    this.wasaBillAmount.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.wasaCoustomer_Mobile_No_TextChanged);
                    break;
                case 82:
                    this.WasaBillPay = ((System.Windows.Controls.Button)(target));
                    this.WasaBillPay.Click += new System.Windows.RoutedEventHandler(this.wasaBillPay_Click);
                    break;
                case 83:
                    this.wasatrxLevel = ((System.Windows.Controls.Label)(target));
                    break;
                case 84:
                    this.wasaBillTrx = ((System.Windows.Controls.TextBox)(target));
                    this.wasaBillTrx.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.wasaCoustomer_Mobile_No_TextChanged);
                    break;
                case 85:
                    this.wasaBillPayMessageLevel = ((System.Windows.Controls.Label)(target));
                    break;
                case 86:
                    this.wasaBillPayMessageBox = ((System.Windows.Controls.TextBox)(target));
                    this.wasaBillPayMessageBox.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.wasaCoustomer_Mobile_No_TextChanged);
                    break;
                case 87:
                    this.westZoneMonth = ((System.Windows.Controls.DatePicker)(target));
                    this.westZoneMonth.CalendarClosed += new System.Windows.RoutedEventHandler(this.westZoneCalendarClosed);
                    break;
                case 88:
                    this.westZoneCoustomerNumber = ((System.Windows.Controls.TextBox)(target));
                    this.westZoneCoustomerNumber.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.westZoneCoustomerNo_TextChanged);
                    break;
                case 89:
                    this.westZoneCoustomerMobileNo = ((System.Windows.Controls.TextBox)(target));
                    this.westZoneCoustomerMobileNo.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.WestzomeaCoustomer_Mobile_No_TextChanged);
                    break;
                case 90:
                    this.westZoneMessageLevel = ((System.Windows.Controls.Label)(target));
                    break;
                case 91:
                    this.westZonemessageText = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 92:
                    this.WestZoneBillTrxLevel = ((System.Windows.Controls.Label)(target));
                    break;
                case 93:
                    this.westZoneBillTrx = ((System.Windows.Controls.TextBox)(target));
                    this.westZoneBillTrx.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.wasaCoustomer_Mobile_No_TextChanged);
                    break;
                case 94:
                    this.WestZoneBillAmountLevel = ((System.Windows.Controls.Label)(target));
                    break;
                case 95:
                    this.westZoneBillAmount = ((System.Windows.Controls.TextBox)(target));
                    this.westZoneBillAmount.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.wasaCoustomer_Mobile_No_TextChanged);
                    break;
                case 96:
                    this.WestZoneBillMessageLevel = ((System.Windows.Controls.Label)(target));
                    break;
                case 97:
                    this.westZoneBillMessage = ((System.Windows.Controls.TextBox)(target));
                    this.westZoneBillMessage.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.wasaCoustomer_Mobile_No_TextChanged);
                    break;
                case 98:
                    this.backTowestZone = ((System.Windows.Controls.Button)(target));
                    this.backTowestZone.Click += new System.Windows.RoutedEventHandler(this.BackToWestZone_Click);
                    break;
                case 99:
                    this.westZoneEnquiry = ((System.Windows.Controls.Button)(target));
                    this.westZoneEnquiry.Click += new System.Windows.RoutedEventHandler(this.westZoneEnquiry_Click);
                    break;
                case 100:
                    this.westZoneBillPay = ((System.Windows.Controls.Button)(target));
                    this.westZoneBillPay.Click += new System.Windows.RoutedEventHandler(this.westZoneBillPay_Click);
                    break;
                case 101:
                    this.loadingPanel = ((Nortevo.LoadingPanel)(target));
                    break;
                case 102:
                    this.trainTicket = ((System.Windows.Controls.Button)(target));
                    this.trainTicket.Click += new System.Windows.RoutedEventHandler(this.trainTicket_Click);
                    break;
                case 103:
                    this.show_report_panel = ((System.Windows.Controls.Button)(target));
                    this.show_report_panel.Click += new System.Windows.RoutedEventHandler(this.show_report_panel_Click);
                    break;
                case 104:
                    this.lb_balance = ((System.Windows.Controls.TextBlock)(target));
                    this.lb_balance.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.lb_balance_MouseDown);
                    break;
                default:
                    this._contentLoaded = true;
                    break;
            }
        }
    }
}
