/*
 * Plain data shapes for replies, each a set of public auto-properties with no logic, so the
 * classes share no state and need no order of calls. Most values are typed object, so whatever is
 * assigned (a number, a string or null) is kept as it is, and readers must convert it rather than
 * assume a runtime type. Many shapes pair an int status with a list of records: some hold
 * List<List<object>> rows of untyped cells, and others hold lists of the typed record classes
 * declared further down. The file also gives the partial top_up_panel window its Window base and
 * the INotifyPropertyChanged interface, with an empty body here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Management;
using Microsoft.Reporting.WinForms;

namespace Nortevo
{
    /// <summary>
    /// Interaction logic for top_up_panel.xaml
    /// </summary>

    public partial class top_up_panel : Window, INotifyPropertyChanged
    {
    }



    /// <summary>
    /// Only status is typed int. Every other scalar is object, so code such as a sum of Amount
    /// values must convert each value explicitly.
    /// </summary>
    public class RootObject
    {

        public int status { get; set; }

        public object Serial { get; set; }

        public object PhoneNo { get; set; }

        public object OperatorName { get; set; }

        public object Conn_type { get; set; }

        public object Amount { get; set; }

        public object Time { get; set; }

        public object SendStatus { get; set; }

        public object Trx_id { get; set; }

        public object Msg { get; set; }

        public object OperatorId { get; set; }

        /// <summary>
        /// Each inner list is one row whose cells are read by position, not by name. An empty outer
        /// list means no rows, and an unassigned property stays null, so readers should check both.
        /// </summary>
        public List<List<object>> TrxData { get; set; }
    }

    /// <summary>
    /// Has the same layout as RootObject, with destinationName and destinationId in place of
    /// OperatorName and OperatorId.
    /// </summary>
    public class RootObjectBus
    {

        public int status { get; set; }

        public object Serial { get; set; }

        public object PhoneNo { get; set; }

        public object destinationName { get; set; }

        public object Conn_type { get; set; }

        public object Amount { get; set; }

        public object Time { get; set; }

        public object SendStatus { get; set; }

        public object Trx_id { get; set; }

        public object Msg { get; set; }

        public object destinationId { get; set; }

        public List<List<object>> TrxData { get; set; }
    }

    /// <summary>
    /// Has the same layout again, keyed by companyName and companyId.
    /// </summary>
    public class RootObjectBuscompany
    {

        public int status { get; set; }

        public object Serial { get; set; }

        public object PhoneNo { get; set; }

        public object companyName { get; set; }

        public object Conn_type { get; set; }

        public object Amount { get; set; }

        public object Time { get; set; }

        public object SendStatus { get; set; }

        public object Trx_id { get; set; }

        public object Msg { get; set; }

        public object companyId { get; set; }

        public List<List<object>> TrxData { get; set; }
    }

    /// <summary>
    /// A reduced shape that has only the status, the company pair and positional rows, with no
    /// amount, time or transaction fields.
    /// </summary>
    public class RootObjecttrainTicketDestination
    {
        public int status { get; set; }
        public object companyName { get; set; }
        public object companyId { get; set; }
        public List<List<object>> TrxData { get; set; }
    }

    /// <summary>
    /// Has the same reduced layout, carrying three passengerinfo values alongside the rows.
    /// </summary>
    public class RootObjecttrainTicketpassenger
    {
        public int status { get; set; }
        public object passengerinfoid { get; set; }
        public object passengerinfotype { get; set; }
        public object passengerinfonumber { get; set; }
        public List<List<object>> TrxData { get; set; }
    }

    /// <summary>
    /// Follows the bus layout, with timedata and optionId as the varying pair.
    /// </summary>
    public class RootObjectBustime
    {

        public int status { get; set; }

        public object Serial { get; set; }

        public object PhoneNo { get; set; }

        public object timedata { get; set; }

        public object Conn_type { get; set; }

        public object Amount { get; set; }

        public object Time { get; set; }

        public object SendStatus { get; set; }

        public object Trx_id { get; set; }

        public object Msg { get; set; }

        public object optionId { get; set; }

        public List<List<object>> TrxData { get; set; }
    }

    /// <summary>
    /// Swaps the phone and operator fields for AccountNo, Wimax and Wimaxid, and has no Msg
    /// property.
    /// </summary>
    public class QubeeReply
    {

        public int status { get; set; }

        public object Serial { get; set; }

        public object AccountNo { get; set; }

        public object Wimax { get; set; }

        public object Wimaxid { get; set; }

        public object Conn_type { get; set; }

        public object Amount { get; set; }

        public object Time { get; set; }

        public object SendStatus { get; set; }

        public object Trx_id { get; set; }

        public List<List<object>> TrxData { get; set; }
    }

    /// <summary>
    /// Describes statement columns and has no status field, so success cannot be read from this
    /// type.
    /// </summary>
    public class StatementReply
    {

        public object Date { get; set; }

        public object Details { get; set; }

        public object Debit { get; set; }

        public object Credit { get; set; }

        public object Balance { get; set; }

        public List<List<object>> TrxData { get; set; }
    }

    /// <summary>
    /// Shares its name with the TrxData properties above. Inside RechargeListReply the property
    /// type resolves to this class, while the others stay List&lt;List&lt;object&gt;&gt;.
    /// </summary>
    public class TrxData
    {
        public object user_id { get; set; }
        public object trx_id { get; set; }
        public object trx_reference { get; set; }
        public object sender_mobile { get; set; }
        public object amount { get; set; }
        public object datetime { get; set; }
        public object response_message { get; set; }
        /// <summary>
        /// Typed object, unlike the int status on most reply classes, so comparisons need
        /// conversion first.
        /// </summary>
        public object status { get; set; }


    }

    /// <summary>
    /// Its own status is also object, so a check such as status == 1 compares references rather
    /// than numbers.
    /// </summary>
    public class RechargeListReply
    {
        public object status { get; set; }
        public object message { get; set; }
        public List<TrxData> TrxData { get; set; }
    }



    /// <summary>
    /// One billing record. bill_amount and total_amount are separate fields, so a total is not
    /// derived from the bill amount here.
    /// </summary>
    public class PollyBiddutTrxData
    {
        public object user_id { get; set; }
        public object name_of_outlet { get; set; }
        public object trx_id { get; set; }
        public object tbps_trx_id { get; set; }
        public object customer_name { get; set; }
        public object bill_no { get; set; }
        public object request_datetime { get; set; }
        public object bill_amount { get; set; }
        public object total_amount { get; set; }
        public object status { get; set; }


    }

    /// <summary>
    /// Pairs an int status with typed billing records instead of positional rows.
    /// </summary>
    public class PollyBiddutReply
    {
        public int status { get; set; }
        public object message { get; set; }
        public List<PollyBiddutTrxData> TrxData { get; set; }
    }

    /// <summary>
    /// The record list is named totalData, not TrxData, so a reader written for the other shapes
    /// would find nothing under TrxData.
    /// </summary>
    public class DpdcDescoRootObject
    {
        public int status { get; set; }
        public object message { get; set; }
        public List<dpdcDescoTotalData> totalData { get; set; }
    }

    public class dpdcDescoTotalData
    {

        public object service_type { get; set; }

        public object trx_id { get; set; }

        public object bill_number { get; set; }

        public object amount { get; set; }

        public object status_name { get; set; }

        public object request_datetime { get; set; }



    }

    /// <summary>
    /// Mirrors the DpdcDesco layout: an int status, a message and a typed totalData list.
    /// </summary>
    public class BeximcoRootObject
    {
        public int status { get; set; }
        public object message { get; set; }
        public List<BeximcoTotalData> totalData { get; set; }
    }

    public class BeximcoTotalData
    {

        public object trx_id { get; set; }

        public object accountNo { get; set; }

        public object payment_amount { get; set; }

        public object status_name { get; set; }

        public object add_datetime { get; set; }



    }

    /// <summary>
    /// Every field is string except ret_comm, so numeric-looking values such as no_of_seats and
    /// total_fare must be parsed before use in arithmetic.
    /// </summary>
    public class trainTicketData
    {
        public string trx_id { get; set; }
        public string passenger_msisdn { get; set; }
        public string source_station { get; set; }
        public string destination_name { get; set; }
        public string train_name { get; set; }
        public string train_class_code { get; set; }

        public string no_of_seats { get; set; }
        public string journey_day { get; set; }
        public string total_fare { get; set; }
        public string request_datetime { get; set; }
        public string status { get; set; }

        public Object ret_comm { get; set; }
    }
    /// <summary>
    /// Here the record list is named data, which is another name distinct from TrxData and
    /// totalData.
    /// </summary>
    public class trainticketObject
    {
        public int status { get; set; }

        public Object message { get; set; }
        public List<trainTicketData> data { get; set; }
    }

}
