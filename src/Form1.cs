/*
 * Turns the keyword box into one Google and one Bing search per keyword, each run on its own
 * background thread. For a rank check, each search object is given the results grid, the keyword,
 * the trimmed domain, the max-results value and the index of a row added for it beforehand. That
 * row's Previous column is filled from the domain's history, which is read once per click. The
 * top-positions button gives each search only the second grid and the keyword.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace FreeSEO
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        private void buttonCheck_Click(object sender, EventArgs e)
        {
            string url = textBoxDomain.Text.Trim();
            // The history is read once and shared by every keyword of this click, so the lookups
            // all see the same lines.
            string[] history = LoggerDomain.ReadLines(url + ".dat");
            // The date is taken once, so every row added by this click shows the same date text.
            string date = DateTime.Now.ToString();

            foreach (string keyword in Keywords())
            {
                GoogleDomain googleDomain = new GoogleDomain();
                googleDomain.dataGridView1 = dataGridView1;
                googleDomain.keyword = keyword;
                googleDomain.url = url;
                googleDomain.maxResults = (int)numericUpDownMaxResults.Value;
                // Rows.Add returns the new row's index, which lets the search update its own row
                // later. The grid is never cleared, so two keywords on an empty grid get rows 0 to
                // 3 (Google, then Bing), and the next click appends after them.
                googleDomain.googleGridIndex = dataGridView1.Rows.Add(keyword, "Google", null, null, PreviousPosition(history, keyword, "Google"), null, date);

                BingDomain bingDomain = new BingDomain();
                bingDomain.dataGridView1 = dataGridView1;
                bingDomain.keyword = keyword;
                bingDomain.url = url;
                bingDomain.maxResults = (int)numericUpDownMaxResults.Value;
                bingDomain.bingGridIndex = dataGridView1.Rows.Add(keyword, "Bing", null, null, PreviousPosition(history, keyword, "Bing"), null, date);

                // Both rows exist before either thread starts; the threads may finish in any
                // order.
                new Thread(googleDomain.search) { IsBackground = true }.Start();
                new Thread(bingDomain.search) { IsBackground = true }.Start();
            }
        }

        // The keywords, one a line, without the empty lines.
        private string[] Keywords()
        {
            return textBoxKeywords.Lines.Select(line => line.Trim()).Where(line => line != "").ToArray();
        }

        // The position in the last history line of this keyword and engine: "keyword|Engine|position|date".
        private string PreviousPosition(string[] history, string keyword, string engine)
        {
            string previous = "";
            if (history != null)
            {
                foreach (string line in history)
                {
                    // The loop keeps the last match. For example, with "coffee|Google|13|d1" and
                    // then "coffee|Google|9|d2", coffee on Google gives "9". Lines with fewer than
                    // three fields are skipped, and with no match the result is "".
                    string[] fields = line.Split('|');
                    if (fields.Length > 2 && fields[0] == keyword && fields[1] == engine)
                    {
                        previous = fields[2];
                    }
                }
            }
            return previous;
        }

        private void buttonTopPositions_Click(object sender, EventArgs e)
        {
            foreach (string keyword in Keywords())
            {
                GoogleDomain googleDomain = new GoogleDomain();
                googleDomain.dataGridViewTP = dataGridViewTP;
                googleDomain.keyword = keyword;

                BingDomain bingDomain = new BingDomain();
                bingDomain.dataGridViewTP = dataGridViewTP;
                bingDomain.keyword = keyword;

                // The top-positions searches get no domain, max results or row index.
                new Thread(googleDomain.searchTopPosition) { IsBackground = true }.Start();
                new Thread(bingDomain.searchTopPosition) { IsBackground = true }.Start();
            }
        }
    }
}
