/*
 * Finds where a URL ranks in Bing results for a keyword and writes the outcome into WinForms
 * grids. Every grid change goes through Invoke, so the searches can run off the UI thread. search
 * fetches one results page, splits the HTML into result blocks and counts each block containing
 * href until one contains the URL. If the URL is not found and the count is still under
 * maxResults, it records the page and calls itself for the next page, so totalBingResults and
 * pageBing carry across pages. searchTopPosition lists each result of one page into a second grid.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Text;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web;

namespace FreeSEO
{
    /// <summary>
    /// Holds the caller-set inputs, the two grids, and running counters shared by both search
    /// methods.
    /// </summary>
    class BingDomain
    {

        public DataGridView dataGridView1;
        public DataGridView dataGridViewTP;

        public string keyword;
        public string url;
        public int maxResults;
        /// <summary>
        /// Running count of results seen. It is both the reported rank and the offset for the next
        /// page request, and zero means the first page.
        /// </summary>
        public int totalBingResults;

        /// <summary>
        /// These two flags tell the finally block in search that the search has ended. That block
        /// then resets them.
        /// </summary>
        public bool isUrlFoundBing;
        public bool isMaxResultsReached;
        public int bingGridIndex;
        /// <summary>
        /// Set by DataGridViewTPAddRow to the index of the row it just added.
        /// </summary>
        public int bingGridIndexTP;
        public int pageBing;

        public void search()
        {
            string firstQuery = "";
            try
            {
                // The pause runs before every request, including each recursive page fetch.
                Thread.Sleep(500);

                // The offset follows the count so far: after 10 results the query uses first=10.
                // From 200 upward it sends one less plus a FORM value, so 200 gives first=199. The
                // keyword is appended as it is.
                if (totalBingResults == 0)
                {
                    firstQuery = "http://www.bing.com/search?q=" + keyword;
                }
                else
                {
                    if (totalBingResults >= 200)
                    {
                        firstQuery = "http://www.bing.com/search?q=" + keyword + "&first=" + (totalBingResults - 1) + "&FORM=PERE4";
                    }
                    else
                    {
                        firstQuery = "http://www.bing.com/search?q=" + keyword + "&first=" + totalBingResults;
                    }
                }


                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(firstQuery);


                // Get the response handle,

                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();



                // Read received bytes.

                StringBuilder sb = new StringBuilder();

                byte[] buf = new byte[8192];

                Stream resStream = resp.GetResponseStream();

                string finalString = "";
                string[] array;

                int count = 0;
                // Reads the response in 8192-byte chunks until Read returns 0, decoding each chunk
                // as ASCII.
                do
                {
                    count = resStream.Read(buf, 0, buf.Length);

                    if (count != 0)
                    {

                        sb.Append(Encoding.ASCII.GetString(buf, 0, count));
                    }
                }
                while (count > 0);
                resp.Close();


                finalString = sb.ToString();

                // Cuts the page at the first result block before lowering it. If the marker is
                // absent, IndexOf gives -1, Substring throws, and the catch marks the row "Not
                // found".
                finalString = finalString.Substring(finalString.IndexOf("<div class=\"sb_tlst\">"));
                finalString = finalString.ToLower();

                // The text now starts with the marker, so the first split element is empty and has
                // no href, so it is not counted.
                array = Regex.Split(finalString, "<div class=\"sb_tlst\">");

                foreach (string s in array)
                {
                    if (s.IndexOf("href") != -1)
                    {
                        // The count rises before the URL test, so a match gets its 1-based rank;
                        // for example, a URL in the third block after 10 earlier results gets 13.
                        totalBingResults++;


                        if (s.IndexOf(url.ToLower()) != -1)
                        {

                            isUrlFoundBing = true;
                            break;
                        }




                    }

                }
                pageBing += 1;

                if (isUrlFoundBing)
                {

                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[bingGridIndex].DefaultCellStyle.BackColor = Color.LightGreen; });
                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[bingGridIndex].Cells[2].Value = totalBingResults; });
                    dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[bingGridIndex].Cells[3].Value = pageBing; });
                }
                else
                {
                    // The whole page is counted before this test, so the count can pass
                    // maxResults. Each recursive call runs its own finally block.
                    if (totalBingResults < maxResults)
                    {
                        dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[bingGridIndex].Cells[3].Value = pageBing; });
                        search();
                    }
                    else
                    {
                        // The limit was reached without a match, so the flag lets the finally
                        // block record a position.
                        isMaxResultsReached = true;
                        dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[bingGridIndex].Cells[2].Value = "Not found"; });
                    }
                }

            }

            catch (Exception ex)
            {
                // Failures set neither flag, so the finally block skips the position and log.
                dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[bingGridIndex].Cells[2].Value = "Not found"; });
            }
            finally
            {

                // Only the frame where the search ended runs this. It resets both flags, so the
                // outer recursive frames skip it.
                if (isUrlFoundBing || isMaxResultsReached)
                {
                    string position = "";
                    int currentPosition = 0;
                    int previousPosition = 0;


                    try
                    {
                        try
                        {
                            // Cell 2 holds a rank or "Not found". Text or values outside Int16
                            // throw, and the result becomes 0.
                            currentPosition = Convert.ToInt16(dataGridView1.Rows[bingGridIndex].Cells[2].Value);
                        }
                        catch
                        {
                            currentPosition = 0;
                        }

                        try
                        {
                            previousPosition = Convert.ToInt16(dataGridView1.Rows[bingGridIndex].Cells[4].Value);
                        }
                        catch
                        {
                            previousPosition = 0;
                        }

                        // Keeps the lower nonzero of the current rank and cell 4: 12 vs 8 gives 8,
                        // 0 vs 8 gives 8, 5 vs 8 gives 5, 5 vs 0 gives 5, and 0 vs 0 gives empty.
                        position = currentPosition.ToString();

                        if (currentPosition == 0 && previousPosition == 0)
                        {
                            position = "";
                        }

                        if (previousPosition != 0 && (currentPosition > previousPosition || currentPosition == 0))
                        {
                            position = previousPosition.ToString();
                        }
                        else
                        {
                            if (previousPosition > currentPosition)
                            {
                                position = currentPosition.ToString();
                            }
                        }

                        dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[bingGridIndex].Cells[5].Value = position; });
                    }
                    catch (Exception ex)
                    {
                        dataGridView1.Invoke((MethodInvoker)delegate { dataGridView1.Rows[bingGridIndex].Cells[5].Value = ""; });
                    }

                    // Appends keyword|Bing|rank|cell 6 to a file named after the URL.
                    LoggerDomain.WriteLine(url + ".dat", keyword + "|Bing|" + dataGridView1.Rows[bingGridIndex].Cells[2].Value + "|" + dataGridView1.Rows[bingGridIndex].Cells[6].Value);

                    isUrlFoundBing = false;
                    isMaxResultsReached = false;
                }
            }
        }

        /// <summary>
        /// Fetches only the first page. totalBingResults is not reset here, so numbering continues
        /// from its current value.
        /// </summary>
        public void searchTopPosition()
        {

            try
            {
                Thread.Sleep(500);

                string firstQuery = "";

                firstQuery = "http://www.bing.com/search?q=" + keyword;



                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(firstQuery);


                // Get the response handle,

                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();



                // Read received bytes.

                StringBuilder sb = new StringBuilder();

                byte[] buf = new byte[8192];

                Stream resStream = resp.GetResponseStream();

                string finalString = "";
                string[] array;
                string resultUrl = null;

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
                resp.Close();

                finalString = sb.ToString();

                finalString = finalString.Substring(finalString.IndexOf("<div class=\"sb_tlst\">"));
                finalString = finalString.ToLower();

                array = Regex.Split(finalString, "<div class=\"sb_tlst\">");

                foreach (string s in array)
                {
                    if (s.IndexOf("href") != -1)
                    {
                        resultUrl = s.Substring(s.IndexOf("href") + 6);
                        
                        resultUrl = resultUrl.Substring(0, resultUrl.IndexOf(" "));
                        resultUrl = resultUrl.Replace(" ", "").Replace("\"", "");

                        totalBingResults++;

                        // The row is added first so that bingGridIndexTP points at it before its
                        // cells are filled.
                        DataGridViewTPAddRow();
                        dataGridViewTP.Invoke((MethodInvoker)delegate { dataGridViewTP.Rows[bingGridIndexTP].Cells[0].Value = keyword; });
                        dataGridViewTP.Invoke((MethodInvoker)delegate { dataGridViewTP.Rows[bingGridIndexTP].Cells[1].Value = totalBingResults; });
                        dataGridViewTP.Invoke((MethodInvoker)delegate { dataGridViewTP.Rows[bingGridIndexTP].Cells[2].Value = resultUrl; });
                        dataGridViewTP.Invoke((MethodInvoker)delegate { dataGridViewTP.Rows[bingGridIndexTP].Cells[3].Value = "Bing"; });



                    }

                }
            }

 

            catch (Exception ex)
            {
                

            }
        }
        // Delegate and delegate method to allow adding rows into the dynamic grid
        delegate void DataGridViewTPAddRowDelegate();
        /// <summary>
        /// Calls itself through Invoke when off the UI thread, so Rows.Add and the index assignment
        /// run on the grid's thread.
        /// </summary>
        private void DataGridViewTPAddRow()
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.dataGridViewTP.InvokeRequired)
            {
                DataGridViewTPAddRowDelegate d = new DataGridViewTPAddRowDelegate(DataGridViewTPAddRow);
                dataGridViewTP.Invoke(d, new object[] { });
            }
            else
            {
                this.bingGridIndexTP = dataGridViewTP.Rows.Add();
            }
        }
    }
}
