/*
 * Maps request URLs onto embedded resources of the executing assembly and splits off a query part
 * that may start with option markers. DecodeUrl is the shared step: ResourceExists and GetBytes
 * use the resource name it builds, while Decode exposes only the base URL, the remaining query
 * text and the no-initialization flag. The assembly is captured at construction and cleared by
 * Dispose, so no lookup may follow Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace RALROZA.WebInterpreter
{
    public class FileDispatcher : IDisposable
    {
        /// <summary>
        /// Source of every resource lookup; set to null by Dispose.
        /// </summary>
        Assembly Assembly { get; set;  }

        /// <summary>
        /// Evaluates to "+noinitvar+"; a query that starts with it makes DecodeUrl report
        /// noInitVariable as true.
        /// </summary>
        public static string NoInitializationVariableOption
        {
            get
            {
                return string.Format(FileDispatchingOptionFormat, "noinitvar");
            }
        }

        /// <summary>
        /// Evaluates to "+noop+"; DecodeUrl strips it from the front of the query but sets no flag
        /// for it.
        /// </summary>
        public static string NoOpOption
        {
            get
            {
                return string.Format(FileDispatchingOptionFormat, "noop");
            }
        }

        public FileDispatcher()
        {
            Assembly = Assembly.GetExecutingAssembly();
        }

        public void Dispose()
        {
            Assembly = null;
        }

        /// <summary>
        /// True when DecodeUrl's resource name resolves to a manifest resource; the query part of
        /// the URL has no effect on the result.
        /// </summary>
        public bool ResourceExists(string url)
        {
            DecodeUrl(url, out string assemblyPath, out string baseUrl, out string json, out bool noInitVariable);
            using (Stream stream = Assembly.GetManifestResourceStream(assemblyPath))
                return (stream != null);
        }

        /// <summary>
        /// Must stay declared above fdOptions: static initializers run in textual order, and
        /// fdOptions reads the option properties, which format with this value.
        /// </summary>
        static string FileDispatchingOptionFormat = "+{0}+";

        static IEnumerable<string> fdOptions = new string[]
        {
            NoInitializationVariableOption,
            NoOpOption
        };

        void DecodeUrl(string url, out string assemblyPath, out string baseUrl, out string json, out bool noInitVariable)
        {
            // Splits at the first '?' only, after unescaping, so any later '?' stays inside the
            // query text.
            string[] urlParts = Uri.UnescapeDataString(url).Split(new char[] { '?' }, 2);
            
            string file = Path.GetFileName(urlParts[0]);
            // Hyphens are turned into underscores only in the folder part, not in the file name.
            string folder = Path.GetDirectoryName(urlParts[0]).Replace("-", "_");

            // Example, with '/' as the directory separator: "pages/my-view/index.html" becomes
            // "<assembly name>.pages.my_view.index.html".
            assemblyPath = Assembly.GetName().Name + "." + Path.Combine(folder, file)
                    .Replace(Path.DirectorySeparatorChar, '.');

            // Drops a trailing dot, e.g. "<assembly name>." when both folder and file are empty.
            assemblyPath = assemblyPath.TrimEnd('.');

            baseUrl = urlParts[0];
            json = null;
            noInitVariable = false;

            if (urlParts.Length > 1)
            {
                json = urlParts[1];
                string option = null;

                // Options are consumed only from the front of the query, in any order and
                // repeatedly. Example: "+noop++noinitvar+{...}" strips both markers, sets
                // noInitVariable, and leaves json as "{...}".
                while ((option = GetFirstOption(json, fdOptions)) != null)
                {
                    json = json.Substring(option.Length);

                    if (option == NoInitializationVariableOption)
                        noInitVariable = true;
                }
            }
        }

        /// <summary>
        /// Returns the whole resource as bytes, or null when the resource is missing or any
        /// exception occurs.
        /// </summary>
        public byte[] GetBytes(string urlFromRoot)
        {
            try
            {
                DecodeUrl(urlFromRoot, out string assemblyPath, out string baseUrl, out string json, out bool noInitVariable);
                string fileType = Path.GetExtension(assemblyPath);
                byte[] data = null;

                using (Stream stream = Assembly.GetManifestResourceStream(assemblyPath))
                    if (stream != null)
                        using (var ms = new MemoryStream())
                        {
                            stream.CopyTo(ms);
                            data = ms.ToArray();
                        }

                return data;

            }
            catch (Exception e)
            {
                return null;
            }

        }

        string GetFirstOption(string stringContainingOptions, IEnumerable<string> options)
        {
            foreach (string option in options)
            {
                if (stringContainingOptions.StartsWith(option))
                    return option;
            }

            return null;
        }

        public void Decode(string url, out string baseUrl, out string json, out bool noInitVariable)
        {
            DecodeUrl(url, out string assemblyPath, out baseUrl, out json, out noInitVariable);
        }
    }
}
