/*
 * Keeps two lines in isolated storage: the run count, then whether a review was given. Each public
 * method opens the store and reads both values afresh, and the methods that change a value write
 * both lines back. CheckNumOfRuns adds one on each call, IsTimeForReview compares the count with
 * the threshold, and PromptUser marks the review as given only when the user answers OK.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Phone.Tasks;

namespace MarcoFranssen.Phone.Helpers
{
    /// <summary>
    /// Counts the app's launches and, from a set number on, asks for a review until the user has given one.
    /// The count and whether a review was given are kept in isolated storage.
    /// </summary>
    public static class ReviewBugger
    {
        private const int NumOfRunsBeforeReview = 5;
        private const string FileName = "ReviewBugger.txt";

        public static void CheckNumOfRuns()
        {
            int runs;
            bool reviewed;
            Read(out runs, out reviewed);
            Write(runs + 1, reviewed);
        }

        public static bool IsTimeForReview()
        {
            int runs;
            bool reviewed;
            Read(out runs, out reviewed);
            // When there is no file, runs is 0 and this is false. After five calls to
            // CheckNumOfRuns, runs is 5 and this is true until DidReview stores true.
            return runs >= NumOfRunsBeforeReview && !reviewed;
        }

        public static void PromptUser()
        {
            var result = MessageBox.Show("Do you like this app? Please take a moment to review it.", "Review", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                new MarketplaceReviewTask().Show();
                DidReview();
            }
        }

        public static void DidReview()
        {
            int runs;
            bool reviewed;
            Read(out runs, out reviewed);
            // Keeps the count unchanged. Later launches still increment it, but IsTimeForReview
            // then stays false.
            Write(runs, true);
        }

        private static void Read(out int runs, out bool reviewed)
        {
            runs = 0;
            reviewed = false;
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // A missing file yields 0 and false, so the first launch counts from zero.
                if (!store.FileExists(FileName))
                    return;
                using (var reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
                {
                    runs = int.Parse(reader.ReadLine());
                    reviewed = bool.Parse(reader.ReadLine());
                }
            }
        }

        private static void Write(int runs, bool reviewed)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var writer = new StreamWriter(store.CreateFile(FileName)))
            {
                writer.WriteLine(runs);
                writer.WriteLine(reviewed);
            }
        }
    }
}
