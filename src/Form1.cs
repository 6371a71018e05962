using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace FreeSEO
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();

            // GoogleDomain and BingDomain write into the grids from their own threads: under Mono two
            // threads invalidating one back buffer at once corrupt it, so the grids draw without one.
            PropertyInfo doubleBuffered = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            doubleBuffered.SetValue(dataGridView1, false, null);
            doubleBuffered.SetValue(dataGridViewTP, false, null);
        }

        private void buttonCheck_Click(object sender, EventArgs e)
        {
            string url = textBoxDomain.Text.Trim();

            foreach (string line in textBoxKeywords.Lines)
            {
                string keyword = line.Trim();
                if (keyword == "")
                {
                    continue;
                }

                GoogleDomain googleDomain = new GoogleDomain();
                googleDomain.dataGridView1 = dataGridView1;
                googleDomain.keyword = keyword;
                googleDomain.url = url;
                googleDomain.maxResults = (int)numericUpDownMaxResults.Value;
                googleDomain.googleGridIndex = dataGridView1.Rows.Add(keyword, "Google");

                BingDomain bingDomain = new BingDomain();
                bingDomain.dataGridView1 = dataGridView1;
                bingDomain.keyword = keyword;
                bingDomain.url = url;
                bingDomain.maxResults = (int)numericUpDownMaxResults.Value;
                bingDomain.bingGridIndex = dataGridView1.Rows.Add(keyword, "Bing");

                new Thread(googleDomain.search) { IsBackground = true }.Start();
                new Thread(bingDomain.search) { IsBackground = true }.Start();
            }
        }

        private void buttonTopPositions_Click(object sender, EventArgs e)
        {
            foreach (string line in textBoxKeywords.Lines)
            {
                string keyword = line.Trim();
                if (keyword == "")
                {
                    continue;
                }

                GoogleDomain googleDomain = new GoogleDomain();
                googleDomain.dataGridViewTP = dataGridViewTP;
                googleDomain.keyword = keyword;

                BingDomain bingDomain = new BingDomain();
                bingDomain.dataGridViewTP = dataGridViewTP;
                bingDomain.keyword = keyword;

                new Thread(googleDomain.searchTopPosition) { IsBackground = true }.Start();
                new Thread(bingDomain.searchTopPosition) { IsBackground = true }.Start();
            }
        }
    }
}
