using System.Collections.Generic;

namespace CmdCommon
{
    /// <summary>
    /// Manages a dictionary of parameters parsed from command-line arguments.
    /// </summary>
    public class Arguments
    {
        /// <summary>
        /// The dictionary that stores parameters as key-value pairs.
        /// </summary>
        private Dictionary<string, string> Parameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="Arguments"/> class.
        /// </summary>
        public Arguments()
        {
            this.Parameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets or sets the value of a parameter by key.
        /// If the key does not exist, it returns null on get and adds a new entry on set.
        /// </summary>
        /// <param name="key">The parameter key.</param>
        /// <returns>The value of the specified key, or null if the key does not exist.</returns>
        public string this[string key]
        {
            get
            {
                // Returning null avoids KeyNotFoundException for switches that were not given.
                if (!this.Parameters.ContainsKey(key))
                    return null;
                return this.Parameters[key];
            }
            set
            {
                if (this.Parameters.ContainsKey(key))
                    this.Parameters[key] = value;
                else
                    this.Parameters.Add(key, value);
            }
        }

        /// <summary>
        /// Parses an array of command-line arguments and stores them in the dictionary.
        /// Supports arguments in the form of "-key value" or "/key value".
        /// If an argument doesn't start with "-" or "/", it is treated as a value for the last key.
        /// </summary>
        /// <param name="args">The array of command-line arguments.</param>
        /// <returns>The number of parameters successfully parsed and stored.</returns>
        public int Parse(params string[] args)
        {
            // Bare values seen before any switch go under the empty key, which CommandRunner reads
            // as the command name.
            string key = string.Empty;
            this.Parameters.Clear();

            foreach (string arg in args)
            {
                // "/" always starts a switch. "-" starts one only when the next character is not a
                // digit and the argument has no comma, so "-5" or "-1,2" stay values. A lone "-"
                // or "/" is a value.
                if (arg.Length > 1
                 && (arg[0] == '/' || arg[0] == '-' && !char.IsNumber(arg[1]) && !arg.Contains(",")))
                {
                    // Keys are stored in upper case, so AllowKeys lists and indexer lookups must
                    // use upper-case names.
                    key = arg.Substring(1).ToUpper();
                    // A switch with no following value keeps an empty string, which differs from
                    // an absent switch, whose lookup returns null.
                    this[key] = string.Empty;
                }
                else
                {
                    // Quotes are removed only when both ends have one. Trim then strips every
                    // leading and trailing quote, so a lone "\"" becomes empty.
                    if (arg.StartsWith("\"") && arg.EndsWith("\""))
                    {
                        this[key] = arg.Trim('\"');
                    }
                    else
                    {
                        // The key is not reset after a value, so a second bare value replaces the
                        // first. For example, "PRINT A" leaves "A" as the command name.
                        this[key] = arg;
                    }
                }
            }
            // The count includes the empty key and is never negative.
            return this.Parameters.Count;
        }

        /// <summary>
        /// Checks whether all keys in the dictionary are allowed.
        /// </summary>
        /// <param name="Allows">A list of allowed keys.</param>
        /// <returns>True if all keys are allowed; otherwise, false.</returns>
        public bool AllowKeys(params string[] Allows)
        {
            foreach (string key in this.Parameters.Keys)
            {
                // The match is exact and case-sensitive against the upper-cased stored keys.
                if (System.Array.IndexOf(Allows, key) < 0)
                    return false;
            }
            return true;
        }
    }

}
