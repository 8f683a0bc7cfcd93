/*
 * Displays a booked train ticket: the constructor copies trimmed entries of a string array into
 * labels, and the button closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Reporting.WinForms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;





namespace Nortevo
{
    public partial class successfulTrainTicket : Window
    {
        /// <summary>
        /// Entries are read by fixed index. Entry 0 is never read, 4 goes to the collect-before
        /// label and 5 to departure time, and PNR comes from 17, so the array needs at least 18
        /// entries or construction throws IndexOutOfRangeException.
        /// </summary>
        public successfulTrainTicket( string[] urlOutputArray)
        {
            InitializeComponent();
           
            StationFrom.Content = urlOutputArray[1].Trim();
            StationTo.Content = urlOutputArray[2].Trim();
            JourneyDate.Content = urlOutputArray[3].Trim();
            DepartureTime.Content = urlOutputArray[5].Trim();
            TicketCollectBefore.Content = urlOutputArray[4].Trim();
            TrainName.Content = urlOutputArray[6].Trim();
            TrainNo.Content = urlOutputArray[7].Trim();
            trainCoach.Content = urlOutputArray[8].Trim();
            SeatNo.Content = urlOutputArray[9].Trim();
            PNR.Content = urlOutputArray[17].Trim();
            transactionId.Content = urlOutputArray[10].Trim();
            TrainTrxId.Content = urlOutputArray[11].Trim();
            BaseFare.Content = urlOutputArray[12].Trim();
            TotalFare.Content = urlOutputArray[13].Trim();
            ServiceCharge.Content = urlOutputArray[14].Trim();
            TotalTicketFare.Content = urlOutputArray[15].Trim();
            MobileNumber.Content = urlOutputArray[16].Trim();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            // The window is closed through the successfullticket element.
            this.successfullticket.Close();
        }
    }


}
