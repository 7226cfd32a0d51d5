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
        }
        #endregion

        public void RegisterFirEvents()
        {

        }

        /// <summary>
        /// The minutes text must parse as an integer, or the conversion throws.
        /// </summary>
        private void cmbMinutes_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            int inMinute = Convert.ToInt32( this.cmbMinutes.Text );

            // Raised only when someone has subscribed; the value carries minutes only.
            if( TimeChanged != null )
                TimeChanged( new TimeSpan( 0, inMinute, 0 ) );
        }

        private void cmbHours_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            // The selected value goes through Convert.ToInt32, so it must be numeric or null.
            int inMinute = Convert.ToInt32( ( ( ComboBox ) sender ).SelectedValue );

            if( TimeChanged != null )
                TimeChanged( new TimeSpan( 0, inMinute, 0 ) );
        }

        private void cmbAmPm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
    }
}
