using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace RALROZA.WebInterpreter
{
    public enum Device
    {
        iPhone,
        iPad
    }

    /// <summary>
    /// Travels with content through ProcessTags, which returns it unchanged; processing does not
    /// depend on it.
    /// </summary>
    public enum MimeType
    {
        HTML,
        INTERPRETEDHTML,
        JS,
        CSS
    }

    public enum Platform
    {
        iOS,
        Android,
        Windows,
        WebReader,
        ThickClient,
        Mac
    }

    public enum View
    {
        Actions,
        Annotations,
        Media,
        Migration,
        Navigation,
        NavigationDrawer,
        SearchResults,
        TableOfContents,
        Content,
        FileManager
    }

    public class HTMLInterpreter
    {
        /// <summary>
        /// Fixed at construction; read on every ProcessTags pass.
        /// </summary>
        Platform platform;

        /// <summary>
        /// // Valid html tags
        /// </summary>
        const string WINDOWS_TAG_NAME = "windows";
        const string ANDROID_TAG_NAME = "android";
        const string IOS_TAG_NAME = "ios";
        const string MAC_TAG_NAME = "mac";
        const string WEBREADER_TAG_NAME = "webreader";
        const string THICKCLIENT_TAG_NAME = "thickclient";
        const string NON_ANONYMOUS_TAG_NAME = "nonanonymous";

        /// <summary>
        /// Defaults to true. When false, nonanonymous blocks are removed together with their
        /// content. It is read on every pass, so it must be set before building.
        /// </summary>
        public bool IsNonAnonymous { 
            get
            {
                return isNonAnonymous;
            }
            set
            {
                isNonAnonymous = value;
            }
        }

        bool isNonAnonymous = true;

        // Tags
        Regex WindowsReplacer = new Regex(@"<\s*windows\s*>(.|\n|\t)*?<\/windows\s*>", RegexOptions.IgnoreCase);
        /// <summary>
        /// Each tag has two patterns: the *Replacer form removes the element with its content,
        /// lazily up to the nearest closing tag written as &lt;/name&gt;; the *TagReplacer form
        /// removes only the opening and closing tags and keeps the content between them.
        /// </summary>
        Regex WindowsTagReplacer = new Regex(@"<\s*windows\s*>|<\s*\/\s*windows\s*>");

        Regex AndroidReplacer = new Regex(@"<\s*android\s*>(.|\n|\t)*?<\/android\s*>", RegexOptions.IgnoreCase);
        Regex AndroidTagReplacer = new Regex(@"<\s*android\s*>|<\s*\/\s*android\s*>", RegexOptions.IgnoreCase);
        
        Regex iOSReplacer = new Regex(@"<\s*ios\s*>(.|\n|\t)*?<\/ios\s*>", RegexOptions.IgnoreCase);
        Regex iOSTagReplacer = new Regex(@"<\s*ios\s*>|<\s*\/\s*ios\s*>", RegexOptions.IgnoreCase);

        Regex MacReplacer = new Regex(@"<\s*mac\s*>(.|\n|\t)*?<\/mac\s*>", RegexOptions.IgnoreCase);
        Regex MacTagReplacer = new Regex(@"<\s*mac\s*>|<\s*\/\s*mac\s*>", RegexOptions.IgnoreCase);

        Regex WebReaderReplacer = new Regex(@"<\s*webreader\s*>(.|\n|\t)*?<\/webreader\s*>", RegexOptions.IgnoreCase);
        Regex WebReaderTagReplacer = new Regex(@"<\s*webreader\s*>|<\s*\/\s*webreader\s*>", RegexOptions.IgnoreCase);

        Regex ThickClientReplacer = new Regex(@"<\s*thickclient\s*>(.|\n|\t)*?<\/thickclient\s*>", RegexOptions.IgnoreCase);
        Regex ThickClientTagReplacer = new Regex(@"<\s*thickclient\s*>|<\s*\/\s*thickclient\s*>", RegexOptions.IgnoreCase);

        Regex NonAnonymousReplacer = new Regex(@"<\s*nonanonymous\s*>(.|\n|\t)*?<\/nonanonymous\s*>", RegexOptions.IgnoreCase);
        Regex NonAnonymousTagReplacer = new Regex(@"<\s*nonanonymous\s*>|<\s*\/\s*nonanonymous\s*>", RegexOptions.IgnoreCase);

        /// <summary>
        /// Matches a link element only when rel="interpreted-stylesheet" is its first attribute;
        /// the rest of the element up to &gt; or /&gt; is captured.
        /// </summary>
        Regex LinkMatcher = new Regex(@"<\s*link\s*rel=\s*""interpreted-stylesheet""\s*(.*?)\/?>", RegexOptions.IgnoreCase);
        /// <summary>
        /// Without a single-line option '.' does not cross newlines, so an interpreted-html element
        /// must open and close on one line to be found.
        /// </summary>
        Regex InterpretedHTMLMatcher = new Regex(@"<\s*interpreted-html\s*(.*?)\s*>(.*?)<\s*\/interpreted-html\s*>", RegexOptions.IgnoreCase);

        /// <summary>
        /// Group 2 holds the quoted attribute value, which cannot contain a double quote;
        /// ClassMatch, IDMatch and JSONMatch use the same shape.
        /// </summary>
        Regex HrefMatch = new Regex(@"href\s*=\s*(?<!"" | ')(""|')(?!'|"")([^""""]*)(?<!""|')(""|')(?!'|"")", RegexOptions.IgnoreCase);
        Regex ClassMatch = new Regex(@"class\s*=\s*(?<!"" | ')(""|')(?!'|"")([^""""]*)(?<!""|')(""|')(?!'|"")", RegexOptions.IgnoreCase);
        Regex IDMatch = new Regex(@"id\s*=\s*(?<!"" | ')(""|')(?!'|"")([^""""]*)(?<!""|')(""|')(?!'|"")", RegexOptions.IgnoreCase);

        /// <summary>
        /// Matches only an opening head tag without attributes; InsertInitializationObject relies
        /// on it.
        /// </summary>
        Regex HeadMatcher = new Regex(@"<\s*?head\s*?>", RegexOptions.IgnoreCase);
        /// <summary>
        /// The json="..." value names the property of the current JSON object that a nested
        /// template receives.
        /// </summary>
        Regex JSONMatch = new Regex(@"json\s*=\s*(?<!"" | ')(""|')(?!'|"")([^""""]*)(?<!""|')(""|')(?!'|"")", RegexOptions.IgnoreCase);

        /// <summary>
        /// Takes the first complete svg element of an icon resource, across line breaks.
        /// </summary>
        Regex SVGMatcher = new Regex(@"<\s*svg(.|\n|\t)*?>(.|\n|\t)*?<\/\s*svg\s*>");
        /// <summary>
        /// Used to rewrite the opening of the svg element so that it carries the requested class
        /// and id.
        /// </summary>
        Regex SVGStartMatcher = new Regex(@"<\s*svg");
        Regex InterpretedSVGMatcher = new Regex(@"<\s*interpreted-svg\s*(.*?)\/?>");

        // Mustache
        Regex MustacheSectionMatcher = new Regex(@"{{[#|^](.)*}}");
        
        /// <summary>
        /// Resource names are this assembly's name, a dot, then the path with '/' turned into '.'.
        /// </summary>
        Assembly assembly;
        const string Tester = "Alex";

        string ApplicationVirtualPath;

        public HTMLInterpreter(Platform platform, string _ApplicationVirtualPath = "/")
        {
            this.platform = platform;

            // Gather the internal assembly.
            assembly = Assembly.GetExecutingAssembly();
            ApplicationVirtualPath = _ApplicationVirtualPath;
        }

        /// <summary>
        /// Builds the page.
        /// </summary>
        /// <returns>The page.</returns>
        /// <param name="URL">URL of the file to be compiled.</param>
        public string BuildPageURL(string URL, JObject json = null, bool runOnFileSource = false, bool addInitializationVariable = true)
        {
            // Example: "views/home.html" is read from "<assembly name>.views.home.html". Unlike
            // FileDispatcher, hyphens are not mapped. Any failure, including a missing resource,
            // returns the exception message as the page text instead of throwing.
            try
            {
                var stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Restart();

                string contentURL = assembly.GetName().Name + "." +
                    URL.Replace("/", ".");

                contentURL = contentURL.TrimEnd('.');

                string content;

                using (Stream stream = assembly.GetManifestResourceStream(contentURL))

                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        content = reader.ReadToEnd();
                    }
                }

                return BuildPage(content, json, runOnFileSource, addInitializationVariable);
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Builds the page.
        /// </summary>
        /// <returns>The page.</returns>
        /// <param name="ContentToInterpret">Html file content that is built upon.</param>
        public string BuildPage(string ContentToInterpret, JObject json = null, bool runOnFileSource = false, bool addInitializationVariable = true)
        {
            try
            {
                // Platform tags are handled first, so links and templates inside removed blocks
                // are never read.
                ContentToInterpret = ProcessTags(MimeType.HTML, ContentToInterpret.ToString()).Item2;

                //find all styles to inline
                string InterpretedHTML = HandleStylesheetLinks(ContentToInterpret);

                //find all templates to inline
                InterpretedHTML = HandleInterpretedHtml(InterpretedHTML, json, runOnFileSource);

                // The script is added last, after all inlining, so it lands in the final head.
                if (json != null && addInitializationVariable)
                {
                    InterpretedHTML = InsertInitializationObject(InterpretedHTML, json);
                }

                return InterpretedHTML;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Generates the mustache template from the JSON.
        /// </summary>
        /// <returns>The mustache template.</returns>
        /// <param name="templateURL">Template URL.</param>
        /// <param name="json">JSON.</param>
        public string GenerateMustacheTemplateURL(string templateURL, JObject json, bool runOnFileSource = false)
        {
            // Same mapping as ReadFile. A missing resource ends in an exception whose message is
            // an HTML paragraph naming the resource.
            var assembly = Assembly.GetExecutingAssembly();

            string contentURL = assembly.GetName().Name + "." + templateURL.Replace('/', '.');

            string template = "";
            try
            {
                using (Stream stream = assembly.GetManifestResourceStream(contentURL))
                using (StreamReader reader = new StreamReader(stream))
                {
                    template = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                throw new Exception("<p>Mustache read failed for content " + contentURL + "</p>");
            }

            return GenerateMustacheTemplate(template, json, runOnFileSource);
        }

        /// <summary>
        /// Generates the mustache template from the JSON.
        /// </summary>
        /// <returns>The mustache template.</returns>
        /// <param name="template">Mustache template.</param>
        /// <param name="json">JSON.</param>
        public string GenerateMustacheTemplate(string template, JObject json, bool runOnFileSource)
        {
            // Templates go through the same interpreted-html expansion as pages; runOnFileSource
            // controls whether the whole result gets the mustache step.
            return HandleInterpretedHtml(template, json, runOnFileSource);
        }

        /// <summary>
        /// Generates the final HTML page from JSON and the unmodified Source HTML page.
        /// </summary>
        /// <returns>The interpreted html.</returns>
        /// <param name="filesource">Filesource of the root html file.</param>
        private string HandleInterpretedHtml(string filesource, JObject json, bool runOnFileSource = false)
        {
            // Each interpreted-html element is replaced by the processed content of the resource
            // it references. When that content contains interpreted-html itself, it is expanded
            // recursively. It receives json[className] if the element has a json attribute, or the
            // same JSON otherwise, and runOnFileSource is false in the recursive call. An error
            // anywhere is rethrown to the caller.
            try
            {
                // Get custome tags prepared
                filesource = ProcessTags(MimeType.HTML, filesource).Item2;

                var matches = FindInterpretedHTML(filesource);

                // updatedSnippets has one entry per match, at the same index, because
                // FindInterpretedHTML adds one file per match whose text contains the lower-case
                // word interpreted-html.
                var updatedSnippets = ProcessTags(matches.Value);

                for (int i = 0; i < matches.Key.Count; i++)
                {
                    // Example: <interpreted-html href="parts/header.html"
                    // json="header"></interpreted-html> gives className "header". An empty value
                    // means the snippet shares the parent's JSON.
                    string className = JSONMatch.Match(matches.Key[i].Value).Groups[2].Value;
                

                    // if we have matches we also need to find nested matches...
                    if (matches.Value.Any())
                    {
                        var nestedMatches = FindInterpretedHTML(updatedSnippets[i].Item2);

                        // this html file also has interpreted html in it - process it!
                        if (nestedMatches.Value.Any())
                        {
                            // this html is also mustach html and will use json & className - process it!
                            if (className != "")
                            {
                                // A named class must exist in the JSON, or the build stops with
                                // this ArgumentException. The property must also hold an object,
                                // since it is read as JObject.
                                if (json[className] == null) {
                                    throw new ArgumentException("ClassName was defined in the source file but json is null or class was not found! Ensure json structure is valid.");
                                }

                                updatedSnippets[i] = new Tuple<MimeType, string>
                                (
                                    MimeType.INTERPRETEDHTML,
                                    HandleInterpretedHtml(updatedSnippets[i].Item2, json[className].Value<JObject>(), false)
                                );
                            }
                            else // html would be standalone - nest it and pass (your) same json through
                            {
                                updatedSnippets[i] = new Tuple<MimeType, string>(MimeType.INTERPRETEDHTML, HandleInterpretedHtml(updatedSnippets[i].Item2, json, false));
                            }
                        }
                    }

                    if (json != null)
                    {
                        updatedSnippets[i] = new Tuple<MimeType, string>
                        (
                            updatedSnippets[i].Item1,
                            InterpretMustacheTemplate(updatedSnippets[i].Item2, json, className)
                        );
                    }

                    try
                    {
                        // String.Replace swaps every occurrence of this element's text. Identical
                        // elements are therefore all filled on the first pass, and later passes
                        // find nothing to replace.
                        filesource = filesource.Replace(matches.Key[i].Value, updatedSnippets[i].Item2);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("<p>Error loading File: " + matches.Key[i].Value + "</p>");
                    }
                }

                // if the file source is not to be nested mustached - mustach it now
                if (runOnFileSource && json != null)
                {
                    filesource = InterpretMustacheTemplate(filesource, json, "");
                }

                return filesource;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the matches together with the resource contents, in match order. ReadFile throws
        /// if any referenced resource is missing.
        /// </summary>
        private KeyValuePair<MatchCollection, List<Tuple<MimeType, string>>> FindInterpretedHTML(string filesource)
        {
            MatchCollection interpretedHTML = InterpretedHTMLMatcher.Matches(filesource);

            List<Tuple<MimeType, string>> files = new List<Tuple<MimeType, string>>();
            foreach (Match interp in interpretedHTML)
            {
                if (interp.Value.Contains("interpreted-html"))
                {
                    string htmlHref = HrefMatch.Match(interp.Value).Groups[2].Value;

                    // Note: this content may be stylesheets.
                    string htmlContent = ReadFile(htmlHref);
                    files.Add(new Tuple<MimeType, string>(MimeType.INTERPRETEDHTML, htmlContent));
                }
            }

            return new KeyValuePair<MatchCollection, List<Tuple<MimeType, string>>>(interpretedHTML, files);
        }

        /// <summary>
        /// Handles the stylesheet links.
        /// </summary>
        /// <returns>The stylesheet links.</returns>
        /// <param name="fileSource">File source.</param>>
        private string HandleStylesheetLinks(string fileSource)
        {
            MatchCollection links;

            var files = FindLinksToInterpret(fileSource, out links);

            var updatedCSS = ProcessTags(files);

            StringBuilder stylesheet = new StringBuilder();

            for (int i = 0; i < links.Count; i++)
            {
                //Get actual content of sheet.
                string cssText = updatedCSS[i].Item2;

                // Append content to real stylesheet holder.
                stylesheet.Append(cssText);

                // Remove link from html.
                fileSource = fileSource.Replace(links[i].Value, "");
            }

            // Wrap for injection into html.
            stylesheet.Insert(0, "<style>");
            stylesheet.Append("</style>");

            // Insert stylesheet into the head
            int indexOfHead = fileSource.IndexOf("</head>");
            // IndexOf returns -1 when no closing head exists; clamping to 0 puts the styles at the
            // very start of the document.
            indexOfHead = indexOfHead < 0 ? 0 : indexOfHead;
            return fileSource.Insert(indexOfHead, stylesheet.ToString());
        }

        private List<Tuple<MimeType, string>> FindLinksToInterpret(string fileSource, out MatchCollection links)
        {
            links = LinkMatcher.Matches(fileSource);

            var files = new List<Tuple<MimeType, string>>();

            foreach (Match link in links)
            {
                // if the link if for ui it is not interpreted-ui so we check.
                if (link.Value.Contains("interpreted-stylesheet"))
                {
                    string cssHref = HrefMatch.Match(link.Value).Groups[2].Value;

                    // Note: this content may be html.
                    string cssContent = ReadFile(cssHref);
                    files.Add(new Tuple<MimeType, string>(MimeType.CSS, cssContent));
                }
            }

            return files;
        }

        /// <summary>
        /// Each interpreted-svg element is replaced by the first svg element of its href resource,
        /// with class and id put on the opening tag. Example: class="a" id="b" turns "&lt;svg
        /// viewBox=..." into "&lt;svg class=\"a\" id=\"b\"  viewBox=...". A missing attribute gives
        /// an empty value.
        /// </summary>
        private string HandleInterpretedIcons(MimeType mime, string fileSource)
        {
            // Handle Interpreted Icons
            MatchCollection ics = InterpretedSVGMatcher.Matches(fileSource);
            foreach (Match ic in ics)
            {
                string svgHref = HrefMatch.Match(ic.Value).Groups[2].Value;
                string classMatch = ClassMatch.Match(ic.Value).Groups[2].Value;
                string idMatch = IDMatch.Match(ic.Value).Groups[2].Value;

                string svgContent = ReadFile(svgHref);
                string svgElement = SVGMatcher.Match(svgContent).Value;

                string replace = SVGStartMatcher.Replace(svgElement, $"<svg class=\"{classMatch}\" id=\"{idMatch}\" ");

                fileSource = fileSource.Replace(ic.Value, replace);
            }

            return fileSource;
        }

        /// <summary>
        /// Processes a list of URLs that reference files to interpret.
        /// </summary>
        /// <returns>A version of the files with origin tags.</returns>
        /// <param name="FilesToInterpret">Files to interpret.</param>
        private List<Tuple<MimeType, string>> ProcessTags(List<Tuple<MimeType, string>> FilesToInterpret)
        {
            // Process files of each conntent type
            var passedURLs = new List<Tuple<MimeType, string>>();

            foreach (Tuple<MimeType, string> file in FilesToInterpret)
            {
                // Order and mime type of each entry are kept, so results stay index-aligned with
                // their matches.
                passedURLs.Add(ProcessTags(file.Item1, file.Item2));
            }

            return passedURLs;
        }

        /// <summary>
        /// Processes the tags.
        /// </summary>
        /// <returns>A version of the file with origin tags.</returns>
        /// <param name="mime">Content type of the file.</param>
        /// <param name="FileSource">File to interpret.</param>
        public Tuple<MimeType, string> ProcessTags(MimeType mime, string FileSource)
        {
            FileSource = HandlePlatformTags(mime, FileSource);
            FileSource = HandleInterpretedIcons(mime, FileSource);

            switch (platform)
            {
                case Platform.Windows:
                    FileSource = FileSource.Replace("interpret://", "interp://");
                    break;
                case Platform.iOS:
                    FileSource = FileSource.Replace("interpret://", "interp://");
                    break;
                case Platform.Android:
                    FileSource = FileSource.Replace("interpret://", "interp://");
                    break;
                case Platform.Mac:
                    FileSource = FileSource.Replace("interpret://", "interp://");
                    break;
                case Platform.WebReader:
                    FileSource = FileSource.Replace("interpret://", ApplicationVirtualPath.TrimStart('/').Length >= 1 ? ApplicationVirtualPath.TrimStart('/') + "/" : "");
                    break;
            }

            switch (mime)
            {
                case MimeType.HTML:
                    break;
                case MimeType.INTERPRETEDHTML:
                    break;
                case MimeType.JS:
                    break;
                case MimeType.CSS:
                    break;
            }

            return new Tuple<MimeType, string>(mime, FileSource);
        }

        private string HandlePlatformTags(MimeType mimeType, string FileSource)
        {
            // Simply remove non-members
      
            //HANDLE NONANONYMOUS TAG
            //if the user is not anonymous keep nonanonymous content
            if (isNonAnonymous)
            {
                FileSource = NonAnonymousTagReplacer.Replace(FileSource, "");
            }
            else
            {
                //else just remove nonanonymous content
                FileSource = NonAnonymousReplacer.Replace(FileSource, "");
            }

            // if this platform is a thick client keep thickclient content
            if (IsThickClient())
            {
                FileSource = ThickClientTagReplacer.Replace(FileSource, "");
            }
            else
            {
                FileSource = ThickClientReplacer.Replace(FileSource, "");
            }

            //remove all based on platform
            switch (platform)
            {
                case Platform.Windows:
                    FileSource = WindowsTagReplacer.Replace(FileSource, "");
                    FileSource = AndroidReplacer.Replace(FileSource, "");
                    FileSource = iOSReplacer.Replace(FileSource, "");
                    FileSource = WebReaderReplacer.Replace(FileSource, "");
                    FileSource = MacReplacer.Replace(FileSource, "");
                    break;
                case Platform.iOS:
                    FileSource = iOSTagReplacer.Replace(FileSource, "");
                    FileSource = AndroidReplacer.Replace(FileSource, "");
                    FileSource = WindowsReplacer.Replace(FileSource, "");
                    FileSource = WebReaderReplacer.Replace(FileSource, "");
                    FileSource = MacReplacer.Replace(FileSource, "");
                    break;
                case Platform.Android:
                    FileSource = AndroidTagReplacer.Replace(FileSource, "");
                    FileSource = WindowsReplacer.Replace(FileSource, "");
                    FileSource = iOSReplacer.Replace(FileSource, "");
                    FileSource = WebReaderReplacer.Replace(FileSource, "");
                    FileSource = MacReplacer.Replace(FileSource, "");
                    break;
                case Platform.Mac:
                    FileSource = AndroidReplacer.Replace(FileSource, "");
                    FileSource = WindowsReplacer.Replace(FileSource, "");
                    FileSource = iOSReplacer.Replace(FileSource, "");
                    FileSource = WebReaderReplacer.Replace(FileSource, "");
                    FileSource = MacTagReplacer.Replace(FileSource, "");
                    break;
                case Platform.WebReader:
                    FileSource = AndroidReplacer.Replace(FileSource, "");
                    FileSource = WindowsReplacer.Replace(FileSource, "");
                    FileSource = iOSReplacer.Replace(FileSource, "");
                    FileSource = WebReaderTagReplacer.Replace(FileSource, "");
                    FileSource = MacReplacer.Replace(FileSource, "");
                    break;
            }

            return FileSource;
        }

        private string RemoveTagAndContent(string FileSource, string TagName)
        {
            // The tag name is inserted into the pattern as written, so it must be a plain name.
            // Only the exact form <name>...</name>, without spaces, is matched.
            Regex replacer = new Regex(@"<" + TagName + @">(.|\n|\t)*?<\/" + TagName + ">", RegexOptions.IgnoreCase);
            return replacer.Replace(FileSource, "");
        }

        /// <summary>
        /// Specific Platform Interpret.
        /// Reads a file from the specified URL
        /// </summary>
        /// <returns>Content of specifed file</returns>
        /// <param name="filepath">URL for file to be read.</param>
        public string ReadFile(string filepath)
        {
            // Example: "icons/close.svg" reads "<assembly name>.icons.close.svg". A missing
            // resource ends in an exception whose message is an HTML paragraph naming the resource
            // name.
            string contentURL = assembly.GetName().Name + "." + filepath.Replace('/', '.');

            string content = "";
            try
            {
                using (Stream stream = assembly.GetManifestResourceStream(contentURL))
                using (StreamReader reader = new StreamReader(stream))
                {
                    content = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                throw new Exception("<p>Error loading File: " + contentURL + "</p>");
            }

            return content;
        }

        private string InsertInitializationObject(string filesource, JObject json)
        {
            // Pages with no head tag get the script prepended.
            if (platform == Platform.WebReader && !HeadMatcher.IsMatch(filesource))
            {
                string jsonString = (json.ToString()).Replace("\r", " ").Replace("\n", " ").Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\u003c");
                return "<script>var initializationVariable;(function(){initializationVariable = JSON.parse('" + jsonString + "');})();</script>" + filesource;
            }
            else
                return HeadMatcher.Replace(filesource, "<head><script>var initializationVariable;(function(){initializationVariable = JSON.parse('" + ((json.ToString()).Replace("\r", " ").Replace("\n", " ").Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\u003c")) + "');})();</script>");
        }

        /// <summary>
        /// Returns the source unchanged, so the mustache steps in HandleInterpretedHtml leave
        /// content as it is; className has no effect.
        /// </summary>
        private string InterpretMustacheTemplate(string filesource, JObject json, string className)
        {
            return filesource;
        }

        /// <summary>
        /// True for every platform other than WebReader, including Platform.ThickClient.
        /// </summary>
        private bool IsThickClient()
        {
            return !(platform == Platform.WebReader);
        }
    }
}
