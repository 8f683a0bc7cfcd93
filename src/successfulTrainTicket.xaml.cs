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
        /// Fields are read by position from the booking reply, not in screen order: index 0 is
        /// never read, 4 and 5 swap places on screen, and 17 is the PNR. Fewer than 18 entries
        /// throws IndexOutOfRangeException, and a null entry throws NullReferenceException.
        /// </summary>
        public successfulTrainTicket( string[] urlOutputArray)
        {
            InitializeComponent();
           
            StationFrom.Content = urlOutputArray[1].ToString().Trim();
            StationTo.Content = urlOutputArray[2].ToString().Trim();
            JourneyDate.Content = urlOutputArray[3].ToString().Trim();
            DepartureTime.Content = urlOutputArray[5].ToString().Trim();
            TicketCollectBefore.Content = urlOutputArray[4].ToString().Trim();
            TrainName.Content = urlOutputArray[6].ToString().Trim();
            TrainNo.Content = urlOutputArray[7].ToString().Trim();
            trainCoach.Content = urlOutputArray[8].ToString().Trim();
            SeatNo.Content = urlOutputArray[9].ToString().Trim();
            PNR.Content = urlOutputArray[17].ToString().Trim();
            transactionId.Content = urlOutputArray[10].ToString().Trim();
            TrainTrxId.Content = urlOutputArray[11].ToString().Trim();
            BaseFare.Content = urlOutputArray[12].ToString().Trim();
            TotalFare.Content = urlOutputArray[13].ToString().Trim();
            ServiceCharge.Content = urlOutputArray[14].ToString().Trim();
            TotalTicketFare.Content = urlOutputArray[15].ToString().Trim();
            MobileNumber.Content = urlOutputArray[16].ToString().Trim();
        }

        /// <summary>
        /// successfullticket is this window's x:Name, so the window closes itself.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            this.successfullticket.Close();
        }
    }


}
