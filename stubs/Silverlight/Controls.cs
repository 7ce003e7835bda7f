// Stand-in for the Silverlight runtime (System.Windows.Controls): the controls that MainPage.xaml
// holds, with the members that the app and the host use.
using System;
using System.Collections.Generic;
using System.Windows;

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Grid : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class TextBox : FrameworkElement
    {
        private string text = "";

        /// <summary>
        /// Setting the text puts the caret at the start with nothing selected.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value ?? "";
                SelectionStart = 0;
                SelectionLength = 0;
            }
        }

        public int SelectionStart { get; set; }

        public int SelectionLength { get; set; }

        public bool Focus()
        {
            return true;
        }
    }

    public class ButtonBase : FrameworkElement
    {
        public event RoutedEventHandler Click;

        internal virtual void OnClick()
        {
            if (Click != null)
            {
                Click(this, new RoutedEventArgs());
            }
        }
    }

    public class Button : ButtonBase
    {
    }

    public class CheckBox : ButtonBase
    {
        public bool? IsChecked { get; set; } = false;

        internal override void OnClick()
        {
            IsChecked = IsChecked != true;
            base.OnClick();
        }
    }
}
