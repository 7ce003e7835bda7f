using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using T9ClientApplication.ServiceReference;
using Xunit;

namespace T9ClientApplication.Tests
{
    /// <summary>
    /// The T9 service stand-in, started as a process of its own at the address that Service1Client
    /// names, with its dictionary loaded.
    /// </summary>
    public sealed class T9Service : IDisposable
    {
        /// <summary>
        /// The fixture owns this service process and kills it in Dispose.
        /// </summary>
        private readonly Process process;

        public T9Service()
        {
            // The path is quoted so that a test folder whose path has spaces still starts the
            // service.
            process = Process.Start("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "T9Service.dll") + "\"");
            // Loaded here, so no page's first lookup races its own loadDictionary.
            if (!Task.Run(LoadDictionary).Wait(TimeSpan.FromSeconds(30)))
            {
                // A constructor that throws leaves no object for xUnit to dispose, so the process
                // is killed here before throwing.
                Dispose();
                throw new TimeoutException("The T9 service did not answer loadDictionary.");
            }
        }

        /// <summary>
        /// The process may not be listening yet, so each attempt uses a new client and retries 100
        /// ms later until a call completes without error.
        /// </summary>
        private static void LoadDictionary()
        {
            Exception error;
            do
            {
                Thread.Sleep(100);
                TaskCompletionSource<Exception> loaded = new TaskCompletionSource<Exception>();
                Service1Client client = new Service1Client();
                client.loadDictionaryCompleted += (sender, e) => loaded.SetResult(e.Error);
                client.loadDictionaryAsync();
                // This blocks until the Completed handler reports. A null Error means the
                // dictionary loaded.
                error = loaded.Task.Result;
            }
            while (error != null);
        }

        public void Dispose()
        {
            process.Kill();
            // Waiting for the exit ensures the process has ended before the fixture is gone.
            process.WaitForExit();
        }
    }

    public class PredictiveTests : IClassFixture<T9Service>
    {
        [Fact]
        public void KeysShowTheFirstWordForEachWord()
        {
            using (Page page = new Page())
            {
                // Keys 4, 6, 6, 3 spell g, o, o, d on the keypad, and good is shown as the first
                // exact word for 4663.
                page.Host.Enter("predictiveCheckbox Button4 Button6 Button6 Button3");
                Assert.Equal(Page.Shown("good", true), page.WaitFor("good", true));
                // The second word's lookup starts fresh after the space, and the first word stays
                // as it was.
                page.Host.Enter("SpaceButton Button4 Button6 Button6 Button3");
                Assert.Equal(Page.Shown("good good", true), page.WaitFor("good good", true));
            }
        }

        [Fact]
        public void ToggleMovesOnThroughTheSuggestionsOfTheLastWord()
        {
            using (Page page = new Page())
            {
                page.Host.Enter("predictiveCheckbox Button4 Button6 Button6 Button3");
                page.WaitFor("good", true);
                // The next suggestions for 4663 are home (h4 o6 m6 e3) and then gone (g4 o6 n6
                // e3).
                page.Host.Enter("ToggleButton");
                Assert.Equal(Page.Shown("home", true), page.Host.Show());
                page.Host.Enter("ToggleButton");
                Assert.Equal(Page.Shown("gone", true), page.Host.Show());
                page.Host.Enter("SpaceButton Button4 Button6 Button6 Button3");
                page.WaitFor("gone good", true);
                // Toggle counts from the new word's first suggestion, so one press gives home
                // again.
                page.Host.Enter("ToggleButton");
                Assert.Equal(Page.Shown("gone home", true), page.Host.Show());
                // Past the last suggestion the word is emptied, and the words before it stay.
                page.Host.Enter("ToggleButton ToggleButton ToggleButton ToggleButton");
                Assert.Equal(Page.Shown("gone ", true), page.Host.Show());
            }
        }

        [Fact]
        public void SpaceStartsANewWord()
        {
            using (Page page = new Page())
            {
                page.Host.Enter("predictiveCheckbox Button4 Button6 Button6 Button3");
                page.WaitFor("good", true);
                page.Host.Enter("ToggleButton SpaceButton");
                Assert.Equal(Page.Shown("home ", true), page.Host.Show());
                // For the single digit 4 the exact word i comes first. The following suggestions
                // are first letters of longer words, here h.
                page.Host.Enter("Button4");
                Assert.Equal(Page.Shown("home i", true), page.WaitFor("home i", true));
                page.Host.Enter("ToggleButton");
                Assert.Equal(Page.Shown("home h", true), page.Host.Show());
                // The next key's first suggestion counts Toggle from the start again.
                page.Host.Enter("Button6");
                page.WaitFor("home in", true);
                page.Host.Enter("ToggleButton");
                // For 46 the exact word in comes first, and Toggle moves on to go, a longer word
                // cut to two letters.
                Assert.Equal(Page.Shown("home go", true), page.Host.Show());
            }
        }

        [Fact]
        public void DeleteShortensTheWordOrDropsTheLastWord()
        {
            using (Page page = new Page())
            {
                page.Host.Enter("predictiveCheckbox Button4 Button6 Button6 Button3");
                page.WaitFor("good", true);
                // No word has these digits, so the last suggestion stays, and Delete keeps it whole
                // until the sequence is no longer than it.
                page.Host.Enter("Button3 Button3");
                // The half second lets the empty reply for 466333 arrive before Delete is pressed.
                Thread.Sleep(500);
                page.Host.Enter("DeleteButton DeleteButton");
                Assert.Equal(Page.Shown("good", true), page.Host.Show());
                Assert.Equal("", page.Browser);
                // The sequence 466 is now shorter than good, so the shown word is cut to its first
                // three letters.
                page.Host.Enter("DeleteButton");
                Assert.Equal(Page.Shown("goo", true), page.Host.Show());
                // The suggestions for 466 arrive in the background; Toggle then shows the second one.
                Thread.Sleep(500);
                page.Host.Enter("ToggleButton");
                // Suggest cuts home to the three letters hom, which follows goo.
                Assert.Equal(Page.Shown("hom", true), page.Host.Show());

                page.Host.Enter("SpaceButton Button4 Button6");
                page.WaitFor("hom in", true);
                // Delete shows the word empty at once, and the reply for the remaining digit 4
                // then fills in i.
                page.Host.Enter("DeleteButton");
                Assert.Equal(Page.Shown("hom ", true), page.Host.Show());
                Assert.Equal(Page.Shown("hom i", true), page.WaitFor("hom i", true));

                // Delete right after a space drops that space and the word i before it, and keeps
                // the earlier space.
                page.Host.Enter("SpaceButton DeleteButton");
                Assert.Equal(Page.Shown("hom ", true), page.Host.Show());
            }
        }
    }
}
