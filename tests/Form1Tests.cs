/*
 * Drives Form1 through its named controls against a local search-engine script, which is started
 * once for the test class. It then checks the grids and the history file that the searches fill.
 * The SearchEngine fixture starts the script on port 8090, routes default web requests through it
 * as a proxy, and waits until the port accepts connections. Each test clicks a button and then
 * polls with WaitFor until the expected cells or history lines appear.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace FreeSEO.Tests
{
    // Starts the stand-in search engine of stubs/ and points the program's requests at it.
    public class SearchEngine : IDisposable
    {
        private readonly Process process;

        public SearchEngine()
        {
            // This climbs four folders from the build output to the repository's stubs folder. The
            // port passed here must match the proxy and the probe below.
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "search_engine.py");
            process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" 8090") { UseShellExecute = false });
            // This must be set before any search thread starts, or its requests go to the real
            // hosts.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8090");
            WaitFor(() =>
            {
                try
                {
                    // A refused connection throws SocketException, which counts as not ready yet.
                    new TcpClient("127.0.0.1", 8090).Close();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            });
        }

        public void Dispose()
        {
            // xUnit disposes the class fixture once, after every test in Form1Tests has run.
            process.Kill();
        }

        // Pumps the window's messages while the program's threads work: they Invoke onto this thread.
        public static void WaitFor(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                // The failing assert throws out of the loop, so a stuck test stops after 60
                // seconds.
                Assert.True(DateTime.Now < until, "timed out");
                // Without this, the queued grid updates would wait until the test returns, and
                // done() would never turn true.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }

    public class Form1Tests : IClassFixture<SearchEngine>
    {
        private static T Find<T>(Form1 form, string name) where T : Control
        {
            // The true argument searches nested controls too. A wrong name throws on [0], and a
            // wrong type throws on the cast.
            return (T)form.Controls.Find(name, true)[0];
        }

        private static DataGridView Check(Form1 form, string domain, string keywords, int maxResults)
        {
            Find<TextBox>(form, "textBoxDomain").Text = domain;
            Find<TextBox>(form, "textBoxKeywords").Text = keywords;
            Find<NumericUpDown>(form, "numericUpDownMaxResults").Value = maxResults;
            Find<Button>(form, "buttonCheck").PerformClick();
            DataGridView grid = Find<DataGridView>(form, "dataGridView1");
            // A filled Best column (index 5) on every row marks completion. AllowUserToAddRows is
            // false, so there is no empty new row to wait on.
            SearchEngine.WaitFor(() => grid.Rows.Cast<DataGridViewRow>().All(row => row.Cells[5].Value != null));
            return grid;
        }

        [Fact]
        public void RankCheckGivesAGoogleAndABingRowPerKeyword()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                // The blank middle line is dropped, so two keywords give four rows, ordered Google
                // then Bing for each keyword.
                DataGridView grid = Check(form, "www.frenchpress.example", "coffee\r\n\r\ngarden", 12);

                Assert.Equal(4, grid.Rows.Count);
                for (int i = 0; i < 4; i++)
                {
                    DataGridViewRow row = grid.Rows[i];
                    Assert.Equal(i < 2 ? "coffee" : "garden", row.Cells[0].Value);
                    Assert.Equal(i % 2 == 0 ? "Google" : "Bing", row.Cells[1].Value);
                    if (i < 2)
                    {
                        Assert.Equal(12, row.Cells[2].Value);
                        Assert.Equal(2, row.Cells[3].Value);
                        Assert.Equal("12", row.Cells[5].Value);
                        Assert.Equal(Color.LightGreen, row.DefaultCellStyle.BackColor);
                    }
                    else
                    {
                        Assert.Equal("Not found", row.Cells[2].Value);
                        // The Best cell of an unfound row is still filled, since Check waited for
                        // it.
                        Assert.NotEqual(Color.LightGreen, row.DefaultCellStyle.BackColor);
                    }
                }

                // A keyword that nothing matches: Bing's page has no results to read.
                Find<TextBox>(form, "textBoxKeywords").Text = "zzzz";
                Find<Button>(form, "buttonCheck").PerformClick();
                // This third click appends rows 4 and 5 after the first four, and row 5 is Bing's.
                SearchEngine.WaitFor(() => "Not found".Equals(grid.Rows[5].Cells[2].Value));
            }
        }

        // Where LoggerDomain keeps the ranking history of a domain.
        private static string HistoryFile(string domain)
        {
            // File.Delete does nothing when the file is absent, so each test starts either without
            // history or with the file it writes itself.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + domain + ".dat";
            File.Delete(path);
            return path;
        }

        // Reads the history while the program may be writing to it, sharing the file as its writes need.
        private static string[] ReadHistory(string path)
        {
            // OpenOrCreate makes a read before the first write return nothing rather than throw.
            // RemoveEmptyEntries drops the empty piece after the final newline.
            using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        [Fact]
        public void SecondCheckShowsTheFirstPositionAsPrevious()
        {
            string path = HistoryFile("www.decaf.example");
            using (Form1 form = new Form1())
            {
                form.Show();
                Check(form, "www.decaf.example", "coffee", 20);
                // Each check adds one line per engine, so the second check starts only after the
                // first check's two lines exist.
                SearchEngine.WaitFor(() => ReadHistory(path).Length == 2);
                DataGridView grid = Check(form, "www.decaf.example", "coffee", 20);
                SearchEngine.WaitFor(() => ReadHistory(path).Length == 4);

                for (int i = 2; i < 4; i++)
                {
                    // Rows 2 and 3 belong to the second check, and their Previous value is read
                    // back from the first check's lines.
                    Assert.Equal(13, grid.Rows[i].Cells[2].Value);
                    Assert.Equal("13", grid.Rows[i].Cells[4].Value);
                    Assert.Equal("13", grid.Rows[i].Cells[5].Value);
                }
                string[] lines = ReadHistory(path);
                // The first Google line comes from the first check (row 0), and the last Bing line
                // comes from the second check (row 3).
                Assert.Equal("coffee|Google|13|" + grid.Rows[0].Cells[6].Value, lines.First(line => line.StartsWith("coffee|Google")));
                Assert.Equal("coffee|Bing|13|" + grid.Rows[3].Cells[6].Value, lines.Last(line => line.StartsWith("coffee|Bing")));
            }
        }

        [Fact]
        public void CheckKeepsALongHistoryShortAndReadsItsLastMatchingLine()
        {
            string path = HistoryFile("www.decaf.example");
            // 500 lines, Google on even lines and Bing on odd ones; the last four are of another keyword.
            File.WriteAllLines(path, Enumerable.Range(0, 500).Select(i => (i < 496 ? "coffee" : "tea") + (i % 2 == 0 ? "|Google|" : "|Bing|") + i + "|then"));
            using (Form1 form = new Form1())
            {
                form.Show();
                DataGridView grid = Check(form, "www.decaf.example", "coffee", 10);
                // The file is expected to be cut to its last 100 old lines (400 to 499) plus the
                // two new ones, 102 in all.
                SearchEngine.WaitFor(() => ReadHistory(path).Length == 102);

                // The four tea lines are skipped. The last coffee lines are 494 (even, Google) and
                // 495 (odd, Bing).
                Assert.Equal("494", grid.Rows[0].Cells[4].Value);
                Assert.Equal("495", grid.Rows[1].Cells[4].Value);
                Assert.Equal("494", grid.Rows[0].Cells[5].Value);
                Assert.Equal("495", grid.Rows[1].Cells[5].Value);
                string[] lines = ReadHistory(path);
                Assert.Equal("coffee|Google|400|then", lines[0]);
                Assert.Equal("tea|Bing|499|then", lines[99]);
            }
        }

        [Fact]
        public void TopPositionsListsEachEnginesResultsInOrder()
        {
            string[] expected = { "http://www.coffeehouse.example/", "http://www.espressoworld.example/espresso", "http://www.roastery.example/",
                "http://www.brewmethods.example/pour-over", "http://www.teaandcoffee.example/", "http://www.latteart.example/",
                "http://www.coldbrew.example/", "http://www.beanreview.example/", "http://www.cafefinder.example/", "http://www.grinderguide.example/" };
            using (Form1 form = new Form1())
            {
                form.Show();
                Find<TextBox>(form, "textBoxKeywords").Text = "coffee";
                Find<Button>(form, "buttonTopPositions").PerformClick();
                DataGridView grid = Find<DataGridView>(form, "dataGridViewTP");
                // Twenty rows are expected, ten per engine. The engine column (index 3) being
                // filled on every row marks completion.
                SearchEngine.WaitFor(() => grid.Rows.Count == 20 && grid.Rows.Cast<DataGridViewRow>().All(row => row.Cells[3].Value != null));

                foreach (string engine in new[] { "Google", "Bing" })
                {
                    DataGridViewRow[] rows = grid.Rows.Cast<DataGridViewRow>().Where(row => engine.Equals(row.Cells[3].Value)).ToArray();
                    // The rows keep their grid order after filtering. Cast<object> lets the boxed
                    // int positions 1 to 10 compare equal to the cell values.
                    Assert.Equal(Enumerable.Range(1, 10).Cast<object>(), rows.Select(row => row.Cells[1].Value));
                    Assert.Equal(expected, rows.Select(row => (string)row.Cells[2].Value));
                    Assert.All(rows, row => Assert.Equal("coffee", row.Cells[0].Value));
                }
            }
        }
    }
}
