/*
 * Drives a phone keypad over a text box, in one of two modes chosen by a checkbox. In tap mode
 * each key cycles through its letters: repeated taps replace the last letter with the next one,
 * and the ClickTimer tick ends the cycle. In predictive mode each key appends a digit to
 * KeyPressSequence and sends the whole sequence to the service through Model. DisplayTimer then
 * polls until that reply lands and writes its first word over the last word of the text. Toggle
 * steps through Model's word list, Space closes the word and clears the sequence and list, and
 * Delete undoes a letter, a digit or a finished word.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using T9ClientApplication.ServiceReference;
using System.Text;
using System.Windows.Threading;

namespace T9ClientApplication
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Creating the Model builds the service client and starts its dictionary load, so this
        /// happens once per page, before any key is pressed.
        /// </summary>
        private Model model = new Model();
        /// <summary>
        /// Holds the digits typed for the current word in predictive mode. Space replaces it with
        /// an empty builder and Delete with one that is a digit shorter, and each change resends
        /// the whole sequence.
        /// </summary>
        private StringBuilder KeyPressSequence = new StringBuilder("");
        /// <summary>
        /// Fires 800 ms after it is started; its tick ends the tap cycle in tap mode.
        /// </summary>
        private DispatcherTimer ClickTimer = new DispatcherTimer();
        /// <summary>
        /// Polls for the awaited service reply in predictive mode; see DisplayHandler.
        /// </summary>
        private DispatcherTimer DisplayTimer = new DispatcherTimer();
        /// <summary>
        /// Counts the taps on the current key in the running cycle: 1 picks the key's first letter,
        /// 2 the second, and so on. It goes back to 0 on the ClickTimer tick, on Delete, or when
        /// the last letter of the text is not one of the pressed key's letters.
        /// </summary>
        private int MouseClickCount = 0;
        /// <summary>
        /// Static fields are shared across instances, and SetFirstSuggestion writes FirstSuggestion
        /// from the service callback without an instance.
        /// </summary>
        private static int ToggleCounter = 0;
        /// <summary>
        /// Holds the first word of the most recent reply that had any words; an empty reply or an
        /// error leaves it unchanged.
        /// </summary>
        private static string FirstSuggestion = "";
        /// <summary>
        /// Holds the letter chosen by the latest tap; it is set and read only within the tap
        /// handlers.
        /// </summary>
        private string KeyInput;
        public MainPage()
        {
            InitializeComponent();

            // A tap cycle ends at the first tick, 800 ms after the timer was started.
            ClickTimer.Interval = new TimeSpan(0, 0, 0, 0, 800);
            ClickTimer.Tick += new EventHandler(ClickHandlerNonPredictive);

            // The 200 ms delay gives the service time to answer before the first suggestion is
            // drawn. A later reply is shown at the first tick after it arrives.
            DisplayTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            DisplayTimer.Tick += new EventHandler(DisplayHandler);
        }


        public void DisplayHandler(object o, EventArgs sender)
        {
            // Ticks again while the reply for the sequence sent last is awaited, then shows its
            // first suggestion, so the next Toggle moves on to the second.
            if (model.PendingKeyPresses != null)
            {
                return;
            }
            // If the reply held no words, FirstSuggestion still holds an earlier word, and that
            // word is drawn again.
            DisplayWords(FirstSuggestion);
            ToggleCounter = 0;
            DisplayTimer.Stop();
        }
        /// <summary>
        /// Handles the ClickTimer tick. It closes the tap cycle, so the next tap adds a new letter
        /// instead of replacing the last one.
        /// </summary>
        public void ClickHandlerNonPredictive(object o, EventArgs sender)
        {
            
            
                // Stopping the timer here means the tick runs once per cycle.
                ClickTimer.Stop();

                //Cause the cursor to be after the last character in the textbox
                MyTextBox.SelectionStart = MyTextBox.Text.Length;
                // This clears the one-letter selection that the tap handlers place on the letter
                // being cycled.
                MyTextBox.SelectionLength = 0;
                MyTextBox.Focus();
                // With the count at 0, the next tap on the same key appends its first letter
                // again. For example, waiting between two taps on 2 gives "aa", not "b".
                MouseClickCount = 0;

        }
        /// <summary>
        /// Only writes the field; nothing is drawn until DisplayHandler next ticks.
        /// </summary>
        public static void SetFirstSuggestion(string first)
        {
            FirstSuggestion = first;
        }

        /// <summary>
        /// IsChecked is a nullable bool, so an indeterminate or unset state counts as tap mode.
        /// </summary>
        private bool isPredictiveMode()
        {
            if (predictiveCheckbox.IsChecked == true)
            {
                return true;
            }
            else
                return false;
        }

        
        #region Button Handlers
        /// <summary>
        /// The 1 key has no letter, so it is sent to the service in predictive mode only.
        /// </summary>
        private void Button1_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode())
            {
                // The whole sequence is sent each time, not just the new digit. It also serves as
                // the request's user state, so Model can drop replies to older sequences.
                KeyPressSequence.Append("1");
                model.LoadValidWords(KeyPressSequence.ToString());
                // DisplayTimer waits for the reply to this exact sequence before drawing anything.
                DisplayTimer.Start();
            }
        }

        private void Button2_Click(object sender, RoutedEventArgs e)
        {
            // The predictive digit path is the same for every key: append, resend the full
            // sequence, start DisplayTimer. The checkbox is read twice, but it cannot change
            // between the reads, so just one branch runs.
            if (isPredictiveMode())
            {
                KeyPressSequence.Append("2");
                model.LoadValidWords(KeyPressSequence.ToString());
                DisplayTimer.Start();
            }

            if (!isPredictiveMode())
            {

                // This is a snapshot of the text before this tap; the branches below test its last
                // character, not the text as they change it.
                string resultString = MyTextBox.Text;
                char[] charArray = resultString.ToCharArray();

                if (charArray.Length > 0)
                {
                    // A last letter outside a, b and c means the previous input came from another
                    // key or from Space, so a new cycle starts. Trace: text "d", then a tap on 2,
                    // gives count 1 and "da".
                    if (charArray[charArray.Length - 1] != 'a' && charArray[charArray.Length - 1] != 'b' && charArray[charArray.Length - 1] != 'c')
                    {
                        MouseClickCount = 0;
                        ClickTimer.Stop();
                    }
                }

                // The count is 1 after a reset or tick, and 2 or 3 for further taps before the
                // tick. A fourth tap on this three-letter key matches no branch and leaves the
                // text as it is.
                MouseClickCount++;

                if (this.MouseClickCount == 1)
                {
                    KeyInput = "a";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    // Selects the new letter; the tick later clears the selection and puts the
                    // caret at the end.
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    // Starts the window in which another tap on 2 turns this 'a' into 'b'.
                    ClickTimer.Start();
                }
                else if (this.MouseClickCount == 2)
                {

                    // Trace: the text is "a", and a second tap comes before the tick. The snapshot
                    // ends in 'a', so that letter is removed and 'b' appended, giving "b". The
                    // test keeps the removal to the cycled letter only.
                    if (charArray[charArray.Length - 1] == 'a')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "b";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();
                }
                else if (this.MouseClickCount == 3)
                {


                    // Trace: "b" followed by a third tap gives "c", the last letter of this key.
                    if (charArray[charArray.Length - 1] == 'b')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "c";

                    MyTextBox.Text = MyTextBox.Text + KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();
                }
            }
        }

        private void Button3_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode())
            {
                KeyPressSequence.Append("3");
                model.LoadValidWords(KeyPressSequence.ToString());
                DisplayTimer.Start();
            }
            if (!isPredictiveMode())
            {
                string resultString = MyTextBox.Text;
                char[] charArray = resultString.ToCharArray();

                if (charArray.Length > 0)
                {
                    // Same reset rule for d, e and f. Text ending in 'c' from key 2 makes a tap on
                    // 3 start fresh with 'd'.
                    if (charArray[charArray.Length - 1] != 'd' && charArray[charArray.Length - 1] != 'e' && charArray[charArray.Length - 1] != 'f')
                    {
                        MouseClickCount = 0;
                        ClickTimer.Stop();
                    }
                }

                MouseClickCount++;

                if (this.MouseClickCount == 1)
                {
                    KeyInput = "d";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    ClickTimer.Start();

                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }

                else if (this.MouseClickCount == 2)
                {

                    // Trace: "d" and a second tap give "e"; a third tap then gives "f".
                    if (charArray[charArray.Length - 1] == 'd')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "e";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }
                else if (this.MouseClickCount == 3)
                {
                    if (charArray[charArray.Length - 1] == 'e')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "f";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }

            }
        }

        private void Button4_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode())
            {
                KeyPressSequence.Append("4");
                model.LoadValidWords(KeyPressSequence.ToString());
                DisplayTimer.Start();
            }
            if (!isPredictiveMode())
            {
                string resultString = MyTextBox.Text;
                char[] charArray = resultString.ToCharArray();


                if (charArray.Length > 0)
                {
                    if (charArray[charArray.Length - 1] != 'g' && charArray[charArray.Length - 1] != 'h' && charArray[charArray.Length - 1] != 'i')
                    {
                        MouseClickCount = 0;
                        ClickTimer.Stop();
                    }
                }

                MouseClickCount++;

                if (this.MouseClickCount == 1)
                {
                    // Keys 4 to 9 append their first letter without selecting it, unlike keys 2
                    // and 3. Their later letters in the cycle are selected, and the tick still
                    // puts the caret at the end.
                    KeyInput = "g";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    ClickTimer.Start();
                }

                else if (this.MouseClickCount == 2)
                {
                    // Trace: "g" and a second tap before the tick give "h".
                    if (charArray[charArray.Length - 1] == 'g')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "h";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();
                }
                else if (this.MouseClickCount == 3)
                {
                    if (charArray[charArray.Length - 1] == 'h')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }
                    KeyInput = "i";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }
            }
        }

        private void Button5_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode())
            {
                KeyPressSequence.Append("5");
                model.LoadValidWords(KeyPressSequence.ToString());
                DisplayTimer.Start();
            }

            if (!isPredictiveMode())
            {
                string resultString = MyTextBox.Text;
                char[] charArray = resultString.ToCharArray();

                if (charArray.Length > 0)
                {
                    // A last letter of j, k or l continues the cycle; anything else, such as a
                    // space, starts it again.
                    if (charArray[charArray.Length - 1] != 'j' && charArray[charArray.Length - 1] != 'k' && charArray[charArray.Length - 1] != 'l')
                    {
                        MouseClickCount = 0;
                        ClickTimer.Stop();
                    }
                }

                MouseClickCount++;

                if (this.MouseClickCount == 1)
                {
                    KeyInput = "j";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    ClickTimer.Start();
                }

                else if (this.MouseClickCount == 2)
                {
                    // Trace: "j" and a second tap give "k"; a third gives "l".
                    if (charArray[charArray.Length - 1] == 'j')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "k";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();
                }
                else if (this.MouseClickCount == 3)
                {
                    if (charArray[charArray.Length - 1] == 'k')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }
                    KeyInput = "l";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }

            }

        }

        private void Button6_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode())
            {
                KeyPressSequence.Append("6");
                model.LoadValidWords(KeyPressSequence.ToString());
                DisplayTimer.Start();
            }
            if (!isPredictiveMode())
            {
                string resultString = MyTextBox.Text;
                char[] charArray = resultString.ToCharArray();

                if (charArray.Length > 0)
                {
                    // The same rule applies for m, n and o.
                    if (charArray[charArray.Length - 1] != 'm' && charArray[charArray.Length - 1] != 'n' && charArray[charArray.Length - 1] != 'o')
                    {
                        MouseClickCount = 0;
                        ClickTimer.Stop();
                    }
                }

                MouseClickCount++;

                if (this.MouseClickCount == 1)
                {
                    KeyInput = "m";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    ClickTimer.Start();
                }

                else if (this.MouseClickCount == 2)
                {
                    // Trace: "m" and a second tap give "n"; a third gives "o".
                    if (charArray[charArray.Length - 1] == 'm')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "n";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();
                }
                else if (this.MouseClickCount == 3)
                {
                    if (charArray[charArray.Length - 1] == 'n')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }
                    KeyInput = "o";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }

            }
        }

        private void Button7_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode())
            {
                KeyPressSequence.Append("7");
                model.LoadValidWords(KeyPressSequence.ToString());
                DisplayTimer.Start();
            }
            if (!isPredictiveMode())
            {
                string resultString = MyTextBox.Text;
                char[] charArray = resultString.ToCharArray();

                if (charArray.Length > 0)
                {
                    // Key 7 has four letters, so the reset test lists four, and a fourth tap
                    // before the tick reaches 's'.
                    if (charArray[charArray.Length - 1] != 'p' && charArray[charArray.Length - 1] != 'q' && charArray[charArray.Length - 1] != 'r'
                        && charArray[charArray.Length - 1] != 's')
                    {
                        MouseClickCount = 0;
                        ClickTimer.Stop();
                    }
                }

                MouseClickCount++;

                if (this.MouseClickCount == 1)
                {
                    KeyInput = "p";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    ClickTimer.Start();
                }

                else if (this.MouseClickCount == 2)
                {
                    if (charArray[charArray.Length - 1] == 'p')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "q";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();
                }
                else if (this.MouseClickCount == 3)
                {
                    if (charArray[charArray.Length - 1] == 'q')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }
                    KeyInput = "r";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }

                else if (this.MouseClickCount == 4)
                {
                    // On the fourth tap, the 'r' from the third is replaced by 's'. A fifth tap
                    // matches no branch.
                    if (charArray[charArray.Length - 1] == 'r')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }
                    KeyInput = "s";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }


            }
        }

        private void Button8_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode())
            {
                KeyPressSequence.Append("8");
                model.LoadValidWords(KeyPressSequence.ToString());
                DisplayTimer.Start();
            }
            if (!isPredictiveMode())
            {
                string resultString = MyTextBox.Text;
                char[] charArray = resultString.ToCharArray();

                if (charArray.Length > 0)
                {
                    // The same rule applies for t, u and v.
                    if (charArray[charArray.Length - 1] != 't' && charArray[charArray.Length - 1] != 'u' && charArray[charArray.Length - 1] != 'v')
                    {
                        MouseClickCount = 0;
                        ClickTimer.Stop();
                    }
                }

                MouseClickCount++;

                if (this.MouseClickCount == 1)
                {
                    KeyInput = "t";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    ClickTimer.Start();
                }

                else if (this.MouseClickCount == 2)
                {
                    // Trace: "t" and a second tap give "u"; a third gives "v".
                    if (charArray[charArray.Length - 1] == 't')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "u";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();
                }
                else if (this.MouseClickCount == 3)
                {
                    if (charArray[charArray.Length - 1] == 'u')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }
                    KeyInput = "v";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }

            }
        }

        private void Button9_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode())
            {
                KeyPressSequence.Append("9");
                model.LoadValidWords(KeyPressSequence.ToString());
                DisplayTimer.Start();
            }
            if (!isPredictiveMode())
            {
                string resultString = MyTextBox.Text;
                char[] charArray = resultString.ToCharArray();


                if (charArray.Length > 0)
                {
                    // Key 9 has four letters, as key 7 does, so the fourth tap gives 'z'.
                    if (charArray[charArray.Length - 1] != 'w' && charArray[charArray.Length - 1] != 'x' && charArray[charArray.Length - 1] != 'y'
                        && charArray[charArray.Length - 1] != 'z')
                    {
                        MouseClickCount = 0;
                        ClickTimer.Stop();
                    }
                }

                MouseClickCount++;

                if (this.MouseClickCount == 1)
                {
                    KeyInput = "w";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    ClickTimer.Start();
                }

                else if (this.MouseClickCount == 2)
                {
                    // Trace: "w" and a second tap give "x"; a third gives "y".
                    if (charArray[charArray.Length - 1] == 'w')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "x";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();
                }
                else if (this.MouseClickCount == 3)
                {
                    if (charArray[charArray.Length - 1] == 'x')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }
                    KeyInput = "y";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }

                else if (this.MouseClickCount == 4)
                {
                    // Trace: "y" and a fourth tap give "z"; further taps before the tick do
                    // nothing.
                    if (charArray[charArray.Length - 1] == 'y')
                    {
                        MyTextBox.Text = MyTextBox.Text.Remove(MyTextBox.Text.Length - 1);
                    }

                    KeyInput = "z";
                    MyTextBox.Text = MyTextBox.Text + this.KeyInput;
                    MyTextBox.SelectionStart = MyTextBox.Text.Length - 1;
                    MyTextBox.SelectionLength = 1;
                    MyTextBox.Focus();
                    ClickTimer.Start();

                }

            }
        }

        /// <summary>
        /// In predictive mode this drops the last digit of the current word and redraws it, or
        /// removes a finished word. In tap mode it removes the last character.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode() == true)
            {
                // The branches below cut from this copy of the text as it was before Delete.
                String tempString = MyTextBox.Text;
                string[] StringArray;
                StringBuilder newString = new StringBuilder();

               

                String KeyPressSeqString = KeyPressSequence.ToString();
                int KeyPressSeqInt = KeyPressSeqString.Length;//keeps track of how whatever the lenght of the sequence is so wecan chop over KeyPressSeqInt amount of spaces in the textbox


                // A space splits the text into finished words before the last space and the word
                // being typed after it.
                if (tempString.Contains(" "))
                {
                    char[] tempStringArray = tempString.ToCharArray();


                    // Text ending in a space means the word before it is finished and its digits
                    // were cleared by Space, so the whole word goes. Trace: "hi there " splits to
                    // ["hi","there",""], and the last loop pass keeps 9 - 1 - 5 = 3 characters,
                    // leaving "hi ".
                    if (tempStringArray[tempString.Length - 1] == ' ')
                    {
                        StringArray = tempString.Split(' ');


                        // Each pass cuts from tempString afresh, so only the last pass decides the
                        // text. That pass is for the word before the final space, and it removes
                        // that word and one space.
                        for (int i = 0; i < StringArray.Length - 1; i++)//goes thorough the stringarray and as the first made refrence, it loolos over that paretn of the string thats not necesary and gets rid of it
                        {
                            MyTextBox.Text = tempString.Substring(0, tempString.Length - 1 - StringArray[i].Length);
                        }
                    }

                    else if (tempStringArray[tempString.Length - 1] != ' ' && KeyPressSeqInt > 0)
                    {
                        newString = new StringBuilder();//need to initialize my new stringbuilder again here since
                        //i reset it to a newStringbuilder object when original KeyPressSequence is appened to

                        tempString = MyTextBox.Text;
                        // Trace: text "hi he" with digits "43" splits to ["hi","he"], so the
                        // builder gets "hi " and the digits become "4".
                        StringArray = tempString.Split(' ');

                        for (int i = 0; i < StringArray.Length - 1; i++)//create  stringbuilder thats the same as the text in the textbox
                        {
                            newString.Append(StringArray[i] + " ");

                        }

                        // Removes the last digit. The last word may have no digits, as when it was
                        // typed with taps before the box was checked; then Delete does nothing.
                        KeyPressSeqString = KeyPressSeqString.Substring(0, KeyPressSeqString.Length - 1);

                        // The current word is cleared here. DisplayTimer later writes the first
                        // word for the shorter sequence after "hi ".
                        MyTextBox.Text = newString.ToString();
                        KeyPressSequence = new StringBuilder(KeyPressSeqString);
                        // A one-digit sequence becomes empty and is still sent.
                        model.LoadValidWords(KeyPressSeqString);
                        DisplayTimer.Start();


                    }

                }

                else if (KeyPressSeqInt > 0) //same code as above i basically do the same thing here but if there isnt a space anywhere in the entire text area
                {
                    // With no space in the text, the text is cut to the shortened length of the
                    // sequence, so text and digits stay the same length. A shorter text, such as a
                    // suggestion kept for a sequence with none, stays as it is.
                    KeyPressSeqInt--;//how we can keep track of how far in the string we are

                    // Trace: text "he" with digits "43" gives the sequence "4" and the text "h".
                    KeyPressSeqString = KeyPressSeqString.Substring(0, KeyPressSeqInt);
                    KeyPressSequence = new StringBuilder(KeyPressSeqString);
                    // DisplayTimer is not started in this branch. The reply only updates the list
                    // and FirstSuggestion, and the cut text stays until the next key.
                    model.LoadValidWords(KeyPressSeqString);

                    MyTextBox.Text = tempString.Substring(0, Math.Min(KeyPressSeqInt, tempString.Length));
                }

            }
            // This check runs after the predictive block, but the mode is unchanged, so only one
            // of the two applies; empty text is left alone.
            if (!isPredictiveMode() && MyTextBox.Text.Length != 0)
            {
                MyTextBox.Text = MyTextBox.Text.Substring(0, MyTextBox.Text.Length - 1);
                // The deleted letter ends its tap cycle, so the next tap adds a new letter.
                MouseClickCount = 0;
            }
        }

        /// <summary>
        /// Replaces the word being typed with the next word in Model's list and keeps the finished
        /// words before the last space.
        /// </summary>
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            // With no suggestions, at start or after Space, there is nothing to move through.
            if (isPredictiveMode() && model.ResultList != null)
            {
                // Each press moves one place on in the suggestion list. Space and the drawing of the
                // first suggestion reset the count, so the first press shows the second one.
                ToggleCounter++;
                string tempString = MyTextBox.Text;
                if (!tempString.Contains(" "))
                {
                    int ToggleChecker = 1;
                    // Model.Toggle counts list positions from ToggleChecker = 1 and returns the
                    // item at position ToggleCounter + 1. With ToggleCounter 1 that is position 2,
                    // index 1. Past the end of the list it returns an empty string, and the text
                    // becomes empty.
                    MyTextBox.Text = model.Toggle(ToggleCounter + 1, ToggleChecker);
                }



                // This tests the text read before the first branch, so exactly one of the two
                // branches runs.
                if (tempString.Contains(" "))
                {
                    string[] tempStringArray = tempString.Split(' ');
                    StringBuilder sb = new StringBuilder("");

                    // Rebuilds the finished words with their spaces. For example, "hi he" gives
                    // "hi ", and "hi " also gives "hi ".
                    for (int i = 0; i < tempStringArray.Length - 1; i++)
                    {
                        sb.Append(tempStringArray[i] + " ");
                    }
                    int ToggleChecker = 1;
                    // ToggleWithSpaces appends the chosen word to that prefix, or returns the
                    // prefix alone once the count passes the end of the list.
                    MyTextBox.Text = model.ToggleWithSpaces(ToggleCounter + 1, ToggleChecker, sb);
                }


            }
        }

        private void SpaceButton_Click(object sender, RoutedEventArgs e)
        {
            if (isPredictiveMode())
            {
                // Ends the current word, so the next digit starts a new sequence and DisplayWords
                // writes after this space.
                MyTextBox.Text = MyTextBox.Text + " ";

                ///////reset a lot of things///////
                ToggleCounter = 0;
                KeyPressSequence = new StringBuilder("");
                // PendingKeyPresses is left as it was, so a reply still in flight for the old
                // sequence sets ResultList again when it lands.
                model.ResultList = null;

            }
            else
            {
                // The tap count is not reset here, but the next tap sees a space as the last
                // character and starts a new cycle.
                MyTextBox.Text = MyTextBox.Text + " ";
            }

        }
        #endregion Button Clicks

        /// <summary>
        /// Writes a suggestion over the word after the last space and keeps everything up to and
        /// including that space.
        /// </summary>
        public void DisplayWords(string suggestion)
        {
            String tempText = MyTextBox.Text;
            // With no space, the whole text is the current word. Trace with a space: "hi h" and
            // "he" split to ["hi","h"] and give "hi he".
            if (!tempText.Contains(" "))
            {
                MyTextBox.Text = suggestion;
            }

            else if (tempText.Contains(" "))
            {
                StringBuilder tempString = new StringBuilder("");
                string[] tempTextArray = tempText.Split(' ');

                // The last split piece is the word being replaced; after a trailing space it is
                // empty, so the suggestion is simply appended.
                for (int i = 0; i < tempTextArray.Length - 1; i++)
                {
                    tempString.Append(tempTextArray[i] + " ");
                }
                MyTextBox.Text = tempString.ToString() + suggestion;
            }
        }

        


    }



}
