using System;
using System.Windows;
using System.Windows.Controls;

using NGSolutionGlobals;

namespace NGStagingFlashDriveView
{
    /// <summary>
    /// Interaction logic for TimePicker.xaml
    /// </summary>
    public partial class TimePicker : UserControl
    {
        public delegate void TimeChange(TimeSpan ts);
        public event TimeChange TimeChanged;


        #region Private members
        private SMSRule sms_rule_obj = null;
        private DateTime dt = new DateTime();
        #endregion

        #region Construction / Destruction
        public TimePicker()
        {
            InitializeComponent();
            for (int hour = 0; hour < 24; hour++)
            {
                this.cmbHours.Items.Add(hour.ToString("00"));
            }
            for (int minute = 0; minute < 60; minute++)
            {
                this.cmbMinutes.Items.Add(minute.ToString("00"));
            }
        }

        /// <summary>
        /// Shows the rule's time of day and sets it whenever the user picks another.
        /// </summary>
        public TimePicker(SMSRule rule)
            : this()
        {
            this.cmbHours.SelectedIndex = rule.EventTime.Hours;
            this.cmbMinutes.SelectedIndex = rule.EventTime.Minutes;
            sms_rule_obj = rule;
        }
        #endregion

        public void RegisterFirEvents()
        {

        }

        /// <summary>
        /// Text still holds the old choice during SelectionChanged, so the time is taken from the
        /// selected values of both combo boxes; one with no selection counts as 0.
        /// </summary>
        private void cmbMinutes_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            TimeSpan ts = new TimeSpan( Convert.ToInt32( this.cmbHours.SelectedValue ), Convert.ToInt32( this.cmbMinutes.SelectedValue ), 0 );
            if( sms_rule_obj != null )
                sms_rule_obj.EventTime = ts;

            // Raised only when someone has subscribed; the value is the time of day.
            if( TimeChanged != null )
                TimeChanged( ts );
        }

        private void cmbHours_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            cmbMinutes_SelectionChanged( sender, e );
        }

        private void cmbAmPm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
