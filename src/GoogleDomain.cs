/*
 * Finds where a URL ranks for a keyword in Google's HTML search results and shows the outcome in
 * WinForms grids. search fetches one results page and counts result entries by splitting the HTML
 * on the result-item markup. It checks each entry for the url, then recurses to the next page
 * until the url is found or maxResults is passed, and finally works out a best-position cell and
 * logs a record. searchTopPosition reads only the first page and adds one dataGridViewTP row per
 * result. The caller sets the public fields beforehand, and grid writes go through Invoke so both
 * methods can run on a worker thread.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;


namespace FreeSEO
{
    class GoogleDomain
    {

        public DataGridView dataGridView1;
        public DataGridView dataGridViewTP;
        public string keyword;
        public string url;
        /// <summary>
        /// Stop threshold, compared with totalGoogleResults after each page.
        /// </summary>
        public int maxResults;
        /// <summary>
        /// Running count of result entries seen. Zero selects the first-page URL; otherwise it is
        /// sent as the start offset, so after ten results the next request uses start=10. Neither
        /// method resets it, so the caller must.
        /// </summary>
        public int totalGoogleResults;
        /// <summary>
        /// Set when the url is seen; reset to false at the end of search's tail, along with
        /// isMaxResultsReached.
        /// </summary>
        public bool isUrlFoundGoogle;
        public bool isMaxResultsReached;
        public int googleGridIndex;
        /// <summary>
        /// Assigned by DataGridViewTPAddRow to the index of the row just added.
        /// </summary>
        public int googleGridIndexTP;
        /// <summary>
        /// Pages fetched so far; it is incremented even on the page where the url is found.
        /// </summary>
        public int pageGoogle;

        private delegate void DataGridViewTPAddRowDelegate();

        public void search()
        {
            try
            {

                // Each page request, recursive ones included, waits half a second first.
                Thread.Sleep(500);
                HttpWebRequest httpWebRequest;
                if (totalGoogleResults == 0)
                {
                    // The keyword is appended unencoded.
                    httpWebRequest = (HttpWebRequest)WebRequest.Create("http://www.google.com/search?sclient=psy&hl=en&site=&source=hp&q=" + keyword);
                }
                else
                {
                    httpWebRequest = (HttpWebRequest)WebRequest.Create("http://www.google.com/search?q=" + keyword + "&start=" + totalGoogleResults);
                }

                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();

                StringBuilder sb = new StringBuilder();
                byte[] buf = new byte[8192];

                Stream resStream = response.GetResponseStream();

                string content = "";

                int count = 0;

                do
                {
                    count = resStream.Read(buf, 0, buf.Length);

                    if (count != 0)
                    {
                        // ASCII decoding turns every byte above 127 into '?'; since ASCII is
                        // single-byte, decoding chunk by chunk splits no characters.
                        sb.Append(Encoding.ASCII.GetString(buf, 0, count));
                    }
                }
                while (count > 0);
                response.Close();

                content = sb.ToString();

                // If either marker is missing, IndexOf gives -1 and Substring throws; the catch
                // below then shows "Not found".
                content = content.Substring(content.IndexOf("<ol>"));
                content = content.Substring(0, content.IndexOf("</ol>"));
                // Lowercased after cutting, so it matches the lowercased url below.
                content = content.ToLower();

                // The piece before the first marker usually has no href and is skipped by the
                // check below.
                string[] split = Regex.Split(content, "<li class=\"g\"><h3 class=\"r\">");

                foreach (string entry in split)
                {
                    if (entry.IndexOf("href") != -1)
                    {
                        // Counting before the break leaves totalGoogleResults equal to the 1-based
                        // rank: a url in the third entry of the second ten-result page gives
                        // 10+3=13.
                        totalGoogleResults++;

                        if (entry.IndexOf(url.ToLower()) != -1)
                        {
                            isUrlFoundGoogle = true;
                            break;
                        }
                    }
                }
                pageGoogle++;
                if (isUrlFoundGoogle)
                {
                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[googleGridIndex].DefaultCellStyle.BackColor = Color.LightGreen; });
                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[googleGridIndex].Cells[2].Value = totalGoogleResults; });
                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[googleGridIndex].Cells[3].Value = pageGoogle; });
                }
                else if (totalGoogleResults < maxResults)
                {
                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[googleGridIndex].Cells[3].Value = pageGoogle; });
                    // The deepest call runs the tail below and clears both flags, so each outer
                    // call finds them false on return and skips its own tail; the tail therefore
                    // runs once per search.
                    search();
                }
                else
                {
                    isMaxResultsReached = true;
                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[googleGridIndex].Cells[2].Value = "Not found"; });
                }
            }
            catch (Exception)
            {
                // An exception raised before either flag is set leaves both false, so the tail is
                // skipped.
                dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[googleGridIndex].Cells[2].Value = "Not found"; });
            }

            if (isUrlFoundGoogle || isMaxResultsReached)
            {
                string position = "";
                int currentPosition = 0; int previousPosition = 0;
                try
                {                    
                    try
                    {
                        // "Not found" throws FormatException and a value outside the short range
                        // throws OverflowException; both become 0 here.
                        currentPosition = Convert.ToInt16(dataGridView1.Rows[googleGridIndex].Cells[2].Value);
                    }
                    catch
                    {
                        currentPosition = 0;
                    }
                    try
                    {                       
                        // Cell 4 holds a previous rank; it is only read here.
                        previousPosition = Convert.ToInt16(dataGridView1.Rows[googleGridIndex].Cells[4].Value);
                    }
                    catch
                    {
                        previousPosition = 0;
                    }

                    position = currentPosition.ToString();

                    // Cell 5 gets the smaller nonzero rank: current 13 with previous 8 gives "8",
                    // current 5 with previous 8 gives "5", current 0 with previous 8 gives "8",
                    // current 7 with previous 0 gives "7", and both 0 gives "".
                    if (currentPosition == 0 && previousPosition == 0)
                    {
                        position = "";
                    }

                    if (previousPosition != 0 && (currentPosition > previousPosition || currentPosition == 0))
                    {
                        position = previousPosition.ToString();
                    }
                    else if (previousPosition > currentPosition)
                    {
                        position = currentPosition.ToString();
                    }
                    
                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[googleGridIndex].Cells[5].Value = position; });
                }
                catch (Exception)
                {
                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[googleGridIndex].Cells[5].Value = ""; });
                }

                // Passes a name made from url plus ".dat" and a pipe-joined record of keyword,
                // engine, cell 2 and cell 6. The cells are read directly, not through Invoke.
                LoggerDomain.WriteLine(url + ".dat", keyword + "|" + "Google" + "|" + dataGridView1.Rows[googleGridIndex].Cells[2].Value + "|" + dataGridView1.Rows[googleGridIndex].Cells[6].Value);

                isUrlFoundGoogle = false;
                isMaxResultsReached = false;
            } 
        }

        /// <summary>
        /// Reads only the first results page. The rank continues from the current
        /// totalGoogleResults.
        /// </summary>
        public void searchTopPosition()
        {
            try
            {

                Thread.Sleep(500);

                HttpWebRequest httpWebRequest;

                httpWebRequest = (HttpWebRequest)WebRequest.Create("http://www.google.com/search?sclient=psy&hl=en&site=&source=hp&q=" + keyword);

                HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse();

                StringBuilder sb = new StringBuilder();
                byte[] buf = new byte[8192];

                Stream resStream = response.GetResponseStream();

                string content = "";

                string[] split;
                string resultUrl = "";
                int count = 0;

                do
                {
                    count = resStream.Read(buf, 0, buf.Length);

                    if (count != 0)
                    {
                        sb.Append(Encoding.ASCII.GetString(buf, 0, count));
                    }
                }
                while (count > 0);
                response.Close();

                content = sb.ToString();

                // The cut starts at the "Search Results" text and then at the first "<li", so any
                // earlier list is skipped.
                content = content.Substring(content.IndexOf("Search Results")); 
                content = content.Substring(content.IndexOf("<li"));
                content = content.Substring(0, content.IndexOf("</ol>"));               
                content = content.ToLower();

                split = Regex.Split(content, "<li class=\"g\"><h3 class=\"r\">");

                foreach (string entry in split)
                {
                    if (entry.IndexOf("href") != -1)
                    {
                        // Adding 6 skips href and the following two characters, normally =" as in
                        // href="/url?q=x" ...; the value is cut at the next space and its quotes
                        // removed, giving /url?q=x.
                        resultUrl = entry.Substring(entry.IndexOf("href") + 6);
                        resultUrl = resultUrl.Substring(0, resultUrl.IndexOf(" "));
                        resultUrl = resultUrl.Replace(" ", "").Replace("\"", "");
                        totalGoogleResults++;
                        // The row is added synchronously, so googleGridIndexTP already points at
                        // it when the cell writes below run.
                        DataGridViewTPAddRow();
                        dataGridViewTP.Invoke((MethodInvoker)delegate { dataGridViewTP.Rows[googleGridIndexTP].Cells[0].Value = keyword; });
                        dataGridViewTP.Invoke((MethodInvoker)delegate { dataGridViewTP.Rows[googleGridIndexTP].Cells[1].Value = totalGoogleResults; });
                        dataGridViewTP.Invoke((MethodInvoker)delegate { dataGridViewTP.Rows[googleGridIndexTP].Cells[2].Value = resultUrl; });
                        dataGridViewTP.Invoke((MethodInvoker)delegate { dataGridViewTP.Rows[googleGridIndexTP].Cells[3].Value = "Google"; });
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Off the UI thread it re-invokes itself through Invoke, which blocks until the row is
        /// added on the UI thread.
        /// </summary>
        private void DataGridViewTPAddRow()
        {
            if (dataGridViewTP.InvokeRequired)
            {
                DataGridViewTPAddRowDelegate msg = new DataGridViewTPAddRowDelegate(DataGridViewTPAddRow);
                dataGridViewTP.Invoke(msg);
            }
            else
            {
                googleGridIndexTP = dataGridViewTP.Rows.Add();
            }
        }
    }
}
