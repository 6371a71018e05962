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
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "search_engine.py");
            process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" 8090") { UseShellExecute = false });
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8090");
            WaitFor(() =>
            {
                try
                {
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
            process.Kill();
        }

        // Pumps the window's messages while the program's threads work: they Invoke onto this thread.
        public static void WaitFor(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                Assert.True(DateTime.Now < until, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }

    public class Form1Tests : IClassFixture<SearchEngine>
    {
        private static T Find<T>(Form1 form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static DataGridView Check(Form1 form, string domain, string keywords, int maxResults)
        {
            Find<TextBox>(form, "textBoxDomain").Text = domain;
            Find<TextBox>(form, "textBoxKeywords").Text = keywords;
            Find<NumericUpDown>(form, "numericUpDownMaxResults").Value = maxResults;
            Find<Button>(form, "buttonCheck").PerformClick();
            DataGridView grid = Find<DataGridView>(form, "dataGridView1");
            SearchEngine.WaitFor(() => grid.Rows.Cast<DataGridViewRow>().All(row => "Not found".Equals(row.Cells[2].Value) || row.Cells[5].Value != null));
            return grid;
        }

        [Fact]
        public void RankCheckGivesAGoogleAndABingRowPerKeyword()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                DataGridView grid = Check(form, "homebarista.example", "coffee\r\n\r\ngarden", 20);

                Assert.Equal(4, grid.Rows.Count);
                for (int i = 0; i < 4; i++)
                {
                    DataGridViewRow row = grid.Rows[i];
                    Assert.Equal(i < 2 ? "coffee" : "garden", row.Cells[0].Value);
                    Assert.Equal(i % 2 == 0 ? "Google" : "Bing", row.Cells[1].Value);
                    if (i < 2)
                    {
                        Assert.Equal(14, row.Cells[2].Value);
                        Assert.Equal(2, row.Cells[3].Value);
                        Assert.Equal(Color.LightGreen, row.DefaultCellStyle.BackColor);
                    }
                    else
                    {
                        Assert.Equal("Not found", row.Cells[2].Value);
                        Assert.NotEqual(Color.LightGreen, row.DefaultCellStyle.BackColor);
                    }
                }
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
                SearchEngine.WaitFor(() => grid.Rows.Count == 20 && grid.Rows.Cast<DataGridViewRow>().All(row => row.Cells[3].Value != null));

                foreach (string engine in new[] { "Google", "Bing" })
                {
                    DataGridViewRow[] rows = grid.Rows.Cast<DataGridViewRow>().Where(row => engine.Equals(row.Cells[3].Value)).ToArray();
                    Assert.Equal(Enumerable.Range(1, 10).Cast<object>(), rows.Select(row => row.Cells[1].Value));
                    Assert.Equal(expected, rows.Select(row => (string)row.Cells[2].Value));
                    Assert.All(rows, row => Assert.Equal("coffee", row.Cells[0].Value));
                }
            }
        }
    }
}
