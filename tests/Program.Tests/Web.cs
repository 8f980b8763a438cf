using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace Program.Tests
{
    /// <summary>One browser session on the running host (./run.sh test starts it): GET a page, then post
    /// its form back with the fields the test changes and the button it presses.</summary>
    public class Web
    {
        public static readonly string Root = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("GT_PORT") ?? "8080") + "/src/";
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
        private readonly List<KeyValuePair<string, string>> ticked = new List<KeyValuePair<string, string>>();

        public string Url { get; private set; }
        public string Html { get; private set; }

        public Web Get(string url)
        {
            Url = url;
            return Load(client.GetAsync(Root + url).Result);
        }

        /// <summary>Posts the current form: its fields as the page rendered them, then the changes; the
        /// button (a name ending, such as "btnSave") is pressed.</summary>
        public Web Post(string button, params string[] changes)
        {
            Dictionary<string, string> form = Fields();
            if (button != null) form[Name(button)] = "x";
            Change(form, changes);
            IEnumerable<KeyValuePair<string, string>> fields = form.Concat(ticked).ToList();
            ticked.Clear();
            return Load(client.PostAsync(Root + Url, new FormUrlEncodedContent(fields)).Result);
        }

        /// <summary>Ticks the check boxes of these rows (as the page drew them) for the next Post.</summary>
        public Web Tick(params int[] rows)
        {
            foreach (int row in rows)
            {
                Match box = Regex.Match(Html, "<input type=\"checkbox\" name=\"([^\"]*)\" value=\"" + row + "\"");
                Assert.True(box.Success, "no box on row " + row);
                ticked.Add(new KeyValuePair<string, string>(WebUtility.HtmlDecode(box.Groups[1].Value), row.ToString()));
            }
            return this;
        }

        /// <summary>The card a list's Copy opens for a row, as stubs/gt.js OpenCardForm builds its address: the
        /// row's keys, then the list's new-card parameters.</summary>
        public string CopyCardUrl(int row)
        {
            Match page = Regex.Match(Html, "gtGridPage\\(\"([^\"]*)\",\"([^\"]*)\"");
            string keys = WebUtility.HtmlDecode(Regex.Match(Html, "data-row=\"" + row + "\"[^>]*data-keys=\"([^\"]*)\"").Groups[1].Value);
            string newParams = Regex.Unescape(page.Groups[2].Value);
            return page.Groups[1].Value + "?CallAction=ShowPageDialogCopy&" + keys + (newParams != "" ? "&" + newParams : "");
        }

        /// <summary>An .xlsx of one sheet, the rows as given (a double as a number, else text), for Upload.</summary>
        public static byte[] Sheet(params object[][] rows)
        {
            IWorkbook book = new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int i = 0; i < rows.Length; i++)
            {
                IRow row = sheet.CreateRow(i);
                for (int j = 0; j < rows[i].Length; j++)
                    if (rows[i][j] is double) row.CreateCell(j).SetCellValue((double)rows[i][j]); else row.CreateCell(j).SetCellValue((string)rows[i][j]);
            }
            using (MemoryStream ms = new MemoryStream()) { book.Write(ms); return ms.ToArray(); }
        }

        /// <summary>Posts the form with a file in the upload field (a name ending).</summary>
        public Web Upload(string fileField, string fileName, byte[] content, string button, params string[] changes)
        {
            Dictionary<string, string> form = Fields();
            form[Name(button)] = "x";
            Change(form, changes);
            MultipartFormDataContent body = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> kv in form) body.Add(new StringContent(kv.Value, Encoding.UTF8), kv.Key);
            body.Add(new ByteArrayContent(content), Name(fileField), fileName);
            return Load(client.PostAsync(Root + Url, body).Result);
        }

        /// <summary>Sets each changed field; a null value leaves the field out (an unticked box).</summary>
        private void Change(Dictionary<string, string> form, string[] changes)
        {
            for (int i = 0; i + 1 < changes.Length; i += 2)
                if (changes[i + 1] == null) form.Remove(Name(changes[i])); else form[Name(changes[i])] = changes[i + 1];
        }

        private Web Load(HttpResponseMessage response)
        {
            Html = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result);
            if (!response.IsSuccessStatusCode)
                throw new Exception("HTTP " + (int)response.StatusCode + " from " + Url + ": " + Text(Html));
            return this;
        }

        /// <summary>The full name of the field whose name ends with $ending (or is it).</summary>
        public string Name(string ending)
        {
            foreach (Match m in Regex.Matches(Html, "name=\"([^\"]*)\""))
            {
                string n = WebUtility.HtmlDecode(m.Groups[1].Value);
                if (n == ending || n.EndsWith("$" + ending)) return n;
            }
            return ending;
        }

        /// <summary>The form's fields as a browser posts them: enabled inputs (no buttons, checked boxes
        /// only), selects with their selected option, text areas.</summary>
        public Dictionary<string, string> Fields()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
            {
                string tag = m.Value, name = Attr(tag, "name"), type = Attr(tag, "type") ?? "text";
                if (name == null || tag.Contains("disabled=") || type == "submit" || type == "button" || type == "file") continue;
                if ((type == "checkbox" || type == "radio") && !tag.Contains("checked=")) continue;
                d[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name == null || m.Groups[1].Value.Contains("disabled=")) continue;
                MatchCollection options = Regex.Matches(m.Groups[2].Value, "<option([^>]*)>");
                Match selected = options.Cast<Match>().FirstOrDefault(o => o.Value.Contains("selected=")) ?? options.Cast<Match>().FirstOrDefault();
                if (selected != null) d[name] = Attr(selected.Value, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name != null) d[name] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            return d;
        }

        /// <summary>The value of an input (a name ending), as rendered.</summary>
        public string Value(string ending)
        {
            string name = Name(ending);
            foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
                if (Attr(m.Value, "name") == name) return Attr(m.Value, "value") ?? "";
            return null;
        }

        /// <summary>The messages the page shows (ShowMessage).</summary>
        public List<string> Messages()
        {
            return Regex.Matches(Html, "gtMessage\\(\"((?:[^\"\\\\]|\\\\.)*)\"\\)").Cast<Match>()
                .Select(m => Regex.Unescape(m.Groups[1].Value)).ToList();
        }

        /// <summary>The dialogs the page opens (OpenDialog), as URLs.</summary>
        public List<string> Dialogs()
        {
            return Regex.Matches(Html, "gtOpenDialog\\(\"((?:[^\"\\\\]|\\\\.)*)\"").Cast<Match>()
                .Select(m => Regex.Unescape(m.Groups[1].Value)).ToList();
        }

        /// <summary>The grid's data rows: the cell texts of each row (a row's check box is not a cell of its data).</summary>
        public List<List<string>> Rows(string gridId)
        {
            Match table = Regex.Match(Html, "<table[^>]*id=\"[^\"]*" + gridId + "\"[^>]*>(.*?)</table>", RegexOptions.Singleline);
            List<List<string>> rows = new List<List<string>>();
            foreach (Match tr in Regex.Matches(table.Groups[1].Value, "<tr[^>]*data-row=[^>]*>(.*?)</tr>", RegexOptions.Singleline))
                rows.Add(Regex.Matches(tr.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
                    .Where(td => !td.Groups[1].Value.Contains("type=\"checkbox\"")).Select(td => Text(td.Groups[1].Value)).ToList());
            return rows;
        }

        public List<string> Headers(string gridId)
        {
            Match table = Regex.Match(Html, "<table[^>]*id=\"[^\"]*" + gridId + "\"[^>]*>(.*?)</table>", RegexOptions.Singleline);
            return Regex.Matches(table.Groups[1].Value, "<th[^>]*>(.*?)</th>", RegexOptions.Singleline).Cast<Match>()
                .Select(th => Text(th.Groups[1].Value)).ToList();
        }

        private static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        public static string Text(string html)
        {
            return WebUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", "")).Replace('\u00a0', ' ').Trim();
        }
    }
}
