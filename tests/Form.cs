/*
 * Models the example page as a browser holds it. Pages are fetched over one shared HttpClient, and
 * their inputs and selects are scraped into an ordered list of name and value pairs, as a form
 * submission carries them. Tests change fields with Set, then call Run or Post, each of which
 * returns a new Form parsed from the response. Value, Values, ListOptions, Report and Errors read
 * the current fields or HTML. All parsing is done with regular expressions over double-quoted
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

// The tests share one site and its profiles; each sets what it reads, one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Parameters.Tests
{
    /// <summary>
    /// The example page as a browser holds it: its fields with the values it would post.
    /// </summary>
    public sealed class Form
    {
        /// <summary>
        /// SITE_URL, when set, replaces the base address that relative page paths such as
        /// "Default.aspx?..." resolve against.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/"),
            Timeout = TimeSpan.FromMinutes(2)
        };

        /// <summary>
        /// The page's address is kept to resolve the form's relative action when posting.
        /// </summary>
        private readonly Uri url;
        /// <summary>
        /// A list rather than a dictionary, because a list box posts one pair per selected value
        /// under the same name.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public string Html { get; }

        private Form(Uri url, string html)
        {
            this.url = url;
            Html = html;
            // Follows browser rules: inputs with no name, disabled inputs, submit buttons and
            // unchecked boxes are skipped, and a checked box with no value posts "on".
            foreach (Match input in Regex.Matches(html, @"<input\b[^>]*>"))
            {
                var attributes = Attributes(input.Value);
                string type = attributes.GetValueOrDefault("type", "text");
                if (!attributes.ContainsKey("name") || attributes.ContainsKey("disabled") || type == "submit"
                    || (type == "checkbox" && !attributes.ContainsKey("checked")))
                    continue;
                Add(attributes["name"], attributes.GetValueOrDefault("value", type == "checkbox" ? "on" : ""));
            }
            // Disabled options are never posted. A single list with nothing selected posts its
            // first enabled option, while a multiple list with nothing selected posts nothing.
            foreach (Match select in Regex.Matches(html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                var attributes = Attributes(select.Groups[1].Value);
                var options = Options(select.Groups[2].Value).Where(o => !o.Disabled).ToList();
                var selected = options.Where(o => o.Selected).ToList();
                if (selected.Count == 0 && !attributes.ContainsKey("multiple"))
                    selected = options.Take(1).ToList();
                foreach (var option in selected)
                    Add(attributes["name"], option.Value);
            }
        }

        public static async Task<Form> Get(string query)
        {
            var response = await Client.GetAsync("Default.aspx?" + query);
            // The response's request URI is kept as the page address, and the body is parsed into
            // the new Form.
            return new Form(response.RequestMessage.RequestUri, await Read(response));
        }

        /// <summary>
        /// Sets a field, or removes it where value is null (an unchecked box); a list box takes
        /// several values.
        /// </summary>
        public Form Set(string name, params string[] values)
        {
            // Every existing pair is removed first, so Set replaces rather than appends. Set(name,
            // null) passes a null array, which leaves the field absent, as for an unchecked box.
            fields.RemoveAll(field => field.Key == name);
            foreach (string value in values ?? new string[0])
                Add(name, value);
            return this;
        }

        public Task<Form> Run()
        {
            // Run posts the RunButton submit button with "Run" as its value.
            return Post("RunButton", "Run");
        }

        /// <summary>
        /// Posts the form as a button of the controls does, or as an AutoPostBack list or a
        /// calendar does, with the event's argument.
        /// </summary>
        public Task<Form> Post(string name, string buttonValue = null, string argument = "")
        {
            // Event fields from the parsed page are dropped, so each post carries at most one
            // target and argument.
            var posted = fields.Where(field => field.Key != "__EVENTTARGET" && field.Key != "__EVENTARGUMENT").ToList();
            // With a button value, the post looks like a submit button, sending its name and
            // value. Without one, it sends __EVENTTARGET and __EVENTARGUMENT, as an AutoPostBack
            // list or a calendar link does.
            if (buttonValue != null)
            {
                posted.Add(new KeyValuePair<string, string>(name, buttonValue));
            }
            else
            {
                posted.Add(new KeyValuePair<string, string>("__EVENTTARGET", name));
                posted.Add(new KeyValuePair<string, string>("__EVENTARGUMENT", argument));
            }
            return PostFields(posted);
        }

        private async Task<Form> PostFields(List<KeyValuePair<string, string>> posted)
        {
            // The action attribute is HTML-decoded, so "&amp;" becomes "&", and then resolved
            // against the current page. An empty match resolves to the page address itself.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, @"<form\b[^>]*\baction=""([^""]*)""").Groups[1].Value);
            var target = new Uri(url, action);
            var response = await Client.PostAsync(target, new FormUrlEncodedContent(posted));
            return new Form(target, await Read(response));
        }

        public string Value(string name)
        {
            // Returns the first value, or null when the field is absent; Values returns every
            // value in order.
            return fields.Where(field => field.Key == name).Select(field => field.Value).FirstOrDefault();
        }

        public string[] Values(string name)
        {
            return fields.Where(field => field.Key == name).Select(field => field.Value).ToArray();
        }

        /// <summary>
        /// The options of a list as "value=text", disabled ones marked with a leading "!".
        /// </summary>
        public string[] ListOptions(string name)
        {
            // The list is found by its exact name attribute, and the assert fails the test if it
            // is not on the page.
            var select = Regex.Match(Html, @"<select\b[^>]*\bname=""" + Regex.Escape(name) + @"""[^>]*>(.*?)</select>", RegexOptions.Singleline);
            Assert.True(select.Success, "no list " + name);
            return Options(select.Groups[1].Value).Select(o => (o.Disabled ? "!" : "") + o.Value + "=" + o.Text).ToArray();
        }

        public string[] OptionValues(string name)
        {
            // The disabled marker and the text after "=" are stripped, leaving the option values
            // in page order.
            return ListOptions(name).Select(option => option.TrimStart('!').Split('=')[0]).ToArray();
        }

        /// <summary>
        /// What Run listed for the report, name to value.
        /// </summary>
        public Dictionary<string, string> Report
        {
            get
            {
                var report = new Dictionary<string, string>();
                // Each item reads "name = value". Splitting at the first " = " keeps any later one
                // inside the value, and a repeated name keeps its last value.
                foreach (string item in Items(@"<ul id=""ReportValues"">(.*?)</ul>"))
                {
                    int split = item.IndexOf(" = ", StringComparison.Ordinal);
                    report[item.Substring(0, split)] = item.Substring(split + 3);
                }
                return report;
            }
        }

        public string[] Errors
        {
            // Returns the validation summary's list items, or an empty array when the div or its
            // items are absent.
            get { return Items(@"<div id=""ValidationSummary""[^>]*>(.*?)</div>"); }
        }

        private string[] Items(string pattern)
        {
            // A missing container gives an empty Groups[1] value, and so an empty array.
            string list = Regex.Match(Html, pattern, RegexOptions.Singleline).Groups[1].Value;
            return Regex.Matches(list, @"<li>(.*?)</li>", RegexOptions.Singleline).Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)).ToArray();
        }

        private void Add(string name, string value)
        {
            fields.Add(new KeyValuePair<string, string>(name, value));
        }

        private static async Task<string> Read(HttpResponseMessage response)
        {
            string html = await response.Content.ReadAsStringAsync();
            // A failing status fails the test, with the response body as the message.
            Assert.True(response.IsSuccessStatusCode, html);
            return html;
        }

        private static Dictionary<string, string> Attributes(string tag)
        {
            var attributes = new Dictionary<string, string>();
            // Only name="value" pairs with double quotes are read. A flag such as disabled,
            // checked or selected counts only when written with a value, for example
            // selected="selected". A repeated attribute keeps its last value.
            foreach (Match attribute in Regex.Matches(tag, @"([\w:-]+)=""([^""]*)"""))
                attributes[attribute.Groups[1].Value] = WebUtility.HtmlDecode(attribute.Groups[2].Value);
            return attributes;
        }

        private static IEnumerable<(string Value, string Text, bool Selected, bool Disabled)> Options(string html)
        {
            foreach (Match option in Regex.Matches(html, @"<option\b([^>]*)>(.*?)</option>", RegexOptions.Singleline))
            {
                var attributes = Attributes(option.Groups[1].Value);
                string text = WebUtility.HtmlDecode(option.Groups[2].Value);
                // An option with no value attribute uses its decoded text as the value.
                yield return (attributes.GetValueOrDefault("value", text), text, attributes.ContainsKey("selected"), attributes.ContainsKey("disabled"));
            }
        }
    }
}
