using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using T9ClientApplication.ServiceReference;
using System.Text;

namespace T9ClientApplication
{
    /// <summary>
    /// Wraps the generated service client and holds the latest list of suggestions for the key
    /// sequence sent most recently.
    /// </summary>
    public class Model
    {
        public Service1Client client = null;
        public List<String> ResultList = null;
        /// <summary>
        /// The key sequence sent most recently while its reply has not arrived; null once it has.
        /// </summary>
        public string PendingKeyPresses = null;
        public Model()
        {
            // One client is shared for the page's lifetime; every completed request lands in
            // ClientListener.
            client = new Service1Client();
            client.getPredictiveTextCompleted += new EventHandler<getPredictiveTextCompletedEventArgs>(ClientListener);

            // The dictionary load is sent without waiting, so a lookup issued right after startup
            // may reach the service before loading finishes.
            client.loadDictionaryAsync();


        }
        public void ClientListener(object sender, getPredictiveTextCompletedEventArgs e)
        {
            // Only the reply to the sequence sent most recently replaces the whole list; a slower
            // reply to an older sequence is dropped.
            if (!Equals(e.UserState, PendingKeyPresses))
            {
                return;
            }
            PendingKeyPresses = null;
            ResultList = new List<String>();
            // A failed request gives no suggestions; reading its Result would throw the error.
            if (e.Error != null)
            {
                return;
            }
            foreach (String item in e.Result)
            {
                ResultList.Add(item);
            }
            //this is a way to take the first element in my ResultList and display it

            
            foreach (String result in ResultList)
            {
                // Only the first suggestion is handed on, and an empty result leaves the earlier
                // value in place. The page reads it when DisplayTimer fires, not here.
                MainPage.SetFirstSuggestion(result);
                break;
            }
        }

        /// <summary>
        /// Returns at once; the suggestions arrive later through ClientListener.
        /// </summary>
        public void LoadValidWords(string KeyPresses)
        {
            PendingKeyPresses = KeyPresses;
            client.getPredictiveTextAsync(KeyPresses, KeyPresses);

        }
        /// <summary>
        /// Returns the suggestion at position ToggleCounter, counting from ToggleChecker. With the
        /// caller's ToggleChecker of 1 and a ToggleCounter of 2, it gives the second word. It
        /// returns an empty string when the count passes the end of the list, and ResultList must
        /// not be null.
        /// </summary>
        public string Toggle(int ToggleCounter, int ToggleChecker)
        {
            string returnValue = "";
            foreach (String item in ResultList)
            {
                if (ToggleCounter == ToggleChecker)
                {
                    returnValue = item;
                    break;
                }
                else
                {
                    ToggleChecker++;
                }

            }
            return returnValue;
        }

        /// <summary>
        /// Same choice as Toggle, but the chosen word is prefixed with sb, the words already
        /// completed before the current one.
        /// </summary>
        public string ToggleWithSpaces(int ToggleCounter, int ToggleChecker, StringBuilder sb)
        {
            string returnValue = sb.ToString();
            foreach (String item in ResultList)
            {
                if (ToggleCounter == ToggleChecker)
                {
                    returnValue = sb.ToString() + item;
                    break;

                }
                else
                {
                    ToggleChecker++;

                }

            }
            return returnValue;
        }
    }
}
