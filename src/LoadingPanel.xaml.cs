/*
 * Wraps an overlay in bindable dependency properties: IsLoading drives the control's own
 * Visibility through a change callback, while Message, SubMessage and ClosePanelCommand only hold
 * values for the markup to bind to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Nortevo
{
    /// <summary>
    /// An overlay shown only while IsLoading is true, with a message, a sub-message and a close
    /// button that runs ClosePanelCommand.
    /// </summary>
    public partial class LoadingPanel : UserControl
    {
        /// <summary>
        /// The callback runs only when the value changes, so the default of false does not collapse
        /// the control by itself; until IsLoading is first set true, visibility is whatever the
        /// markup gives it.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register("IsLoading", typeof(bool), typeof(LoadingPanel),
                new PropertyMetadata(false, (d, e) => ((LoadingPanel)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(LoadingPanel));

        public static readonly DependencyProperty SubMessageProperty =
            DependencyProperty.Register("SubMessage", typeof(string), typeof(LoadingPanel));

        /// <summary>
        /// Registered with no default, so it stays null until set or bound; any ICommand works,
        /// such as a DelegateCommand.
        /// </summary>
        public static readonly DependencyProperty ClosePanelCommandProperty =
            DependencyProperty.Register("ClosePanelCommand", typeof(ICommand), typeof(LoadingPanel));

        public LoadingPanel()
        {
            InitializeComponent();
        }

        public bool IsLoading
        {
            get { return (bool)GetValue(IsLoadingProperty); }
            set { SetValue(IsLoadingProperty, value); }
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }

        public string SubMessage
        {
            get { return (string)GetValue(SubMessageProperty); }
            set { SetValue(SubMessageProperty, value); }
        }

        public ICommand ClosePanelCommand
        {
            get { return (ICommand)GetValue(ClosePanelCommandProperty); }
            set { SetValue(ClosePanelCommandProperty, value); }
        }
    }
}
